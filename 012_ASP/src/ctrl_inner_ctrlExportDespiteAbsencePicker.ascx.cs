/*
 * Holds display state for an export-despite-absence checkbox that its markup reads. Setting
 * Checked keeps _Checked, CheckedBool and IsChecked in step, while NameAppend always returns a
 * string.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;
using Ixnerix.DataAccessLayer;


public class ctrl_inner_ctrlExportDespiteAbsencePicker : System.Web.UI.UserControl
{

    #region Properties

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(Context.Profile)); }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(Context.ApplicationInstance));
        }
    }

    private string _Disabled;
    public string Disabled
    {
        set
        {
            _Disabled = value;
        }
        get
        {
            return _Disabled;
        }
    }

    private string _NameAppend;
    public string NameAppend
    {
        set { _NameAppend = value; }
        get
        {
            // Returning "" instead of null lets markup append this to a name without a null check.
            if (_NameAppend == null)
                return "";
            else
                return _NameAppend;
        }
    }

    private bool _Checked;
    public bool Checked
    {
        set {
            _Checked = value;
            // These two mirrors exist for the markup: IsChecked is "Checked" or null, so a null
            // value writes no attribute text.
            CheckedBool = _Checked;

            if (_Checked)
                IsChecked = "Checked";
            else
                IsChecked = null;
        
        }
        get
        {
            return _Checked;
        }
    }

    /// <summary>
    /// Writing this field directly does not update _Checked or IsChecked; only the Checked setter
    /// keeps the three values consistent.
    /// </summary>
    public bool CheckedBool;

    public string IsChecked;
    #endregion
}
