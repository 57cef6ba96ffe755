/*
 * Streams a payroll time export for the current company as a file download. Page_Load copies the
 * period, format key, union deal, name and station from the query string into fields, and
 * GeneratePageResponse picks one writer, which builds rows or XML from the cached EventList and
 * UserList and writes them straight to Response.OutputStream before the response is ended.
 * EventList, UserList, SchemaList and SchemaOwnerList are filled on first read and then kept, so
 * DateStart, DateEnd, CurrentUnionDealId and StationId must be set before any of them is touched.
 * Two XML formats are built in memory and copied out only after passing schema validation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Transactions;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Services;
using System.Xml;
using System.Xml.Serialization;
using App_Code;
using App_Code.Hogia;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.Export.ExportXML;
using static Ixnerix.BusinessLogic.Export.ExportXML.Personec;
using static Ixnerix.BusinessLogic.Export.ExportXML.PaxML;
using static Ixnerix.BusinessLogic.Export.ExportXML.Visma;
using Ixnerix.BusinessLogic.Export.Hogia;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using Ixnerix.DataAccessLayer.Salary;

public partial class Export_XMLexport2 : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Page method for script callers. Returns null unless both dates parse; otherwise it queries
    /// the period for the current user's company through SchemaManager's without-employee-number
    /// lookup and returns objects holding only first and last names.
    /// </summary>
    [WebMethod]
    public static object GetEmployeesWithEmployeeNumber(string from, string to, string uid)
    {
        if (!string.IsNullOrEmpty(from) && !string.IsNullOrEmpty(to))
        {
            DateTime datecompareFrom;
            bool dateChecked = DateTime.TryParse(from, out datecompareFrom);

            DateTime dateCompareTo;
            bool dateChecked1 = DateTime.TryParse(to, out dateCompareTo);

            var cUid = 0;
            int.TryParse(uid, out cUid);
            if (dateChecked)
            {
                if (dateChecked1)
                {
                    // The company comes from the logged-in user, not from a parameter.
                    var usersWithoutEmployeeNumber =
                        SchemaManager.Instance.GetEmployeesFromDateWithoutEmployeeNumber(
                            datecompareFrom, dateCompareTo,
                            IxbeDex.CurrentUser.CompanyId);
                    var usersWithExternalEmployeeNumber = usersWithoutEmployeeNumber.Select(usr => new ExternalEmpoyee
                    {
                        firstname = usr.FirstName,
                        lastname = usr.LastName
                    }).ToList();
                    return usersWithExternalEmployeeNumber;
                }
            }
        }
        // Reached when either date is absent or unparsable; callers must tell this null apart from
        // an empty list, which means the query found nobody.
        return null;
    }

    public string Cid;

    /// <summary>
    /// Set from the "uid" query value, or 0 when it does not parse. EventList keeps only events of
    /// this union deal, and WriteVismaTimeCode lists the OB values configured for it.
    /// </summary>
    public int CurrentUnionDealId;

    /// <summary>
    /// Stays DateTime.MinValue until Page_Load parses the "to" value; EventList, file names and the
    /// daily loop of the normal-hours export all read it.
    /// </summary>
    public DateTime DateEnd;

    /// <summary>
    /// Page_Load overwrites this with the "sid" query value, so an absent value leaves null. Null,
    /// empty and "-1" all mean no station filter in EventList.
    /// </summary>
    public string StationId = "-1";

    /// <summary>
    /// Overwritten in Page_Load with the "un" query value, reduced to alphanumerics, and used only
    /// in download file names; an absent value leaves nothing between the underscores.
    /// </summary>
    public string UnionDealName = "standard";
    /// <summary>
    /// Shared singleton used to load events and schemas.
    /// </summary>
    private readonly SchemaManager sm = SchemaManager.Instance;
    /// <summary>
    /// Used only when writing the TimeCodes section, to list the union deal's OB values.
    /// </summary>
    private readonly OBHelper obHelper = OBHelper.Instance;

    #region props

    /// <summary>
    ///     DateStart
    /// </summary>
    public DateTime DateStart = DateTime.Now;

    #endregion

    /// <summary>
    /// Backing field for Company, loaded on first read.
    /// </summary>
    private tblCompany _company;

    /// <summary>
    /// Cache for EventList; null means not yet loaded. Once loaded it is not refreshed when
    /// DateStart, DateEnd, the union deal or StationId change.
    /// </summary>
    private List<tblEvent> _eventList;

    private List<tblSchema> _schemaList;

    /// <summary>
    /// Cache of schema ids the current user owns, filled on the first read of SchemaOwnerList and
    /// used by the EventList filter.
    /// </summary>
    private List<string> _schemaOwnerList;

    /// <summary>
    /// Cache for UserList, derived from EventList on first read.
    /// </summary>
    private List<tblUsers> _userList;

    /// <summary>
    ///     Company
    /// </summary>
    public tblCompany Company
    {
        get
        {
            // Loaded from the current company on first read; assigning null through the setter
            // makes the next read load it again.
            if (_company == null)
                _company = IxbeDex.CurrentCompany.GetCompany();
            return _company;
        }
        set => _company = value;
    }

    /// <summary>
    ///     EventList
    /// </summary>
    public List<tblEvent> EventList
    {
        get
        {
            // Built once per page instance. The filter keeps events that are not deleted, whose
            // user has level 100 or more and an external employee number, that belong to
            // CurrentUnionDealId, whose type is neither time off nor a ghost event, and whose
            // schema the current user owns; the result is sorted by work start.
            if (_eventList == null)
            {
                var eventList = sm.GetEventFromDateIdAndCompanyForSalary(DateStart, DateEnd,
                    IxbeDex.CurrentUser.CompanyId);
                // Reading SchemaOwnerList here triggers SchemaList loading and one ownership check
                // per schema on the first pass.
                var foundInList = eventList.Where(e =>
                    !e.isDeletedMappedToRepeater && e.tblUsers.UserLevel >= 100 && e.tblUsers.UserLevel != null &&
                    e.FkUnionDealId == CurrentUnionDealId && !string.IsNullOrEmpty(e.tblUsers.ExternalEmployeeNumber) &&
                    e.tblEventType.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.TIME_OFF && e.tblEventType.FkEventTypeClassificationId != (int)Constants.EventTypeClassification.GHOST_EVENT &&
                    SchemaOwnerList.Contains(e.FkSchemaId))
                    .OrderBy(e => e.WorkStartDateTime).ToList();

                // When the company shows staff timers or time reports, only attested events go on
                // to payroll.
                if (IxbeDex.CurrentCompany.DisplayStaffTimer || IxbeDex.CurrentCompany.DisplayTimeReport)
                    foundInList = foundInList.Where(e => e.IsAttested).ToList();

                // Stored before the station step so the cache is set even when no station filter
                // applies.
                _eventList = foundInList;

                // The station filter runs only for a real station id and a non-empty list; it
                // compares the schema's station pkId with StationId as strings.
                if (!string.IsNullOrEmpty(StationId) && StationId != "-1" && foundInList != null &&
                    foundInList.Count > 0)
                {
                    foundInList = foundInList.Where(e => e.tblSchema.tblStation.pkId == StationId).ToList();
                    _eventList = foundInList;
                }
            }
            return _eventList;
        }
        set => _eventList = value;
    }

    public List<tblSchema> SchemaList
    {
        get
        {
            // All schemas of the current user's company, loaded on first read.
            if (_schemaList == null)
                _schemaList = sm.GetSchemaFromCompanyIdList(IxbeDex.CurrentUser.CompanyId);
            return _schemaList;
        }
        set => _schemaList = value;
    }

    /// <summary>
    /// Collects the pkId of each schema in SchemaList that the current user owns, in SchemaList
    /// order; the list is empty when SchemaList is null or nothing is owned.
    /// </summary>
    private List<string> GetOwnerListFromEventList()
    {
        var tmp = new List<string>();
        if (SchemaList != null)
            foreach (var s in SchemaList)
                if (IxbeDex.CurrentUser.IsOwnerSchema(s.pkId))
                    tmp.Add(s.pkId);
        return tmp;
    }

    /// <summary>
    /// Filled on first read and kept for the rest of the request.
    /// </summary>
    public List<string> SchemaOwnerList => _schemaOwnerList ?? (_schemaOwnerList = GetOwnerListFromEventList());

    /// <summary>
    ///     UserList
    /// </summary>
    public List<tblUsers> UserList
    {
        get
        {
            // Distinct users of the filtered events, compared with tblUsers' own equality, so
            // every export skips users without a qualifying event in the period.
            if (_userList == null)
                _userList = EventList.Select(e => e.tblUsers).Distinct().ToList();
            return _userList;
        }
        set => _userList = value;
    }

    #region File generator methods

    protected void Page_Load(object sender, EventArgs e)
    {
        // All parameters arrive in the query string; from, to and sys are required for any output.
        var dateStart = Request.QueryString["from"];
        var dateEnd = Request.QueryString["to"];
        var sysType = Request.QueryString["sys"];
        var unionDeal = Request.QueryString["uid"];
        // The raw name is cleaned only when present, because it ends up in the Content-Disposition
        // file name.
        UnionDealName = Request.QueryString["un"];
        if (!string.IsNullOrEmpty(UnionDealName))
            UnionDealName = Ixnerix.Common.Util.StripSwedishCharsAndMakeAlphaNumeric(UnionDealName);
        StationId = Request.QueryString["sid"];

        // On failure TryParse leaves 0, which then selects union deal 0 in the EventList filter.
        int.TryParse(unionDeal, out CurrentUnionDealId);
        // The writers run only when both dates parse and a format key is given; otherwise nothing
        // is written here. TryParse writes straight into DateStart and DateEnd, resetting
        // DateStart to MinValue when it fails, and DateEnd is not touched when DateStart already
        // failed.
        if (!string.IsNullOrEmpty(dateStart) && !string.IsNullOrEmpty(dateEnd))
            if (DateTime.TryParse(dateStart, out DateStart) && DateTime.TryParse(dateEnd, out DateEnd))
                if (!string.IsNullOrEmpty(sysType))
                    GeneratePageResponse(sysType, dateStart, dateEnd);
    }

    public void GeneratePageResponse(string typeOfExportFormat, string fromDate, string toDate)
    {
        // Anything buffered so far is dropped so that the download body holds only the export.
        Response.Clear();
        Response.ClearHeaders();
        Response.ContentType = "application/octet-stream";
        Response.ContentEncoding = Encoding.UTF8;
        Response.AddHeader("Accept-Ranges", "bytes");

        // Every response from here, whatever the format, carries a fileDownloadToken cookie that
        // expires five minutes later.
        var cookie = new HttpCookie("fileDownloadToken", "downloadInitiated");
        cookie.Expires = DateTime.Now.AddMinutes(5);
        Response.AppendCookie(cookie);

        string filename;
        // File names combine the format, UnionDealName and the period as culture-formatted short
        // dates; the "paxml", "hogiaschema" and "hogiaexceptions" names carry no dates.
        if (typeOfExportFormat == "visma")
        {
            filename = "tidexport_resursbokning_visma_" + UnionDealName + "_" + DateStart.ToShortDateString() + "_" +
                       DateEnd.ToShortDateString();
            Response.AddHeader("Content-Disposition", "attachment; filename=" + filename + ".tlu");
            WriteVismaXml("visma", Response.OutputStream);
        }
        else if (typeOfExportFormat == "grosstrans" && Ixnerix.BusinessLogic.Util.CompanyId() == "ed901031-2bf0-44db-9dd7-6a0ddeabd595")
        {
            filename = "tidexport_resursbokning_bruttotrans_" + UnionDealName + "_" + DateStart.ToShortDateString() + "_" +
                       DateEnd.ToShortDateString();
            Response.AddHeader("Content-Disposition", "attachment; filename=" + filename + ".txt");
            WritePersonecGrossTransWithAbsenceTxt(filename, Response.OutputStream);
        }
        else if (typeOfExportFormat == "grosstrans")
        {
            filename = "tidexport_resursbokning_bruttotrans_" + UnionDealName + "_" + DateStart.ToShortDateString() + "_" +
                       DateEnd.ToShortDateString();
            Response.AddHeader("Content-Disposition", "attachment; filename=" + filename + ".txt");
            WritePersonecGrossTransTxt(filename, Response.OutputStream);
        }
        else if (typeOfExportFormat == "absencetrans")
        {
            filename = "tidexport_resursbokning_frånvarotrans_" + UnionDealName + "_" + DateStart.ToShortDateString() +
                       "_" + DateEnd.ToShortDateString();
            Response.AddHeader("Content-Disposition", "attachment; filename=" + filename + ".txt");
            // Despite the method name this writes semicolon-separated text, matching the .txt
            // extension.
            WritePersonecAbsenceTransXml(filename, Response.OutputStream);
        }
        else if (typeOfExportFormat == "personec")
        {
            filename = "tidexport_resursbokning_personec_" + UnionDealName + "_" + DateStart.ToShortDateString() + "_" +
                       DateEnd.ToShortDateString();
            Response.AddHeader("Content-Disposition", "attachment; filename=" + filename + ".txt");
            WritePersonecGrossTransWithAbsenceTxt(filename, Response.OutputStream);
        }
        else if (typeOfExportFormat == "paxml")
        {
            filename = "tidexport_resursbokning_paxml_" + UnionDealName;
            Response.AddHeader("Content-Disposition", "attachment; filename=" + filename + ".xml");
            WritepaXml("paxml", Response.OutputStream);
        }
        else if (typeOfExportFormat == "hogiaschema")
        {
            filename = "tidexport_resursbokning_hogia_" + UnionDealName;
            Response.AddHeader("Content-Disposition", "attachment; filename=" + filename + ".txt");
            // This branch parses the raw query strings again instead of using DateStart and
            // DateEnd; Page_Load already proved they parse, so Parse does not throw here.
            WriteHogiaSchemaFile(Response.OutputStream, DateTime.Parse(fromDate), DateTime.Parse(toDate));
        }
        else if (typeOfExportFormat == "hogiaexceptions")
        {
            filename = "tidexport_resursbokning_hogiaxml_" + UnionDealName;
            Response.AddHeader("Content-Disposition", "attachment; filename=" + filename + ".xml");
            WriteHogiaXml(Response.OutputStream);
        }

        // Ends the request so no page markup follows the file. An unknown format key reaches here
        // with headers set but an empty body.
        Response.End();
    }

    /// <summary>
    /// Disposing the Windows-1252 StreamWriter also closes Response.OutputStream, so nothing more
    /// can be written after this method. The file is one header block followed by a Pstart … Pslut
    /// block for each user in UserList.
    /// </summary>
    public void WriteHogiaSchemaFile(Stream stream, DateTime startTime, DateTime endTime)
    {
        using (var writer = new StreamWriter(stream, Encoding.GetEncoding(1252)))
        {
            WriteHogiaSchemaFileHead(writer, "Namn");
            foreach (var user in UserList)
            {
                writer.WriteLine("Pstart");
                WriteHogiaSchemaFileForUser(writer, user, startTime, endTime);
                writer.WriteLine("Pslut");
            }
        }
    }

    /// <summary>
    /// Writes the fixed header lines; the creator text goes into SkapadAv and the current local
    /// time into DatumTid.
    /// </summary>
    public void WriteHogiaSchemaFileHead(StreamWriter writer, string creator)
    {
        writer.WriteLine("Filhuvud");
        writer.WriteLine("\tTyp=\"Personschema\"");
        writer.WriteLine("\tSkapadAv=\"" + creator + ";Typ=Standard\"");
        writer.WriteLine("\tDatumTid=#" + DateTime.Now.GetDateAndTime() + "#");
    }

    public void WriteHogiaSchemaFileForUser(StreamWriter writer, tblUsers user, DateTime startTime, DateTime endTime)
    {
        // Events of this user from the cached EventList, ordered by dateStart rather than by the
        // list's work-start order.
        var eventsForUser = EventList.Where(e => e.tblUsers.pkId == user.pkId)
            .OrderBy(x => x.dateStart).ToList();
        writer.WriteLine("\tTyp=\"Personschema\"");
        writer.WriteLine("\t\tAnställningsnummer=" + user.ExternalEmployeeNumber);
        writer.WriteLine("\t\tStartDatum=#" + startTime.Date.GetDate() + "#");
        // Length counts both end days: the 1st to the 7th gives 6 + 1 = 7. The "##" format writes
        // no leading zero.
        writer.WriteLine("\t\tLängd=" + ((endTime - startTime).Days + 1).ToString("##"));
        foreach (var evt in eventsForUser)
        {
            // A shift with a break is split into two work passes; this first one ends where the
            // break starts.
            var endTimeOfEvent = evt.WorkEndDateTime;
            if (evt.BreakStartDateTime != null)
                endTimeOfEvent = evt.BreakStartDateTime.Value;
            var ticks = endTimeOfEvent.TimeOfDay - evt.WorkStartDateTime.TimeOfDay;
            // A negative hour part means the pass crosses midnight, so a day is added: 22:00 to
            // 06:00 gives -16 h + 24 h = 8 h.
            if (ticks.Hours < 0)
                ticks = ticks.Add(new TimeSpan(24, 0, 0));
            var dateTime = ticks.GetTimeWithoutSeconds();
            // With the company's flex-schema setting on and a flex user, the flex minutes booked
            // against this event are taken off the first pass's length only; its start and end
            // times stay as recorded.
            if (CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId,
                    (int)Constants.CompanySettings.ExportFlexSchema) && user.HasFlex)
            {
                var mng = new UserManger();
                // Loads the user's flex account and its history, then sums the flexSaldo minutes
                // of history rows that point at this event.
                var userFlex =
                    mng.GetFlexTimeByUserId(evt.FkUserId);
                var userFlexHistory =
                    mng.ListFlexTimeHistoryByFlexId(userFlex.pkId, evt.FkUserId);
                var flexToHandle = TimeSpan.Zero;
                foreach (var history in userFlexHistory)
                    if (history.fkEventId == evt.pkId)
                        flexToHandle = flexToHandle.Add(TimeSpan.FromMinutes(history.flexSaldo));

                // Example: an 08:00–16:00 first pass with 30 flex minutes gives 7:30 as Längd
                // while SlutTid still reads 16:00.
                dateTime = ticks.Subtract(flexToHandle).GetTimeWithoutSeconds();
            }

            // A first pass whose length formats as zero is left out, but the second pass may still
            // be written.
            if (dateTime != "00:00")
            {
                writer.WriteLine("\t\tArbetspass");
                writer.WriteLine("\t\t StartDag=#" + evt.WorkStartDateTime.Date.GetDate() + "#");
                writer.WriteLine("\t\t StartTid=#" + evt.WorkStartDateTime.GetTimeWithoutSeconds() + "#");
                writer.WriteLine("\t\t SlutDag=#" + endTimeOfEvent.Date.GetDate() + "#");
                writer.WriteLine("\t\t SlutTid=#" + endTimeOfEvent.GetTimeWithoutSeconds() + "#");
                writer.WriteLine("\t\t Längd=#" + dateTime + "#");
            }

            if (evt.BreakStartDateTime != null)
            {
                var tmp = (DateTime) evt.BreakStartDateTime;
                // The break end is the break start plus the event type's BreakInMinutes (0 when
                // null), not the event's BreakEndDateTime; 12:00 plus 45 gives 12:45 as the second
                // pass start.
                var breakEnd =
                    tmp.Add(new TimeSpan(0, evt.tblEventType.BreakInMinutes == null
                        ? 0
                        : (int) evt.tblEventType.BreakInMinutes, 0));
                var breakTicks = evt.WorkEndDateTime.TimeOfDay - breakEnd.TimeOfDay;
                var timeOfDay = breakTicks.GetTimeWithoutSeconds();
                // The second pass runs from break end to work end and is skipped when its length
                // is zero; flex is not applied to it.
                if (timeOfDay != "00:00")
                {
                    writer.WriteLine("\t\tArbetspass");
                    writer.WriteLine("\t\t StartDag=#" + breakEnd.Date.GetDate() + "#");
                    writer.WriteLine("\t\t StartTid=#" + breakEnd.GetTimeWithoutSeconds() + "#");
                    writer.WriteLine("\t\t SlutDag=#" + evt.WorkEndDateTime.Date.GetDate() + "#");
                    writer.WriteLine("\t\t SlutTid=#" + evt.WorkEndDateTime.GetTimeWithoutSeconds() + "#");
                    writer.WriteLine("\t\t Längd=#" +
                                     (breakTicks).GetTimeWithoutSeconds() + "#");
                }
            }
        }
    }

    public void WriteVismaXml(string xmltype, Stream stream)
    {
        // The employee list, the worked Times rows and the daily normal hours are built separately
        // from UserList and EventList and then matched per employment number inside
        // CreateXmlDocumentForVisma.
        var vismaUserList = CreateEmployeeList();

        var workedHours = CreateVismaWorkedHours();

        var normalWorkingHours = CreateVismaNormalWorkHours();
        CreateXmlDocumentForVisma(stream, vismaUserList, workedHours, normalWorkingHours);
    }

    public void WritePersonecGrossTransWithAbsenceTxt(string xmltype, Stream stream)
    {
        // The with-absence variant adds absence, addon and overnight rows on top of the regular
        // and time-class rows.
        var personecGrosstransactions = CreateGrossTransactionWithAbsence();
        CreateGrosstransactionTxt(stream, personecGrosstransactions);
    }

    public void WritePersonecGrossTransTxt(string xmltype, Stream stream)
    {
        var personecGrosstransactions = CreateGrossTransaction();
        CreateGrosstransactionTxt(stream, personecGrosstransactions);
    }

    /// <summary>
    /// Builds gross transactions event by event in EventList order; which rows appear depends on
    /// two company settings that are read again for every event.
    /// </summary>
    public List<Grosstransaction> CreateGrossTransaction()
    {
        var grosstransactions = new List<Grosstransaction>();

        foreach (var evt in EventList)
        {
            var startTime = evt.AttestedWorkStartDateTime;
            var endTime = evt.AttestedWorkEndDateTime;
            var user = evt.tblUsers;
            // Work hours are SchemaTime less absence minutes in hours: SchemaTime 8 with 90
            // absence minutes gives 8 - 1.5 = 6.5. Absence is read without a null check, so every
            // event needs one here.
            var workTime = (decimal) evt.SchemaTime - (decimal) evt.Absence.minutes / 60;
            // With the regular-hours setting on, one TIMLÖN row per event spans the attested start
            // and end.
            if (CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId,
                    (int)Constants.CompanySettings.ExportRegularHoursGrosstransaction))
                grosstransactions.Add(new Personec().CreateGrosstransaction(user.PersonalNumber,
                    user.ExternalEmployeeNumber, startTime, endTime, "TIMLÖN", workTime));

            // With the time-class setting on, each class hours entry becomes a row with its own
            // code, span and minutes in hours, e.g. 45 minutes gives 0.75.
            if (CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId,
                    (int)Constants.CompanySettings.ExportTimeClassesGrosstransaction))
                foreach (var eventClass in evt.EventClassHours)
                {
                    grosstransactions.Add(new Personec().CreateGrosstransaction(user.PersonalNumber,
                        user.ExternalEmployeeNumber, eventClass.StartDate, eventClass.EndDate, eventClass.personecCode,
                        (decimal) eventClass.minutes / 60));
                    // Class type id 6 also yields a LOSKE187 row with the same span and hours.
                    // int.Parse throws if the id is not numeric.
                    if (int.Parse(eventClass.fkEventClassTypeId) == 6)
                        grosstransactions.Add(new Personec().CreateGrosstransaction(user.PersonalNumber,
                            user.ExternalEmployeeNumber, eventClass.StartDate, eventClass.EndDate, "LOSKE187",
                            (decimal) eventClass.minutes / 60));
                }
        }
        return grosstransactions;
    }

    public List<Grosstransaction> CreateGrossTransactionWithAbsence()
    {
        var grosstransactions = new List<Grosstransaction>();

        // Set per event when absence minutes are found and reset at the end of the loop body, so
        // an overnight row for one event depends only on that event's absence.
        var insertOvernightCode = false;
        foreach (var evt in EventList)
        {
            var startTime = evt.AttestedWorkStartDateTime;
            var endTime = evt.AttestedWorkEndDateTime;
            var user = evt.tblUsers;
            var workTime = (decimal) evt.SchemaTime - (decimal) evt.Absence.minutes / 60;
            if (CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId,
                    (int)Constants.CompanySettings.ExportRegularHoursGrosstransaction))
                grosstransactions.Add(new Personec().CreateGrosstransaction(user.PersonalNumber,
                    user.ExternalEmployeeNumber, startTime, endTime, "TIMLÖN", workTime));

            // Absence minutes become a separate row under the absence's own code, e.g. 120 minutes
            // gives 2.0 hours.
            if (evt.Absence != null && evt.Absence.minutes > 0)
            {
                insertOvernightCode = true;
                var absenceWorkTime = (decimal) evt.Absence.minutes / 60;
                grosstransactions.Add(new Personec().CreateGrosstransaction(user.PersonalNumber,
                    user.ExternalEmployeeNumber, startTime, endTime,
                    evt.Absence.personecCode,
                    absenceWorkTime));
            }

            // Each addon value becomes a row whose quantity is the stored value as is, not
            // converted from minutes.
            if (evt.EventAddonValue.Any())
                foreach (var tillaggsvarde in evt.EventAddonValue)
                    grosstransactions.Add(new Personec().CreateGrosstransaction(user.PersonalNumber,
                        user.ExternalEmployeeNumber, startTime, endTime, tillaggsvarde.personecCode,
                        tillaggsvarde.value));

            if (CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId,
                    (int)Constants.CompanySettings.ExportTimeClassesGrosstransaction))
                foreach (var eventClass in evt.EventClassHours)
                {
                    grosstransactions.Add(new Personec().CreateGrosstransaction(user.PersonalNumber,
                        user.ExternalEmployeeNumber, eventClass.StartDate, eventClass.EndDate, eventClass.personecCode,
                        (decimal) eventClass.minutes / 60));

                    // Class type 16 gets an extra ÖVNMATSJ row only when this event had absence
                    // minutes.
                    if (int.Parse(eventClass.fkEventClassTypeId) == 16)
                    {
                        if (insertOvernightCode)
                            grosstransactions.Add(new Personec().CreateGrosstransaction(user.PersonalNumber,
                                user.ExternalEmployeeNumber, eventClass.StartDate, eventClass.EndDate, "ÖVNMATSJ",
                                (decimal) eventClass.minutes / 60));
                    }

                    // As in CreateGrossTransaction, class type 6 also yields a LOSKE187 row.
                    if (int.Parse(eventClass.fkEventClassTypeId) == 6)
                        grosstransactions.Add(new Personec().CreateGrosstransaction(user.PersonalNumber,
                            user.ExternalEmployeeNumber, eventClass.StartDate, eventClass.EndDate, "LOSKE187",
                            (decimal) eventClass.minutes / 60));
                }

            insertOvernightCode = false;
        }
        return grosstransactions;
    }

    public void WritePersonecAbsenceTransXml(string xmltype, Stream stream)
    {
        // The rows are built first so the header can state their count.
        var absencetransactions = CreateAbsencetransactions();
        CreateAbsencetransactionTxt(stream, absencetransactions);
    }

    /// <summary>
    /// Produces one absence transaction per event absence that has both a start and a stop time;
    /// absences lacking either are dropped.
    /// </summary>
    public List<Absencetransaction> CreateAbsencetransactions()
    {
        var absencetransactions = new List<Absencetransaction>();

        foreach (var evt in EventList)
        {
            var startTime = evt.AttestedWorkStartDateTime;
            var endTime = evt.AttestedWorkEndDateTime;


            // StartDate and EndDate come from the event's attested span, while StartTime and
            // EndTime come from the absence. The other fields are fixed values, and the array
            // lengths set the column count: GetProperty writes new int[3] as "0;0;0;" and the file
            // writer appends one more ";".
            foreach (var absence in evt.tblEventAbsence)
                if (absence.startTime.HasValue)
                    if (absence.stopTime.HasValue)
                        absencetransactions.Add(new Absencetransaction
                        {
                            SocialSecurityNumber = evt.tblUsers.PersonalNumber,
                            ExternalEmployeeNumber = evt.tblUsers.ExternalEmployeeNumber,
                            TransnumberPersonecP = 0,
                            StartDate = startTime,
                            EndDate = endTime,
                            StartTime = absence.startTime.Value.GetTimeWithoutSeconds(),
                            EndTime = absence.stopTime.Value.GetTimeWithoutSeconds(),
                            AbsenceCode = absence.tblAbsence.personecCode,
                            Extent = 0,
                            Granted = 1,
                            Minutes = absence.timeInMinutes,
                            Account = "",
                            RowThirteen = new decimal(0),
                            RowFourteen = new decimal(0),
                            WorkdaysMonth1To3 = new int[3],
                            SickDay1To14 = new int[14],
                            SickHours1To14 = new double[14],
                            RowFourtySix = 2,
                            RowFourtySeven = 1,
                            ExternalTransnumber = 31,
                            Mode = 0,
                            Origin = 0,
                            SickDay15To21 = new int[7],
                            SickHours15To21 = new double[7],
                            ChildsBirtdate = DateTime.Today,
                            RowSixtySix = 0,
                            ChildsName = "",
                            Transchild = 0,
                            Integtation = 0
                        });
        }

        return absencetransactions;
    }

    public void WritepaXml(string xmltype, Stream stream)
    {
        var vismaUserList = CreateEmployeeList();

        // Day totals per employee and date, written as the schematransaktioner section when the
        // company exports regular hours.
        var schemaTimmar = CreatePaXmlWorkedHours();
        CreateXmlDocumentForPaXml(stream, vismaUserList, schemaTimmar);
    }

    #endregion

    #region export file creators

    internal string CreatePersonecHeader(string id, int rows, string dummy)
    {
        // Produces id;rows+1;dummy;date;time, so 10 transactions give "7047;11;0;" followed by
        // today's short date and the time. The "hh" format is the 12-hour hour, so 14:05 is
        // written as 02:05.
        return string.Format("{0};{1};{2};{3};{4}", id, rows + 1, dummy, DateTime.Today.ToShortDateString(),
            DateTime.Now.ToString("hh:mm"));
    }

    internal string GetProperty(PropertyInfo property, object transaction)
    {
        // Turns one property value into text. DateTime values are printed and parsed back through
        // the current culture and shown as short dates; arrays become each element followed by
        // ";"; anything else uses ToString, so a null value throws.
        var type = property.PropertyType;
        var valueOfProperty = property.GetValue(transaction);
        var code = Type.GetTypeCode(type);
        if (code == TypeCode.DateTime)
            return DateTime.Parse(valueOfProperty.ToString()).ToShortDateString();

        if (!type.IsArray) return valueOfProperty.ToString();
        var ret = "";
        foreach (var item in (Array) valueOfProperty)
            ret += item + ";";
        return ret;
    }

    /// <summary>
    /// Writes the header line and then one line per transaction. Columns follow the order in which
    /// GetProperties returns the transaction type's properties, so adding or reordering properties
    /// changes the file layout. Every field ends with ";", so each line ends with ";" before CRLF.
    /// </summary>
    public void CreateGrosstransactionTxt(Stream stream, List<Grosstransaction> grosstransactions)
    {
        using (var writer = new StreamWriter(stream, Encoding.GetEncoding(1252)))

        {
            writer.WriteLine(
                CreatePersonecHeader("7047", grosstransactions.Count, "0"));
            foreach (var trans in grosstransactions)
            {
                var allFields = trans.GetType().GetProperties();
                foreach (var propertyT in allFields)
                    writer.Write(GetProperty(propertyT, trans) + ";");
                writer.Write("\r\n");
            }
        }
    }

    public void CreateAbsencetransactionTxt(Stream stream, List<Absencetransaction> absencetransactions)
    {
        // Same layout as CreateGrosstransactionTxt, but written with Encoding.Default, the system
        // ANSI code page, instead of Windows-1252.
        using (var writer = new StreamWriter(stream, Encoding.Default))
        {
            writer.WriteLine(
                CreatePersonecHeader("7047", absencetransactions.Count, "0"));
            foreach (var trans in absencetransactions)
            {
                var allFields = trans.GetType().GetProperties();
                foreach (var propertyT in allFields)
                    writer.Write(GetProperty(propertyT, trans) + ";");
                writer.Write("\r\n");
            }
        }
    }

    /// <summary>
    ///     Creates a XML document from the data from the store method and writes it to the stream.
    /// </summary>
    /// <param name="stream">Stream to write the xml document to</param>
    /// <param name="paXmlUserList">List of Users</param>
    /// <param name="schemaTimmar">List of work</param>
    public void CreateXmlDocumentForPaXml(Stream stream, List<Employee> paXmlUserList,  List<Arbetstidsschema> schemaTimmar)
    {
        // Decides whether the schematransaktioner section is written.
        var exportArbetstid = IxbeDex.CurrentCompany.GetCompany().exportRegularHours;

        // The document is built in memory so it can be validated before any byte reaches the
        // response; a document that fails validation is never sent.
        using (var ms = new MemoryStream())
        {
            var w = new XmlTextWriter(ms, Encoding.UTF8);
            w.Formatting = Formatting.Indented;
            try
            {
                // The root element is written raw, so the writer does not track it and its closing
                // tag must also be written raw at the end. The version prints with "#.0" and a
                // dot, e.g. 2 gives "2.0"; if reading or formatting it throws, the 2.0 schema
                // location is used.
                if (IxbeDex.CurrentCompany.PaxmlVersion >= 2)
                    w.WriteRaw(
                        "<paxml xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:noNamespaceSchemaLocation=\"http://www.paxml.se/" +
                        IxbeDex.CurrentCompany.PaxmlVersion.ToString("#.0").Replace(",", ".") + "/paxml.xsd\">");
                else
                    w.WriteRaw(
                        "<paxml xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:noNamespaceSchemaLocation=\"http://www.paxml.se/" +
                        IxbeDex.CurrentCompany.PaxmlVersion.ToString("#.0").Replace(",", ".") + "/paxml.xsd\">");
            }
            catch (Exception)
            {
                w.WriteRaw(
                    "<paxml xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:noNamespaceSchemaLocation=\"http://www.paxml.se/2.0/paxml.xsd\">");
            }

            // Header: format, version, timestamp in sortable form, organisation number only when
            // the company has one, company name when Company is loaded, and a fixed program name.
            w.WriteStartElement("header");
            w.WriteElementString("format", "LÖNIN");
            w.WriteElementString("version", IxbeDex.CurrentCompany.PaxmlVersion.ToString("#.0").Replace(",", "."));

            w.WriteElementString("datum", string.Format("{0:s}", DateTime.Now));
            if (Company != null)
            {
                if (Company.tblCompanyInfo != null && !string.IsNullOrEmpty(Company.tblCompanyInfo.orgNumber))
                    w.WriteElementString("foretagorgnr", Company.tblCompanyInfo.orgNumber);

                w.WriteElementString("foretagnamn",
                    Company.Name);
            }

            w.WriteElementString("programnamn", "Resursbokning");
            w.WriteEndElement();

            w.WriteComment("Tidtransaktioner");

            // Filled by WriteTidstransaktionerPaXml with one tidtrans per generated entry per
            // user.
            w.WriteStartElement("tidtransaktioner");
            WriteTidstransaktionerPaXml(w);

            w.WriteEndElement();


            w.WriteComment("Arbetstidsschema");

            if (exportArbetstid)
            {
                w.WriteStartElement("schematransaktioner");
                WriteArbetstidPaxml(w, schemaTimmar);

                w.WriteEndElement();
            }

            w.WriteRaw("</paxml>");
            // Flush is needed so the validator sees every byte written so far.
            w.Flush();

            // The schema file is found two folders above the page's folder.
            var validator =
                new XmlValidator("http://www.hogia.se/XMLSchemas/pa",
                    Server.MapPath(null) + "\\..\\..\\ExportXmlSchemas\\paxml2.xsd");
            if (validator.IsXmlValid(ms, true))
            {
                // Validation read the stream, so it is rewound before the copy to the response.
                ms.Seek(0, SeekOrigin.Begin);
                ms.CopyTo(stream);
            }
            else
            {
                // Throws instead of sending a document that fails the schema; the message carries
                // the validator's last error.
                throw new InvalidOperationException("Xml did not validate against schema: " + validator.LastError);
            }
        }
    }

    public List<PaXMLEvent> GetPaXmlEventAbsenceOb(tblEvent evt, int hourlyWage)
    {
        var list = new List<PaXMLEvent>();
        // Absence OB rows are dropped for employees with wage type 0 unless the company exports OB
        // on regular hours. The code is paXMLName with OB replaced by OS, e.g. "OB2" becomes
        // "OS2", dated on the event's start day.
        if (hourlyWage == 0 && !IxbeDex.CurrentCompany.GetCompany().exportObRegularHours) return list;
        foreach (var ob in evt.AbsenceOB)
            list.Add(new PaXMLEvent
            {
                tidkod = ob.paXMLName.Replace("OB", "OS"),
                minutes = ob.minutes,
                dateStart = evt.dateStart.ToShortDateString() + "T00:00:00",
                dateEnd = evt.dateStart.ToShortDateString() + "T00:00:00"
            });
        return list;
    }

    public List<PaXMLEvent> GetPaXmlEventOb(tblEvent evt, int hourlyWage)
    {
        var list = new List<PaXMLEvent>();
        // Same gate as above, using exportObTimklasser; codes come from GetPaXmlObCode, which
        // gives null when the lookup fails.
        if (hourlyWage == 0 && !IxbeDex.CurrentCompany.GetCompany().exportObTimklasser) return list;
        foreach (var ob in evt.OB)
            list.Add(new PaXMLEvent
            {
                tidkod = GetPaXmlObCode(ob.paXMLName),
                minutes = ob.minutes,
                dateStart = evt.dateStart.ToShortDateString() + "T00:00:00",
                dateEnd = evt.dateStart.ToShortDateString() + "T00:00:00"
            });
        return list;
    }

    public List<PaXMLEvent> GetPaXmlEventAbsence(tblEvent evt, int hourlyWage)
    {
        var list = new List<PaXMLEvent>();
        // At most one entry per event, for a set absence, with a code from PaXmlTidskod.
        if (evt.Absence != null && evt.Absence.isSet)
            list.Add(new PaXMLEvent
            {
                tidkod = PaXmlTidskod(evt.Absence, hourlyWage),
                minutes = evt.Absence.minutes,
                dateStart = evt.dateStart.ToShortDateString() + "T00:00:00",
                dateEnd = evt.dateStart.ToShortDateString() + "T00:00:00"
            });
        return list;
    }

    public List<PaXMLEvent> GetPaXmlEventClassType(List<EventHours> eventHours, int hourlyWage)
    {
        var list = new List<PaXMLEvent>();
        // Entries without a class type id are skipped; each other entry is dated by its own start
        // date.
        foreach (var hours in eventHours)
            if (!string.IsNullOrEmpty(hours.fkEventClassTypeId))
                list.Add(new PaXMLEvent
                {
                    tidkod = GetPaXmlEventClassTypeCode(int.Parse(hours.fkEventClassTypeId), hours),
                    minutes = hours.minutes,
                    dateStart = hours.StartDate.ToShortDateString() + "T00:00:00",
                    dateEnd = hours.StartDate.ToShortDateString() + "T00:00:00"
                });
        return list;
    }

    /// <summary>
    /// Entries come in a fixed order: absence OB (paxml version 2 or later), OB, class hours,
    /// absence, and last the base work row, which may be left out.
    /// </summary>
    public List<PaXMLEvent> GetPaXmlEventList(tblEvent evt, int hourlyWage, bool paXmlMonthlyWage)
    {
        var list = new List<PaXMLEvent>();
        IxbeDex.CurrentCompany.GetCompany();


        string baseTimeCode;
        // Wage type 0 gives the base code TID, any other value ARB.
        if (hourlyWage == 0)
            baseTimeCode = "TID";
        else
            baseTimeCode = "ARB";

        if (IxbeDex.CurrentCompany.PaxmlVersion >= 2 && evt.AbsenceOB != null && evt.AbsenceOB.Any())
            list.AddRange(GetPaXmlEventAbsenceOb(evt, hourlyWage));

        if (evt.OB != null && evt.OB.Any()) list.AddRange(GetPaXmlEventOb(evt, hourlyWage));

        // Lunch minutes come from the event's break start and end, and stay 0 unless both are
        // present.
        var linchTime = 0;
        if (evt.BreakStartDateTime != null)
            if (evt.BreakEndDateTime != null)
                linchTime = (int) (evt.BreakEndDateTime.Value - evt.BreakStartDateTime.Value).TotalMinutes;

        if (evt.EventClassHours != null && evt.EventClassHours.Any())
            list.AddRange(GetPaXmlEventClassType(evt.EventClassHours, hourlyWage));

        if (evt.tblEventAbsence != null && evt.tblEventAbsence.Any())
        {
            list.AddRange(GetPaXmlEventAbsence(evt, hourlyWage));
            // When the absence covers the event type's whole TimeUnit less lunch, no base row is
            // added: TimeUnit 480 with lunch 30 and absence 450 returns here. Absence is read
            // without a null check at this point.
            if (evt.Absence.minutes == evt.tblEventType.TimeUnit - linchTime) return list;
        }

        // Base minutes are the attested span less lunch and absence, floored at 0: 08:00–17:00 is
        // 540, less 60 lunch and 120 absence gives 360.
        var evtDuration = evt.AttestedWorkEndDateTime - evt.AttestedWorkStartDateTime;

        var workMinutes = (int) evtDuration.TotalMinutes - linchTime;


        if (evt.Absence != null)
        {
            var absenceMinutes = evt.Absence.minutes;
            workMinutes = workMinutes - absenceMinutes;
            if (workMinutes < 0) workMinutes = 0;
        }

        // A TID employee gets a base row only when the company exports for monthly wage.
        if (baseTimeCode == "TID" && !paXmlMonthlyWage) return list;

        list.Add(new PaXMLEvent
        {
            tidkod = baseTimeCode,
            minutes = workMinutes,
            dateStart = evt.AttestedWorkStartDateTime.ToShortDateString() + "T00:00:00",
            dateEnd = evt.AttestedWorkEndDateTime.ToShortDateString() + "T00:00:00"
        });
        return list;
    }

    public int GetMinutesExclObAndAbs(tblEvent evt)
    {
        // Starts from the event type's TimeUnit and takes off OB minutes and a set absence; 480 -
        // 120 OB - 60 absence gives 300. The result can go below zero.
        var total = evt.tblEventType.TimeUnit;
        if (evt.OB != null && evt.OB.Any()) total -= evt.OB.Sum(e => e.minutes);
        if (evt.Absence != null && evt.Absence.isSet) total -= evt.Absence.minutes;
        return total;
    }

    public void WriteTidstransaktionerPaXmlForUser(XmlTextWriter w, tblUsers user)
    {
        var mng = new UserManger();
        // Wage type 0 is used when SallaryType is null.
        var hourlyWage = 0;
        var paXmlMonthlyWage = IxbeDex.CurrentCompany.GetCompany().exportPaXmlForMonthlyWage;
        if (user.SallaryType.HasValue)
            hourlyWage = user.SallaryType.Value;

        var eventForUsers = EventList.Where(e => e.tblUsers.pkId == user.pkId).ToList();
        foreach (var evt in eventForUsers)
        {
            var events = GetPaXmlEventList(evt, hourlyWage, paXmlMonthlyWage);
            foreach (var item in events)
            {
                // Every row uses the event's own start date in yyyy-MM-dd form, not the entry's
                // dates.
                var date = evt.dateStart;
                var dateStr = date.ToString("yyyy-MM-dd");
                string timHours;
                // The flex setting and the flex history are fetched again for every entry of the
                // event.
                if (CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId,
                        (int)Constants.CompanySettings.ExportFlexSchema) && user.HasFlex)
                {
                    var userFlex =
                        mng.GetFlexTimeByUserId(evt.FkUserId);
                    var userFlexHistory =
                        mng.ListFlexTimeHistoryByFlexId(userFlex.pkId, evt.FkUserId);
                    var flexToHandle = TimeSpan.Zero;
                    foreach (var history in userFlexHistory)
                        if (history.fkEventId == evt.pkId)
                            flexToHandle = flexToHandle.Add(TimeSpan.FromMinutes(history.flexSaldo));

                    // Flex minutes for the event are taken off the base row only. Hours use two
                    // decimals with a dot, for example 450 minutes
                    // becomes "7.50". N2 also adds group separators once the value passes 999.
                    timHours = string
                        .Format("{0:N2}", new TimeSpan(0, item.minutes - (item.tidkod == "TID" || item.tidkod == "ARB" ? (int) flexToHandle.TotalMinutes : 0), 0).TotalHours)
                        .Replace(",", ".");
                }
                else
                {
                    // Without flex, minutes become hours with two decimals and a dot: 90 minutes
                    // gives "1.50".
                    timHours = string.Format("{0:N2}", new TimeSpan(0, item.minutes, 0).TotalHours).Replace(",", ".");
                }

                w.WriteStartElement("tidtrans");
                w.WriteAttributeString("anstid", user.ExternalEmployeeNumber);
                w.WriteElementString("tidkod", item.tidkod);
                w.WriteElementString("datum", dateStr);
                w.WriteElementString("timmar", timHours);
                w.WriteEndElement();
            }
        }
    }

    public void WriteTidstransaktionerPaXml(XmlTextWriter w)
    {
        // One pass per user, in UserList order.
        foreach (var user in UserList) WriteTidstransaktionerPaXmlForUser(w, user);
    }

    public void WriteArbetstidPaxml(XmlTextWriter w, List<Arbetstidsschema> schemaTimmar)
    {
        // Each user gets a schema element, even when no day totals match its employee number.
        foreach (var user in UserList)
        {
            w.WriteStartElement("schema");
            w.WriteAttributeString("anstid", user.ExternalEmployeeNumber);

            // Day totals are matched on the external employee number, which is also the anstid
            // attribute.
            WriteArbetstidPaxmlForUser(w, user,
                schemaTimmar.Where(l => l.anstid == user.ExternalEmployeeNumber).ToList());

            w.WriteEndElement();
        }
    }

    public void WriteArbetstidPaxmlForUser(XmlTextWriter w, tblUsers user, List<Arbetstidsschema> schemaTimmar)
    {
        // One dag element per day total, with the already formatted date and hours as attributes.
        foreach (var schema in schemaTimmar)
        {
            w.WriteStartElement("dag");
            w.WriteAttributeString("datum", schema.datum);
            w.WriteAttributeString("timmar", schema.timmar);
            w.WriteEndElement();
        }
    }


    /// <summary>
    ///     CreatePaXmlWorkedHours
    /// </summary>
    public List<Arbetstidsschema> CreatePaXmlWorkedHours()
    {
        // Builds one day total per employee number and date from EventList. Each event adds its
        // SchemaTime, less the flex hours booked on it for flex users, to the entry for its start
        // date.
        var workedHours = new List<Arbetstidsschema>();
        var exportSchema = CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId,
            (int)Constants.CompanySettings.ExportFlexSchema);
        var mng = new UserManger();
        foreach (var evt in EventList)
        {
            var logHours = evt.SchemaTime;
            var classHours = evt.EventClassHours.Sum(m => m.minutes);
            var exportTimclasses = IxbeDex.CurrentCompany.GetCompany().exportTimklasser;
            var userFlexy = false;
            // The user is loaded again from the store to read HasFlex.
            var user = mng.RetriveUser(evt.FkUserId, true);
            if (user != null) userFlexy = user.HasFlex;


            // An event with class hours is left out unless the company exports time classes.
            if (!(classHours > 0) || exportTimclasses)
            {
                TimeSpan flexToHandle = new TimeSpan(0, 0, 0);
                string workTime;
                if (exportSchema && userFlexy != false)
                {
                    var userFlex =
                        mng.GetFlexTimeByUserId(evt.FkUserId);
                    var userFlexHistory =
                        mng.ListFlexTimeHistoryByFlexId(userFlex.pkId,
                            evt.FkUserId);
                    
                    foreach (var history in userFlexHistory)
                        if (history.fkEventId == evt.pkId)
                            flexToHandle = flexToHandle.Add(TimeSpan.FromMinutes(history.flexSaldo));

                    // Flex minutes are turned into hours and taken off SchemaTime: 8 with 30 flex
                    // minutes gives "7.50".
                    workTime = string.Format("{0:N2}", evt.SchemaTime - flexToHandle.TotalHours).Replace(",", ".");
                }
                else
                {
                    workTime = string.Format("{0:N2}", logHours).Replace(",", ".");
                }

                // Matches on employee number and the culture short date of the event start.
                var foundInWorkedHours =
                    workedHours.FirstOrDefault(l => l.anstid == evt.tblUsers.ExternalEmployeeNumber &&
                                                    l.datum == evt.dateStart.ToShortDateString());

                if (foundInWorkedHours != null)
                {
                    // The stored text is parsed back after its dot becomes a comma, the event's
                    // hours are added and the sum is formatted again; e.g. "4.00" plus SchemaTime
                    // 3.5 gives "7.50" where the comma is the decimal separator.
                    var oldvalue = double.Parse(foundInWorkedHours.timmar.Replace(".", ","));
                    if (exportSchema && userFlexy != false)
                        foundInWorkedHours.timmar =
                            string.Format("{0:N2}", evt.SchemaTime + oldvalue - flexToHandle.TotalHours).Replace(",",
                                ".");
                    else
                        foundInWorkedHours.timmar =
                            string.Format("{0:N2}", evt.SchemaTime + oldvalue).Replace(",", ".");
                }
                else
                {
                    workedHours.Add(new Arbetstidsschema
                    {
                        anstid = evt.tblUsers.ExternalEmployeeNumber, timmar = workTime,
                        datum = evt.dateStart.ToShortDateString()
                    });
                }
            }
        }
        return workedHours;
    }

    /// <summary>
    ///     Creates a list of normal working hours entries, one for each day for the diven user in the defined time period and
    ///     list of Events.
    /// </summary>
    /// <param name="usr">The User</param>
    private IEnumerable<NormalWorkingTimes> CreateNormalWorkingHoursForUserVisma(tblUsers usr)
    {
        // Walks each calendar day from DateStart to DateEnd inclusive. A day with events of this
        // user gets one entry per event, and a day without gets a 0.00 entry.
        var loopStart = new DateTime(DateStart.Year, DateStart.Month, DateStart.Day);
        var loopEnd = DateEnd.Date;

        var displayEvents = EventList.Where(e => e.FkUserId == usr.pkId).ToList();

        var normalWorkingHoursList = new List<NormalWorkingTimes>();
        // Guard counter: the loop stops after 201 days, so a longer period is cut short.
        var security = 0;
        while (loopStart <= loopEnd)
        {
            if (displayEvents.FindIndex(e => e.dateStart.Date == loopStart) >= 0)
                // At least one match
                foreach (var evt in
                    displayEvents.Where(e => e.dateStart.Date == loopStart)) // List events for each date
                    normalWorkingHoursList.Add(CreateNormalWorkingHoursEntryFromEventVisma(evt));
            else
                normalWorkingHoursList.Add(CreateNormalWorkingHoursEntryEmptyVisma(loopStart,
                    usr.ExternalEmployeeNumber));

            loopStart = loopStart.AddDays(1);
            security += 1;
            if (security > 200) break;
        }

        return normalWorkingHoursList;
    }

    public NormalWorkingTimes CreateNormalWorkingHoursEntryEmptyVisma(DateTime dateStart, string empNumber)
    {
        return new NormalWorkingTimes
        {
            EmploymentNo = empNumber,
            DateOfReport = dateStart.ToShortDateString(),
            NormalWorkingTimeHours = "0.00",
            FlexTimeHours = ""
        };
    }

    public NormalWorkingTimes CreateNormalWorkingHoursEntryFromEventVisma(tblEvent evt)
    {
        // Uses the original, not attested, work span less the break: 07:00–16:00 with a
        // 12:00–13:00 break gives 9 - 1 = "8.00". A break end without a break start makes
        // BreakStartDateTime.Value throw.
        var totalTimeSpan = evt.OriginalWorkEndDateTime - evt.OriginalWorkStartDateTime;
        var workedHours = totalTimeSpan.TotalHours;

        if (evt.BreakEndDateTime != null)
        {
            workedHours -= (evt.BreakEndDateTime.Value - evt.BreakStartDateTime.Value).TotalHours;
        }

        var tmpHours = string.Format("{0:N2}", workedHours).Replace(",", ".");

        return new NormalWorkingTimes
        {
            EmploymentNo = evt.tblUsers.ExternalEmployeeNumber,
            DateOfReport = evt.dateStart.ToShortDateString(),
            NormalWorkingTimeHours = tmpHours,
            FlexTimeHours = ""
        };
    }

    /// <summary>
    ///     VismaObCode
    /// </summary>
    private string GetVismaOBCode(EventOB ob)
    {
        // Looks up the code by OB name and the OB's own code; unlike the other code helpers this
        // one has no try block, so lookup errors propagate.
        return VismaExportManager.Instance.GetObCode(ob.name, ob.vismaName, false);
    }

    /// <summary>
    /// Turns one event into Times rows: a partial absence row, one row per OB, one per typed time
    /// class, and last the base row whose hours are the attested span less break, partial absence
    /// and, for flex users, flex.
    /// </summary>
    public List<Times> CreateWorkedHoursEntryFromEventVisma(tblEvent evt)
    {
        var workWork = new List<Times>();
        var timeSpan = evt.AttestedWorkEndDateTime - evt.AttestedWorkStartDateTime;

        // The event type's TimeEnd is required here; it becomes the base row's end unless a
        // partial absence moves it.
        var endTime = evt.tblEventType.TimeEnd.Value;

        double breakTime = 0;
        if (evt.BreakStartDateTime != null)
            if (evt.BreakEndDateTime != null)
                breakTime = (evt.BreakEndDateTime.Value - evt.BreakStartDateTime.Value).TotalHours;
        // Attested span less break, e.g. 08:00–17:00 with a one-hour break gives "8.00".
        var
            tmpHours = string.Format("{0:N2}", timeSpan.TotalHours - breakTime)
                .Replace(",", ".");

        double absenceHours = 0;

        int? absenceTypeId = null;
        var id = evt.tblUsers.ExternalEmployeeNumber;
        var date = evt.dateStart.ToShortDateString();
        // A manager object, used below to load the user and its flex history.
        var user = new UserManger();

        var userFlexy = false;
        var currentUser = user.RetriveUser(evt.FkUserId, true);
        if (currentUser != null) userFlexy = currentUser.HasFlex;



        // An absence starting after work start is partial and gets its own row; one starting at
        // work start, or without a start time, lends its type to the base row instead.
        if (evt.Absence != null && evt.Absence.isSet)
        {
            if (evt.Absence.TimeStart != null && evt.Absence.TimeStart.Value !=
                evt.WorkStartDateTime.TimeOfDay)
            {
                absenceHours = evt.Absence.minutes / 60.0;
                // When the shift has a break, the overlap of the break with the span from absence
                // start to work end is added back: 180 absence minutes from 13:00 plus a 30-minute
                // overlap with a 12:30–13:30 break gives 3.5 hours.
                if (breakTime > 0)
                {
                    var s = evt.dateStart.Date + evt.Absence.TimeStart.Value;
                    var abEnd = evt.WorkEndDateTime;
                    var abTimes = new DateTime[] {s, abEnd};

                    DateTime[] breakTimes =
                    {
                        evt.BreakStartDateTime.Value,
                        evt.BreakEndDateTime.Value
                    };

                    var minInits = (int) DateHelper.GetOverlapingMinutes(abTimes, breakTimes);
                    if (minInits > 0) absenceHours += minInits / 60.0;
                }

                var tmpAbsenceHours = string.Format("{0:N2}", absenceHours).Replace(",", ".");
                workWork.Add(new Times
                {
                    EmploymentNo = id, DateOfReport = date, SumOfHours = tmpAbsenceHours,
                    TimeCode = GetVismaAbscenseCode(evt.Absence.fkAbsenceType, evt.Absence),
                    TimeStart = evt.Absence.TimeStart.Value.ToString(), TimeEnd = evt.tblEventType.TimeEnd.ToString()
                });
                // The base hours lose the absence hours, and the base row will end where the
                // absence starts.
                tmpHours = string.Format("{0:N2}", timeSpan.TotalHours - breakTime - absenceHours)
                    .Replace(",", ".");
                endTime = evt.Absence.TimeStart.Value;
            }
            else
            {
                absenceTypeId = evt.Absence.fkAbsenceType;
            }
        }

        // Each OB becomes a row with its minutes in hours, e.g. 45 gives "0.75".
        if (evt.OB != null)
            foreach (var ob in evt.OB)
                workWork.Add(new Times
                {
                    EmploymentNo = id, DateOfReport = date,
                    SumOfHours = string.Format("{0:N2}", (decimal) ob.minutes / 60).Replace(",", "."),
                    TimeCode = GetVismaOBCode(ob),
                    TimeStart = ob.StartDate.ToLongTimeString(), TimeEnd = ob.EndDate.ToLongTimeString()
                });

        if (evt.EventClassHours != null)
            foreach (var hours in evt.EventClassHours)
                if (!string.IsNullOrEmpty(hours.fkEventClassTypeId))
                    workWork.Add(new Times
                    {
                        EmploymentNo = id, DateOfReport = date,
                        SumOfHours = string.Format("{0:N2}", (decimal) hours.minutes / 60).Replace(",", "."),
                        TimeCode = GetVismaEventClassTypeCode(int.Parse(hours.fkEventClassTypeId), hours),
                        TimeStart = hours.StartTime.ToString(), TimeEnd = hours.EndTime.ToString()
                    });

        // For flex users the base hours are recomputed with the flex minutes booked on this event
        // taken off as well, e.g. 8.00 with 30 flex minutes gives 7.50.
        if (CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId,
                (int)Constants.CompanySettings.ExportFlexSchema) && userFlexy != false)
        {
            var userFlex = user.GetFlexTimeByUserId(evt.FkUserId);
            var userFlexHistory =
                user.ListFlexTimeHistoryByFlexId(userFlex.pkId, evt.FkUserId);
            double flexTime = 0;
            foreach (var history in userFlexHistory)
                if (history.fkEventId == evt.pkId)
                    flexTime += history.flexSaldo;
            flexTime = flexTime / 60.0;
            tmpHours = string.Format("{0:N2}", timeSpan.TotalHours - breakTime - absenceHours - flexTime)
                .Replace(",", ".");
        }

        // The base row uses code 010, the one declared as Normal in the TimeCodes section, unless
        // a whole-shift absence supplied its type.
        var absenceCode = absenceTypeId.HasValue ? GetVismaAbscenseCode(absenceTypeId.Value, evt.Absence) : "010";
        // TimeStart and TimeEnd are kept on each row, but WriteTimesForVisma writes only date,
        // code and hours.
        workWork.Add(new Times
        {
            EmploymentNo = id, DateOfReport = date, SumOfHours = tmpHours, TimeCode = absenceCode,
            TimeStart = evt.tblEventType.TimeStart.ToString(), TimeEnd = endTime.ToString()
        });

        return workWork;
    }

    public List<NormalWorkingTimes> CreateVismaNormalWorkHours()
    {
        var normalWorkingHours = new List<NormalWorkingTimes>();

        // Per user in UserList order, so each user's days stay together.
        foreach (var user in UserList) normalWorkingHours.AddRange(CreateNormalWorkingHoursForUserVisma(user));
        return normalWorkingHours;
    }

    public List<Times> CreateVismaWorkedHours()
    {
        var workedHours = new List<Times>();
        // Sorted by user id and start date, unlike EventList's work-start order.
        foreach (var evt in EventList.OrderBy(e => e.FkUserId).ThenBy(x => x.dateStart))
            workedHours.AddRange(CreateWorkedHoursEntryFromEventVisma(evt));
        return workedHours;
    }


    public SalaryData GenerateVismaXmlFileHead()
    {
        // Fixed root attributes; only Created changes, as today's date in yyyy-MM-dd.
        return new SalaryData
        {
            programName = "ixnerix",
            version = "0.1",
            exportVersion = "1.2",
            created = DateTime.Now.ToString("yyyy-MM-dd"),
            type = "SalaryData",
            language = "Swedish",
            imported = "0"
        };
    }

    /// <summary>
    /// Serializes all users' pay items into one PayRoll document, edits its declaration and
    /// namespaces as text, validates it and copies it to the response.
    /// </summary>
    public void WriteHogiaXml(Stream stream)
    {
        // The payroll item list starts with one file info item; the items keep this list order
        // when serialized.
        var list = new List<object>
        {
            new PayRollFileInfo
            {
                companyName = IxbeDex.CurrentCompany.GetCompany().Name,
                softwareProduct = "Example Software Ltd",
                createdBy = "Example Software Ltd",
                createdDate = DateTime.Now.ToShortDateString(),
                message = ""
            }
        };

        foreach (var user in UserList)
        {
            var eventsForUser = EventList.Where(e => e.tblUsers.pkId == user.pkId).ToList();
            // Min and Max need at least one event, which holds while UserList is the one derived
            // from EventList.
            var startDate = eventsForUser.Min(e => e.dateStart);
            var endDate = eventsForUser.Max(e => e.dateEnd);

            // Per user, an "A"/"010" item covers the user's first to last event day and precedes
            // that user's event items.
            list.Add(new PayTypeInstructionTYPE
            {
                ItemElementName = ItemChoiceType.employmentId,
                Item = user.ExternalEmployeeNumber,
                payTypeCode = "A",
                payTypeId = "010",
                periodStartDateSpecified = true,
                periodStartDate = startDate.GetDate(),
                periodEndDateSpecified = true,
                periodEndDate = endDate.GetDate()
            });

            foreach (var evt in eventsForUser)
            {
                list.AddRange(GetHogiaXmlObjectsForUser(evt));
            }
        }
        var payroll = new PayRoll
        {
            Items = list.ToArray()
        };

        var xmlSerializer = new XmlSerializer(typeof(PayRoll));

        var validator =
            new XmlValidator("http://www.hogia.se/XMLSchemas/pa",
                Server.MapPath(null) + @"\..\..\ExportXmlSchemas\Hogia_PayRoll.xsd");
        using (var ms = new MemoryStream())
        {
            // HACK CODE. Xml serializer is written in .net 1.0 along with naming XML namespaces. The ones used in Hogia is impossible to create in C#.
            // We therefore serialize the Xml document and replace namespaces.
            xmlSerializer.Serialize(ms, payroll);

            // XmlSerializer writes UTF-8 to the stream, so the bytes are decoded as UTF-8 to edit
            // the text.
            var xml = Encoding.UTF8.GetString(ms.ToArray());
            // The serializer's declaration carries no encoding attribute, so one is injected after
            // the version. The bytes are produced with the same encoding below.
            xml = xml.Replace("version=\"1.0\"", "version=\"1.0\" encoding=\"ISO-8859-1\"");
            // The xsd namespace declaration is removed from the root element.
            xml = xml.Replace("xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", "");

            // Characters with no ISO-8859-1 form are replaced by the encoder's fallback character.
            var dataStream = new MemoryStream(Encoding.GetEncoding("ISO-8859-1").GetBytes(xml ?? ""));

            // Only a valid document is rewound and copied to the response; otherwise the request
            // fails with the validator's error.
            if (validator.IsXmlValid(dataStream, true))
            {
                dataStream.Seek(0, SeekOrigin.Begin);
                dataStream.CopyTo(stream);
            }
            else
            {
                throw new InvalidOperationException("Xml did not validate against schema: " + validator.LastError);
            }
        }
    }

    /// <summary>
    /// Builds the items of one event: OB as "L" when the ExportHogiaOB setting is on, absence OB as
    /// "L" with the sick flag when the company exports it, a set absence as "A", and each typed
    /// class hours entry as "A". Quantities are minutes in hours, e.g. 90 gives 1.5; a failed code
    /// lookup shows up as "-1".
    /// </summary>
    public List<object> GetHogiaXmlObjectsForUser(tblEvent evt)
    {
        var list = new List<object>();

        if (CompanyManager.Instance.GetCompanySettings<bool>(IxbeDex.CurrentCompany.GetCompany().pkId,
                (int)Constants.CompanySettings.ExportHogiaOB))
            foreach (var ob in evt.OB)
                list.Add(new PayTypeInstructionTYPE
                {
                    ItemElementName = ItemChoiceType.employmentId,
                    Item = evt.tblUsers.ExternalEmployeeNumber,
                    payTypeCode = "L",
                    payTypeId = GetHogiaObCode(ob.name, ob.hogiaName, false).ToString(),
                    quantitySpecified = true,
                    quantity = (decimal) ob.minutes / 60.0m,
                    periodStartDateSpecified = true,
                    periodStartDate = ob.StartDate.GetDate(),
                    periodStartTimeSpecified = true,
                    periodStartTime = ob.StartDate.TimeOfDay.ToString(),
                    periodEndDateSpecified = true,
                    periodEndDate = ob.EndDate.GetDate(),
                    periodEndTimeSpecified = true,
                    periodEndTime = ob.EndDate.TimeOfDay.ToString()
                });
        if (IxbeDex.CurrentCompany.GetCompany().exportHogiaAbsenceOb)
            foreach (var ob in evt.AbsenceOB)
                list.Add(new PayTypeInstructionTYPE
                {
                    ItemElementName = ItemChoiceType.employmentId,
                    Item = evt.tblUsers.ExternalEmployeeNumber,
                    payTypeCode = "L",
                    payTypeId = GetHogiaObCode(ob.name, ob.hogiaName, true).ToString(),
                    quantitySpecified = true,
                    quantity = (decimal) ob.minutes / 60.0m,
                    periodStartDateSpecified = true,
                    periodStartDate = ob.StartDate.GetDate(),
                    periodStartTimeSpecified = true,
                    periodStartTime = ob.StartDate.TimeOfDay.ToString(),
                    periodEndDateSpecified = true,
                    periodEndDate = ob.EndDate.GetDate(),
                    periodEndTimeSpecified = true,
                    periodEndTime = ob.EndDate.TimeOfDay.ToString()
                });

        // A set absence must carry start and end date-times, since .Value is read on both.
        if (evt.Absence != null && evt.Absence.isSet)
            list.Add(new PayTypeInstructionTYPE
            {
                ItemElementName = ItemChoiceType.employmentId,
                Item = evt.tblUsers.ExternalEmployeeNumber,
                payTypeCode = "A",
                payTypeId = GetHogiaAbsenceCode(evt.Absence).ToString(),
                quantitySpecified = true,
                quantity = (decimal) evt.Absence.minutes / 60.0m,
                periodStartDateSpecified = true,
                periodStartDate = evt.Absence.AbscenceStartDateTime.Value.ToShortDateString(),
                periodStartTimeSpecified = true,
                periodStartTime = evt.Absence.AbscenceStartDateTime.Value.TimeOfDay.ToString(),
                periodEndDateSpecified = true,
                periodEndDate = evt.Absence.AbscenceEndDateTime.Value.ToShortDateString(),
                periodEndTimeSpecified = true,
                periodEndTime = evt.Absence.AbscenceEndDateTime.Value.TimeOfDay.ToString()
            });

        foreach (var hours in evt.EventClassHours)
            if (!string.IsNullOrEmpty(hours.fkEventClassTypeId))
                list.Add(new PayTypeInstructionTYPE
                {
                    ItemElementName = ItemChoiceType.employmentId,
                    Item = evt.tblUsers.ExternalEmployeeNumber,
                    payTypeCode = "A",
                    payTypeId = GetHogiaEventClassificationCode(hours).ToString(),
                    quantitySpecified = true,
                    quantity = (decimal) hours.minutes / 60.0m,
                    periodStartDateSpecified = true,
                    periodStartDate = hours.StartDate.GetDate(),
                    periodStartTimeSpecified = true,
                    periodStartTime = hours.StartDate.TimeOfDay.ToString(),
                    periodEndDateSpecified = true,
                    periodEndDate = hours.EndDate.GetDate(),
                    periodEndTimeSpecified = true,
                    periodEndTime = hours.EndDate.TimeOfDay.ToString()
                });

        return list;
    }

    public int GetHogiaAbsenceCode(EventAbsence absence)
    {
        // Any exception is logged and turned into -1.
        try
        {
            return HogiaExportManager.Instance.GetAbsenceMappingByCompanyId(absence);
        }
        catch (Exception e)
        {
            DBErrorLog.Log(IxbeDex.CurrentUser.User, GetType().FullName, e, absence);
            return -1;
        }
    }

    public int GetHogiaObCode(string obName, int obCode, bool isSick)
    {
        // Only InvalidOperationException is logged and turned into -1; other exceptions propagate.
        // GetHogiaEventClassificationCode works the same way.
        try
        {
            return HogiaExportManager.Instance.GetObMappingByCompanyId(obName, obCode, isSick);
        }
        catch (InvalidOperationException e)
        {
            DBErrorLog.Log(IxbeDex.CurrentUser.User, GetType().FullName, e, obName, obCode, isSick);
            return -1;
        }
    }

    public int GetHogiaEventClassificationCode(EventHours eventHours)
    {
        try
        {
            return HogiaExportManager.Instance.GetEventClassTypeMappingByCompanyId(eventHours);
        }
        catch (InvalidOperationException e)
        {
            DBErrorLog.Log(IxbeDex.CurrentUser.User, GetType().FullName, e, eventHours);
            return -1;
        }
    }

    /// <param name="vismaUserList">List of Users</param>
    /// <param name="workedHours">List of work</param>
    /// <param name="normalWorkingHours">List of normal working hours</param>
    public void CreateXmlDocumentForVisma(Stream stream, List<Employee> vismaUserList, List<Times> workedHours,
        List<NormalWorkingTimes> normalWorkingHours)
    {
        // Writes straight to the response with no validation and no XML declaration; attributes
        // use single quotes to match the raw TimeCode elements.
        var tmp = GenerateVismaXmlFileHead();
        var w = new XmlTextWriter(stream, Encoding.UTF8);
        w.Formatting = Formatting.Indented;
        w.QuoteChar = '\'';

        w.WriteStartElement("SalaryData");

        w.WriteAttributeString("ProgramName", tmp.programName);
        w.WriteAttributeString("Version", tmp.version);
        w.WriteAttributeString("ExportVersion", tmp.exportVersion);
        w.WriteAttributeString("Created", tmp.created);
        w.WriteAttributeString("Type", tmp.type);
        w.WriteAttributeString("Language", tmp.language);
        w.WriteAttributeString("Imported", tmp.imported);
        /////////////TimeCode
        w.WriteStartElement("TimeCodes");

        // The TimeCodes list is built from EventList and the union deal, not from the worked-hours
        // rows.
        WriteVismaTimeCode(w, workedHours);

        w.WriteEndElement();
        ///////////////
        w.WriteStartElement("SalaryDataEmployee");
        w.WriteAttributeString("FromDate", DateStart.ToShortDateString());
        w.WriteAttributeString("ToDate", DateEnd.ToShortDateString());

        // Each employee receives only the rows whose EmploymentNo matches its own.
        foreach (var user in vismaUserList)
        {
            var tmpWorkedHours = workedHours.Where(e => e.EmploymentNo == user.EmploymentNo).ToList();
            var tmpNormalWorkingHours =
                normalWorkingHours.Where(e => e.EmploymentNo == user.EmploymentNo).ToList();
            WriteEmployeeForVisma(w, user, tmpWorkedHours, tmpNormalWorkingHours);
        }

        w.WriteEndElement();

        w.WriteEndElement();
        // Closing the writer also closes the response stream.
        w.Close();
    }

    /// <summary>
    /// Writes one Employee element; Signature is the upper-cased first letters of first and last
    /// name, e.g. anna berg gives "AB", and stays empty if either name is empty. Children follow in
    /// order: normal times, times, empty adjustments, one balance, empty outlays.
    /// </summary>
    public void WriteEmployeeForVisma(XmlTextWriter w, Employee user, List<Times> workedHours,
        List<NormalWorkingTimes> normalWorkingHours)
    {
        var signature = "";
        if (!string.IsNullOrEmpty(user.FirstName) && !string.IsNullOrEmpty(user.Name))
            signature += char.ToUpper(user.FirstName[0]) + char.ToUpper(user.Name[0]).ToString();

        w.WriteStartElement("Employee");
        w.WriteAttributeString("EmploymentNo", user.EmploymentNo);
        w.WriteAttributeString("Signature", signature);
        w.WriteAttributeString("FirstName", user.FirstName);
        w.WriteAttributeString("Name", user.Name);
        w.WriteAttributeString("PersonalNo", user.PersonalNo);
        w.WriteAttributeString("HourlyWage", user.HourlyWage);
        w.WriteAttributeString("FromDate", user.FromDate);
        w.WriteAttributeString("ToDate", user.ToDate);
        /////////
        WriteNormalWorkingTimesForVisma(w, user, normalWorkingHours);
        ////////
        WriteTimesForVisma(w, user, workedHours);
        ////////
        w.WriteStartElement("TimeAdjustments");
        w.WriteEndElement();
        ////////
        w.WriteStartElement("TimeBalances");

        WriteTimeBalanceForVisma(w);

        w.WriteEndElement();
        ////////
        w.WriteStartElement("RegOutlays");
        /////////
        w.WriteEndElement();
        ///////
        w.WriteEndElement();
    }

    public void WriteTimeBalanceForVisma(XmlTextWriter w)
    {
        w.WriteStartElement("TimeBalance");
        // A single fixed balance entry with zero hours, written for every employee.
        w.WriteAttributeString("TimeCode", "##SumComp##");
        w.WriteAttributeString("ConvAccRegHours", "0.00");
        w.WriteEndElement();
    }

    public void WriteTimesForVisma(XmlTextWriter w, Employee user, List<Times> workedHours)
    {
        var workedTimes = workedHours;
        // Each row gives only date, code and hours.
        w.WriteStartElement("Times");
        foreach (var times in workedTimes)
        {
            w.WriteStartElement("Time");
            w.WriteAttributeString("DateOfReport", times.DateOfReport);
            w.WriteAttributeString("TimeCode", times.TimeCode);
            w.WriteAttributeString("SumOfHours", times.SumOfHours);
            w.WriteEndElement();
        }
        w.WriteEndElement();
    }

    ///////
    public void WriteNormalWorkingTimesForVisma(XmlTextWriter w, Employee user,
        List<NormalWorkingTimes> normalWorkingHours)
    {
        var workedTimes = normalWorkingHours;
        // One NormalWorkingTime per entry; FlexTimeHours is empty for every entry built in this
        // class.
        w.WriteStartElement("NormalWorkingTimes");
        foreach (var times in workedTimes)
        {
            w.WriteStartElement("NormalWorkingTime");
            w.WriteAttributeString("DateOfReport", times.DateOfReport);
            w.WriteAttributeString("NormalWorkingTimeHours", times.NormalWorkingTimeHours);
            w.WriteAttributeString("FlexTimeHours", times.FlexTimeHours);
            w.WriteEndElement();
        }

        w.WriteEndElement();
    }

    /// <summary>
    /// Writes the same NormalWorkingTimes markup as WriteNormalWorkingTimesForVisma from the same
    /// kind of list.
    /// </summary>
    public void WriteEventClassTypesForVisma(XmlTextWriter w, Employee user,
        List<NormalWorkingTimes> normalWorkingHours)
    {
        var workedTimes = normalWorkingHours;
        w.WriteStartElement("NormalWorkingTimes");
        foreach (var times in workedTimes)
        {
            w.WriteStartElement("NormalWorkingTime");
            w.WriteAttributeString("DateOfReport", times.DateOfReport);
            w.WriteAttributeString("NormalWorkingTimeHours", times.NormalWorkingTimeHours);
            w.WriteAttributeString("FlexTimeHours", times.FlexTimeHours);
            w.WriteEndElement();
        }

        w.WriteEndElement();
    }

    public string GetVismaEventClassTypeCode(int eventClassTypeId, EventHours eventClass)
    {
        // Any lookup failure is logged and gives null as the code.
        try
        {
            return VismaExportManager.Instance.GetEventClassCode(eventClassTypeId, eventClass);
        }
        catch (Exception e)
        {
            DBErrorLog.Log(IxbeDex.CurrentUser.User, GetType().FullName, e, eventClassTypeId);
            return null;
        }
    }

    public string GetVismaAbscenseCode(int kodid, EventAbsence absence = null)
    {
        // As above for absence codes: failures are logged and give null.
        try
        {
            return VismaExportManager.Instance.GetAbsenceCode(kodid, absence);
        }
        catch (Exception e)
        {
            DBErrorLog.Log(IxbeDex.CurrentUser.User, GetType().FullName, e, kodid);
            return null;
        }
    }

    #region VismaHelpers

    private static string VismaHeader(string timeCode, string timeCodeName, string absenceType,
        string conversionFactor, string active)
    {
        // Builds the TimeCode element as raw text; values are inserted without XML escaping, so
        // they must already be valid inside single-quoted attributes.
        return string.Format(
            "<TimeCode Code='{0}' TimeCodeName='{1}' AbsenceType='{2}' ConversionFactorTime='{3}' Active='{4}'/>",
            timeCode, timeCodeName, absenceType, conversionFactor, active);
    }

    private static bool IsInFile(IEnumerable<Times> workedHours, string code)
    {
        // True when any row already uses the code.
        return workedHours.Select(e => e.TimeCode).Distinct().Contains(code);
    }

    /// <summary>
    ///     List the different EventClassHoursTypes from the EventHours-object
    /// </summary>
    /// <param name="eventHours"></param>
    /// <returns></returns>
    private static IEnumerable<EventHours> ListUniqeEvenClasses(List<EventHours> eventHours)
    {
        // Keeps the first entry of each class type id in input order. Trace with A1, B1, A2: A1 is
        // added and both A entries leave the work list, B1 is added and leaves, and the loop stops
        // at A2 because the work list is empty, giving A1, B1.
        var tempList = new List<EventHours>();
        tempList.AddRange(eventHours);
        var listEventHours = new List<EventHours>();

        foreach (var hours in eventHours.TakeWhile(hours => tempList.Any()).Where(hours => tempList.Contains(hours)))
        {
            listEventHours.Add(tempList.FirstOrDefault());
            var list = eventHours.Where(e => e.fkEventClassTypeId == hours.fkEventClassTypeId).ToList();
            foreach (var eHourses in list)
                tempList.Remove(eHourses);
        }
        return listEventHours;
    }

    public void WriteVismaTimeCode(XmlTextWriter w, List<Times> workedHours)
    {
        var exportManager = VismaExportManager.Instance;

        // Code 010 is always declared first as Normal, with an empty conversion factor.
        w.WriteRaw(VismaHeader("010", "Normal", "0", "", "1"));
        // One code per class type found in any event; the company mapping wins over the entry's
        // own code.
        var eventHoursZ = ListUniqeEvenClasses(EventList.SelectMany(e => e.EventClassHours).ToList());
        foreach (var hours in eventHoursZ)
            if (hours != null)
            {
                var map = exportManager.GetEventClassTypeMappingByCompanyId(int.Parse(hours.fkEventClassTypeId));
                w.WriteRaw(map != null
                    ? VismaHeader(map.vismaEventClassTypeCode, hours.name, "0", "1.00", "1")
                    : VismaHeader(hours.vismaCode, hours.name, "0", "1.00", "1"));
            }

        // Absences with a type above 0 and a name are declared once per own code; a mapped code
        // replaces the own code in the output, but repeats are still detected by the own code.
        var absences = EventList
            .Select(e => e.Absence)
            .Where(l => l.fkAbsenceType > 0 && !string.IsNullOrWhiteSpace(l.name))
            .ToList();

        var absencesUnique = new List<string>();
        foreach (var absence in absences)
            if (absence != null && !absencesUnique.Contains(absence.vismaCode))
            {
                var map = exportManager.GetAbsenceMappingByCompanyId(absence.fkAbsenceType);
                w.WriteRaw(map != null
                    ? VismaHeader(map.vismaAbsenceCode, absence.name, "1", "1.00", "1")
                    : VismaHeader(absence.vismaCode, absence.name, "1", "1.00", "1"));
                absencesUnique.Add(absence.vismaCode);
            }

        // Every OB value of the union deal is declared, sorted by name, whether or not it occurs
        // in the period.
        var obsInUnionDeal = obHelper.ListObValuesFromUnionDeal(CurrentUnionDealId).OrderBy(e=>e.obName);
        foreach (var ob in obsInUnionDeal)
            if (ob != null)
            {
                var map = exportManager.GetObMappingByCompanyId(ob.vismaName);
                w.WriteRaw(map != null
                    ? VismaHeader(map.ToString(), ob.obName, "0", "1.00", "1")
                    : VismaHeader(ob.vismaName, ob.obName, "0", "1.00", "1"));
            }
    }

    #endregion

    #region PaXml methodes

    public string PaXmlTidskod(EventAbsence absence, int hourlywage)
    {
        try
        {
            // Absence type 0 maps to the base code TID or ARB by wage type; other types are looked
            // up, and any failure is logged and gives null.
            if (absence.fkAbsenceType == 0)
                return hourlywage == 0 ? "TID" : "ARB";
            return PaXmlExportManager.Intsance.GetAbsenceCode(absence);
        }
        catch (Exception e)
        {
            DBErrorLog.Log(IxbeDex.CurrentUser.User, GetType().FullName, e, absence, hourlywage);
            return null;
        }
    }

    public string GetPaXmlEventClassTypeCode(int eventClassTypeId, EventHours eventHours)
    {
        try
        {
            // Failures are logged and give null, which becomes the entry's tidkod; GetPaXmlObCode
            // behaves the same way.
            return PaXmlExportManager.Intsance.GetEventClassCode(eventClassTypeId, eventHours);
        }
        catch (Exception e)
        {
            DBErrorLog.Log(IxbeDex.CurrentUser.User, GetType().FullName, e, eventClassTypeId);
            return null;
        }
    }

    public string GetPaXmlObCode(string obName)
    {
        try
        {
            return PaXmlExportManager.Intsance.GetObCode(obName);
        }
        catch (Exception e)
        {
            DBErrorLog.Log(IxbeDex.CurrentUser.User, GetType().FullName, e, obName);
            return null;
        }
    }

    public string PaXmlLonekod(string codeName, int hourlywage)
    {
        string[] lonekodstring =
        {
            hourlywage == 0 ? "TID" : "ARB", "VAB", "SEM", "SJK_KAR", "TJL", "FR1", "SJK", "FR2", "FPE"
        };

        return "";
    }

    #endregion

    #region Create functions

    /// <summary>
    ///     CreateEmployeeList
    /// </summary>
    private List<Employee> CreateEmployeeList()
    {
        // One Employee per user in UserList; HourlyWage is the wage type as text, empty when
        // SallaryType is null, and every employee gets the export period as its dates.
        var vismaUserList = new List<Employee>();
        foreach (var user in UserList)
            vismaUserList.Add(new Employee
            {
                EmploymentNo = user.ExternalEmployeeNumber,
                FirstName = user.FirstName,
                Name = user.LastName,
                PersonalNo = GetPersonalNumber(user),
                HourlyWage = user.SallaryType.ToString(),
                FromDate = DateStart.ToShortDateString(),
                ToDate = DateEnd.ToShortDateString()
            });

        return vismaUserList;
    }

    /// <summary>
    ///     GetPersonalNumber
    /// </summary>
    /// <param name="user">The user for which you wish to get the personal number.</param>
    /// <returns></returns>
    public string GetPersonalNumber(tblUsers user)
    {
        // Null or empty gives an empty string.
        if (!string.IsNullOrEmpty(user.PersonalNumber))
            return user.PersonalNumber;
        return "";
    }

    #endregion

    #endregion
}
