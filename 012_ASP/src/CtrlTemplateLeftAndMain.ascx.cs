/*
 * A layout user control with left, main and button areas. With ParseChildren(true), the markup
 * supplies LeftTemplate, MainTemplate and ButtonsTemplate as inner properties. During init, each
 * template that is present is instantiated into its own placeholder: phLeft, phMain or phButtons.
 * TitleLeft and TitleMain are plain strings that the markup displays. Profile and
 * ApplicationInstance give typed access to the current context's profile and application object.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

[ParseChildren(true)]
public partial class ctrl_templates_CtrlTemplateLeftAndMain : System.Web.UI.UserControl
{
    public string TitleLeft = "";
    public string TitleMain = "";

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

	[PersistenceMode(PersistenceMode.InnerProperty)]
	[TemplateContainer(typeof(TemplateControl))]
	[TemplateInstance(TemplateInstance.Single)]
	public ITemplate LeftTemplate
	{
		get { return left; }
		set { left = value; }
	}

	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);
		// Running after base.OnInit and before view state loads lets the created controls keep
		// state across postbacks; a missing template leaves its placeholder empty.
		if (left != null) left.InstantiateIn(phLeft);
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
    private ITemplate left;

    #endregion
}
