/*
 * Lets the signed-in user change their password, email and mobile number. On first load, the email
 * and mobile boxes are filled from a fresh read of the current user's record. On update, the
 * record is read again and each non-empty field is applied to it. A new password must pass a
 * strength check and the old password must match before anything is saved. The changes are then
 * saved through UserManger, and a summary is logged only when the save succeeds.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Profile;

public class ctrl_user_CtrlSettings : System.Web.UI.UserControl
{
    protected TextBox tbPass;
    protected TextBox tbPass1;
    protected TextBox tbPassOld;
    protected TextBox tbMail;
    protected TextBox tbMob;
    protected Button btnUpdate;
    protected ctrl_templates_CtrlTemplateMain tmpl1;

    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    protected ASP.global_asax  ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Filling only on the first request keeps a postback from overwriting what the user typed.
        if (!IsPostBack)
            loadCurrentUserValues();
    }

    private void loadCurrentUserValues()
    {
        UserManger um = new UserManger();
        tblUsers user = um.RetriveUser(((tblUsers)IxbeDex.CurrentUser.User).pkId, true);
        // The extended row is optional, so the mobile box stays empty when the user has none.
        tblUsersExtended userEx = user.tblUsersExtended.FirstOrDefault();
        tbMail.Text = user.Email;
        if (userEx != null)
            tbMob.Text = userEx.cellPhone;
    }

    public void btnUpdate_Click(Object sender, EventArgs e)
    {

        if (!Page.IsValid)
            return;
        UserManger um = new UserManger();
        tblUsers user = um.RetriveUser(((tblUsers)IxbeDex.CurrentUser.User).pkId, true);
        tblUsersExtended userEx = null;
        // The message starts with name and id and gains one line per changed email or mobile;
        // password changes add no line.
        string msg = String.Format("Användare:{0} {1} ({2}) ", user.FirstName, user.LastName, user.pkId);

        //Password
        if (tbPass.Text.Length > 0)
        {
            //Strong pass?
            if (!Ixnerix.Common.Util.ValidatePassword(tbPass.Text))
            {
                GlobalFunctions.SetErrorMessage("'Lösenordet' är inte tillräckligt säkert.");
                // Returning here discards the email and mobile edits from the same submit as well.
                return;
            }


            //Compare old pass
            if (!PasswordHash.ValidatePassword(tbPassOld.Text,user.Password))
            {
                GlobalFunctions.SetErrorMessage("Ditt gamla lösenord stämmer inte.");

                return;
            }

            user.Password = tbPass.Text;
        }


        //Mail
        if (tbMail.Text.Length > 0)
        {
            // An empty box leaves the stored email unchanged, so this form cannot clear it.
            msg += Environment.NewLine + "Har ändrat Epost till: " + tbMail.Text;
            user.Email = tbMail.Text;
        }

        //Mob
        if (tbMob.Text.Length > 0)
        {
            msg += Environment.NewLine + "Har ändrat Mobiltelefonnummer till: " + tbMob.Text;
            userEx = user.tblUsersExtended.FirstOrDefault();
            if (userEx == null)
            {
                // A missing extended row is created and attached to the user's collection, so it
                // is saved along with the user.
                userEx = new tblUsersExtended();
                user.tblUsersExtended.Add(userEx);
            }
            userEx.cellPhone = tbMob.Text;
        }



        // The boolean from UpdateUser picks the message, and the change is logged only on success.
        if (um.UpdateUser(user, IxbeDex.CurrentUser.CompanyId))
        {
            //Log it
            EventLogManager.Instance.AddLogChange(String.Format("{0} {1} har ändrats sin info",user.FirstName,user.LastName), msg, null,null);

            GlobalFunctions.SetSuccessMessage("Inställningarna är nu ändrade.");

        }
        else
            GlobalFunctions.SetErrorMessage("Ett fel uppstod, inställningarna blev inte sparade.");

       

    }


    /// <summary>
    /// This instance shares its type's name; the old-password check calls ValidatePassword on it.
    /// </summary>
    PasswordHash PasswordHash = new PasswordHash();
}
