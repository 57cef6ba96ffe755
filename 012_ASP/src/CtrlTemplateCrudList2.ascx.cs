/*
 * A reusable list-and-edit user control. The host page fills two repeaters through LoadCrudList,
 * supplies markup through five templates that OnInit places into placeholders, and subscribes to
 * the add, update, delete and select events. The chosen key lives in the hidden field hfId, so it
 * survives postbacks, and the list itself is kept in ViewState so the parameterless LoadCrudList
 * can rebind it. Item clicks arrive as 'crudItemClick:key' postback arguments and go through
 * SelectItem, which fires the select event and rebinds. Update and delete raise the host's event
 * first, then write log entries and, when UpdateSuccessDoRedirect is set, redirect with a success
 * message.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;

using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;

public partial class ctrl_templates_CtrlTemplateCrudList2 : System.Web.UI.UserControl, IPostBackEventHandler
{
    #region Events

    /// <summary>
    /// Raised by btnAdd_Click only after hfId has been cleared and the list rebound.
    /// </summary>
    public delegate void onCrudAdd();

    public event onCrudAdd OnCrudAdd;

    /// <summary>
    /// Delete and update handlers receive the current hfId value; the select handler receives the
    /// clicked key.
    /// </summary>
    public delegate void onCrudDelete(string key);
    public event onCrudDelete OnCrudDelete;

    public delegate void onCrudUpdate(string key);
    public event onCrudUpdate OnCrudUpdate;

    public delegate void onCrudSelelectItem(string key);
    public event onCrudSelelectItem OnCrudSelelectItem;


    #endregion

    #region Template Settings

    /// <summary>
    /// Each template is instantiated once in OnInit into its matching placeholder; a template not
    /// set in markup leaves its placeholder empty.
    /// </summary>
    [TemplateContainer(typeof(TemplateControl))]
    [TemplateInstance(TemplateInstance.Single)]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ITemplate MainTemplate
    {
        get { return main; }
        set { main = value; }
    }

    [TemplateContainer(typeof(TemplateControl))]
    [TemplateInstance(TemplateInstance.Single)]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ITemplate BottomTemplate
    {
        set { bottom = value; }
        get { return bottom; }
    }

    [TemplateContainer(typeof(TemplateControl))]
    [TemplateInstance(TemplateInstance.Single)]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ITemplate FilterBottomTemplate
    {
        set { filterBottom = value; }
        get { return filterBottom; }
    }

    [TemplateContainer(typeof(TemplateControl))]
    [TemplateInstance(TemplateInstance.Single)]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ITemplate FilterTopTemplate
    {
        set { filterTop = value; }
        get { return filterTop; }
    }

    [TemplateContainer(typeof(TemplateControl))]
    [TemplateInstance(TemplateInstance.Single)]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ITemplate FilterTopAutoComboTemplate
    {
        set { filterTopAutoCombo = value; }
        get { return filterTopAutoCombo; }
    }


    #endregion

    #region Properties
    /// <summary>
    /// Reads and writes the hidden field directly, so the value is whatever was posted back; an
    /// empty string means nothing is selected.
    /// </summary>
    public string SelectedValue
    {
        set { hfId.Value = value; }
        get { return hfId.Value; }
    }

    /// <summary>
    /// Per-request key compared by IsSelected; it is not persisted, so on a postback it stays empty
    /// unless SelectItem runs.
    /// </summary>
    private string selectedKey = "";

    public string TitleLeft = "";
    public string TitleMain = "";
    /// <summary>
    /// For each log pair, a null or empty subject suppresses that log entry, and the message is
    /// passed on unchanged.
    /// </summary>
    public string LogAddMsg { get; set; }
    public string LogAddSubject { get; set; }

    public string LogDeleteMsg { get; set; }
    public string LogDeleteSubject { get; set; }

    public string LogUpdateMsg { get; set; }
    public string LogUpdateSubject { get; set; }

    /// <summary>
    /// Optional success text for updates; when empty, Redirect falls back to the default success
    /// message.
    /// </summary>
    public string StatusMsg { get; set; }
    public string WarningTitle { get; set; }
    public string WarningText { get; set; }

    public string DeleteText = "Bekräfta borttagning";

    /// <summary>
    /// Inverse of divNewInfo's visibility, for use as a CSS display value: 'none' while the panel
    /// shows, 'block' once it is hidden.
    /// </summary>
    public string DisplayForm
    {
        get
        {
            if (divNewInfo.Visible)
                return "none";
            else
                return "block";
        }
    }

    /// <summary>
    /// When false, both add buttons are disabled and the no-rights warning shows; it is applied in
    /// OnPreRender, so a host can change it any time before rendering.
    /// </summary>
    public bool VisibleBtnAdd = true;

    /// <summary>
    /// Backed by ViewState so the list survives postbacks; the getter reloads the field from
    /// ViewState the first time it is read in a request, and setting null stores null.
    /// </summary>
    public Dictionary<string, string> CrudList
    {
        get
        {
            if (_CrudList == null && ViewState["_CrudList"] != null)
                _CrudList = ViewState["_CrudList"] as Dictionary<string, string>;
            return _CrudList;
        }
        set
        {
            _CrudList = value;
            ViewState["_CrudList"] = value;
        }
    }

    #endregion

    #region Variables
    /// <summary>
    /// When true, a successful update or delete ends the request with a redirect instead of
    /// re-rendering the control.
    /// </summary>
    public bool UpdateSuccessDoRedirect;
    private ITemplate main;
    private ITemplate bottom;
    private ITemplate filterBottom;
    private ITemplate filterTop;
    private ITemplate filterTopAutoCombo;
    private string _SelectedValue;
    private Dictionary<string, string> _CrudList;
    
    #endregion

    #region Functions

    /// <summary>
    /// Stores the list, and so ViewState, then binds both repeaters. With dontSort the dictionary's
    /// own enumeration order is used; otherwise both are ordered by value, e.g.
    /// {"2":"Anna","1":"Bo"} lists Anna, then Bo. A null list is stored, but nothing is bound.
    /// </summary>
    public void LoadCrudList(Dictionary<string, string> crudList, bool dontSort)
    {
        _dontSort = dontSort;
        CrudList = crudList;
        if (CrudList != null)
        {
            if (dontSort)
            {
                this.repCrudItems.DataSource = CrudList;
                this.repCrudSelectItems.DataSource = CrudList;
            }
            else
            {
                this.repCrudItems.DataSource = from o in CrudList
                                          orderby o.Value
                                          select o;
                this.repCrudSelectItems.DataSource = from o in CrudList
                                                orderby o.Value
                                                select o;
            }
            
            repCrudSelectItems.DataBind();
            repCrudItems.DataBind();
        }
    }

    /// <summary>
    /// A plain field that is not kept in ViewState, so on a postback it starts as false and the
    /// parameterless overload sorts unless the host sets it again.
    /// </summary>
    public bool _dontSort = false;

    public void LoadCrudList(Dictionary<string, string> crudList)
    {
        _dontSort = false;
        LoadCrudList(crudList, _dontSort);
    }

    /// <summary>
    /// Rebinds the stored list so the repeaters render with the current selectedKey; it does
    /// nothing if no list has been loaded.
    /// </summary>
    public void LoadCrudList()
    {
        if (CrudList != null)
            LoadCrudList(CrudList, _dontSort);
    }
    #endregion

    /// <summary>
    /// Templates are instantiated here, before view state and posted data are loaded, so the
    /// controls inside them get their posted values and events.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        if (main != null) main.InstantiateIn(this.phMain);
        if (bottom != null) bottom.InstantiateIn(this.phBottom);
        if (filterBottom != null) filterBottom.InstantiateIn(this.phFilterBottom);
        if (filterTop != null) filterTop.InstantiateIn(this.phFilterTop);
        if (filterTopAutoCombo != null) filterTopAutoCombo.InstantiateIn(this.phFilterTopAutoCombo);
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
    }


    protected override void OnDataBinding(EventArgs e)
    {
        base.OnDataBinding(e);
    }

    /// <summary>
    /// On a postback, a non-empty hfId re-enables update and delete. On a first request, the 'sk'
    /// query value that Redirect adds after an update reselects that item.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        if (IsPostBack)
        {
            if (hfId.Value != "")
            {
                btnUpdate.Enabled = true;
                btnDeleteDialog.Enabled = true;
            }
        }
        else
        {
            selectedKey = Request.QueryString["sk"];
            if (!String.IsNullOrEmpty(selectedKey))
                SelectItem(selectedKey);
        }

        btnAdd.Enabled = VisibleBtnAdd;
        btnAdd2.Enabled = VisibleBtnAdd;

        divNoRightsWarning.Visible = !VisibleBtnAdd;
    }

    #region PostBack

    /// <summary>
    /// Expects exactly one colon: 'crudItemClick:42' selects key 42, while 'crudItemClick:a:b'
    /// splits into three parts and is ignored, as are empty arguments and unknown commands.
    /// </summary>
    public void RaisePostBackEvent(String eventArgument)
    {
        if (String.IsNullOrEmpty(eventArgument))
            return;

        string[] eventArgs = eventArgument.Split(':');
        if (eventArgs.Length != 2)
            return;

        switch (eventArgs[0])
        {
            case "crudItemClick":
                SelectItem(eventArgs[1]);
                break;
        }
    }

    #endregion

    /// <summary>
    /// The host's select handler runs before hfId is set, so hfId still holds the previous key
    /// while the handler runs. Rebinding last makes the list render with the new selection.
    /// </summary>
    private void SelectItem(string key)
    {
        divNewInfo.Visible = false;
        selectedKey = key;

        if (OnCrudSelelectItem != null)
            OnCrudSelelectItem(selectedKey);

        hfId.Value = selectedKey;
        btnUpdate.Enabled = true;
        btnDeleteDialog.Enabled = true;

        LoadCrudList();
    }

    /// <summary>
    /// Returns '1' or '0' as text; it only matches during a request where selectedKey was set by
    /// SelectItem.
    /// </summary>
    public string IsSelected(string key)
    {
        if (selectedKey == key)
            return "1";
        else
            return "0";
    }

    /// <summary>
    /// The redirect keeps the raw URL but forces an .aspx extension, so '/p/list.aspx?sk=5' becomes
    /// '/p/list.aspx' and the selection key is dropped. Without the redirect, the page re-renders
    /// with hfId unchanged.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        if (OnCrudDelete != null)
            OnCrudDelete(hfId.Value);

        if (!String.IsNullOrEmpty(this.LogDeleteSubject))
            EventLogManager.Instance.AddLogDelete(this.LogDeleteSubject, this.LogDeleteMsg);

        if (this.UpdateSuccessDoRedirect)
        {
            GlobalFunctions.SetDefaultSuccessMessage();
            Response.Redirect(Path.ChangeExtension(Request.RawUrl, "aspx"));
        }
    }

    /// <summary>
    /// Runs the host's update handler, then logs a change and an insert, each only if its subject
    /// is set, so one click can write both entries.
    /// </summary>
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        string msg = "";
        if (!String.IsNullOrEmpty(this.StatusMsg))
            msg = this.StatusMsg;

        divNewInfo.Visible = false;

        if (OnCrudUpdate != null)
            OnCrudUpdate(hfId.Value);

        if (!String.IsNullOrEmpty(this.LogUpdateSubject))
            EventLogManager.Instance.AddLogChange(this.LogUpdateSubject, this.LogUpdateMsg, null, null);

        if (!String.IsNullOrEmpty(this.LogAddSubject))
            EventLogManager.Instance.AddLogInsert(this.LogAddSubject, this.LogAddMsg);

        Redirect(msg);
    }

    /// <summary>
    /// Redirects with 'sk' set to the current key so the item is reselected on the next load; an
    /// empty key redirects without it. Without UpdateSuccessDoRedirect, it only re-enables the
    /// update button.
    /// </summary>
    private void Redirect(string msg)
    {
        if (this.UpdateSuccessDoRedirect)
        {
            if(msg == "")
                GlobalFunctions.SetDefaultSuccessMessage();
            else
                GlobalFunctions.SetSuccessMessage(msg);

            if (hfId.Value != "")
                GlobalFunctions.RedirectSuccess("sk", hfId.Value);
            else
                GlobalFunctions.RedirectSuccess();
        }

        btnUpdate.Enabled = true; 
    }

    /// <summary>
    /// Because hfId is cleared before the add event fires, a following update passes an empty key
    /// to OnCrudUpdate, and Redirect omits 'sk'.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        divNewInfo.Visible = false;
        btnUpdate.Enabled = true;
        hfId.Value = "";
        
        LoadCrudList();

        if (OnCrudAdd != null)
            OnCrudAdd();
    }
}
