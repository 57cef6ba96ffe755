/*
 * Runs an embedded SQL setup script against a database named by the user. The click handler checks
 * the name against a letters, digits and underscore pattern. It then reads the SetupUser.Sql
 * manifest resource, puts the name in place of each $dataBase$ token, splits the text into batches
 * at GO separators and runs them in order through DBEngine. lblStatus reports the outcome.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace MELVALIN.Site.Admin2.Ctrl.inner
{
    public partial class Setup : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Cleared on each request so a result shows only on the postback that produced it.
            lblStatus.Text = "";
        }

        protected void btnCreateUserTbl_Click(object sender, EventArgs e)
        {
            string DB = tbDb.Text;
            // Holds the batch being run, so the catch block can log the one that failed.
            string sql = "";
            bool isSuccess = false;

            // An empty name does nothing and leaves the status blank.
            if (DB.Length > 0)
            {
                try
                {
                    if (!Regex.IsMatch(DB, @"^[A-Za-z0-9_]+$"))
                        throw new ArgumentException("Invalid database name.");

                    string fileName = "MELVALIN.Site.Admin2.setup.SetupUser.Sql";
                    Assembly assm = Assembly.GetExecutingAssembly();
                    StreamReader sr = new StreamReader(assm.GetManifestResourceStream(fileName));
                    string SQLfromfile = sr.ReadToEnd();
                    sr.Dispose();
                    SQLfromfile = SQLfromfile.Replace("$dataBase$", DB);

                    // For example "A\r\nGO\r\nB" yields the batches "A\r\n" and "B"; empty pieces
                    // between adjacent separators are dropped.
                    string[] sa = SQLfromfile.Split(new string[] { "GO\r\n", "GO ", "GO\t" }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string s in sa)
                    {
                        sql = s;
                        MELVALIN.Data.DataBase.DBEngine.Instance.ExecTSQL(s, MELVALIN.Data.DataBase.DBEngine.ReturnType.eDataTable, null);
                    }

                    // Reached only when every batch ran without throwing; the first failure skips
                    // all later batches.
                    isSuccess = true;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine("\n");
                    System.Diagnostics.Debug.WriteLine(sql);
                    System.Diagnostics.Debug.WriteLine("\n");
                    System.Diagnostics.Debug.WriteLine("#ERR MELVALIN.Site.Admin2.Ctrl.inner.Setup.btnCreateUserTbl_Click\t " + ex.Message);
                }

                if (isSuccess == true)
                    lblStatus.Text = "Success.";
                else
                    lblStatus.Text = "Faild.";
            }
        }
    }
}
