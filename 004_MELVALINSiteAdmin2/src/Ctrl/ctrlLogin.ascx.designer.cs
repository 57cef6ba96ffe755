#pragma warning disable 1591
namespace MELVALIN.Site.Admin2.Ctrl
{
    public partial class ctrlLogin
    {
        protected System.Web.UI.WebControls.TextBox tbUsername;
        protected System.Web.UI.WebControls.TextBox tbPassword;
        protected System.Web.UI.WebControls.Button btnLogin;
    }
}
#pragma warning restore 1591
