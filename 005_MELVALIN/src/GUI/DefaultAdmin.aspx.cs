/*
 * Builds the admin start page's markup in code: doctype, head and title, then a form holding an
 * admin-tree control followed by a login control. InitUserControl binds each user control to this
 * page and gives it an ID before it is added to the form. Each instance is also assigned to an
 * inherited field so the page's own logic can use it. Session state is enabled through
 * IRequiresSessionState.
 */
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace GUI
{
    public class AdminPage : MELVALIN.Site.Admin2._Default, IRequiresSessionState
    {
        public AdminPage()
        {
            AppRelativeVirtualPath = "~/Default.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
        }

        private void BuildControlTree()
        {
            // Culture is set up first so the child controls built below are created under it.
            InitializeCulture();
            AddLiteral(this, "\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\" >\r\n");

            HtmlHead head = new HtmlHead("head");
            HtmlTitle title = new HtmlTitle();
            title.Text = "Untitled Page";
            head.Controls.Add(title);
            Controls.Add(head);

            AddLiteral(this, "\r\n<body>\r\n    \r\n    ");

            form1 = new HtmlForm();
            form1.ID = "form1";
            AddLiteral(form1, "\r\n    <div>\r\n        ");

            ASP.ctrl_ctrladmintree_ascx adminTree = new ASP.ctrl_ctrladmintree_ascx();
            ctrlAdminTree1 = adminTree;
            InitUserControl(adminTree, "ctrlAdminTree1");
            form1.Controls.Add(adminTree);

            AddLiteral(form1, "\r\n        ");

            // The login control is added after the admin tree, so it renders below it within the
            // same div.
            ASP.ctrl_ctrllogin_ascx login = new ASP.ctrl_ctrllogin_ascx();
            ctrlLogin1 = login;
            InitUserControl(login, "ctrlLogin1");
            form1.Controls.Add(login);

            AddLiteral(form1, "\r\n    </div>\r\n    \r\n    ");
            Controls.Add(form1);

            AddLiteral(this, "\r\n</body>\r\n</html>\r\n");
        }

        /// <summary>
        /// Shared setup for both user controls. The control is bound to this page before its ID is
        /// assigned, and both steps happen before it joins the form.
        /// </summary>
        private void InitUserControl(UserControl control, string id)
        {
            control.InitializeAsUserControl(Page);
            control.ID = id;
        }

        private static void AddLiteral(Control parent, string text)
        {
            parent.Controls.Add(new LiteralControl(text));
        }
    }
}
