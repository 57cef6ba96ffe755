/*
 * Shows the current company's active event types for the selected schema in a repeater, or an
 * empty-list placeholder when none match. Page_Load binds the repeater to EventTypeList, which
 * queries and filters the types on first access and caches a non-empty result in _eventTypeList.
 * Per-item helpers turn a repeater index into either an image URL, built from that type's colour,
 * background and labels, or an even/odd row class.
 */
using System;
using System.Collections.Generic;
using Ixnerix.DataAccessLayer;
using System.Linq;
using System.Web.UI.WebControls;
using Ixnerix.BusinessLogic;


public class ctrl_schema_ctrlEventSelectList : System.Web.UI.UserControl
{
    private SchemaManager sm = SchemaManager.Instance;

    public DateTime StartDateTime = new System.DateTime();
    public DateTime EndDateTime = new System.DateTime();
    public List<tblEvent> EventList = new List<tblEvent>();

    protected PlaceHolder phEmptyList;
    protected PlaceHolder phCheckboxAll;
    protected Repeater eventData;

    private List<tblEventType> _eventTypeList;
    protected void Page_Load(object sender, EventArgs e)
    {

        try
        {
            // The list is null when no type passes the filter, and that case also shows the
            // placeholder.
            phEmptyList.Visible = EventTypeList == null || !EventTypeList.Any();
            eventData.DataSource = EventTypeList;
            eventData.DataBind();

        }
        catch (Exception ex)
        {
            // A failure while loading or binding is logged with the current web user and this
            // control's type name, and is not rethrown.
            Ixnerix.DataAccessLayer.DBErrorLog.Log(Ixnerix.BusinessLogic.Util.RetriveCurrentWebUser(), this.GetType().FullName, ex, sender, e);
        }
    }



    public List<tblEventType> EventTypeList
    {
        get
        {
            if (_eventTypeList == null)
            {
                // Keeps types that are active, whose name differs from EMPTY_EVENTTYPE_NAME, that
                // are not ghost-classified, and that either have no schema or belong to the
                // selected schema.
                List<tblEventType> filteredList = sm.GetEventTypeTemplateFromCompanyId(IxbeDex.CurrentUser.CompanyId)
                    .Where(e => e.Name != Ixnerix.Common.Constants.EMPTY_EVENTTYPE_NAME &&
                                e.isActive &&
                                e.FkEventTypeClassificationId != (int)Ixnerix.Common.Constants.EventTypeClassification.GHOST_EVENT
                                && (e.FkSchemaId == null || e.FkSchemaId == CurrentState.SelectedSchema))
                    .ToList(); 

                // Only a non-empty result is cached. When nothing matches, the field stays null,
                // so each later access queries again and returns null.
                if (filteredList.Any())
                    _eventTypeList = filteredList.OrderBy(x => x.DisplayDate).ToList();
            }
            return _eventTypeList;
        }
    }
    

    public List<string> EventStringList()
    {
        List<string> eventStringList = new List<string>();
        foreach (tblEventType et in EventTypeList)
        {
            String color = et.Color;
            String backgroundImage = et.BgImage;
            String typeName = et.Name;
            String secondLable = "";
            secondLable = et.DisplayDateLable;

            // Width and height are fixed at 115 and 32.
            String eventImage = string.Format("static/gfx/event/img/EventImg2.ashx?c={0}&p={1}&w={2}&h={3}&t={4}&l={5}", color, backgroundImage, "115", "32", secondLable, typeName);
            eventStringList.Add(eventImage);
        }
        return eventStringList;
    }

    public string GetImageLinkForEventTypeList(int containerIndex)
    {
        // Rebuilds every URL on each call and takes one, so containerIndex must be from zero to
        // the count minus one.
        return EventStringList()[containerIndex];        
    }


    public string CheckIfOddOrEven(int containerItemIndex)
    {        
        // Index 0 gives "even" and index 3 gives "odd".
        if (containerItemIndex % 2 == 0)
            return "even";
        return "odd";
    }


    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
}
