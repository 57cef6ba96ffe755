/*
 * Fills an object selection control with the current company's objects and their groups, leaving
 * out objects whose ids are in CurrentState.SelectedObjects. Page_Load does this only for
 * authenticated requests. It reads ItemList and ItemObjectGroup, which load lazily; the groups are
 * derived from ItemList, so both reflect the same filtered set. Browser caching is blocked twice:
 * OnLoad sets the expiry one minute in the past, and Page_Load forbids storing the response.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.Security;
using System.Web.Profile;
using System.Collections.Generic;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using System.Linq;

public partial class Ajax_taxi_ObjectList : System.Web.UI.Page, IRequiresSessionState
{
    private bool showSelectedUsers;

    

    protected override void OnLoad(EventArgs e)
    {
        Response.Cache.SetExpires(DateTime.Now.AddMinutes(-1));
        base.OnLoad(e);
    }

    #region properties
    ObjectManager om = new ObjectManager();
    private List<tblObjectGroup> _itemObjectGroup = null;
   

    /// <summary>
    /// Built once per page instance from the filtered items. Groups keep their first-seen order,
    /// and repeats are skipped by the list's Contains equality. A group whose objects are all
    /// selected therefore does not appear.
    /// </summary>
    public List<tblObjectGroup> ItemObjectGroup
    {
        get
        {
            if (_itemObjectGroup == null)
            {
                _itemObjectGroup = new List<tblObjectGroup>();
                foreach (tblObject item in ItemList)
                    if (!_itemObjectGroup.Contains(item.tblObjectGroup))
                        _itemObjectGroup.Add(item.tblObjectGroup);
            }
            return _itemObjectGroup;
        }
    }

    public string GroupId = "";

    private List<tblObject> _itemListFromGroup = null;
    private List<tblObject> _itemList = null;

    /// <summary>
    /// The company's objects are fetched once per page instance, but the selection filter runs on
    /// every get and returns a new list, so each read reflects the current selection.
    /// </summary>
    public List<tblObject> ItemList
    {
        get
        {
            if (_itemList == null)
                _itemList = (List<tblObject>)om.GetObjectListFromCompanyId(IxbeDex.CurrentUser.CompanyId);
            return _itemList.Where(l => !CurrentState.SelectedObjects.Contains(l.pkId)).ToList();
        }
    }

    /// <summary>
    /// Returns a checkbox attribute fragment for a selected id, or an empty string otherwise.
    /// </summary>
    public string IsSelected(string pkid)
    {
        if (CurrentState.SelectedObjects.Contains(pkid))
            return " checked='checked' ";
        else
            return "";
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetNoStore();
        if (Request.IsAuthenticated)
        {
            // Any non-empty value of the showSelectedUsers query parameter sets the flag.
            if (!string.IsNullOrEmpty(Request.QueryString["showSelectedUsers"]))
                showSelectedUsers = true;
            ctrlObjectSelectList1.ObjectList = ItemList;
            ctrlObjectSelectList1.ObjectGroup = ItemObjectGroup;
        }
    }

    public List<tblObject> GetItemList(string pkId)
    {
        return _itemListFromGroup;
    }

    protected ctrl_object_ctrlObjectSelectList ctrlObjectSelectList1;

              new protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)Context.Profile;
        }
    }
    new protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }
}
