/*
 * Lets the user pick a schema of one SchemaType from the current user's company, grouped by
 * station, and stores the choice in CurrentState session values. Page_Load calls LoadGroups, which
 * binds every station that GetSchema finds schemas for. GetSchema reads SelectedValue, which may
 * fill in a default enabled schema and call setSchema. setSchema writes CurrentState, clears two
 * session entries, raises DropDownListChange and redirects to the same URL. A postback reaches
 * RaisePostBackEvent, which reads the posted ddlSchema value and calls setSchema.
 */
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using ASP;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Linq;

public class ctrl_inner_ctrlTaxiSchemaPicker : UserControl, IPostBackEventHandler
{
    /// <summary>
    /// Bound by LoadGroups to the stations that have at least one schema of the current type.
    /// </summary>
    protected Repeater repStations;
    /// <summary>
    /// Holds the chosen schema id for this request; empty means SelectedValue must work out a
    /// choice from CurrentState.
    /// </summary>
    protected HiddenField ddlSchemaSelectedValue;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected global_asax ApplicationInstance
    {
        get { return (global_asax)Context.ApplicationInstance; }
    }

    public delegate void DropDownListChangeHandler(string selectedValue);
    /// <summary>
    /// Raised by setSchema with the new schema id before the redirect, so handlers run on this
    /// request.
    /// </summary>
    public event DropDownListChangeHandler DropDownListChange;

    private SchemaManager sm = SchemaManager.Instance;

    /// <summary>
    /// Reading this can change state: it may pick a default schema, write CurrentState and redirect
    /// through setSchema.
    /// </summary>
    public string SelectedValue
    {
        get
        {
            if (string.IsNullOrEmpty(ddlSchemaSelectedValue.Value))
            {
                try
                {
                    // && binds tighter than ||, so this is (level 100, a stored schema, and that
                    // schema disabled) or no stored schema at all. A stored id missing from
                    // FullList throws here, and the catch returns "".
                    if (
                           ((tblUsers)IxbeDex.CurrentUser.User).UserLevel == 100
                        && ((tblUsers)IxbeDex.CurrentUser.User).UserLevel.HasValue
                        && !string.IsNullOrEmpty(CurrentState.SelectedTaxiSchema)
                        && !FullList.Where(f => f.pkId == CurrentState.SelectedTaxiSchema).FirstOrDefault().IsEnabled
                        || string.IsNullOrEmpty(CurrentState.SelectedTaxiSchema)
                   )
                    {
                        if (this.FullList == null || this.FullList.Count == 0)
                            return "";
                        else
                        {
                            // The default is the first enabled schema in FullList's name order; if
                            // none is enabled the indexer throws and the getter returns "".
                            ddlSchemaSelectedValue.Value = this.FullList.Where(f => f.IsEnabled).ToList()[0].pkId;
                            CurrentState.SelectedTaxiSchema = ddlSchemaSelectedValue.Value;

                            CurrentState.CurrentTaxiSchema = this.FullList.Where(f => f.IsEnabled).ToList()[0];
                            CurrentState.SelectedSchema = ddlSchemaSelectedValue.Value;
                            CurrentState.CurrentSchema = this.FullList.Where(f => f.IsEnabled).ToList()[0];
                            // setSchema redirects to the same URL, so the page reloads with the
                            // new session values.
                            setSchema();
                        }
                    }
                    else
                        ddlSchemaSelectedValue.Value = CurrentState.SelectedTaxiSchema;
                }
                catch (Exception)
                {
                    // Callers treat "" as no selection, for example GetSchema then picks its
                    // station's first schema.
                    return "";
                }

            }
            else
            {
                // A value already in the hidden field, such as one posted back, is kept only if
                // FullList contains it; otherwise it is replaced by the first enabled schema.
                if (FullList == null || FullList.Count == 0)
                    return "";

                if (FullList.Where(e => e.pkId == ddlSchemaSelectedValue.Value).Count() < 1)
                {
                    ddlSchemaSelectedValue.Value = this.FullList.Where(f => f.IsEnabled).ToList()[0].pkId;
                    CurrentState.SelectedTaxiSchema = ddlSchemaSelectedValue.Value;

                    CurrentState.CurrentTaxiSchema = this.FullList.Where(f => f.IsEnabled).ToList()[0];
                    CurrentState.SelectedSchema = ddlSchemaSelectedValue.Value;
                    CurrentState.CurrentSchema = this.FullList.Where(f => f.IsEnabled).ToList()[0];
                    setSchema();
                }
            }

            return ddlSchemaSelectedValue.Value;
        }
        // Only the hidden field is written; CurrentState is updated later by Page_Load or
        // setSchema.
        set { ddlSchemaSelectedValue.Value = value; }
    }

    /// <summary>
    /// Returns schema ids of all schema types for the company, ordered by schema name.
    /// </summary>
    public string[] StationIds
    {
        get
        {
            return sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId).OrderBy(e => e.name).Select(i => i.pkId).ToArray();
        }
    }

    private string _schemaType;
    /// <summary>
    /// Defaults to "1"; set it before FullList is first read, because FullList caches its filtered
    /// result.
    /// </summary>
    public string SchemaType
    {
        get
        {
            if (_schemaType == null)
            {

                _schemaType = "1";
                return _schemaType;
            }
            else
                return _schemaType;
        }
        set { _schemaType = value; }
    }

    private List<tblSchema> _FullList;
    /// <summary>
    /// Loaded once per control instance, filtered to SchemaType and sorted by name.
    /// </summary>
    public List<tblSchema> FullList
    {
        get
        {
            if (_FullList == null)
                _FullList = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId)
                    .Where(e => e.FkSchemaType == SchemaType)
                    .OrderBy(s => s.name).ToList();

            return _FullList;
        }
    }

    private List<tblSchema> CurrentSchemaList;
    /// <summary>
    /// Takes a single station id. Results list enabled schemas first, then by name: B enabled, A
    /// disabled, C enabled gives B, C, A.
    /// </summary>
    public List<tblSchema> GetSchema(string stationIds)
    {
        CurrentSchemaList =
            FullList.Where(s => s.FkStationId == stationIds)
            .OrderBy(s => s.name).ToList();

        if (CurrentSchemaList != null)
            CurrentSchemaList =
                CurrentSchemaList.OrderBy(x => !x.IsEnabled).ThenBy(y => y.name).ToList();

        // Reading SelectedValue here can set a default and redirect; if it stays empty, this
        // station's first schema becomes the selection.
        if ((SelectedValue == "" && CurrentSchemaList != null && CurrentSchemaList.Count > 0))
            SelectedValue = CurrentSchemaList.FirstOrDefault().pkId;

        return CurrentSchemaList;
    }

    private bool? _IsOwnerSchema = null;
    /// <summary>
    /// Enabled schemas always count as owned. Otherwise users at level 500 or above get true,
    /// cached for later calls. Anyone else needs a row in the schema's owner mapping with their
    /// user id.
    /// </summary>
    public bool IsOwnerSchema(string pkId, bool isEnable)
    {
        if (isEnable)
            return true;

        if (_IsOwnerSchema != null)
            return _IsOwnerSchema.Value;

        if (((tblUsers)IxbeDex.CurrentUser.User).UserLevel >= 500 && ((tblUsers)IxbeDex.CurrentUser.User).UserLevel.HasValue)
        {
            _IsOwnerSchema = true;
            return _IsOwnerSchema.Value;
        }

        List<tblSchemaOwnerMapping> owners = sm.GetOwnersFromSchemaId(pkId);

        if (owners != null)
        {
            if (owners.Where(u => u.FkUserId == ((tblUsers)IxbeDex.CurrentUser.User).pkId).Count() > 0)
                return true;
        }

        return false;
    }

    /// <summary>
    /// LoadGroups runs first, so GetSchema has already read SelectedValue and may have redirected.
    /// A non-empty SelectedValue is then copied into CurrentState in both branches.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        LoadGroups();

        if (string.IsNullOrEmpty(CurrentState.SelectedTaxiSchema))
        {
            if (string.IsNullOrEmpty(SelectedValue)) return;
            else
            {
                CurrentState.SelectedTaxiSchema = SelectedValue;
                CurrentState.SelectedSchema = SelectedValue;
                CurrentState.CurrentSchema = CurrentState.CurrentTaxiSchema;
            }
        }
        else
        {
            if (!string.IsNullOrEmpty(SelectedValue))
            {
                CurrentState.SelectedTaxiSchema = SelectedValue;
                CurrentState.SelectedSchema = SelectedValue;
                CurrentState.CurrentSchema = CurrentState.CurrentTaxiSchema;
            }

        }
    }

    /// <summary>
    /// With no stations, a system error message linking to Stationer.aspx is set and the repeater
    /// is left unbound.
    /// </summary>
    public void LoadGroups()
    {
        List<tblStation> stations = sm.ListAllStationsByCompanyId(IxbeDex.CurrentUser.CompanyId);
        List<tblStation> tempList = new List<tblStation>();

        if (stations == null || stations.Count == 0)
        {
            GlobalFunctions.SetSystemErrorMessage("Stationer saknas<br>Tryck <a href='Stationer.aspx'>här</a> för att lägga till stationer ");
            return;
        }
        else
        {
            foreach (var fu in stations)
                if (GetSchema(fu.pkId).Count != 0)
                    tempList.Add(fu);
        }

        repStations.DataSource = tempList.OrderBy(e => e.name);
        repStations.DataBind();
    }

    private void setSchema()
    {
        // SelectedValue is read again here, so these values match what the getter settled on.
        CurrentState.SelectedTaxiSchema = this.SelectedValue;
        CurrentState.SelectedSchema = this.SelectedValue;
        // Clears the user and object selections kept in session, so none from the previous schema
        // remain.
        Session.Remove("SelectedUsers");
        Session.Remove("SelectedObjects");

        if (DropDownListChange != null)
            DropDownListChange(SelectedValue);

        // Redirecting to the raw URL turns the postback into a fresh GET with the new selection. No thread abort
        // (Response.End): SelectedValue calls this inside a catch (Exception), where under Mono the abort leaks into
        // a later request (502); the request completes instead and the page is not rendered behind the redirect.
        Response.Redirect(Request.RawUrl, false);
        Context.ApplicationInstance.CompleteRequest();
        Page.Visible = false;
    }

    /// <summary>
    /// Accepts only arguments of the form name:value with exactly two parts: "setSchema:x" is
    /// handled, while "a:b:c" and unknown names are ignored. The value part is not used.
    /// </summary>
    public void RaisePostBackEvent(string eventArgument)
    {
        if (string.IsNullOrEmpty(eventArgument)) return;

        string[] args = eventArgument.Split(':');
        if (args.Length != 2) return;

        switch (args[0])
        {
            case "setSchema":
                // The schema id comes from the posted ddlSchema form field; it is written to the
                // hidden field directly and again through the setter.
                SelectedValue = ddlSchemaSelectedValue.Value = Request.Form["ddlSchema"];

                setSchema();
                break;
        }
    }

    /// <summary>
    /// Returns the attribute text for the option that matches SelectedValue.
    /// </summary>
    public string IsSelected(string pkId)
    {
        if (pkId == SelectedValue) return "selected=\"selected\"";
        return "";
    }

    /// <summary>
    /// Disabled schemas are marked with "*" in the rendered list.
    /// </summary>
    public string IsActive(bool isEnabled)
    {
        if (isEnabled) return "";
        return "*";
    }
}
