/*
 * Builds the settings user control's markup in code. A heading literal comes first, then two
 * bordered sections. The first holds a multiline "User controls" box with Scan and Save buttons,
 * and the second a "Containers" box with its own Save button. Each button's Click is wired to a
 * handler on the inherited class. The text boxes are stored in inherited fields so those handlers
 * can read and fill them.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP
{
    public class _old_ctrlsettings_ascx : MELVALIN.Site.Admin2.Ctrl.ctrlSettings
    {
        public _old_ctrlsettings_ascx()
        {
            AppRelativeVirtualPath = "~/_old/ctrlSettings.ascx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // The base setup runs first, then every child is added in render order, with literals
            // carrying the surrounding HTML.
            BuildControlTree();
        }

        private void BuildControlTree()
        {
            AddLiteral(this, "\r\ncrud gruper<br />\r\ncrud admin Users<br />\r\n\r\n<div style=\"border:solid 1px gray; \" >\r\n<b>User controls</b>\r\n");

            // The same helper builds both list boxes, so they share one size: 100 pixels high and
            // full width.
            tbCtrls = CreateListTextBox("tbCtrls");
            Controls.Add(tbCtrls);
            AddLiteral(this, "  \r\n");

            btnScan = CreateButton("btnScan", "Scan");
            // The handler is attached before the button joins the tree, so it is already in place
            // when postback events are raised.
            btnScan.Click += btnScan_Click;
            Controls.Add(btnScan);
            AddLiteral(this, "  \r\n");

            btnSaveCtrl = CreateButton("btnSaveCtrl", "Save");
            btnSaveCtrl.Click += btnSaveCtrl_Click;
            Controls.Add(btnSaveCtrl);
            AddLiteral(this, "  \r\n</div>\r\n\r\n<div style=\"border:solid 1px gray; \" >\r\n<b>Containers</b>\r\n");

            tbContainers = CreateListTextBox("tbContainers");
            Controls.Add(tbContainers);
            AddLiteral(this, "  \r\n");

            btnSaveContainer = CreateButton("btnSaveContainer", "Save");
            btnSaveContainer.Click += btnSaveContainer_Click;
            Controls.Add(btnSaveContainer);
            AddLiteral(this, "  \r\n</div>\r\n");
        }

        /// <summary>
        /// The skin is applied before size and mode are set, so these explicit values take
        /// precedence over the skin.
        /// </summary>
        private TextBox CreateListTextBox(string id)
        {
            TextBox tb = new TextBox();
            tb.ApplyStyleSheetSkin(Page);
            tb.TextMode = TextBoxMode.MultiLine;
            tb.Height = Unit.Pixel(100);
            tb.Width = Unit.Percentage(100);
            tb.ID = id;
            return tb;
        }

        /// <summary>
        /// Skins the button, then sets its ID and caption. The caller attaches the Click handler.
        /// </summary>
        private Button CreateButton(string id, string text)
        {
            Button btn = new Button();
            btn.ApplyStyleSheetSkin(Page);
            btn.ID = id;
            btn.Text = text;
            return btn;
        }

        private static void AddLiteral(Control parent, string text)
        {
            parent.Controls.Add(new LiteralControl(text));
        }
    }
}
