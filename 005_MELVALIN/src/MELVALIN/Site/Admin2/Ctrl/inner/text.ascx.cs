/*
 * Edits one stored text entry, chosen by the key query value. On first load it shows the key and
 * fills the alias and text boxes from SP_Site.Text.Get when exactly one row comes back. Saving
 * writes the alias and text back under that key with SP_Site.Text.Set.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MELVALIN;
using System.Data;

namespace MELVALIN.Site.Admin2.Ctrl.inner
{
    public partial class text : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadText();
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The key comes from the query string, not tbKey, so editing the key box does not
            // change which entry is written.
            string key = Request.QueryString["key"];
            string value = tbText.Text;
            string name = tbAlias.Text;
            int result;
            SP_Site.Text.Set(key, name, value, out result);

        }

        private void LoadText()
        {
            string key = Request.QueryString["key"];

            tbKey.Text = key;

            DataTable dt = SP_Site.Text.Get(key);
            // With zero or several rows the alias and text boxes stay empty, and only the key is
            // shown.
            if (dt.Rows.Count == 1)
            {
                tbAlias.Text = DataTable_Help.GetDataRow_String("Alias", dt.Rows[0]);
                tbText.Text = DataTable_Help.GetDataRow_String("Text", dt.Rows[0]);
            }
        }
    }
}
