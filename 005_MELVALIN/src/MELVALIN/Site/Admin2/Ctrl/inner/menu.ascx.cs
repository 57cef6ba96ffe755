/*
 * Edits one site menu entry. On first load it fills the page drop-down, then fills the form either
 * from the stored entry named by the menuId query value or from fields inside the args query
 * value. The update button sends every form field to DB_Site.Add_Menu, and the delete button calls
 * DB_Site.Delete_Menu with the query menuId. Loading runs only when the request is not a postback,
 * so typed edits are not overwritten when a button is clicked.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;

namespace MELVALIN.Site.Admin2.Ctrl.inner
{
    public partial class menu : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The drop-down must be filled before ReadMenuData, because selecting the stored
                // page looks up an existing item by its value.
                LoadPagesDDL();
                ReadMenuData();
            }
        }

        /// <summary>
        /// Load item from arguments
        /// </summary>
        public void ReadMenuData()
        {
            // A missing menuId arrives as null and is passed to Get_Menu as it is.
            string menuId = Request.QueryString["menuId"];
            int result;
            DataTable dt = DB_Site.Get_Menu.Execute(menuId, 0, 0, null, out result);
            // Exactly one row is treated as the stored entry; zero or several rows fall back to
            // the values carried in the args query value.
            if (dt.Rows.Count == 1)
            {
                tbMenuId.Text = DataTable_Help.GetDataRow_String("menuId", dt.Rows[0]);
                tbMenuOrder.Text = DataTable_Help.GetDataRow_String("menuOrder", dt.Rows[0]);
                tbMenuParentId.Text = DataTable_Help.GetDataRow_String("menuParentId", dt.Rows[0]);
                tbMenuAlias.Text = DataTable_Help.GetDataRow_String("menuAlias", dt.Rows[0]);
                tbMenuUrl.Text = DataTable_Help.GetDataRow_String("menuUrl", dt.Rows[0]);
                cbMenuIsActive.Checked = DataTable_Help.GetDataRow_Boolean("menuIsActive", dt.Rows[0]);
                cbMenuIsDefault.Checked = DataTable_Help.GetDataRow_Boolean("menuIsDefault", dt.Rows[0]);
                tbAccessLevel.Text = DataTable_Help.GetDataRow_String("accessLevel", dt.Rows[0]);
                tbModule.Text = DataTable_Help.GetDataRow_String("module", dt.Rows[0]);
                // pageId is parsed as an integer and turned back into text, so a non-numeric value
                // throws FormatException before the drop-down is touched.
                int pageId = int.Parse(DataTable_Help.GetDataRow_String("pageId", dt.Rows[0]));
                // FindByValue returns null when no page has that id, IndexOf then gives -1, and
                // the drop-down ends with no item selected.
                ddlMenuPageId.SelectedIndex = ddlMenuPageId.Items.IndexOf(ddlMenuPageId.Items.FindByValue(pageId.ToString()));
            }
            else
            {
                // Same fields as above, but each one is read by name out of the raw args query
                // string through the DataTable_Help overloads that take a string.
                tbMenuOrder.Text = DataTable_Help.GetDataRow_String("menuOrder", Request.QueryString["args"]);
                tbMenuParentId.Text = DataTable_Help.GetDataRow_String("menuParentId", Request.QueryString["args"]);
                tbMenuAlias.Text = DataTable_Help.GetDataRow_String("menuAlias", Request.QueryString["args"]);
                tbMenuUrl.Text = DataTable_Help.GetDataRow_String("menuUrl", Request.QueryString["args"]);
                cbMenuIsActive.Checked = DataTable_Help.GetDataRow_Boolean("menuIsActive", Request.QueryString["args"]);
                cbMenuIsDefault.Checked = DataTable_Help.GetDataRow_Boolean("menuIsDefault", Request.QueryString["args"]);
                tbAccessLevel.Text = DataTable_Help.GetDataRow_String("accessLevel", Request.QueryString["args"]);
                tbModule.Text = DataTable_Help.GetDataRow_String("module", Request.QueryString["args"]);
                int pageId = int.Parse(DataTable_Help.GetDataRow_String("pageId", Request.QueryString["args"]));
                ddlMenuPageId.SelectedIndex = ddlMenuPageId.Items.IndexOf(ddlMenuPageId.Items.FindByValue(pageId.ToString()));
            }
        }
        /// <summary>
        /// loadList of available pages
        /// </summary>
        public void LoadPagesDDL()
        {
            DataTable dtPages = SP_Site.GetPages.Execute();
            foreach (DataRow item in dtPages.Rows)
            {
                // Column 0 of each page row becomes the item value, which is matched against
                // pageId, and column 1 becomes the visible text.
                ddlMenuPageId.Items.Add(new ListItem(item.ItemArray[1].ToString(), item.ItemArray[0].ToString()));
            }
        }
        /// <summary>
        /// Save or update item.
        /// </summary>
        protected void tbMenuUpdate_Click(object sender, EventArgs e)
        {
            string menuId = tbMenuId.Text;
            // The numeric fields are parsed with int.Parse, so empty or non-numeric input throws
            // before anything is sent.
            int menuOrder = int.Parse(tbMenuOrder.Text);
            int menuParentId = int.Parse(tbMenuParentId.Text);
            string menuAlias = tbMenuAlias.Text;
            string menuUrl = tbMenuUrl.Text;
            bool menuIsActive = cbMenuIsActive.Checked;
            bool menuIsDefault = cbMenuIsDefault.Checked;
            string accessLevel = tbAccessLevel.Text;
            string module = tbModule.Text;
            int pageId = int.Parse(ddlMenuPageId.SelectedValue);
            int result;
            
            // The id sent is the one in the text box, not the query string, so the entry written
            // is whatever id the form shows.
            DataTable dt = DB_Site.Add_Menu.Execute(menuId, menuOrder, menuParentId, menuAlias, menuUrl, menuIsActive, menuIsDefault, accessLevel, module, pageId, out result);
        }
        /// <summary>
        /// Cancel editing
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            divEdit.Visible = true;
        }
        /// <summary>
        /// Perform item deletion
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Deletion uses the menuId from the query string, not the text box, so it targets the
            // entry the page was opened for.
            string menuId = Request.QueryString["menuId"];
            int result;
            DB_Site.Delete_Menu.Execute(menuId, out result);
        }
    }
}
