/*
 * Lets a company pick its collective union agreement. Page_Load fills the dropdown from
 * UnionDealList and then selects the company's current agreement, and the static web method saves
 * a new choice for the current user's company. The "-1" entry stands for using the main agreement.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;

using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;
using System.Globalization;

public partial class Ajax_UnionDealUpdate : System.Web.UI.Page {
    private SalaryManager salm = SalaryManager.Instance;

    protected void Page_Load(object sender, EventArgs e) {
        // The list must be bound before LoadUnionDeals runs, because selecting a value uses
        // FindByValue on the items already bound.
        LoadUnionDealList();
        LoadUnionDeals();
    }

    [WebMethod]
    public static string UpdateUnionDealForCompany(string fkUnionDealId) {
        CompanyManager cm = CompanyManager.Instance;

        if (!String.IsNullOrEmpty(fkUnionDealId) && fkUnionDealId != "-1") {
            if (cm.SetCompanyUnionDealFk(fkUnionDealId, IxbeDex.CurrentUser.CompanyId))
                return "ok";
            else
                return "Kollektivavtal kunde inte uppdateras - Kontakta support";
        }
        else {
            return "Inget nytt kollektivavtal valt - Behåller det gamla.";
        }
    }

    private void LoadUnionDealList() {
        ddlCompanyUnionDeal.DataSource = UnionDealList;
        ddlCompanyUnionDeal.DataTextField = "dealName";
        ddlCompanyUnionDeal.DataValueField = "pkId";
        ddlCompanyUnionDeal.DataBind();
    }

    private void LoadUnionDeals() {
        tblCompany company = IxbeDex.CurrentCompany.GetCompany();
        // Stays "-1", which selects the main-agreement entry, when the current company cannot be
        // loaded.
        string ud = "-1";
        if (company != null)
            ud = company.fkUnionDealId.ToString(CultureInfo.InvariantCulture);
        // The selection is only changed when the stored id matches a listed agreement, so an id
        // not in the list keeps the dropdown's default item.
        if (ddlCompanyUnionDeal.Items.FindByValue(ud) != null)
            ddlCompanyUnionDeal.SelectedValue = ud;
    }

    private List<tblUnionDeal> _unionDealList;
    /// <summary>
    /// Built once per page instance: the main-agreement entry with pkId -1 always comes first,
    /// followed by the active agreements.
    /// </summary>
    public List<tblUnionDeal> UnionDealList {
        get {
            if (_unionDealList == null) {
                _unionDealList = new List<tblUnionDeal>();
                _unionDealList.Add(new tblUnionDeal {
                    pkId = -1,
                    dealName = "-- Använd huvudavtal --"
                });
                _unionDealList.AddRange(salm.GetAllActiveUnionDealList());
                return _unionDealList;
            }
            return _unionDealList;
        }
    }
}
