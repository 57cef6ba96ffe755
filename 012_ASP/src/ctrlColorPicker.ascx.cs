using System;
using System.Web.UI;

/// <summary>
/// Colour picker: the colour ("#RRGGBB") is posted in the field named ID + "_hf", the field the
/// pages read from Request.Form.
/// </summary>
public class ctrl_inner_ctrlColorPicker : System.Web.UI.UserControl
{
    private const string DefaultColor = "#FFFFFF";

    private string _Color;
    public string Color
    {
        set { _Color = value; }
        get { return _Color; }
    }

    /// <summary>
    /// The same colour as Color, under the name the older pages use.
    /// </summary>
    public string Value
    {
        set { Color = value; }
        get { return Color; }
    }

    public string Disabled { get; set; }

    public string HiddenFieldName
    {
        get { return ID + "_hf"; }
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        if (IsPostBack && Request.Form[HiddenFieldName] != null)
            _Color = Request.Form[HiddenFieldName];
    }

    public void ResetColorPicker()
    {
        _Color = DefaultColor;
    }

    /// <summary>
    /// The colour as the colour input writes it: lower-case "#rrggbb".
    /// </summary>
    public string InputColor
    {
        get
        {
            string c = String.IsNullOrEmpty(Color) ? DefaultColor : Color;
            if (!c.StartsWith("#"))
                c = "#" + c;
            return c.ToLowerInvariant();
        }
    }
}
