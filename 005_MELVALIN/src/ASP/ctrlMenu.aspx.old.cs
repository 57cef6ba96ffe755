/*
 * Builds a fixed control tree for a menu-editing user control: a site drop-down, a bordered div
 * for menus, and a hidden form for entering one menu item, all stitched together with literal
 * HTML. FrameworkInitialize runs the base setup, points the control at a string resource read once
 * per class, and then adds every child in render order. Resource-based literals need that pointer
 * set before BuildControlTree runs. The site list and both buttons are wired to handlers on the
 * inherited class. The hidden form's fields are kept in inherited fields, so those handlers can
 * read them on postback.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ASP
{
    public class _old_ctrlmenu_ascx : MELVALIN.Site.Admin2.Ctrl.ctrlMenu
    {
        /// <summary>
        /// Shared by all instances, so only the first constructed instance calls
        /// ReadStringResource. Later instances reuse the stored result.
        /// </summary>
        private static bool initialized;
        private static object stringResource;

        public _old_ctrlmenu_ascx()
        {
            AppRelativeVirtualPath = "~/_old/ctrlMenu.ascx";
            if (!initialized)
            {
                // The resource object is kept statically because FrameworkInitialize passes this
                // same object to SetStringResourcePointer for every instance.
                stringResource = ReadStringResource();
                initialized = true;
            }
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // This must come before BuildControlTree. Each CreateResourceBasedLiteralControl call
            // reads from the resource set here, using the offset and length it is given.
            SetStringResourcePointer(stringResource, 0);
            BuildControlTree();
        }

        private void BuildControlTree()
        {
            // The arguments are offset 12234 and length 293 into the string resource set above.
            // The true flag marks that span as ASCII-only text.
            Controls.Add(CreateResourceBasedLiteralControl(12234, 293, true));

            ddlSite = Skin(new DropDownList());
            ddlSite.ID = "ddlSite";
            // With AutoPostBack on, changing the site selection posts the form back at once. That
            // postback raises ddlSite_SelectedIndexChanged without needing a separate submit
            // button.
            ddlSite.AutoPostBack = true;
            ddlSite.SelectedIndexChanged += ddlSite_SelectedIndexChanged;
            Controls.Add(ddlSite);

            // Children render in the order they are added, so these literals must stay between the
            // controls they wrap to keep the HTML well formed.
            AddLiteral(this, "  <br />\r\n        <div style=\"float:left;xwidth:200px;\" >\r\n            Meny\r\n            ");

            divMenus = new HtmlGenericControl("div");
            divMenus.Attributes["style"] = "border:solid 1px gray;";
            divMenus.ID = "divMenus";
            Controls.Add(divMenus);

            AddLiteral(this, "\r\n        </div>\r\n    <div style=\"clear:both;\" ></div>\r\n    \r\n    \r\n    \r\n    \r\n    \r\n    \r\n    \r\n\r\n    ");

            // The add-menu block is built separately and appended after the menu list, so it
            // renders below it.
            Controls.Add(BuildAddMenu());

            AddLiteral(this, "\r\n    \r\n    \r\n\r\n    \r\n    \r\n    \r\n\r\n\r\n\r\n\r\n");
        }

        private HtmlGenericControl BuildAddMenu()
        {
            divAddMenu = new HtmlGenericControl("div");
            divAddMenu.ID = "divAddMenu";
            // While Visible is false the div and all its children are left out of the output. They
            // still exist in the tree and their fields stay usable.
            divAddMenu.Visible = false;

            // This is a second span of the same string resource, at offset 11895 with length 339.
            divAddMenu.Controls.Add(CreateResourceBasedLiteralControl(11895, 339, true));

            // tbMenuId gets no initial text. The order and parent id boxes start at "0".
            tbMenuId = CreateHiddenTextBox("tbMenuId", null);
            divAddMenu.Controls.Add(tbMenuId);
            AddLiteral(divAddMenu, " \r\n                ");

            tbMenuOrder = CreateHiddenTextBox("tbMenuOrder", "0");
            divAddMenu.Controls.Add(tbMenuOrder);
            AddLiteral(divAddMenu, "  \r\n                ");

            tbMenuParentId = CreateHiddenTextBox("tbMenuParentId", "0");
            divAddMenu.Controls.Add(tbMenuParentId);
            AddLiteral(divAddMenu, "  \r\n                \r\n                <div style=\"margin:3px;display:inline-table;width:200px;padding-right:10px;\">Linkname:</div>");

            tbMenuAlias = Skin(new TextBox());
            tbMenuAlias.ID = "tbMenuAlias";
            tbMenuAlias.Width = Unit.Percentage(100);
            divAddMenu.Controls.Add(tbMenuAlias);
            AddLiteral(divAddMenu, "\r\n                <div style=\"margin:3px;display:inline-table;width:200px;padding-right:10px\">ExternalUrl:</div>");

            tbMenuUrl = Skin(new TextBox());
            tbMenuUrl.ID = "tbMenuUrl";
            tbMenuUrl.Width = Unit.Percentage(100);
            divAddMenu.Controls.Add(tbMenuUrl);
            AddLiteral(divAddMenu, "\r\n                <div style=\"margin:3px;display:inline-table;width:200px;padding-right:10px\">PageId:</div>");

            ddlMenuPageId = Skin(new DropDownList());
            ddlMenuPageId.ID = "ddlMenuPageId";
            ddlMenuPageId.Width = Unit.Percentage(100);
            divAddMenu.Controls.Add(ddlMenuPageId);
            AddLiteral(divAddMenu, "\r\n                <div style=\"margin:3px;float:left;width:200px;padding-right:10px;\">IsActive: ");

            cbMenuIsActive = Skin(new CheckBox());
            cbMenuIsActive.ID = "cbMenuIsActive";
            divAddMenu.Controls.Add(cbMenuIsActive);
            AddLiteral(divAddMenu, "</div>\r\n                <div style=\"margin:3px;float:left;width:200px;padding-right:10px;\">IsDefault: ");

            cbMenuIsDefault = Skin(new CheckBox());
            cbMenuIsDefault.ID = "cbMenuIsDefault";
            divAddMenu.Controls.Add(cbMenuIsDefault);
            AddLiteral(divAddMenu, "</div>\r\n                ");

            tbMenuUpdate = Skin(new Button());
            tbMenuUpdate.ID = "tbMenuUpdate";
            tbMenuUpdate.Text = "Update menu";
            tbMenuUpdate.Attributes["style"] = "float:right;";
            tbMenuUpdate.Click += tbMenuUpdate_Click;
            divAddMenu.Controls.Add(tbMenuUpdate);
            AddLiteral(divAddMenu, "   \r\n                ");

            btnCancel = Skin(new Button());
            btnCancel.ID = "btnCancel";
            btnCancel.Text = "Cancel";
            btnCancel.Attributes["style"] = "float:left;";
            btnCancel.Click += btnCancel_Click;
            divAddMenu.Controls.Add(btnCancel);
            AddLiteral(divAddMenu, "   \r\n        </div>\r\n    ");

            return divAddMenu;
        }

        /// <summary>
        /// Hidden read-only holders for values set in code. Because Visible is false they are not
        /// rendered. A null text argument leaves the TextBox's default text unchanged.
        /// </summary>
        private TextBox CreateHiddenTextBox(string id, string text)
        {
            TextBox tb = Skin(new TextBox());
            tb.ID = id;
            if (text != null)
                tb.Text = text;
            tb.ReadOnly = true;
            tb.Visible = false;
            return tb;
        }

        /// <summary>
        /// Applies the page's style-sheet skin first, so any property set afterwards overrides the
        /// skin value. It returns the same control, which allows chaining at creation.
        /// </summary>
        private T Skin<T>(T control) where T : Control
        {
            control.ApplyStyleSheetSkin(Page);
            return control;
        }

        private static void AddLiteral(Control parent, string text)
        {
            parent.Controls.Add(new LiteralControl(text));
        }
    }
}
