/*
 * Binds the event-type templates the current user can pick from to a repeater on each page load.
 * Templates are kept only when active, not the constant empty name, not of the bookable-item
 * classification, and either tied to no schema or to the currently selected one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic.Administration;
using Ixnerix.DataAccessLayer;
using Ixnerix.Common;
using Ixnerix.BusinessLogic;
using System.Web.Services;


public class Ajax_V2_EventTemplates : Page, System.Web.SessionState.IRequiresSessionState
{
	protected Repeater repEventType;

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

    protected void Page_Load(object sender, EventArgs e)
    {
        
        LoadEventTypes();

    }

    private void LoadEventTypes()
    {
		List<tblEventType> tblEvents = SchemaManager.Instance.GetEventTypeTemplateFromCompanyId(IxbeDex.CurrentUser.CompanyId)
			.Where(e => e.Name != Constants.EMPTY_EVENTTYPE_NAME && e.isActive && e.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.BOOKABLE_ITEM_EVENT && (e.FkSchemaId == null || e.FkSchemaId == CurrentState.SelectedSchema))
			.OrderBy(x => x.Name)
			.ThenBy(y => y.TimeStart).ToList();

		// OrderBy is a stable sort, so templates with equal DisplayDate keep the
		// name-then-start-time order built above; the query runs when DataBind enumerates it.
		repEventType.DataSource = tblEvents.OrderBy(x => x.DisplayDate);
		repEventType.DataBind();
    }
}
