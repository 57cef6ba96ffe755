/*
 * Deletes test data for the signed-in user's company. On load, anonymous requests are ended. A
 * button click then checks two password boxes and requires a local request. For the command
 * "clearTest" it removes every schema, with its repeaters, and then the users with a mid-range
 * user level. Both deletions take the company id from IxbeDex.CurrentUser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class Admin_test_ClearTestData : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.End stops processing here, so an unauthenticated request gets an empty response
        // and no click handler runs.
        if (!Request.IsAuthenticated)
            Response.End();
    }
    protected void tbClear_Click(object sender, EventArgs e)
    {
        if (tbPass1.Text == "<CLEAR_TEST_DATA_PASSWORD_1>" && tbPass2.Text == "<CLEAR_TEST_DATA_PASSWORD_2>" && Request.IsLocal)
        {
            // Works only from local comp
            switch (tbCmd.Text)
            {
                // Any other command text matches no case, so nothing is deleted and no message is
                // written.
                case ("clearTest"):
                    // Schemas are deleted before users, and the text is written only after both
                    // calls return.
                    DeleteAllSchema();
                    DeleteAllUsers();
                    Response.Write("All is done!");
                   break;
            }
        }
    }

    public void DeleteAllUsers()
    {
        UserManger um = new UserManger();
        // Only levels 101 to 499 are selected. A user with level 100 or 500 is kept.
        IEnumerable<tblUsers> ul = um.GetUserListFromCompanyId(IxbeDex.CurrentUser.CompanyId, "").Where(x => x.UserLevel > 100 && x.UserLevel < 500);
        foreach (tblUsers u1 in ul)
            um.DeleteUser(u1.pkId, u1.FkCompanyId);
    }

    public void DeleteAllSchema()
    {
        SchemaManager sm = SchemaManager.Instance;
        List<tblSchema> ls = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);
        foreach (tblSchema s in ls)
        {
            // Each schema's repeaters are deleted first, and the schema itself afterwards.
            List<tblSchemaRepeater> lr = sm.GetSchemaRepeatersFromSchemaId(s.pkId);

            foreach (tblSchemaRepeater r in lr)
                sm.DeleteSchemaRepeater(r);

            sm.DeleteSchema(s, IxbeDex.CurrentUser.CompanyId);
        }
    }

}
