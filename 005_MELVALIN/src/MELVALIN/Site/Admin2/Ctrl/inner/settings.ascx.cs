/*
 * Edits the site's control and container lists as plain text. On first load it copies rows from
 * DB_GUI into SP_Site, then reads the SP_Site lists back and shows each row as a line such as
 * "home = 'a.ascx|2'" in tbCtrls or tbContainers. The two save handlers parse that same line
 * format into three-column DataTables and pass them to SP_Site.Settings.Set. The scan button runs
 * both saves and then calls Scan.Update, so any edits in both boxes are stored first.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MELVALIN;
using System.Data;

namespace MELVALIN.Site.Admin2.Ctrl.inner
{
    public partial class settings : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadDataToPage();
            }
        }
        /// <summary>
        /// Get each control and container
        /// </summary>
        private void LoadDataToPage()
        {
            string str = "";
            string value;
            string key = "";

            // For each row, column 0 is the key and the columns after it are appended to str. Only
            // column 1 has been appended when the add call runs at i == 1, so later columns never
            // reach the store.
            DataTable dt = DB_GUI.GetControls.Execute();
            foreach (DataRow dr in dt.Rows)
            {
                for (int i = 0; i <= dt.Columns.Count - 1; i++)
                {
                    value = dr[i].ToString();
                    if (i != 0)
                        str += value;
                    if (i == 0)
                        key = value;
                    if (i == 1)
                    {
                        // The value is trimmed only when its trimmed length is over one character.
                        // For example, " a.ascx " is stored as "a.ascx\n", while a one-character
                        // value such as "x " keeps its space.
                        if (value.Trim().Length > 1)
                        {
                            str = str.Trim();
                        }
                        // Control values are stored with a trailing newline; the container loop
                        // below adds none.
                        str += "\n";
                        SP_Site.Controls_Add.Execute(key, str);
                    }
                }
                // Reset per row so text from one row's extra columns does not carry into the next
                // key.
                str = "";
            }
            dt = DB_GUI.GetContainers.Execute();
            foreach (DataRow dr in dt.Rows)
            {
                for (int i = 0; i <= dt.Columns.Count - 1; i++)
                {
                    value = dr[i].ToString();
                    if (i != 0)
                        str += value;
                    if (i == 0)
                        key = value;
                    if (i == 1)
                    {
                        if (value.Trim().Length > 1)
                        {
                            str = str.Trim();
                        }
                        SP_Site.Containers_Add.Execute(key, str);
                        // The buffer is cleared right after the add, so extra columns collect into
                        // a fresh string that is dropped at the end of the row.
                        str = "";
                    }
                }
                str = "";
            }


            dt = SP_Site.Controls.Execute();
            foreach (DataRow dr in dt.Rows)
            {
                 // Column 0 is the alias and column 1 the url; column 2 is the access level,
                 // written after a '|' only when it is not blank. For example, ("home", "a.ascx",
                 // "2") gives home = 'a.ascx|2', and a blank level gives home = 'a.ascx'.
                 str += "" + dr[0].ToString() + " = '" + dr[1].ToString() ;
                 if (dr[2].ToString().Trim().Length>0)
                     str += "|" + dr[2].ToString() + "'\n";
                 else
                     str += "'\n";
            }
            tbCtrls.Text = str;
            // Cleared so the container text does not start with the control lines.
            str = "";

            dt = SP_Site.Containers.Execute();
            foreach (DataRow dr in dt.Rows)
            {
                 str += "" + dr[0].ToString() + " = '" + dr[1].ToString() ;
                 if (dr[2].ToString().Trim().Length>0)
                     str += "|" + dr[2].ToString() + "'\n";
                 else
                     str += "'\n";
            }
            tbContainers.Text = str;


        }

        protected void btnScan_Click(object sender, EventArgs e)
        {
            // Both boxes are saved before the scan; the handlers ignore their sender and event
            // arguments, so passing null is accepted.
            btnSaveCtrl_Click(null, null);
            btnSaveContainer_Click(null, null);
            Scan.Update();
        }
        protected void btnSaveCtrl_Click(object sender, EventArgs e)
        {
            int result;
            DataTable dt = new DataTable();
            DataRow dr;
            string[] Tmp;
            string[] Tmp1;

            //first split by new line
            Tmp = tbCtrls.Text.Split('\n');

            dt.Columns.Add("CtrlAlias", System.Type.GetType("System.String"));
            dt.Columns.Add("CtrlUrl", System.Type.GetType("System.String"));
            dt.Columns.Add("CtrlAccessLevel", System.Type.GetType("System.String"));

            foreach (string str in Tmp)
            {


                // The split is at the first '=' only, so a url containing '=' stays whole; lines
                // without '=' are skipped.
                Tmp1 = str.Split(new char[] { '=' }, 2);
                if (Tmp1.Length == 2)
                {
                    Tmp1[0] = Tmp1[0].Trim();
                    // An empty alias skips the line, which also drops blank lines and the empty
                    // piece after the final newline.
                    if (Tmp1[0].Length > 0)
                    {
                        dr = dt.NewRow();
                        dr["CtrlAlias"] = Tmp1[0].Trim();
                        // The right side is split on every '|'. Exactly two pieces give a level;
                        // one piece, or three or more, leave the level empty and keep only the
                        // first piece as the url.
                        Tmp1 = Tmp1[1].Trim().Split(new char[] { '|' });
                        if (Tmp1.Length == 2)
                        {
                            //lvl
                            dr["CtrlAccessLevel"] = Tmp1[1].Trim(new char[] { '\'', ' ', '\n', '\r', '\t' });
                        }
                        else
                            dr["CtrlAccessLevel"] = "";
                        //url
                        dr["CtrlUrl"] = Tmp1[0].Trim().Trim(new char[] { '\'', ' ', '\n', '\r', '\t' });
                        dt.Rows.Add(dr);
                    }
                }
            }
            // The whole table is sent in one call, so a line deleted from the box is simply absent
            // from what is sent.
            SP_Site.Settings.Set.Controls(dt, out result);
        }

        /// <summary>
        /// Parses the container text the same way as btnSaveCtrl_Click, with Container column
        /// names, and sends it to SP_Site.Settings.Set.Containers.
        /// </summary>
        protected void btnSaveContainer_Click(object sender, EventArgs e)
        {
            int result;
            DataTable dt = new DataTable();
            DataRow dr;
            string[] Tmp;
            string[] Tmp1;
            Tmp = tbContainers.Text.Split('\n');

            dt.Columns.Add("ContainerAlias", System.Type.GetType("System.String"));
            dt.Columns.Add("ContainerUrl", System.Type.GetType("System.String"));
            dt.Columns.Add("ContainerAccessLevel", System.Type.GetType("System.String"));

            foreach (string str in Tmp)
            {
                Tmp1 = str.Split(new char[] { '=' }, 2);
                if (Tmp1.Length == 2)
                {
                    Tmp1[0] = Tmp1[0].Trim();
                    if (Tmp1[0].Length > 0)
                    {
                        dr = dt.NewRow();
                        dr["ContainerAlias"] = Tmp1[0].Trim();
                        Tmp1 = Tmp1[1].Trim().Split(new char[] { '|' });
                        if (Tmp1.Length == 2)
                        {
                            //lvl
                            dr["ContainerAccessLevel"] = Tmp1[1].Trim(new char[] { '\'', ' ', '\n', '\r', '\t' });
                        }
                        else
                            dr["ContainerAccessLevel"] = "";
                        //url
                        dr["ContainerUrl"] = Tmp1[0].Trim().Trim(new char[] { '\'', ' ', '\n', '\r', '\t' });
                        dt.Rows.Add(dr);
                    }
                }
            }
            SP_Site.Settings.Set.Containers(dt, out result);
        }
    }
}
