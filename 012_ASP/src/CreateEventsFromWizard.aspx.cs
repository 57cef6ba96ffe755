/*
 * Receives the wizard's time slots and selected items from client script and passes them, with a
 * date range and the current company, schema and user ids, to the object manager, which creates
 * the events. Each incoming slot is parsed into a start and an end time. The date range comes from
 * the slot dates, defaulting to today through six months ahead.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Ajax_taxi_CreateEventsFromWizard : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }

    [System.Web.Services.WebMethod]
    public static string CreateEvents(Ixnerix.BusinessObject.Taxiwizard.EventFromWizardViaAjax[] incomingObj, Ixnerix.BusinessObject.Taxiwizard.ItemFromTaxiWizard[] objectList)
    {
        System.Diagnostics.Stopwatch testSpeed = new System.Diagnostics.Stopwatch();
        testSpeed.Start();
        Ixnerix.BusinessLogic.ObjectManager om = new Ixnerix.BusinessLogic.ObjectManager();
        List<Ixnerix.BusinessObject.Taxiwizard.EventFromWizard> evtList = new List<Ixnerix.BusinessObject.Taxiwizard.EventFromWizard>();
        List<Ixnerix.BusinessObject.Taxiwizard.ItemFromTaxiWizard> itemList = new List<Ixnerix.BusinessObject.Taxiwizard.ItemFromTaxiWizard>();

        // dt starts six months ahead and is the end date passed on; each slot whose dates parse
        // overwrites fromDate and dt, so the last parseable slot decides the range.
        DateTime fromDate = DateTime.Today, toDate = DateTime.Today, dt = DateTime.Today.AddMonths(6);

        // Only the pkId of each item is copied over.
        foreach (var item in objectList)
            itemList.Add(new Ixnerix.BusinessObject.Taxiwizard.ItemFromTaxiWizard { pkId = item.pkId });

        foreach (var evt in incomingObj)
        {
            DateTime parsedDate;
            if (DateTime.TryParse(evt.FromDate, out parsedDate)) fromDate = parsedDate;
            if (DateTime.TryParse(evt.ToDate, out parsedDate)) dt = parsedDate;

            TimeSpan start, end;
            bool resultStart = TimeSpan.TryParse(evt.EventStart, out start);
            bool resultEnd = TimeSpan.TryParse(evt.EventEnd, out end);

            // One bad start or end time aborts the whole call before anything is created and
            // returns a message string.
            if (!resultStart || !resultEnd)
                return "Misslyckades att läsa in de angivna tiderna";


            Ixnerix.BusinessObject.Taxiwizard.EventFromWizard tempEvt = new Ixnerix.BusinessObject.Taxiwizard.EventFromWizard() { EventStart = start, EventEnd = end };
            evtList.Add(tempEvt);
        }

        Ixnerix.BusinessObject.Taxiwizard.EventListFromWizard eventList = new Ixnerix.BusinessObject.Taxiwizard.EventListFromWizard();
        eventList.eventList = evtList;
        eventList.CreateFromDate = fromDate;
        eventList.CreateToDate = dt;



        string userId = IxbeDex.CurrentCompany.CurrentBookableItemUser();
        string compId = IxbeDex.CurrentUser.CompanyId;
        string schemaId = CurrentState.CurrentTaxiSchema.pkId;
        string CreatedByUser = IxbeDex.CurrentCompany.CurrentRepeaterUser();

        testSpeed.Stop();


        // Creation happens in one call, after every slot has been parsed.
        om.CreateEventsForObjectsFromWizard(eventList, itemList, CreatedByUser, userId, compId, schemaId);

        return "hej";
    }
}
