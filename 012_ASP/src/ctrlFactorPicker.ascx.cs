using System;
using System.Globalization;
using System.Web.UI;

/// <summary>
/// Factor picker of a time-class row: the factor is posted in the field named
/// ID + "_hf" + NameAppend, the field the event-type editor reads from Request.Form.
/// </summary>
public class ctrl_inner_ctrlFactorPicker : System.Web.UI.UserControl
{
    private string _Value;
    public string Value
    {
        set { _Value = value; }
        get
        {
            if (String.IsNullOrEmpty(_Value))
                return 1.ToString(CultureInfo.InvariantCulture);
            return _Value;
        }
    }

    public string Disabled { get; set; }

    private string _NameAppend;
    public string NameAppend
    {
        set { _NameAppend = value; }
        get { return _NameAppend ?? ""; }
    }

    public string HiddenFieldName
    {
        get { return ID + "_hf" + NameAppend; }
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        if (IsPostBack && Request.Form[HiddenFieldName] != null)
            _Value = Request.Form[HiddenFieldName];
    }
}
