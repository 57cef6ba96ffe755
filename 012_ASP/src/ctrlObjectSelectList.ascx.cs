/*
 * Lists the company's object groups and, for each one, supplies the header markup and object
 * lookups used to pick objects by group. Page_Load binds the non-internal groups, sorted by name,
 * to repGroups. The host is expected to fill ObjectList, which GetTitle and GetObjectGroup read.
 * GetObjectList instead queries the company's objects again on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Net.Mail;
using System.Web.UI;
using System.Web.Profile;

using Ixnerix.Common;
using Ixnerix.BusinessObject;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class ctrl_object_ctrlObjectSelectList : System.Web.UI.UserControl
{
    public bool EnableSearch = true;
    public bool ShowInactive = false;
    public bool ShowBooked = false;
    public bool ShowObjectGroups = false;
    public List<tblObject> ObjectList = new List<tblObject>(); //Alla objekt för inloggat konto
    //Objekt skrivs inte ut nedan utan system sparar fkObjectGroup i javascript
    public List<tblObjectGroup> ObjectGroup = new List<tblObjectGroup>();

    public bool isAdmin = false;
    /// <summary>
    /// Level 400 and above counts as admin.
    /// </summary>
    public bool IsAdmin()
    {
        if (IxbeDex.CurrentUser.User.UserLevel >= 400 && IxbeDex.CurrentUser.User.UserLevel != null)
        {
            return true;
        }
        return false;
    }

    protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)(Context.ApplicationInstance); } }

    protected void Page_Load(object sender, EventArgs e)
    {
        // isInternal == false also drops groups whose flag is null.
        repGroups.DataSource = SchemaManager.Instance.ListAllObjectGroupsByCompanyId(IxbeDex.CurrentUser.CompanyId).Where(ug => ug.isInternal == false).OrderBy(ug => ug.name).ToList();
        repGroups.DataBind();
    }

    public string GetTitle(string pkId, string name)
    {
        // Stores the group's active objects in a shared field. A group with none gets an empty
        // string, so no header is rendered for it.
        _objListFromGroup = ObjectList.Where(u => u.FkObjectGroup == pkId && u.active == true).ToList();
        if (_objListFromGroup.Count() > 0)
        {
            // Both values go into attributes and text, so they are encoded. A group with id "7"
            // gets a checkbox whose id and group attribute are "grp_7".
            string encodedName = HttpUtility.HtmlEncode(name);
            string encodedId = HttpUtility.HtmlEncode(pkId);
            return "<div class=\"ui-widget-header ui-corner-all\" style=\"padding: 1px 0px 1px 5px;\"> <input style=\"position:relative;top:1px;\" type=\"checkbox\" groupname=\"grpName_" + encodedName + "\" group=\"grp_" + encodedId + "\" class=\"noBorder cbGroupToAdd\" id=\"grp_" + encodedId + "\" /> <b>" + encodedName + "</b></div>";
        }
        return "";
    }

    public string GetObjectGroup(string pkId)
    {
        //Slå upp objektgrupp som hör till objektet
        List<tblObject> _obj = new List<tblObject>();
        // Objects with a null or empty group key are skipped, so the result is "" both for an
        // unknown object and for an object with no group.
        _obj = ObjectList.Where(u => u.pkId == pkId && u.FkObjectGroup != null && u.FkObjectGroup != "").ToList<tblObject>();
        if (_obj.Count != 0)
            return _obj.FirstOrDefault().FkObjectGroup.ToString();
        else
            return "";
    }

    private List<tblObject> _objListFromGroup;
    public List<tblObject> GetObjectList(string pkId)
    {
        ObjectManager om = new ObjectManager();
        // Unlike GetTitle, this ignores ObjectList and includes inactive objects. Objects in
        // internal groups are still excluded.
        return om.GetObjectListFromCompanyId(IxbeDex.CurrentUser.CompanyId).Where(u => u.tblObjectGroup.isInternal != true && u.FkObjectGroup == pkId).ToList();
    }

    public void RenderList()
    {

    }
}
