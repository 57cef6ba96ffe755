/*
 * A user control for list-and-edit pages. It shows a key-to-name dictionary in the repCrudItems
 * drop-down and tracks the chosen key in both selectedKey and the hidden field hfId. The actual
 * select, add, update, delete and rename work is left to the hosting page through events. Each
 * button handler raises its event and may write an event log entry. When UpdateSuccessDoRedirect
 * is set, it then redirects with the key in the "sk" query parameter. OnLoad reads "s", "msg" and
 * "nin" back from the query string to reopen the add dialog with an error, and OnPreRender turns
 * the current selection into button state.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ixnerix.BusinessLogic;

public partial class ctrl_templates_CtrlTemplateCrudList : System.Web.UI.UserControl, IPostBackEventHandler
{
    public delegate void onCrudAdd();
    public delegate void onCrudUpdate(string key);
    public delegate void onCrudSelelectItem(string key);
    public delegate void onCrudDelete(string key);
    public delegate void onCrudChangeName(string key);
    public event onCrudAdd OnCrudAdd;
    public event onCrudDelete OnCrudDelete;
    public event onCrudUpdate OnCrudUpdate;
    public event onCrudSelelectItem OnCrudSelelectItem;
    public event onCrudChangeName OnCrudChangeName;

	public string LogAddMsg { get; set; }
	public string LogAddSubject { get; set; }
	public string LogDeleteMsg { get; set; }
	public string LogDeleteSubject { get; set; }
	public string LogUpdateMsg { get; set; }
	public string LogUpdateSubject { get; set; }
	public string StatusMsg { get; set; }

    public string selectedKey = "";
    public string TitleLeft = "";
    public string TitleMain = "";
    public string DeleteText = "Bekräfta borttagning";
    /// <summary>
    /// Raw HTML attribute text that OnPreRender writes into literals; an empty string leaves the
    /// matching button enabled.
    /// </summary>
    public string DisableBtnDelete = "disabled='disabled'";
    public string DisableBtnChangeName = "disabled='disabled'";
    public string DisableBtnAdd = "";
    /// <summary>
    /// Set to 1 by OnLoad when the add dialog must be shown again with an error message.
    /// </summary>
    public int showAddNewDialog = 0;
    public bool UpdateSuccessDoRedirect = false;
    public string addNewDialogMessage = "";

    [PersistenceMode(PersistenceMode.InnerProperty)]
    [TemplateContainer(typeof(TemplateControl))]
    [TemplateInstance(TemplateInstance.Single)]
    public ITemplate MainTemplate
    {
        get { return main; }
        set { main = value; }
    }

    #region properties
    public Dictionary<string, string> CrudList
    {
        get
        {
            // Lazily restored from view state, so the list survives postbacks; it is null until it
            // has been set at least once.
            if (_CrudList == null)
                if (this.ViewState["_CrudList"] != null)
                    _CrudList = this.ViewState["_CrudList"] as Dictionary<string, string>;
            return _CrudList;
        }
        set
        {
            _CrudList = value;
            this.ViewState["_CrudList"] = value;
        }
    }
    #endregion

    public string DisplayForm
    {
        get 
        {
            // The inverse of the new-item panel: the form is hidden while divNewInfo is visible.
            if (divNewInfo.Visible)
                return "hidden";
            return "visible";
        }
    }

    /// <summary>
    /// When selectedKey is empty it falls back to the "sk" query value. The list is filled with a
    /// "-1" placeholder item followed by the entries sorted by name. For example, {"7":"B","3":"A"}
    /// gives the items placeholder, A(3), B(7).
    /// </summary>
    public void LoadCrudList(Dictionary<string, string> crudList)
    {
        if (selectedKey == "")
            selectedKey = Request.QueryString["sk"];
        CrudList = crudList;
        repCrudItems.Items.Add(new ListItem("- Välj rullning -", "-1"));
            foreach (var o in CrudList.OrderBy(o => o.Value))
                repCrudItems.Items.Add(new ListItem(o.Value, o.Key));
        repCrudItems.DataBind();
        try
        {
            if (selectedKey != null && selectedKey != "" && crudList.Count > 0)
                if (crudList.ContainsKey(selectedKey))
                    repCrudItems.SelectedValue = selectedKey;
                else
                {
                    // An unknown key falls back to the first key in dictionary enumeration order,
                    // not the first item in sorted order. In the example, that is "7" if it was
                    // inserted first. hfId and selectedKey are set to match it.
                    repCrudItems.SelectedValue = crudList.Keys.ElementAt(0);
                    hfId.Value = crudList.Keys.ElementAt(0);
                    selectedKey = crudList.Keys.ElementAt(0);
                }
        }
        catch (Exception)
        {
        }
       
    }

    /// <summary>
    /// Rebinds from the stored CrudList through DataSource; btnAdd_Click uses it after the page has
    /// handled the add.
    /// </summary>
    public void LoadCrudList()
    {
        repCrudItems.DataSource = CrudList.OrderBy(o => o.Value);
        repCrudItems.DataBind();
    }

    #region init/load

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        if (main != null) main.InstantiateIn(phMain);
    }

	protected override void OnLoad(EventArgs e)
	{
        base.OnLoad(e);

        string status = Request.QueryString["s"];
        string msg = Request.QueryString["msg"];
        string nin = Request.QueryString["nin"];
        // A non-empty msg is HTML-encoded before it is shown. nin refills the new-item textbox
        // only when msg is also present.
        if (!string.IsNullOrEmpty(status) && status == "2")
        {
            if (!string.IsNullOrEmpty(msg))
                addNewDialogMessage = HttpUtility.HtmlEncode(msg);

            if (!string.IsNullOrEmpty(msg))
                tbNewItem.Text = nin;

            phErrorMsg.Visible = true;
            lblErrorMsg.Text = HttpUtility.HtmlEncode(msg);
            showAddNewDialog = 1;
        }
    }
    #endregion

    protected override void OnDataBinding(EventArgs e)
    {
        base.OnDataBinding(e);
    }

    protected override void OnPreRender(EventArgs e)
    {
        // Update starts disabled. On a postback it is enabled only when hfId holds a key and the
        // drop-down is not on the "-1" placeholder. On a first request it is enabled when
        // selectedKey is set, after SelectItem has raised the select event.
        btnUpdate.Enabled = false;
        base.OnPreRender(e);
        if (IsPostBack)
            if (hfId.Value != "" && repCrudItems.SelectedValue != "-1")
            {
                DisableBtnDelete = "";
                DisableBtnChangeName = "";
                btnUpdate.Enabled = true;
            }
            else
            {
                DisableBtnDelete = "disabled='disabled'";
                DisableBtnChangeName = "disabled='disabled'";
            }
        else if (!string.IsNullOrEmpty(selectedKey))
        {
            SelectItem(selectedKey);
            btnUpdate.Enabled = true;
        }

        // The literals are filled only after the decisions above, so the rendered attributes match
        // the final selection.
        litDisableBtnDelete.Text = DisableBtnDelete;
        litDisableBtnDelete.DataBind();
        litDisableBtnAdd.Text = DisableBtnAdd;
        litDisableBtnAdd.DataBind();
        litDisableBtnAdd2.Text = DisableBtnAdd;
        litDisableBtnAdd2.DataBind();
        litDisableBtnChangeName.Text = DisableBtnChangeName;
        litDisableBtnChangeName.DataBind();
    }

    /// <summary>
    /// Expects "command:key", for example "crudItemClick:12", which selects key "12". A key that
    /// contains ':' splits into more than two parts and is ignored, as is any other command.
    /// </summary>
    public void RaisePostBackEvent(string eventArgument)
    {
        if (string.IsNullOrEmpty(eventArgument))
            return;

        string[] pp = eventArgument.Split(':');
        if (pp.Length != 2)
            return;

        switch (pp[0])
        {
            case "crudItemClick":
                SelectItem(pp[1]);
                break;
            default:
                break;
        }
    }

    private void SelectItem(string key)
    {
        divNewInfo.Visible = false;
        selectedKey = key;
        // The handler runs before hfId is updated, so during the event only selectedKey holds the
        // new key.
        if (OnCrudSelelectItem != null)
            OnCrudSelelectItem(selectedKey);
        hfId.Value = selectedKey;
        DisableBtnDelete = "";
        DisableBtnChangeName = "";
    }

    #region event handlers
    protected void btnDelete_Click(object sender, EventArgs e)
    {
		if (OnCrudDelete != null)
			OnCrudDelete(hfId.Value);

		if (!string.IsNullOrEmpty(LogDeleteSubject))
			EventLogManager.Instance.AddLogDelete(LogDeleteSubject, LogDeleteMsg);

		// Redirect receives an empty key, so it falls back to hfId and sends "sk=-1".
		hfId.Value = "-1";
		Redirect("", "");
    }

	protected void btnUpdate_Click(object sender, EventArgs e)
	{
		string msg = "";
		if (!string.IsNullOrEmpty(StatusMsg))
			msg = StatusMsg;
		// The selected item's name is stored in CurrentState before the update event fires, so the
		// handler can read it.
		if (repCrudItems.SelectedItem != null)
		    CurrentState.CurrentNewCrudItemName = repCrudItems.SelectedItem.Text;

		if (OnCrudUpdate != null)
			OnCrudUpdate(hfId.Value);

		// A change entry and an insert entry are written independently, depending on which log
		// subjects are set.
		if (!string.IsNullOrEmpty(LogUpdateSubject))
			EventLogManager.Instance.AddLogChange(LogUpdateSubject, LogUpdateMsg, null, null);

		if (!string.IsNullOrEmpty(LogAddSubject))
			EventLogManager.Instance.AddLogInsert(LogAddSubject, LogAddMsg);

		Redirect(msg, hfId.Value);
	}

	protected void btnAdd_Click(object sender, EventArgs e)
	{
        divNewInfo.Visible = false;
        // The new name travels to the OnCrudAdd handler through CurrentState. hfId is cleared, and
        // the list is rebound without any redirect.
        CurrentState.CurrentNewCrudItemName = tbNewItem.Text;
        hfId.Value = "";

		if (OnCrudAdd != null)
			OnCrudAdd();

        LoadCrudList();
	}

    private void Redirect(string msg, string pk)
    {
        // Does nothing unless UpdateSuccessDoRedirect is set. An empty msg uses the default
        // success message, and an empty pk falls back to the current hfId.
        if (UpdateSuccessDoRedirect)
        {
            if (msg == "")
                GlobalFunctions.AppendDefaultSuccessMessage();
            else
                GlobalFunctions.AppendSuccessMessage(msg);
			if (string.IsNullOrEmpty(pk))
				GlobalFunctions.RedirectSuccess("sk", hfId.Value);
			else
				GlobalFunctions.RedirectSuccess("sk", pk);			
        }
    }

	protected void ddlRepCrudItems_selectedIndexChanged(object sender, EventArgs e)
	{
        btnAdd.Enabled = true;
        SelectItem(repCrudItems.SelectedValue);
	}
    #endregion

    /// <summary>
    /// A write-only way for the hosting page to preset the selected key.
    /// </summary>
    public string SetHfId { set { hfId.Value = value; } }

    protected void btnChangeName_Click(object sender, EventArgs e)
    {
        // Exceptions from the rename handler are swallowed, which also skips the success redirect.
        try
        {
            CurrentState.CurrentNewCrudItemName = tbNewItem.Text;
            if (OnCrudChangeName != null)
                OnCrudChangeName(hfId.Value);

            Redirect("Namnet är nu ändrat.", "");
        }
        catch (Exception)
        {
        }
    }

    #region private vars
    private ITemplate main;
    private Dictionary<string, string> _CrudList = null;
    #endregion

	protected System.Web.Profile.DefaultProfile Profile
	{
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
	}

	protected ASP.global_asax ApplicationInstance
	{
        get { return (ASP.global_asax)Context.ApplicationInstance; }
	}
}
