-- Lookup rows the code reads by id or by name, with the ids of the enums that name them:
-- Ixnerix.Common.Constants (009), Ixnerix.BusinessLogic enums (007), AbsenceType (010), SharedHelper (013),
-- and the pages' private enums (012). No row here enables a module for a company or extends a date.
SET search_path = dbo, pg_catalog;

-- Constants.EventTypeClassification (0-18); 013 SharedHelper.EventTypeClassification (19-22)
INSERT INTO dbo."tblEventTypeClassification" ("pkId", "classification", "description") VALUES
 (0, 'NORMAL_EVENT', 'Pass'), (1, 'AVALIABLE_FOR_WORK', 'Tillgänglig för arbete'), (2, 'NOT_AVALIABLE_FOR_WORK', 'Ej tillgänglig för arbete'),
 (3, 'HOLIDAY_REQUEST', 'Ledighetsansökan'), (4, 'TIME_OFF', 'Ledighet'), (5, 'STAFF_TIMER_CREATED', 'Skapad av stämpelklockan'),
 (6, 'USER_REQUEST_HOLIDAY', 'Önskad ledighet'), (7, 'USER_REQUEST_NOT_AVALIABLE', 'Önskar ej arbeta'), (8, 'USER_REQUEST_AVALIABLE', 'Önskar arbeta'),
 (9, 'BOOKABLE_ITEM_EVENT', 'Bokningsbar resurs'), (10, 'EVENT_CREATED_FROM_USER_REPORT', 'Skapad från tidrapport'), (11, 'DAILY_MESSAGE', 'Dagsmeddelande'),
 (12, 'ABSENCE_EVENT', 'Frånvaro'), (13, 'HOLIDAY', 'Semester'), (14, 'GHOST_EVENT', 'Spökpass'), (15, 'BreakTimes', 'Raster'),
 (16, 'StandbyBreak', 'Jourrast'), (17, 'JOUR', 'Jour'), (18, 'DEJOUR', 'Dejour'), (19, 'Overtid', 'Övertid'), (20, 'Flextid', 'Flextid'),
 (21, 'BortkomTidF', 'Bortkommen tid'), (22, 'Rengöringsdag', 'Rengöringsdag');

-- Constants.Absence (1-9), AbsenceType.SEMS (10); "Sjuk 80%" is the name 013 RuleHelper compares.
INSERT INTO dbo."tblAbsence" ("pkId", "absenceName", "description", "isYearWorkHourAccountable", "hourCostFactor", "userCanReport", "paXMLCode", "vismaCode", "hogiaCode", "personecCode") VALUES
 (1, 'VAB', 'Vård av barn', false, 0, true, 'VAB', 'VAB', 41, 'VAB'),
 (2, 'Semester', 'Semester', true, 1, true, 'SEM', 'SEM', 51, 'SEM'),
 (3, 'Sjuk karens', 'Sjukdom, karensdag', false, 0, true, 'SJK_KAR', 'SJK_KAR', 31, 'SJK_KAR'),
 (4, 'Tjänsteledighet', 'Tjänsteledighet', false, 0, false, 'TJL', 'TJL', 61, 'TJL'),
 (5, 'Övrig ledighet', 'Övrig ledighet', false, 0, false, 'LED', 'LED', 62, 'LED'),
 (6, 'Sjuk 80%', 'Sjukdom med sjuklön', false, 0.8, true, 'SJK_PE', 'SJK_PE', 32, 'SJK_PE'),
 (7, 'Obetald frånvaro', 'Obetald frånvaro', false, 0, false, 'PEM', 'PEM', 63, 'PEM'),
 (8, 'Föräldraledig', 'Föräldraledighet', false, 0, false, 'FPE', 'FPE', 42, 'FPE'),
 (9, 'Kompledig', 'Kompensationsledighet', true, 1, true, 'KOM', 'KOM', 71, 'KOM'),
 (10, 'Sparad semester', 'Sparad semester', true, 1, true, 'SEM_SPA', 'SEM_SPA', 52, 'SEM_SPA');

-- Constants.EventClassType (2-23; the gaps are as the enum says) and 012 OvertimeHistory's BeginEnd2Clock (1)
INSERT INTO dbo."tblEventClassType" ("id", "name", "acronym", "description", "isActive", "hasFactor", "paXMLCode", "vismaCode", "hogiaCode", "personecCode") VALUES
 (1, 'Start- och sluttid', 'SS', 'In- och utstämpling', true, false, NULL, NULL, 0, ''),
 (2, 'Mertid', 'MER', 'Mertid', true, true, 'MER', 'MER', 210, 'MER'),
 (3, 'Övertid betalning', 'ÖVB', 'Övertid som betalas ut', true, true, 'OVT', 'OVT', 220, 'OVT'),
 (4, 'Restid', 'RES', 'Restid', true, true, 'RES', 'RES', 230, 'RES'),
 (5, 'Övertid komptid', 'ÖVK', 'Övertid som blir komptid', true, true, 'KOM', 'KOM', 240, 'KOM'),
 (6, 'Jour', 'JOU', 'Jour', true, true, 'JOU', 'JOU', 250, 'JOU'),
 (7, 'Aktiv jour', 'AJO', 'Aktiv jour', true, true, 'AJO', 'AJO', 251, 'AJO'),
 (8, 'Extra 1', 'EX1', 'Extra 1', true, true, 'EX1', 'EX1', 261, 'EX1'),
 (9, 'Extra 2', 'EX2', 'Extra 2', true, true, 'EX2', 'EX2', 262, 'EX2'),
 (10, 'Extra 3', 'EX3', 'Extra 3', true, true, 'EX3', 'EX3', 263, 'EX3'),
 (11, 'E-dag', 'EDA', 'E-dag', true, false, 'EDA', 'EDA', 270, 'EDA'),
 (12, 'Sovande jour', 'SJO', 'Sovande jour', true, true, 'SJO', 'SJO', 252, 'SJO'),
 (13, 'Kostavdrag', 'KOS', 'Kostavdrag', true, false, 'KOS', 'KOS', 280, 'KOS'),
 (14, 'Första timme larm', 'FTL', 'Första timmen vid larm', true, true, 'FTL', 'FTL', 291, 'FTL'),
 (15, 'Efterföljande timme larm', 'ETL', 'Efterföljande timmar vid larm', true, true, 'ETL', 'ETL', 292, 'ETL'),
 (16, 'Övning/materielvård', 'ÖMV', 'Övning och materielvård', true, true, 'OMV', 'OMV', 293, 'OMV'),
 (18, 'Förstabefälsersättning', 'FBE', 'Förstabefälsersättning', true, true, 'FBE', 'FBE', 294, 'FBE'),
 (19, 'Andrabefälsersättning', 'ABE', 'Andrabefälsersättning', true, true, 'ABE', 'ABE', 295, 'ABE'),
 (23, 'Vakansersättning 10', 'VAK', 'Vakansersättning', true, true, 'VAK', 'VAK', 296, 'VAK');

-- Constants.RequestEventMappingTypeId (the GUID keys, spelled as there)
INSERT INTO dbo."tblRequestEventMappingType" ("pkId", "Name") VALUES
 ('30DA314F-4FCD-4411-B194-A4116E0F437B', 'RequestChange'), ('4D3C4EFD-EED2-476D-880E-D318DCE58C4A', 'RequestBoking'),
 ('38D29FAB-6BF1-4088-94AF-F3165CB3ECF1', 'RequestSwapByUser'), ('6FED107D-EE0D-4F42-9B46-B32FE8BFE245', 'RequestBookingToBookableItem'),
 ('1194B30F-A597-4EFD-8785-3393AD9AF72C', 'RequestGiveEvent'), ('7B1B82A9-E8D1-425B-A185-5AADE0969A48', 'RequestBokingQueue');

-- Constants.SchemaRepeaterTypes (the repeater kinds the schema builder sets by id)
INSERT INTO dbo."tblSchemaRepeatingType" ("pkId", "name", "description") VALUES
 (1, 'ROLLING', 'Rullande schema'), (2, 'FIXED', 'Fast schema'), (3, 'ROLLINGBYONE', 'Rullande en i taget'), (4, 'STAFFNEEDS', 'Behov'),
 (5, 'REPEATINGEVENT', 'Återkommande pass'), (6, 'REPEATINGPERSON', 'Återkommande person'), (7, 'REPEATINGSCHEMA', 'Återkommande schema'),
 (8, 'REPEATINGMESSAGE', 'Återkommande meddelande');

-- The kinds of bookable objects (ctrlEditObjects lists them)
INSERT INTO dbo."tblObjectType" ("pkId", "objectTypeName", "description") VALUES (1, 'Fordon', 'Bil eller annat fordon'), (2, 'Lokal', 'Rum eller lokal'), (3, 'Utrustning', 'Utrustning');

-- Ixnerix.BusinessLogic.SchemaType (1, 3); 2 is the taxi schema
INSERT INTO dbo."tblSchemaType" ("pkId", "name", "description") VALUES (1, 'Schema', 'Schema'), (2, 'Taxi', 'Taxischema'), (3, 'Behov', 'Behovsschema');

-- Stamp reasons: the users' reasons of 012 StaffTimerLoginExtended and the manual ones of 007 FlexGlidtidEnum (14-25)
INSERT INTO dbo."tblStaffTimeLoginOutReason" ("pkId", "Name", "Extra", "IsLogin", "IsWithinEvent") VALUES
 (1, 'Glömt stämpla in', NULL, true, true), (2, 'Glömt stämpla ut', NULL, false, true), (3, 'Sen inloggning', NULL, true, true),
 (5, 'Loggade in tidigare', NULL, true, false), (6, 'Glömt stämpla ut igår', NULL, false, false), (8, 'Fortsatt glömd utstämpling', NULL, false, false),
 (10, 'Anledning till glömd instämpling', NULL, true, false), (11, 'Otillåten utstämpling vid sjukdom', NULL, false, true), (13, 'Övrigt', NULL, true, false),
 (14, 'Manuell inloggning av admin', NULL, true, false), (15, 'Manuellt skapat pass', NULL, true, false), (16, 'Manuell utloggning av admin', NULL, false, false),
 (17, 'Manuell in/utloggning, utloggad', NULL, false, false), (18, 'Inloggad, lägg till tid och öka komp', NULL, true, false),
 (19, 'Inloggad på inaktivt schema', NULL, true, false), (20, 'Stämplat ut sent, öka komp', NULL, false, false),
 (21, 'Stämplat ut sent, övertid betalning', NULL, false, false), (22, 'Stämplat in sent, använd komp', NULL, true, false),
 (23, 'Stämplat ut tidigt, använd komp', NULL, false, false), (24, 'Sjuk', NULL, false, false), (25, 'VAB', NULL, false, false);

-- Constants.FlexTimeTrigger and Constants.OvertimeTrigger
INSERT INTO dbo."tblFlexTimeTrigger" ("pkId", "name") VALUES
 (1, 'Stämplat in'), (2, 'Stämplat ut'), (3, 'Rapporterat'), (4, 'Attesterat'), (5, 'Tagit bort tid'), (6, 'Nollställt'), (7, 'Ändrat'), (8, 'Inloggad');
INSERT INTO dbo."tblOvertimeTrigger" ("pkId", "name", "isWithDate") VALUES
 (1, 'Övertid komptid', true), (2, 'Kompledighet', false), (3, 'Ändrat', true), (4, 'Pass borttaget', true), (5, 'Timklass borttagen', true),
 (6, 'Kompledighet borttagen', false);

-- Ixnerix.BusinessLogic.EventType (tblLog types)
INSERT INTO dbo."tblLogType" ("pkId", "Name") VALUES (1, 'Change'), (2, 'Delete'), (3, 'New');

-- MessageManager.MessageTypesId (007)
INSERT INTO dbo."tblMessageType" ("pkId", "messageType", "description", "active") VALUES
 (1, 'JOB_REQUEST', 'Passförfrågan', true), (2, 'JOB_REQUEST_ANSWER', 'Svar på passförfrågan', true),
 (3, 'CONFIRMATION_JOB_REQUEST', 'Bekräftelse på pass', true), (4, 'CONFIRMATION_TO_ADMIN', 'Bekräftelse för admin', true),
 (5, 'LOST_PASSWORD', 'Glömt lösenord', true), (6, 'USER_LOGIN_SEND', 'Inloggningsuppgifter', true), (7, 'UNKNOWN', 'Okänd', true),
 (8, 'USER_CHANGE_REQUEST', 'Begäran om avbokning/ändring av pass', true), (9, 'USER_CHANGE_REQUEST_ANSWER', 'Svar på begäran om avbokning/ändring', true),
 (10, 'SMS_RESPONSE', 'Svar på bokning', true), (11, 'INTERNAL_MSG', 'Systemmeddelande', true), (12, 'JOB_REQUEST_QUEUE', 'Intresseanmälan på pass', true),
 (13, 'JOB_REQUEST_QUEUE_ANSWER', 'Svar på intresseanmälan', true), (14, 'SMS', 'Inkommande sms', true),
 (15, 'MakeTimeOffRequest', 'Ansökan om ledighet', true), (16, 'SickLeaveFromEmployee', 'Sjukanmälan från anställd', true);

-- Constants.UnionDeal; 0 is the "no union deal" a company gets from the sign-up wizard (its tblCompany.fkUnionDealId is left 0)
INSERT INTO dbo."tblUnionDeal" ("pkId", "dealName", "isActive") VALUES (0, 'Inget kollektivavtal', true), (1, 'Hotell och restaurang', true), (2, 'Handels', true), (3, 'Kommunal', true);

-- Constants.CompanySettings (and 45 ShowFlex, 007 CompanyManager.Settings); the values per company are set by the program
INSERT INTO dbo."tblCompanySettings" ("pkId", "setting_name", "setting_val_type") VALUES
 (1, 'UseFlexSaldo', 'bool'), (2, 'ResetFlexSaldo', 'int'), (3, 'MaxSaldo', 'int'), (4, 'MinSaldo', 'int'), (5, 'AttestAdjustFlexSaldo', 'bool'),
 (6, 'CurrentUserOnTop', 'bool'), (7, 'AllowStaffClockForAllUnits', 'bool'), (8, 'StandardWorkMinutes', 'int'), (9, 'SeeAllSchedules', 'bool'),
 (10, 'SetPersonalSchemaStartDate', 'bool'), (11, 'ExportHogiaOB', 'bool'), (13, 'DefaultAttestTime', 'int'), (14, 'StandardWorkHours', 'int'),
 (15, 'SickLeave', 'bool'), (16, 'SickLeaveToAdmin', 'bool'), (17, 'SickLeaveToScheduler', 'bool'), (18, 'UserCanOnlyReportTotalSickLeave', 'bool'),
 (19, 'SickLeaveSms', 'bool'), (20, 'SickLeaveMail', 'bool'), (21, 'SickLeaveInternalMessage', 'bool'), (22, 'AttestWarning', 'bool'),
 (23, 'AttestWarningHours', 'int'), (24, 'PreventSms', 'bool'), (25, 'UseOvertime', 'bool'), (26, 'UserCanOvertime', 'bool'),
 (27, 'ClockInAttestDefault', 'int'), (28, 'ClockInBeforeWorkStart', 'int'), (30, 'ClockInAfterWorkStart', 'int'), (31, 'ClockOutAttestDefualt', 'int'),
 (32, 'ClockOutBeforeWorkEnd', 'int'), (34, 'ClockOutAfterWorkEnd', 'int'), (35, 'ExportRegularHoursGrosstransaction', 'int'),
 (37, 'ExportTimeClassesGrosstransaction', 'int'), (38, 'CanChangeJobRequest', 'bool'), (39, 'EventTemplateSortOrder', 'int'),
 (40, 'QueueMail', 'bool'), (42, 'QueueSms', 'bool'), (43, 'SeeContactInfo', 'int'), (44, 'ExportFlexSchema', 'bool'), (45, 'ShowFlex', 'bool');

-- Constants.ProductTypes: the product's Name is its id as 013 CurrentCompany compares it, except TaxiEnhanced, whose
-- name 007 MessageManager compares. The five products the sign-up wizard switches on for a new company
-- (007 CompanyManager.CreateCompanyForWizard) have the keys it names. No product is enabled for anyone here
-- (that is tblProductMapping, per company).
INSERT INTO dbo."tblProduct" ("PkId", "Name", "GlobalEnabled", "Description") VALUES
 ('D37DAE99-A6F8-4D4D-B575-D3AA2ABB2C01', '1', false, 'StaffTimer'), ('2', '2', false, 'ShowAckTimes'), ('3', '3', false, 'AllowTurnOverInputByUsers'), ('4', '4', false, 'SingleDayView'),
 ('5', '5', false, 'ProjectTimeReporting'), ('6', '6', false, 'CustomerRegister'), ('7', '7', false, 'InvoiceTimeReport'), ('8', '8', false, 'InvoiceSchema'),
 ('9', '9', false, 'InvoiceBasic'), ('6D7619AD-BD5B-48A8-9794-69DF7C6EBED7', '10', false, 'MultiSchema (Bemanning)'), ('11', '11', false, 'Economics'), ('12', '12', false, 'Messages'),
 ('13', '13', false, 'VismaExport'), ('14', '14', false, 'PaXmlExport'), ('15', '15', false, 'Taxi'), ('C6BB0655-D271-4AD2-9587-527D3D5E2880', '16', false, 'TimeReport (Tidsrapport)'),
 ('17', '17', false, 'TimeBank'), ('18', 'TaxiEnhanced', false, 'TaxiEnhanced'), ('9022FBC1-3811-4996-89A2-66AECCB4762C', '19', false, 'HoursToPayroll (Avtalsavdelning)'), ('622AD7AF-BAF7-4183-8541-6C962B8A9CF8', '20', false, 'Schedule (Schemaplanering)');

-- The system settings the pages read by name (SystemSettingsManager.GetSystemSetting)
INSERT INTO dbo."tblSystemSetting" ("system_settings_id", "system_setting_name", "val_bool", "val_string", "val_int") VALUES
 (1, 'CheckAllReadyExistsOnWizard', false, NULL, NULL), (2, 'StatusMessage', NULL, '', NULL);

-- The terms every company accepts in the terms dialog
INSERT INTO dbo."tblTermsAndCondition" ("id", "name", "createdDate", "mustAcceptDirect") VALUES (1, 'Allmänna villkor', '2015-01-01', false);

-- The system company and its user that the sign-up wizard names as the creator of each new company
-- (012 ctrlWizard.GetGlobalAdmin: company "__Ixnerix System Global", user "__Global Admin"). Nobody logs in with them:
-- the company's activeToDate has passed and the password is no password hash.
INSERT INTO dbo."tblCompany" ("pkId", "Name", "createdDate", "status", "defaultAbsenceOnAllSchemas", "fkUnionDealId", "activeToDate", "maxUsers",
    "exportHogiaAbsenceOb", "exportPaXmlForMonthlyWage", "exportRegularHours", "exportTimklasser", "exportObRegularHours", "exportObTimklasser")
VALUES ('00000000-0000-0000-0000-000000000001', '__Ixnerix System Global', '2015-01-01', 90, false, 1, '2000-01-01', 0, false, false, false, false, false, false);
INSERT INTO dbo."tblUsers" ("pkId", "UserLevel", "UserName", "Password", "FirstName", "LastName", "ActiveToDate", "LastLogin", "LoginCount", "workMinutesPerDay", "HasFlex", "fkCompanyId")
VALUES ('00000000-0000-0000-0000-000000000002', NULL, '__Global Admin', 'inloggning avstängd', 'Global', 'Admin', '2000-01-01', '2015-01-01', 0, 0, false,
        '00000000-0000-0000-0000-000000000001');

-- the answers sms/in.aspx sends to an SMS reply (DictionaryManager, language sv); codenotfound gets the received text as {0}
INSERT INTO dbo."tblDictionary" ("keyName", "valueName", "languageCode", "isHtml") VALUES
('sms.reply.booking.ok', 'Tack, passet är nu bokat på dig.', 'sv', false),
('sms.reply.booking.error.codenotfound', 'Koden i ditt svar "{0}" finns inte. Kontrollera att du svarat med rätt kod.', 'sv', false),
('sms.reply.booking_cancel.ok', 'Tack, avbokningen är godkänd.', 'sv', false),
('sms.reply.booking_change.denied', 'Tack, begäran om avbokning är nekad.', 'sv', false),
('sms.reply.bookingQueue.ok', 'Tack, du står nu i kö till passet.', 'sv', false),
('sms.reply.bookingQueue.inQueue', 'Du står redan i kö till passet.', 'sv', false),
('sms.reply.bookingQueue.booked', 'Passet kan inte längre köas.', 'sv', false),
('sms.reply.booking.taken', 'Tyvärr, passet är redan bokat.', 'sv', false),
('sms.reply.booking.tech_error', 'Tekniskt fel, ditt svar kunde inte behandlas.', 'sv', false);

-- identity columns go on after the ids given here
DO $$
DECLARE r record;
BEGIN
    FOR r IN SELECT c.table_name, c.column_name FROM information_schema.columns c
             WHERE c.table_schema = 'dbo' AND c.is_identity = 'YES' LOOP
        EXECUTE format('SELECT setval(pg_get_serial_sequence(%L, %L), greatest((SELECT coalesce(max(%I), 0) FROM dbo.%I), 1), (SELECT count(*) > 0 FROM dbo.%I))',
                       'dbo."' || r.table_name || '"', r.column_name, r.column_name, r.table_name, r.table_name);
    END LOOP;
END $$;

-- statistics for the planner: without them PostgreSQL takes every never-analyzed table for ten pages, and the
-- many-Include queries of EF (tblEvent with its types, staff times, attests, absences) get nested-loop plans that
-- run for minutes on a few rows (checked: EventDB.GetEventFromDateIdAndCompanyForSalary 19 s before, 0.09 s after)
ANALYZE;

-- needs and requests (helper "needs"): the texts of a job request (Ajax/V2/JobbRequest SendJobRequest / SendJobRequestBulk):
-- {0} name, {1} day and time, {2} the code, {3} schema, {4} station, {5} shift type, {6} its alias; the e-mail body
-- (email.requestjob.query.body) has no code: {2} schema, {3} station, {4} type, {5} alias. An SMS reply is read whole as
-- the code (MessageManager), so the SMS asks for the code alone.
INSERT INTO dbo."tblDictionary" ("keyName", "valueName", "languageCode", "isHtml")
SELECT k, v, 'sv', h FROM (VALUES
('sms.requestjob.query', 'Hej {0}! Vill du jobba {1} ({4}/{3}) {5}{6}? Svara {2} för att ta passet.', false),
('sms.requestjobQueue.query', 'Hej {0}! Vill du ställa dig i kö till passet {1} ({4}/{3}) {5}{6}? Svara {2} för att ställa dig i kö.', false),
('mail.requestjob.query.subject', 'Förfrågan om pass', false),
('mail.requestjob.query.body', 'Hej {0}!<br/>Vill du jobba {1} ({4}/{3}) {5}{6}?<br/>Tryck <a href="Ajax/BookEvent.aspx?rCode={2}" target="_blank">här</a> för att ta passet, eller svara {2} på sms:et.', true),
('mail.requestjobQueue.query.body', 'Hej {0}!<br/>Vill du ställa dig i kö till passet {1} ({4}/{3}) {5}{6}?<br/>Tryck <a href="Ajax/BookEvent.aspx?rCode={2}" target="_blank">här</a> för att ställa dig i kö, eller svara {2} på sms:et.', true),
('email.requestjob.query.body', 'Hej {0}! Det finns ett ledigt pass {1} ({3}/{2}) {4}{5}. Svara på sms:et med koden i det för att ta passet.', false)
) AS t (k, v, h)
WHERE NOT EXISTS (SELECT 1 FROM dbo."tblDictionary" d WHERE lower(d."keyName") = lower(t.k) AND d."languageCode" = 'sv');
