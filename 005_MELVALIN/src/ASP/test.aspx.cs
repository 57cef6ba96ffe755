/*
 * Builds a minimal XHTML page whose form holds a single admin-tree user control, set up in code as
 * the page initializes. The control tree is built in document order: doctype and html literal, a
 * head with a title, then the form and the closing tags. IRequiresSessionState gives the page read
 * and write access to session state.
 */
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ASP
{
    public class test_aspx : MELVALIN.Site.Admin2.test, IRequiresSessionState
    {
        public test_aspx()
        {
            AppRelativeVirtualPath = "~/test.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
        }

        private void BuildControlTree()
        {
            // Culture is initialized before any child is built, so the controls are created under
            // the request's culture settings.
            InitializeCulture();
            AddLiteral(this, "\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\" >\r\n");

            HtmlHead head = new HtmlHead("head");
            HtmlTitle title = new HtmlTitle();
            title.Text = "Untitled Page";
            head.Controls.Add(title);
            Controls.Add(head);

            AddLiteral(this, "\r\n<body>\r\n    ");

            form1 = new HtmlForm();
            form1.ID = "form1";
            AddLiteral(form1, "\r\n    <div>\r\n    \r\n        ");

            ctrl_ctrladmintree_ascx adminTree = new ctrl_ctrladmintree_ascx();
            ctrlAdminTree1 = adminTree;
            // InitializeAsUserControl ties the control to this page before it gets its ID and
            // joins the form. The instance is also stored in ctrlAdminTree1 so the inherited page
            // code can reach it.
            adminTree.InitializeAsUserControl(Page);
            adminTree.ID = "ctrlAdminTree1";
            form1.Controls.Add(adminTree);

            AddLiteral(form1, "\r\n    \r\n    </div>\r\n    ");
            // The form is filled before it is added to the page, and the page's closing literal
            // follows it.
            Controls.Add(form1);

            AddLiteral(this, "\r\n</body>\r\n</html>\r\n");
        }

        private static void AddLiteral(Control parent, string text)
        {
            parent.Controls.Add(new LiteralControl(text));
        }
    }
}
