/*
 * Renders the add-ons attached to an event's type. Page_Load reads an event id and an optional hex
 * colour from the query string. It loads the event and binds its type's add-ons, sorted by add-on
 * type id, to a repeater. For each row the markup can call GetEventAddonSelect, which builds an
 * HTML select from the active add-on types with the row's current type preselected. The type list
 * is fetched once per page instance through the lazy EventAddonTypes property and reused for every
 * row.
 */
using System;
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
using System.Collections.Generic;
using Ixnerix.Common;

public partial class ctrl_Components_EventAddonComponent : System.Web.UI.Page
{
    /// <summary>
    /// Background colour for the markup. It stays "white" unless the query string carries a valid
    /// hex colour.
    /// </summary>
    public string BColor = "white";
    private SchemaManager sm = SchemaManager.Instance;
    

    protected void Page_Load(object sender, EventArgs e)
    {
        string Eid = Request.QueryString["e"];
        string color = Request.QueryString["c"];

        // Every character must be a hex digit. "ff0000" becomes "#ff0000", while "red" or "#fff"
        // keeps the default.
        if (!string.IsNullOrEmpty(color) && color.All(Uri.IsHexDigit))
            BColor = "#" + color;

        // A missing id and "-1" both mean no event, and the repeater is then left unbound.
        if (!string.IsNullOrEmpty(Eid) && Eid != "-1")
        {
            tblEvent e1 = sm.RetrieveEventWithAllInfo(Eid);

            // An event with no type or no class leaves the repeater unbound as well.
            if (e1 == null || e1.tblEventType == null || e1.tblEventType.tblEventClass == null) return;

            List<tblEventAddon> eventAddons_ordered = e1.tblEventType.tblEventAddon.OrderBy(a => a.fkEventAddonTypeId).ToList();

            repEventAddon.DataSource = eventAddons_ordered;
            repEventAddon.DataBind();
        }
    }
    /// Generate "eventAddon" dropdown select list
    public string GetEventAddonSelect(int currentFkEventAddonType)
    {
        string selected = "";

        // Ids below 1, such as 0 or -1, mean no add-on is chosen, so the disabled placeholder is
        // preselected.
        if (currentFkEventAddonType < 1)
            selected = "selected='selected'";

        string eventTypeSelect = "";

        eventTypeSelect += "<select class='tb selEventAddon' style='width:200px; padding: 3px;'>";
        eventTypeSelect += "<option value='-1' disabled='disabled' " + selected + "> -- Välj ett tillägg -- </option>";

        eventTypeSelect += GenerateOptionsFromEventAddonTypeList(currentFkEventAddonType);

        // This trailing option carries the same value -1 as the placeholder but is not disabled,
        // so the user can pick it.
        eventTypeSelect += "<option value='-1'> -- Ta bort när passet uppdateras -- </option>";

        eventTypeSelect += "</select>";

        return eventTypeSelect;
    }
    /// Generating eventAddon html
    public string GenerateOptionsFromEventAddonTypeList(int fkEventAddonType)
    {
        string tmpSelectRow = "";

        foreach (tblEventAddonType s in EventAddonTypes)
        {
            string selected;

            // The option whose id equals the argument is marked selected. For 0 or -1 no option
            // matches.
            if (fkEventAddonType == s.id)
                selected = "selected='selected'";
            else
                selected = "";

            tmpSelectRow += "<option value='" + s.id + "' " + selected + ">" + s.name + "</option>";
        }
        return tmpSelectRow;
    }

    private List<tblEventAddonType> _eventAddonTypes;
    public List<tblEventAddonType> EventAddonTypes
    {
        set { _eventAddonTypes = value; }
        get
        {
            // Null means not yet loaded. Assigning null through the setter makes the next read
            // query again.
            if (_eventAddonTypes == null)
                _eventAddonTypes = sm.ListAllActiveEventAddons();

            return _eventAddonTypes;
        }
    }
}
