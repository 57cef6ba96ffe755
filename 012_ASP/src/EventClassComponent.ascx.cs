/*
 * Helpers called from the event class markup. One builds an HTML select of active event class
 * types with the current one preselected. Others return CSS display values and an invariant number
 * string for each row. The class type list is loaded lazily once per page instance and reused for
 * every call. Page_Load is empty, so all work happens when the markup calls these methods.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;

public partial class ctrl_Components_EventClassComponent : System.Web.UI.Page
{
    private SchemaManager sm = SchemaManager.Instance;
    private List<tblEventClassType> _eventClassTypes;

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    //Generate "Tidsklassificering"-dropdown select list
    public string GetEventClassSelect(int currentFkEventClassType)
    {
        string selected = "";

        // Ids below 1 mean no class is set, so the disabled placeholder option is preselected.
        if (currentFkEventClassType < 1)
            selected = "selected='selected'";

        string eventTypeSelect = "";

        eventTypeSelect += "<select class='tb selEventClass' style='width:200px;'>";
        eventTypeSelect += "<option value='-1' disabled='disabled' " + selected + "> -- Välj en timklassificering -- </option>";

        eventTypeSelect += GenerateOptionsFromEventClassTypeList(currentFkEventClassType);

        // This option has the same value -1 as the placeholder but stays selectable.
        eventTypeSelect += "<option value='-1'> -- Ta bort när passet uppdateras -- </option>";

        eventTypeSelect += "</select>";

        return eventTypeSelect;
    }

    public string DisplayTimepicker(int id)
    {
        // Returns a CSS display value. Class type 13 hides the time picker with "none"; every
        // other id shows it "inline".
        return id == 13 ? "none" : "inline";
    }

    public string UsesFactor(bool factor)
    {
        // True shows the factor input inline, and false hides it.
        return factor ? "inline" : "none";
    }

    //Generating html
    public string GenerateOptionsFromEventClassTypeList(int fkEventClassType)
    {
        string tmpSelectRow = "";

        foreach (tblEventClassType s in EventClassTypes)
        {
            string selected;

            // Only the option whose id equals the argument gets the selected attribute.
            if (fkEventClassType == s.id)
                selected = "selected='selected'";
            else
                selected = "";

            tmpSelectRow += "<option value='" + s.id + "' " + selected + ">" + s.name + "</option>";
        }
        return tmpSelectRow;
    }

    public List<tblEventClassType> EventClassTypes
    {
        set { _eventClassTypes = value; }
        get
        {
            // Loaded on first read. Setting null through the setter forces a reload.
            if (_eventClassTypes == null)
                _eventClassTypes = sm.ListAllActiveEventTypeClass();

            return _eventClassTypes;
        }
    }

    public static string SetTime()
    {
        // Both parts are fixed, so this always returns "00:00".
        string hour = "00";
        string minute = "00";
        return String.Format("{0}:{1}", hour, minute);
    }

    public string Factor(string id, double factor)
    {
        // Invariant culture keeps the dot as decimal separator. 1.5 becomes "1.5" even where the
        // current culture would print "1,5".
        return factor.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
