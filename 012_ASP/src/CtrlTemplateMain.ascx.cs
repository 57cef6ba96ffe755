/*
 * A single-column layout user control. With ParseChildren(true), the markup supplies MainTemplate
 * and ButtonsTemplate as inner properties, and during init each template that is present is
 * instantiated into phMain or phButtons. TitleMain and Width are plain strings that the markup
 * displays; Width defaults to "400px".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

[ParseChildren(true)]
public partial class ctrl_templates_CtrlTemplateMain : System.Web.UI.UserControl
{
    public string TitleMain = "";
    public string Width = "400px";

    protected void Page_Load(object sender, EventArgs e)
	{
		
	}

	[PersistenceMode(PersistenceMode.InnerProperty)]
	[TemplateContainer(typeof(TemplateControl))]
	[TemplateInstance(TemplateInstance.Single)]
	public ITemplate ButtonsTemplate
	{
		get { return buttons; }
		set { buttons = value; }
	}

	[PersistenceMode(PersistenceMode.InnerProperty)]
	[TemplateContainer(typeof(TemplateControl))]
	[TemplateInstance(TemplateInstance.Single)]
	public ITemplate MainTemplate
	{
		get { return main; }
		set { main = value; }
	}

	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);
		// Templates are built after base.OnInit and before view state loads, so their controls
		// keep state across postbacks; a null template leaves its placeholder empty.
		if (main != null) main.InstantiateIn(phMain);
		if (buttons != null) buttons.InstantiateIn(phButtons);
	}

    #region properties

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    private ITemplate buttons;
    private ITemplate main;

    #endregion
}
