using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

/// <summary>
/// Time picker: an hour and a minute list whose choice is posted as "HH:mm" in the hidden field
/// named ID + "_hf" + NameAppend, the field the pages read from Request.Form.
/// </summary>
public class ctrl_inner_ctrlTimePicker : System.Web.UI.UserControl
{
    private string _Value;
    /// <summary>
    /// The time as "HH:mm". After a postback it holds the posted value until the page sets
    /// another.
    /// </summary>
    public string Value
    {
        set { _Value = value; }
        get
        {
            if (String.IsNullOrEmpty(_Value))
                return "00:00";
            return _Value;
        }
    }

    private string[] _DisplayHours;
    /// <summary>
    /// The hours offered ("00".."23"); all 24 when not set.
    /// </summary>
    public string[] DisplayHours
    {
        set { _DisplayHours = value; }
        get
        {
            if (_DisplayHours == null || _DisplayHours.Length == 0)
                return Enumerable.Range(0, 24).Select(h => h.ToString("00")).ToArray();
            return _DisplayHours;
        }
    }

    /// <summary>
    /// "disabled" to write the lists disabled, else empty.
    /// </summary>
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

    public string Hour
    {
        get { return Value.Length >= 2 ? Value.Substring(0, 2) : "00"; }
    }

    public string Minute
    {
        get { return Value.Length >= 5 ? Value.Substring(3, 2) : "00"; }
    }

    public IEnumerable<string> Hours
    {
        get
        {
            var hours = DisplayHours.ToList();
            if (!hours.Contains(Hour))
                hours.Insert(0, Hour);
            return hours;
        }
    }

    public IEnumerable<string> Minutes
    {
        get
        {
            var minutes = Enumerable.Range(0, 12).Select(m => (m * 5).ToString("00")).ToList();
            if (!minutes.Contains(Minute))
                minutes.Insert(0, Minute);
            return minutes;
        }
    }

    public string Selected(string item, string current)
    {
        return item == current ? "selected=\"selected\"" : "";
    }
}
