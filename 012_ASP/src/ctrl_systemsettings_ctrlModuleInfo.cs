/*
 * Works out which product modules the current company has enabled and returns a marker string a
 * page can use for each module. The enabled product list is loaded once per control instance, on
 * first use, and reused by later checks.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using Ixnerix;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessObject;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;

public partial class ctrl_systemsettings_ctrlModuleInfo : System.Web.UI.UserControl
{
    private List<tblProduct> _activeProducts;
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    public string GetModuleStatus(string moduleName)
    {
        return GetModuleStatus(moduleName, "");
    }

    public string GetModuleStatus(string moduleName1, string moduleName2)
    {
        string moduleActive = "";
        // Returns "moduleActive" if either name matches an enabled product's Name exactly, and an
        // empty string otherwise.
        if (ActiveProducts.Any(p => p.Name == moduleName1 || p.Name == moduleName2)) moduleActive = "moduleActive";
        return moduleActive;
    }
    public List<tblProduct> ActiveProducts
    {
        get
        {
            // Loaded lazily on first read; assigning null through the setter makes the next read
            // query again.
            if (_activeProducts == null) _activeProducts = IxbeDex.CurrentCompany.GetCompany().tblProductMapping.Where(x => x.Enabled == true).Select(p => p.tblProduct).ToList();
            return _activeProducts;
        }
        set
        {
            _activeProducts = value;
        }
    }
}
