/*
 * Shows a driver's profile for the user named in the userId query string, limited to users of the
 * current user's company. Page_Load fills the public user fields and then binds the page, and the
 * helper methods read those fields to build the group name, a static map image and the comment
 * HTML.
 */
using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public partial class Ajax_taxi_DriverInfo : System.Web.UI.Page
{
    private UserManger um = new UserManger();
    public tblUsers UserInfo;
    public tblUsersExtended UserInfoExtended;

    public string userId;

    protected void Page_Load(object sender, EventArgs e)
    {
        userId = Request.QueryString["userId"];

        if (!String.IsNullOrEmpty(userId))
        {
            UserInfo = um.RetriveUser(userId,true);
            // A user from another company is treated as not found, so the page is never bound for
            // them.
            if (UserInfo != null && UserInfo.FkCompanyId != IxbeDex.CurrentUser.CompanyId)
                UserInfo = null;
            if (UserInfo != null)
            {
                UserInfoExtended = UserInfo.tblUsersExtended.FirstOrDefault();
                // An empty extended record stands in when none exists, so bindings read default
                // values instead of failing on null.
                if (UserInfoExtended == null) UserInfoExtended = new tblUsersExtended();
                this.DataBind();
            }
        }
    }

    public string GetUserGroup()
    {
        if (UserInfo != null)
        {
            // Returns an empty string when no group of the current company matches the user's
            // group key.
            var userGroup = SchemaManager.Instance.ListAllEmployeeGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId).FirstOrDefault(x => x.pkId == UserInfo.FkEmployeeGroup);
            if (userGroup != null)
                return userGroup.name;
        }
        return "";
    }

    public string GetUserMap()
    {
        string html = "";

        if (!String.IsNullOrEmpty(UserInfo.Adress) && !String.IsNullOrEmpty(UserInfo.City))
        {
            var mapAdress = unswedify(UserInfo.Adress);
            var mapCity = unswedify(UserInfo.City);

            html = "<img src=\"http://maps.googleapis.com/maps/api/staticmap?center=" + HttpUtility.UrlEncode(mapAdress) + "," + HttpUtility.UrlEncode(mapCity) + "&zoom=14&size=200x200&sensor=false\">";
        }
        return html;
    }

    public string unswedify(string text)
    {
        string final = "";
        byte[] win1251 = System.Text.Encoding.GetEncoding(1251).GetBytes(text);
        // ASCII decoding turns every byte above 127 into '?'.
        final = System.Text.Encoding.ASCII.GetString(win1251);
        return final;
    }

    public string GetComments()
    {
        string info = UserInfo.Comments;
        if (String.IsNullOrEmpty(info)) return "";

        // Encoding happens before the newline swap, so only the inserted tags are markup: "a<b\nc"
        // becomes "a&lt;b<br>c".
        return HttpUtility.HtmlEncode(info).Replace("\n", "<br>");
    }
}
