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

-- The OB types of the three union deals and their OB periods (OBHelper reads the periods of a deal by date: the union
-- deal's example week, the OB of shifts and salary exports). Types, times and values as 007 CompanyManager's deal rules
-- (CreateRestaurantDeal, CreateHandelsDeal, CreateKommunalsDeal) have them; CompensationType 0 there is kronor per hour,
-- 1 percent. The export codes: paXMLName holds "OB" (XMLexport2 turns it into "OS" for absence OB).
INSERT INTO dbo."tblUnionDealOBType" ("pkId", "obName", "paXMLName", "vismaName", "hogiaName", "personecName", "fkUnionDealId") VALUES
 (1, 'OB1', 'OB1', 'OB1', 311, 'OB1', 1), (2, 'OB2', 'OB2', 'OB2', 312, 'OB2', 1),
 (3, 'OB1', 'OB1', 'OB1', 321, 'OB1', 2), (4, 'OB2', 'OB2', 'OB2', 322, 'OB2', 2), (5, 'OB3', 'OB3', 'OB3', 323, 'OB3', 2),
 (6, 'OB Vardag kväll', 'OB1', 'OB1', 331, 'OB1', 3), (7, 'OB Vardag natt', 'OB2', 'OB2', 332, 'OB2', 3),
 (8, 'OB Helg', 'OB3', 'OB3', 333, 'OB3', 3), (9, 'OB Storhelg', 'OB4', 'OB4', 334, 'OB4', 3);
-- One row per period and day, from the first of January last year to the end of the year after next (the load date
-- decides). A day is 1-7 (Monday-Sunday) or 8 when it is a holiday of 009 SwedishHolidays (the same dates, computed
-- the same way); a holiday's periods carry isHoliday and its name. No period crosses midnight.
INSERT INTO dbo."tblOBValues" ("startDate", "endDate", "compValue", "isPercent", "isHoliday", "description", "dayStart", "fkUnionDealOBTypeId")
WITH years AS (SELECT y, y % 19 AS a, y / 100 AS b, y % 100 AS c
               FROM generate_series(extract(year FROM now())::int - 1, extract(year FROM now())::int + 2) AS y),
     e1 AS (SELECT y, a, c, b, (19 * a + b - b / 4 - (b - (b + 8) / 25 + 1) / 3 + 15) % 30 AS h FROM years),
     e2 AS (SELECT y, a, h, (32 + 2 * (b % 4) + 2 * (c / 4) - h - c % 4) % 7 AS l FROM e1),
     easter AS (SELECT y, make_date(y, (h + l - 7 * ((a + 11 * h + 22 * l) / 451) + 114) / 31,
                                    (h + l - 7 * ((a + 11 * h + 22 * l) / 451) + 114) % 31 + 1) AS e FROM e2),
     holidays AS (
         SELECT d, name FROM easter, LATERAL (VALUES
             (make_date(y, 1, 1), 'Nyårsdagen'), (make_date(y, 1, 6), 'Trettondedag jul'), (e - 2, 'Långfredag'), (e, 'Påskdagen'),
             (e + 1, 'Annandag påsk'), (make_date(y, 5, 1), 'Första maj'), (e + 39, 'Kristi himmelsfärdsdag'), (e + 49, 'Pingstdagen'),
             (make_date(y, 6, 6), 'Sveriges nationaldag'),
             (make_date(y, 6, 20) + (13 - extract(isodow FROM make_date(y, 6, 20))::int) % 7, 'Midsommardagen'),
             (make_date(y, 10, 31) + (13 - extract(isodow FROM make_date(y, 10, 31))::int) % 7, 'Alla helgons dag'),
             (make_date(y, 12, 25), 'Juldagen'), (make_date(y, 12, 26), 'Annandag jul')) AS h(d, name)),
     days AS (SELECT g::date AS d, h.name, CASE WHEN h.name IS NULL THEN extract(isodow FROM g)::int ELSE 8 END AS k,
                     (ARRAY['Måndag', 'Tisdag', 'Onsdag', 'Torsdag', 'Fredag', 'Lördag', 'Söndag'])[extract(isodow FROM g)::int] AS weekday
              FROM generate_series(make_date(extract(year FROM now())::int - 1, 1, 1), make_date(extract(year FROM now())::int + 2, 12, 31), interval '1 day') AS g
              LEFT JOIN holidays h ON h.d = g::date),
     periods (type, days, starts, ends, value, percent) AS (VALUES
         -- Hotell och restaurang: OB1 20-01 weekdays, from 16 on Saturday and 06 on Sunday; OB2 01-06 every day
         (1, ARRAY[1,2,3,4,5,6,7,8], '00:00', '01:00', 19.2, false), (2, ARRAY[1,2,3,4,5,6,7,8], '01:00', '06:00', 36.1, false),
         (1, ARRAY[1,2,3,4,5], '20:00', '24:00', 19.2, false), (1, ARRAY[6], '16:00', '24:00', 19.2, false),
         (1, ARRAY[7,8], '06:00', '24:00', 19.2, false),
         -- Handels: OB1 18:15-20 and OB2 20-24 weekdays, OB3 from 12 on Saturday and all Sunday
         (3, ARRAY[1,2,3,4,5], '18:15', '20:00', 50, true), (4, ARRAY[1,2,3,4,5], '20:00', '24:00', 75, true),
         (5, ARRAY[6], '12:00', '24:00', 100, true), (5, ARRAY[7,8], '00:00', '24:00', 100, true),
         -- Kommunal: evenings 19-22 and nights 22-06 Monday-Thursday, the weekend from Friday 19 to Monday 07, big holidays
         (6, ARRAY[1,2,3,4], '19:00', '22:00', 18.3, false), (7, ARRAY[1,2,3,4], '22:00', '24:00', 36.9, false),
         (7, ARRAY[2,3,4,5], '00:00', '06:00', 36.9, false), (8, ARRAY[5], '19:00', '24:00', 45.5, false),
         (8, ARRAY[6,7], '00:00', '24:00', 45.5, false), (8, ARRAY[1], '00:00', '07:00', 45.5, false),
         (9, ARRAY[8], '00:00', '24:00', 91.1, false))
SELECT d + starts::interval, d + ends::interval, value, percent, k = 8, name, weekday, type
FROM days JOIN periods ON days.k = ANY (periods.days)
ORDER BY 1, type;

-- The payroll programs the company settings offer (tblCompany.fkPayrollSoftwareId): those of the salary exports
INSERT INTO dbo."tblPayrollSoftware" ("pkId", "name", "isActive") VALUES (1, 'Hogia Lön', true), (2, 'Visma Lön', true), (3, 'Personec P', true), (4, 'PAXml', true);

-- Constants.CompanySettings (and 45 ShowFlex, 007 CompanyManager.Settings); the values per company are set by the program.
-- Each is typed as the account settings page (ctrlAccountSettings) writes it and its readers read it: the clock rules
-- 27-34, the grosstransaction exports 35 and 37 and SeeContactInfo 43 are check boxes read as bool.
INSERT INTO dbo."tblCompanySettings" ("pkId", "setting_name", "setting_val_type") VALUES
 (1, 'UseFlexSaldo', 'bool'), (2, 'ResetFlexSaldo', 'int'), (3, 'MaxSaldo', 'int'), (4, 'MinSaldo', 'int'), (5, 'AttestAdjustFlexSaldo', 'bool'),
 (6, 'CurrentUserOnTop', 'bool'), (7, 'AllowStaffClockForAllUnits', 'bool'), (8, 'StandardWorkMinutes', 'int'), (9, 'SeeAllSchedules', 'bool'),
 (10, 'SetPersonalSchemaStartDate', 'bool'), (11, 'ExportHogiaOB', 'bool'), (13, 'DefaultAttestTime', 'int'), (14, 'StandardWorkHours', 'int'),
 (15, 'SickLeave', 'bool'), (16, 'SickLeaveToAdmin', 'bool'), (17, 'SickLeaveToScheduler', 'bool'), (18, 'UserCanOnlyReportTotalSickLeave', 'bool'),
 (19, 'SickLeaveSms', 'bool'), (20, 'SickLeaveMail', 'bool'), (21, 'SickLeaveInternalMessage', 'bool'), (22, 'AttestWarning', 'bool'),
 (23, 'AttestWarningHours', 'int'), (24, 'PreventSms', 'bool'), (25, 'UseOvertime', 'bool'), (26, 'UserCanOvertime', 'bool'),
 (27, 'ClockInAttestDefault', 'bool'), (28, 'ClockInBeforeWorkStart', 'bool'), (30, 'ClockInAfterWorkStart', 'bool'), (31, 'ClockOutAttestDefualt', 'bool'),
 (32, 'ClockOutBeforeWorkEnd', 'bool'), (34, 'ClockOutAfterWorkEnd', 'bool'), (35, 'ExportRegularHoursGrosstransaction', 'bool'),
 (37, 'ExportTimeClassesGrosstransaction', 'bool'), (38, 'CanChangeJobRequest', 'bool'), (39, 'EventTemplateSortOrder', 'int'),
 (40, 'QueueMail', 'bool'), (42, 'QueueSms', 'bool'), (43, 'SeeContactInfo', 'bool'), (44, 'ExportFlexSchema', 'bool'), (45, 'ShowFlex', 'bool');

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

-- the other texts the code reads through DictionaryManager (language sv); the code writes each as it reads it, so a
-- key's spelling here is the code's (the lookup compares keys lower-cased)
-- a job request (Ajax/V2/JobbRequest.aspx): the SMS and the internal mail get {0} name, {1} day, date and time,
-- {2} the answer code, {3} schema, {4} station, {5} shift type, {6} " (alias)"; the e-mail gets the same without the code:
-- {0} name, {1} day, date and time, {2} schema, {3} station, {4} shift type, {5} " (alias)"
INSERT INTO dbo."tblDictionary" ("keyName", "valueName", "languageCode", "isHtml") VALUES
('mail.requestjob.query.subject', 'Förfrågan om pass', 'sv', false),
('sms.requestjob.query', 'Ledigt pass {1}, {4} / {3}: {5}{6}. Svara {2} för att ta passet.', 'sv', false),
('sms.requestjobQueue.query', 'Pass {1}, {4} / {3}: {5}{6}. Svara {2} för att ställa dig i kö till passet.', 'sv', false),
('mail.requestjob.query.body', 'Hej {0}! Det finns ett ledigt pass {1} på {4} / {3}: {5}{6}. Svara {2} på sms:et för att ta passet.', 'sv', false),
('mail.requestjobQueue.query.body', 'Hej {0}! Du kan ställa dig i kö till passet {1} på {4} / {3}: {5}{6}. Svara {2} på sms:et för att ställa dig i kö.', 'sv', false),
('email.requestjob.query.body', 'Hej {0}! Det finns ett ledigt pass {1} på {3} / {2}: {4}{5}. Svara på sms:et med koden som står där för att ta passet.', 'sv', false),
-- the answers of the request pages (Ajax/BookEvent.aspx, Ajax/ManageTimeOffRequest.aspx)
('mail.reply.booking.ok', 'Tack, passet är nu bokat på dig.', 'sv', false),
('mail.reply.booking.taken', 'Tyvärr, passet är redan bokat.', 'sv', false),
('mail.reply.queueing.ok', 'Tack, du står nu i kö till passet.', 'sv', false),
('mail.reply.queueing.alredyBooked', 'Du står redan i kö till passet.', 'sv', false),
('mail.reply.allowSwapEventRequest.ok', 'Bytet är godkänt och de anställda har fått besked.', 'sv', false),
('mail.reply.allowSwapEventRequest.techError', 'Tekniskt fel, bytet kunde inte godkännas.', 'sv', false),
('mail.reply.allowSwapEventRequest.notFound', 'Förfrågan finns inte längre.', 'sv', false),
('mail.reply.denySwapEventRequest.ok', 'Bytet är nekat och de anställda har fått besked.', 'sv', false),
('mail.reply.denySwapEventRequest.techError', 'Tekniskt fel, bytet kunde inte nekas.', 'sv', false),
('mail.reply.allowTimeOff.ok', 'Ledigheten är godkänd och den anställde har fått besked.', 'sv', false),
('mail.reply.allowTimeOff.ok.sms.notok', 'Ledigheten är godkänd, men sms eller e-post till den anställde kunde inte skickas.', 'sv', false),
('mail.reply.allowTimeOff.ok.messageToUser.notok', 'Ledigheten är godkänd, men meddelandet till den anställde kunde inte skickas.', 'sv', false),
('mail.reply.allowTimeOff.techError', 'Tekniskt fel, ledigheten kunde inte godkännas.', 'sv', false),
('mail.reply.allowTimeOff.notFound', 'Förfrågan finns inte längre.', 'sv', false),
('mail.reply.denyTimeOff.ok', 'Ledigheten är nekad och den anställde har fått besked.', 'sv', false),
('mail.reply.denyTimeOff.ok.sms.notok', 'Ledigheten är nekad, men sms eller e-post till den anställde kunde inte skickas.', 'sv', false),
('mail.reply.denyTimeOff.ok.messageToUser.notok', 'Ledigheten är nekad, men meddelandet till den anställde kunde inte skickas.', 'sv', false),
('mail.reply.denyTimeOff.techError', 'Tekniskt fel, ledigheten kunde inte nekas.', 'sv', false),
-- the forms' refusals (GlobalFunctions.SetErrorMessage)
('ctrlEditUsers.tbFirstname.valError', '''Förnamn'' saknar värde.', 'sv', false),
('ctrlEditUsers.tbLastname.valError', '''Efternamn'' saknar värde.', 'sv', false),
('ctrlEditUsers.tbUserName.valError', '''Användarnamn'' saknar värde.', 'sv', false),
('ctrleditschema2.tbname.valerror', '''Schemanamn'' saknar värde.', 'sv', false),
('ctrlEditschema2.ddlStation.valError', 'Välj en station eller skriv namnet på en ny.', 'sv', false),
('ctrlEditschema2.cbUsersToAdd.valError', 'Schemat måste ha minst en schemaägare.', 'sv', false),
('ctrlEditSchemarules.tbName.valError', '''Namn'' saknar värde.', 'sv', false),
('ctrlEditSchemarules.tbCompensation.valError', '''Ersättning'' måste vara ett tal skilt från 0.', 'sv', false),
('ctrlEditStation.tbName.valError', '''Stationsnamn'' saknar värde.', 'sv', false),
('ctrlEditUnit.tbName.valError', '''Enhetsnamn'' saknar värde.', 'sv', false),
('ctrlCustomers.tbCustomerName.valError', '''Kundnamn'' saknar värde.', 'sv', false),
('ctrlProjects.tbProjectName.valError', '''Projektnamn'' saknar värde.', 'sv', false),
('ctrlProject.hfProject.valError', 'Välj en kund för projektet.', 'sv', false),
('ctrlProjects.tbRate.valError', '''Timpris'' måste vara numeriskt.', 'sv', false),
('ctrlProjectActivity.hfProject.valError', 'Välj ett projekt för aktiviteten.', 'sv', false),
('ctrlProjectActivity.tbActivityName.valError', '''Aktivitet'' saknar värde.', 'sv', false),
('ctrlProjectActivity.tbRate.valError', '''Timpris'' måste vara numeriskt.', 'sv', false),
-- the tooltips (Ajax/tooltip.aspx?t=<control> reads <control>.tooltip)
('ctrlEditUsers.tbFirstname.tooltip', 'Den anställdes förnamn.', 'sv', false),
('ctrlEditUsers.tbLastname.tooltip', 'Den anställdes efternamn.', 'sv', false),
('ctrlEditUsers.tbEmail.tooltip', 'E-postadressen dit meddelanden och inloggningsuppgifter skickas.', 'sv', false),
('ctrlEditUsers.tbCellPhone.tooltip', 'Mobilnumret dit sms skickas, t.ex. 0701234567.', 'sv', false),
('ctrlEditUsers.tbUsername.tooltip', 'Namnet den anställde loggar in med. Det måste vara unikt.', 'sv', false),
('ctrlEditUsers.tbPassword.tooltip', 'Lösenordet den anställde loggar in med.', 'sv', false),
('ctrlEditUsers.ddlStaffGroup.tooltip', 'Personalgruppen som den anställde tillhör.', 'sv', false),
('ctrlEditUsers.tbNewEmployeeGroup.tooltip', 'Skriv ett namn här för att skapa en ny personalgrupp.', 'sv', false),
('ctrlEditUsers.tbHourSalery.tooltip', 'Timlön eller kostnad per timme, används i kostnadsberäkningarna.', 'sv', false),
('ctrlEditUsers.chkBxActive.tooltip', 'En inaktiv anställd kan inte logga in och visas inte i schemat.', 'sv', false),
('ctrlEditUsers.ddlLevel.tooltip', 'Behörighet: Användare, Stationsadministratör eller Administratör.', 'sv', false),
('ctrlEditUsers.btnSendLogin.tooltip', 'Skickar inloggningsuppgifterna till den anställde.', 'sv', false),
('ctrlEditUsers.tbComments.tooltip', 'Egna anteckningar om den anställde.', 'sv', false),
('ctrlEditUsers.advancedSalaryBtn.tooltip', 'Fler löneinställningar för den anställde.', 'sv', false),
('ctrleditusers.tbaltemployeetax.tooltip', 'Arbetsgivaravgift i procent när den skiljer sig från den vanliga. Lämna tomt annars.', 'sv', false),
('ctrlEditUsers.tbExternalEmployeeNumber.tooltip', 'Anställningsnumret i löneprogrammet, används vid löneexport.', 'sv', false),
('ctrlEditUsers.tbPersonalNumber.tooltip', 'Personnummer, ÅÅMMDD-XXXX. Krävs när stämpelklockan används.', 'sv', false),
('ctrlEditUserGroups2.tbName.tooltip', 'Personalgruppens namn.', 'sv', false),
('ctrlEditUserGroups2.tbAlias.tooltip', 'Kortnamn som visas i schemat.', 'sv', false),
('ctrlEditStation.tbName.tooltip', 'Stationens namn, t.ex. en arbetsplats eller avdelning.', 'sv', false),
('ctrlEditStation.tbAlias.tooltip', 'Kortnamn för stationen.', 'sv', false),
('ctrlEditStation.economyGroups.tooltip', 'Ekonomigrupperna som stationen räknas till i ekonomirapporten.', 'sv', false),
('ctrlEditSchema2.ddlStation.tooltip', 'Stationen som schemat hör till.', 'sv', false),
('ctrlEditSchema2.tbNewStation.tooltip', 'Skriv ett namn här för att skapa en ny station.', 'sv', false),
('ctrlEditSchema2.tbName.tooltip', 'Schemats namn.', 'sv', false),
('ctrlEditSchema2.repGroups.tooltip', 'Personalgrupperna som kan schemaläggas i schemat.', 'sv', false),
('ctrlEditSchema2.tbAlias.tooltip', 'Kortnamn för schemat.', 'sv', false),
('ctrlEditSchema2.ddlUnit.tooltip', 'Enheten som schemat hör till.', 'sv', false),
('ctrlEditSchema2.tbNewUnit.tooltip', 'Skriv ett namn här för att skapa en ny enhet.', 'sv', false),
('ctrlEditSchema2.tbDay1Prc.tooltip', 'Målet för personalkostnaden i procent av omsättningen.', 'sv', false),
('ctrlEventType.tbName.tooltip', 'Passmallens namn.', 'sv', false),
('ctrlEventType.tbAlias.tooltip', 'Kortnamn som visas på passet i schemat.', 'sv', false),
('ctrlEventType.tbColor.tooltip', 'Passets färg i schemat.', 'sv', false),
('ctrlEventType.rbBgImage.tooltip', 'Passets mönster i schemat.', 'sv', false),
('ctrlEventType.timePickerStart.tooltip', 'Passets starttid.', 'sv', false),
('ctrlEventType.timePickerEnd.tooltip', 'Passets sluttid.', 'sv', false),
('ctrlEventType.tbBrake.tooltip', 'Rast i minuter.', 'sv', false),
('ctrleventtype.tpbrakestarttime.tooltip', 'När rasten börjar.', 'sv', false),
('ctrlEventType.cbSaveAddTemplate.tooltip', 'Spara passet som passmall.', 'sv', false),
('ctrlEventType.chkBxActive.tooltip', 'En inaktiv passmall visas inte när pass läggs.', 'sv', false),
('ctrlEditSchemaRules.tbName.tooltip', 'Regelns namn.', 'sv', false),
('ctrlEditSchemaRules.tbCalOrder.tooltip', 'Ordningen som reglerna räknas i, lägst först.', 'sv', false),
('ctrlEditSchemaRules.tbAlias.tooltip', 'Kortnamn för regeln.', 'sv', false),
('ctrlEditSchemaRules.cbDay1.tooltip', 'Dagarna som regeln gäller.', 'sv', false),
('ctrlEditSchemaRules.tpTimeStart1.tooltip', 'När regeln börjar gälla under dagen.', 'sv', false),
('ctrlEditSchemaRules.tpTimeEnd1.tooltip', 'När regeln slutar gälla under dagen.', 'sv', false),
('ctrlEditSchemaRules.ddlCompensationType.tooltip', 'Ersättning i kronor per timme eller i procent av timlönen.', 'sv', false),
('ctrlEditSchemaRules.tbCompensation.tooltip', 'Ersättningens storlek.', 'sv', false),
('ctrlEditUnit.tbName.tooltip', 'Enhetens namn.', 'sv', false),
('ctrlEditUnit.tbAlias.tooltip', 'Kortnamn för enheten.', 'sv', false),
('ctrlEditUnit.Timespan.tooltip', 'Tiden på dygnet som enheten är bemannad.', 'sv', false),
('ctrlEditUnit.ddlSortOrder.tooltip', 'Enhetens plats i listorna.', 'sv', false),
('CtrlStartPageAdmin.Explain.tooltip', 'Här ser du dagens pass, nya meddelanden och förfrågningar.', 'sv', false),
('ctrlSchemaRulesDisplay.Omsmal.tooltip', 'Omsättningsmål.', 'sv', false),
('ctrlSchemaRulesDisplay.Pkost.tooltip', 'Personalkostnad.', 'sv', false),
('ctrlSchemaType.UserTotal.tooltip', 'Den anställdes schemalagda tid under perioden.', 'sv', false),
('ctrlSchemaType.UserTotal.NoAck.tooltip', 'Schemalagd tid som inte är attesterad.', 'sv', false),
-- the taxi start page (CtrlTaxiStartPageAdmin): a text for everyone and one per user level (GlobalEnums.UserLevel,
-- Constants.UserLevel); a webb-admin edits them on ~/TextEditor.aspx
('ctrl_CtrlTaxiStartPageAdmin', 'Välkommen till taxischemat.', 'sv', true),
('ctrl_CtrlTaxiStartPageAdmin_0', '', 'sv', true),
('ctrl_CtrlTaxiStartPageAdmin_1', '', 'sv', true),
('ctrl_CtrlTaxiStartPageAdmin_50', 'Här ser du förarnas pass och tider.', 'sv', true),
('ctrl_CtrlTaxiStartPageAdmin_100', 'Här ser du dina pass. Förfrågningar om pass kommer som sms och meddelanden.', 'sv', true),
('ctrl_CtrlTaxiStartPageAdmin_400', 'Här ser du och bokar passen på dina stationer.', 'sv', true),
('ctrl_CtrlTaxiStartPageAdmin_500', 'Här lägger du upp fordon, förare och pass.', 'sv', true),
('ctrl_CtrlTaxiStartPageAdmin_1000', '', 'sv', true);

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
