/*
 * Fills the company name, organisation number, workplace address and workplace name shown for the
 * staff timer. For a specific station, the station's own details are used when it has a workplace
 * address. Otherwise the company's staff timer info is used as a fallback. If that is also
 * missing, only the company name is filled in and the other three fields show an error message.
 */
using Ixnerix.BusinessLogic;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Ajax_stafftimer_stationInfo : System.Web.UI.Page
{
    /// <summary>
    /// Taken from the "stationid" query value. An empty value or "alla" means no single station.
    /// </summary>
    public string stationId;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        stationId = Request.QueryString["stationid"];
        LoadCompanyInfo();
    }

    private void LoadCompanyInfo()
    {
        if (!String.IsNullOrEmpty(stationId) && stationId != "alla")
        {
            // enskild station
            Ixnerix.DataAccessLayer.tblStation s = SchemaManager.Instance.ListAllStationsByCompanyId(IxbeDex.CurrentUser.CompanyId).FirstOrDefault(st => st.pkId == stationId);
            // The station's details count as filled in only when workplaceAddress is non-empty;
            // the other station fields are not checked.
            if (s != null && !String.IsNullOrEmpty(s.workplaceAddress))
            {
                //uppdatera med ifyllda station info
                UpdateFieldsFromStation(s);
            }
            else // saknas stationsinfo
            {
                //uppdatera med ifyllda företagsinfo
                if (AttemptUpdateFieldsFromStaffTimerInfo())
                {
                    return;
                }
                else
                {
                    // samt felmeddelande på övriga fält (!)
                    UpdateFieldsWithWarning();
                }
            }
        }
        else
        {
            //uppdatera med ifyllda företagsinfo
            if (!AttemptUpdateFieldsFromStaffTimerInfo())
                // samt felmeddelande på övriga fält (!)
                UpdateFieldsWithWarning();
        }
    }

    private void UpdateFieldsWithWarning()
    {
        // The company name always comes from the current company, so only the three other fields
        // carry the warning markup.
        tbCompanyName.Text = IxbeDex.CurrentCompany.GetCompany().Name;
        tbOrgnr.Text = "<span class='ui-state-error'>Ingen information finns</span>";
        tbWorkplaceAddress.Text = "<span class='ui-state-error'>Ingen information finns</span>";
        tbWorkplaceName.Text = "<span class='ui-state-error'>Ingen information finns</span>";
    }

    private void UpdateFieldsFromStation(Ixnerix.DataAccessLayer.tblStation station)
    {
        tbCompanyName.Text = station.legalName;
        tbOrgnr.Text = station.organizationNumber;
        // Address parts are joined with single spaces, so an empty zip code or city leaves extra
        // spaces in the text.
        tbWorkplaceAddress.Text = station.workplaceAddress + " " + station.workplaceZipCode + " " + station.workplaceCity;
        tbWorkplaceName.Text = station.alias;
    }

    private void UpdateFieldsFromStaffTimerInfo(Ixnerix.DataAccessLayer.tblCompanyStaffTimerInfo csti)
    {
        tbCompanyName.Text = csti.name;
        tbOrgnr.Text = csti.organizationNumber;
        tbWorkplaceAddress.Text = csti.workplaceAddress + " " + csti.workplaceZipCode + " " + csti.workplaceCity;
        tbWorkplaceName.Text = csti.workplaceName;
    }

    /// <summary>
    /// Returns true after filling the fields from the company info. Returns false without touching
    /// any field, so the caller can show the warning instead.
    /// </summary>
    private bool AttemptUpdateFieldsFromStaffTimerInfo()
    {
        Ixnerix.DataAccessLayer.tblCompanyStaffTimerInfo csti = CompanyManager.Instance.GetStaffTimerInfo(IxbeDex.CurrentUser.CompanyId);
        if (csti != null)
        {
            UpdateFieldsFromStaffTimerInfo(csti);
            return (true);
        }
        else
        {
            // not filled out
            return (false);
        }
    }
}
