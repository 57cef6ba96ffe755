-- The stored procedures of the EF model's function imports (and pErrorLogWrite, MELVALIN's spOR* procedures),
-- as PostgreSQL functions in schema dbo. The SQL Server stand-in calls them with named arguments.
-- Row-returning procedures RETURN TABLE/SETOF with the column names of the complex type or entity they
-- map to; a procedure without rows returns the number of rows it changed.
SET search_path = dbo, pg_catalog;

-- ===== helpers =====
-- The comma-joined id lists the code sends ("a,b,c") as rows.
CREATE FUNCTION dbo."SplitStringWithIdsIntoTable"("stringwithIds" varchar DEFAULT NULL)
RETURNS SETOF varchar LANGUAGE sql IMMUTABLE AS $$
    SELECT btrim(s) FROM unnest(string_to_array(coalesce($1, ''), ',')) AS s WHERE btrim(s) <> ''
$$;

CREATE FUNCTION dbo."ixNewId"() RETURNS varchar LANGUAGE sql AS $$ SELECT gen_random_uuid()::varchar $$;

-- ===== error log =====
CREATE FUNCTION dbo."pErrorLogWrite"("userId" varchar DEFAULT NULL, "companyId" varchar DEFAULT NULL,
    "className" varchar DEFAULT NULL, "methodName" varchar DEFAULT NULL, "parametersContainer" varchar DEFAULT NULL,
    "message" varchar DEFAULT NULL, "stacktrace" varchar DEFAULT NULL, "exceptionMessage" varchar DEFAULT NULL)
RETURNS integer LANGUAGE sql AS $$
    INSERT INTO dbo."tblErrorLog" ("userId", "companyId", "className", "methodName", "parametersContainer", "message", "logDate", "stacktrace", "exceptionMessage")
    VALUES ($1, $2, $3, $4, $5, $6, localtimestamp, $7, $8) RETURNING 1
$$;

-- ===== users, login, tokens =====
CREATE FUNCTION dbo."pChangeUserPswrd"("userId" varchar DEFAULT NULL, "newPswrd" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblUsers" SET "Password" = "newPswrd" WHERE "pkId" = "userId";
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

-- How many users already have this user name, bare or with a number after it (the wizard appends it).
CREATE FUNCTION dbo."pGetUserNameSuffix"("UserName" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE sql AS $$
    SELECT count(*)::integer FROM dbo."tblUsers" u
    WHERE lower(u."UserName") = lower($1) OR lower(u."UserName") ~ ('^' || regexp_replace(lower($1), '([^a-z0-9])', '\\\1', 'g') || '[0-9]+$')
$$;

CREATE FUNCTION dbo."pUserUpdateFKEmployeeGroup"("pkId" varchar DEFAULT NULL, "fkEmployeeGroupId" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblUsers" u SET "fkEmployeeGroupId" = nullif($2, '') WHERE u."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN QUERY SELECT n;
END $$;

CREATE FUNCTION dbo."pUserUpdateFkUnionDealId"("pkId" varchar DEFAULT NULL, "fkUnionDealId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblUsers" u SET "fkUnionDealId" = nullif($2, '')::integer WHERE u."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

CREATE FUNCTION dbo."pCompanyUpdateFkUnionDealId"("pkId" varchar DEFAULT NULL, "fkUnionDealId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblCompany" c SET "fkUnionDealId" = $2::integer WHERE c."pkId" = $1 AND nullif($2, '') IS NOT NULL;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

CREATE FUNCTION dbo."pEmployeeGroupUpdateFkUnionDealId"("pkId" varchar DEFAULT NULL, "fkUnionDealId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblEmployeeGroup" g SET "fkUnionDealId" = nullif($2, '')::integer WHERE g."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

CREATE FUNCTION dbo."pSchemaUpdateFkUnionDealId"("pkId" varchar DEFAULT NULL, "fkUnionDealId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblSchema" s SET "fkUnionDealId" = nullif($2, '')::integer WHERE s."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

CREATE FUNCTION dbo."pStationUpdateFkUnionDealId"("pkId" varchar DEFAULT NULL, "fkUnionDealId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblStation" s SET "fkUnionDealId" = nullif($2, '')::integer WHERE s."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

CREATE FUNCTION dbo."pDeleteUserJobWarningById"("warningId" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    DELETE FROM dbo."tblUserJobWarnings" w WHERE w."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN QUERY SELECT least(n, 1);
END $$;

-- One refresh token a user: a new token (valid to validTo) replaces the old one; returns the token.
CREATE FUNCTION dbo."pCreateOrUpdateUserRefreshToken"("userId" varchar DEFAULT NULL, "validTo" timestamp DEFAULT NULL)
RETURNS SETOF varchar LANGUAGE plpgsql AS $$
DECLARE t varchar := replace(gen_random_uuid()::varchar, '-', '') || replace(gen_random_uuid()::varchar, '-', '');
BEGIN
    IF NOT EXISTS (SELECT 1 FROM dbo."tblUsers" WHERE "pkId" = "userId") THEN RETURN; END IF;
    DELETE FROM dbo."tblUsersRefreshToken" r WHERE r."fkUserId" = "userId";
    INSERT INTO dbo."tblUsersRefreshToken" ("token", "fkUserId", "validToDate") VALUES (t, "userId", "validTo");
    RETURN NEXT t;
END $$;

CREATE FUNCTION dbo."pCreateOrUpdateRefreshToken"("userId" varchar DEFAULT NULL, "validTo" timestamp DEFAULT NULL)
RETURNS SETOF varchar LANGUAGE sql AS $$ SELECT * FROM dbo."pCreateOrUpdateUserRefreshToken"($1, $2) $$;

CREATE FUNCTION dbo."pGetUserRefreshToken"("userId" varchar DEFAULT NULL)
RETURNS TABLE("token" varchar, "validToDate" timestamp) LANGUAGE sql AS $$
    SELECT r."token", r."validToDate" FROM dbo."tblUsersRefreshToken" r WHERE r."fkUserId" = $1 AND r."validToDate" >= localtimestamp
$$;

CREATE FUNCTION dbo."pDeleteUserRefreshToken"("userId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    DELETE FROM dbo."tblUsersRefreshToken" r WHERE r."fkUserId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

-- The users of the user's company a message can be sent to (active, real users, not the user).
CREATE FUNCTION dbo."pListAvailableUsersForMessage"("userid" varchar DEFAULT NULL)
RETURNS TABLE("pkId" varchar, "FirstName" varchar, "LastName" varchar) LANGUAGE sql AS $$
    SELECT u."pkId", u."FirstName", u."LastName" FROM dbo."tblUsers" u
    JOIN dbo."tblUsers" me ON me."pkId" = $1 AND me."fkCompanyId" = u."fkCompanyId"
    WHERE u."pkId" <> me."pkId" AND u."UserName" NOT LIKE '\_\_%'
      AND (u."ActiveToDate" IS NULL OR u."ActiveToDate" >= current_date)
    ORDER BY u."FirstName", u."LastName"
$$;

CREATE FUNCTION dbo."pListCompanyUsersAndSchemaView"("companyId" varchar DEFAULT NULL)
RETURNS TABLE("UserId" varchar, "SchemaId" varchar, "SchemaName" varchar, "FirstName" varchar, "LastName" varchar) LANGUAGE sql AS $$
    SELECT u."pkId", s."pkId", s."name", u."FirstName", u."LastName"
    FROM dbo."tblUsers" u
    LEFT JOIN dbo."tblUserSchemaViewMapping" m ON m."fkUserId" = u."pkId"
    LEFT JOIN dbo."tblSchema" s ON s."pkId" = m."fkSchemaId"
    WHERE u."fkCompanyId" = $1 AND u."UserName" NOT LIKE '\_\_%'
    ORDER BY u."FirstName", u."LastName", s."name"
$$;

-- Flex users of a company: HasFlex is set for the listed users and cleared for the others.
CREATE FUNCTION dbo."pUpdateFlexUsers"("usersWithFlex" varchar DEFAULT NULL, "companyId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblUsers" u SET "HasFlex" = (u."pkId" IN (SELECT * FROM dbo."SplitStringWithIdsIntoTable"($1)))
    WHERE u."fkCompanyId" = $2;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

-- ===== flex time and overtime (komptid); saldo arguments are changes in minutes =====
CREATE FUNCTION dbo."spCreateOrUpdateFlexTime"("userId" varchar DEFAULT NULL, "eventId" varchar DEFAULT NULL, "saldo" integer DEFAULT NULL,
    "date" timestamp DEFAULT NULL, "modifiedBy" varchar DEFAULT NULL, "triggerId" integer DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE fid integer; d timestamp := coalesce("date", localtimestamp);
BEGIN
    IF NOT EXISTS (SELECT 1 FROM dbo."tblUsers" u WHERE u."pkId" = "userId") THEN RETURN -1; END IF;
    SELECT f."pkId" INTO fid FROM dbo."tblFlexTime" f WHERE f."fkUserId" = "userId";
    IF fid IS NULL THEN
        INSERT INTO dbo."tblFlexTime" ("fkUserId", "flexSaldo", "latestUpdate") VALUES ("userId", coalesce("saldo", 0), d) RETURNING "pkId" INTO fid;
    ELSE
        UPDATE dbo."tblFlexTime" SET "flexSaldo" = "flexSaldo" + coalesce("saldo", 0), "latestUpdate" = d WHERE "pkId" = fid;
    END IF;
    INSERT INTO dbo."tblFlexTimeHistory" ("fkFlexTimeId", "fkUserId", "fkEventId", "flexSaldo", "createdDate", "createdBy", "modifiedDate", "modifiedBy", "fkTriggerId")
    VALUES (fid, "userId", coalesce("eventId", ''), coalesce("saldo", 0), d, coalesce("modifiedBy", ''), d, coalesce("modifiedBy", ''), "triggerId");
    RETURN 0;
END $$;

CREATE FUNCTION dbo."spCreateOrUpdateOvertime"("userId" varchar DEFAULT NULL, "eventId" varchar DEFAULT NULL, "saldo" integer DEFAULT NULL,
    "date" timestamp DEFAULT NULL, "modifiedBy" varchar DEFAULT NULL, "triggerId" integer DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE oid integer; d timestamp := coalesce("date", localtimestamp);
BEGIN
    IF NOT EXISTS (SELECT 1 FROM dbo."tblUsers" u WHERE u."pkId" = "userId") THEN RETURN -1; END IF;
    SELECT o."pkId" INTO oid FROM dbo."tblOvertime" o WHERE o."fkUserId" = "userId";
    IF oid IS NULL THEN
        INSERT INTO dbo."tblOvertime" ("fkUserId", "saldo", "latestUpdate") VALUES ("userId", coalesce("saldo", 0), d) RETURNING "pkId" INTO oid;
    ELSE
        UPDATE dbo."tblOvertime" o SET "saldo" = o."saldo" + coalesce($3, 0), "latestUpdate" = d WHERE o."pkId" = oid;
    END IF;
    INSERT INTO dbo."tblOvertimeHistory" ("fkOvertimeId", "fkUserId", "fkEventId", "saldo", "createdDate", "createdBy", "modifiedDate", "modifiedBy", "fkTriggerId")
    VALUES (oid, "userId", coalesce("eventId", ''), coalesce("saldo", 0), d, coalesce("modifiedBy", ''), d, coalesce("modifiedBy", ''), "triggerId");
    RETURN 0;
END $$;

-- Gives back the komptid an absence on the event took (its Kompledighet entries).
CREATE FUNCTION dbo."spRemoveAbsenceAndReturnOvertime"("eventId" varchar DEFAULT NULL, "userId" varchar DEFAULT NULL,
    "currentUserId" varchar DEFAULT NULL, "date" timestamp DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE used integer;
BEGIN
    SELECT coalesce(sum(h."saldo"), 0) INTO used FROM dbo."tblOvertimeHistory" h
    WHERE h."fkEventId" = "eventId" AND h."fkUserId" = "userId" AND h."fkTriggerId" = 2;
    IF used <> 0 THEN
        PERFORM dbo."spCreateOrUpdateOvertime"("userId", "eventId", -used, "date", "currentUserId", 2);
    END IF;
    RETURN 0;
END $$;

-- Takes back all komptid the event has given or taken (one Ändrat entry with the opposite sum).
CREATE FUNCTION dbo."spDeleteOvertimeByEventId"("eventId" varchar DEFAULT NULL, "userId" varchar DEFAULT NULL,
    "currentUserId" varchar DEFAULT NULL, "date" timestamp DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE total integer;
BEGIN
    SELECT coalesce(sum(h."saldo"), 0) INTO total FROM dbo."tblOvertimeHistory" h
    WHERE h."fkEventId" = "eventId" AND h."fkUserId" = "userId";
    IF total <> 0 THEN
        PERFORM dbo."spCreateOrUpdateOvertime"("userId", "eventId", -total, "date", "currentUserId", 3);
    END IF;
    RETURN 0;
END $$;

-- Removes the event's komptid entries and their minutes from the user's saldo.
CREATE FUNCTION dbo."pDeleteAllOvertimeOnEvent"("eventId" varchar DEFAULT NULL, "userId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE total integer; n integer;
BEGIN
    SELECT coalesce(sum(h."saldo"), 0) INTO total FROM dbo."tblOvertimeHistory" h WHERE h."fkEventId" = $1 AND h."fkUserId" = $2;
    DELETE FROM dbo."tblOvertimeHistory" h WHERE h."fkEventId" = $1 AND h."fkUserId" = $2;
    GET DIAGNOSTICS n = ROW_COUNT;
    UPDATE dbo."tblOvertime" o SET "saldo" = o."saldo" - total, "latestUpdate" = localtimestamp WHERE o."fkUserId" = $2;
    RETURN n;
END $$;

CREATE FUNCTION dbo."pRetrieveOvertimeByEventId"("eventId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE sql AS $$
    SELECT coalesce(sum(h."saldo"), 0)::integer FROM dbo."tblOvertimeHistory" h WHERE h."fkEventId" = $1
$$;

-- The user's komptid saldo (a zero row when the user has none yet).
CREATE FUNCTION dbo."RetriveOvertimeByUserId"("userId" varchar DEFAULT NULL, "amountOfRows" integer DEFAULT NULL)
RETURNS TABLE("pkId" integer, "fkUserId" varchar, "saldo" integer, "latestUpdate" timestamp) LANGUAGE sql AS $$
    SELECT o."pkId", o."fkUserId", o."saldo", o."latestUpdate" FROM dbo."tblOvertime" o WHERE o."fkUserId" = $1
    UNION ALL
    SELECT 0, $1, 0, localtimestamp WHERE $1 IS NOT NULL AND NOT EXISTS (SELECT 1 FROM dbo."tblOvertime" o WHERE o."fkUserId" = $1)
$$;

-- The komptid entries of a company's users, newest first (amountOfRows of them; 0 or null = all).
CREATE FUNCTION dbo."ListOvertimeByCompanyId"("companyId" varchar DEFAULT NULL, "amountOfRows" integer DEFAULT NULL)
RETURNS TABLE("pkId" integer, "fkUserId" varchar, "saldo" integer, "latestUpdate" timestamp, "overtimeHistoryPkId" integer,
    "fkOvertimeId" integer, "overtimeHistoryUserId" varchar, "fkEventId" varchar, "overtimeHistorySaldo" integer, "createdDate" timestamp,
    "createdBy" varchar, "modifiedDate" timestamp, "modifiedBy" varchar, "fkTriggerId" integer, "overtimeTriggerName" varchar, "overtimeTypeIsWithDate" boolean) LANGUAGE sql AS $$
    SELECT o."pkId", o."fkUserId", o."saldo", o."latestUpdate", h."pkId", h."fkOvertimeId", h."fkUserId", h."fkEventId", h."saldo", h."createdDate",
           h."createdBy", h."modifiedDate", h."modifiedBy", h."fkTriggerId", t."name", t."isWithDate"
    FROM dbo."tblOvertime" o
    JOIN dbo."tblUsers" u ON u."pkId" = o."fkUserId" AND u."fkCompanyId" = $1
    JOIN dbo."tblOvertimeHistory" h ON h."fkOvertimeId" = o."pkId"
    JOIN dbo."tblOvertimeTrigger" t ON t."pkId" = h."fkTriggerId"
    ORDER BY h."createdDate" DESC, h."pkId" DESC
    LIMIT CASE WHEN coalesce($2, 0) > 0 THEN $2 END
$$;

-- ===== events =====
-- Moves the event to the user and to the day of "date" (times of day and length kept).
CREATE FUNCTION dbo."pEventMove"("eventId" varchar DEFAULT NULL, "date" timestamp DEFAULT NULL, "userId" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblEvent" e SET
        "dateStart" = CASE WHEN $2 IS NULL THEN e."dateStart" ELSE $2::date + e."dateStart"::time END,
        "dateEnd" = CASE WHEN $2 IS NULL THEN e."dateEnd" ELSE $2::date + e."dateStart"::time + (e."dateEnd" - e."dateStart") END,
        "fkUserId" = coalesce(nullif($3, ''), e."fkUserId"), "ModifyDate" = localtimestamp
    WHERE e."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT;
    RETURN QUERY SELECT CASE WHEN n > 0 THEN 0 ELSE -1 END;
END $$;

-- Swaps the users of two events; 1 when both exist, 0 otherwise.
CREATE FUNCTION dbo."pEventChangeUser"("eventId_first" varchar DEFAULT NULL, "eventId_second" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE u1 varchar; u2 varchar;
BEGIN
    SELECT e."fkUserId" INTO u1 FROM dbo."tblEvent" e WHERE e."pkId" = $1;
    SELECT e."fkUserId" INTO u2 FROM dbo."tblEvent" e WHERE e."pkId" = $2;
    IF NOT FOUND OR NOT EXISTS (SELECT 1 FROM dbo."tblEvent" e WHERE e."pkId" = $1) THEN RETURN QUERY SELECT 0; RETURN; END IF;
    UPDATE dbo."tblEvent" e SET "fkUserId" = u2, "ModifyDate" = localtimestamp WHERE e."pkId" = $1;
    UPDATE dbo."tblEvent" e SET "fkUserId" = u1, "ModifyDate" = localtimestamp WHERE e."pkId" = $2;
    RETURN QUERY SELECT 1;
END $$;

CREATE FUNCTION dbo."pEventChangeEventType"("eventId" varchar DEFAULT NULL, "eventTypeId" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblEvent" e SET "fkEventTypeId" = $2, "ModifyDate" = localtimestamp WHERE e."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN QUERY SELECT n;
END $$;

-- Every event of the old type from "date" on gets the new type.
CREATE FUNCTION dbo."pEventChangeEventTypeOnAllUpcoming"("newEventTypeId" varchar DEFAULT NULL, "oldEventTypeId" varchar DEFAULT NULL, "date" timestamp DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblEvent" e SET "fkEventTypeId" = $1, "ModifyDate" = localtimestamp
    WHERE e."fkEventTypeId" = $2 AND e."dateStart" >= coalesce($3, localtimestamp);
    GET DIAGNOSTICS n = ROW_COUNT; RETURN QUERY SELECT n;
END $$;

CREATE FUNCTION dbo."MoveEventToAnotherSchema"("eventId" varchar DEFAULT NULL, "schemaId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblEvent" e SET "fkSchemaId" = $2, "ModifyDate" = localtimestamp WHERE e."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

CREATE FUNCTION dbo."UpdateOriginalNeedIdOnEvent"("eventId" varchar DEFAULT NULL, "originalNeedEventId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblEvent" e SET "fkOriginalNeedEventId" = nullif($2, '') WHERE e."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

CREATE FUNCTION dbo."pRemoveEventfkOriginalNeedEventId"("eventId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblEvent" e SET "fkOriginalNeedEventId" = NULL WHERE e."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

-- The events of a need event (fkOriginalNeedEventId) that are booked in the period, for the company.
CREATE FUNCTION dbo."pListAllFkOriginalNeedEventIdsForPeriod"("companyId" varchar DEFAULT NULL, "showFromDate" timestamp DEFAULT NULL, "showToDate" timestamp DEFAULT NULL)
RETURNS SETOF varchar LANGUAGE sql AS $$
    SELECT DISTINCT e."fkOriginalNeedEventId" FROM dbo."tblEvent" e
    JOIN dbo."tblSchema" s ON s."pkId" = e."fkSchemaId"
    JOIN dbo."tblUsers" u ON u."pkId" = e."fkUserId"
    WHERE e."fkOriginalNeedEventId" IS NOT NULL AND u."fkCompanyId" = $1
      AND e."dateStart" >= $2 AND e."dateStart" < $3
$$;

-- The events made from a repeater (template) from dateStart on are deleted.
CREATE FUNCTION dbo."pEventDeleteAllUpcomingFromSchemaRepaterId"("fkSchemaRepeaterTemplateId" varchar DEFAULT NULL, "dateStart" timestamp DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    DELETE FROM dbo."tblNeedEventQueue" q USING dbo."tblEvent" e
    WHERE q."fkEventId" = e."pkId" AND e."fkSchemaRepeaterItemId" = $1 AND e."dateStart" >= $2;
    DELETE FROM dbo."tblEvent" e WHERE e."fkSchemaRepeaterItemId" = $1 AND e."dateStart" >= $2
      AND NOT EXISTS (SELECT 1 FROM dbo."tblStaffTime" t WHERE t."fkEventId" = e."pkId")
      AND NOT EXISTS (SELECT 1 FROM dbo."tblAttestedTimes" a WHERE a."fkEventId" = e."pkId");
    GET DIAGNOSTICS n = ROW_COUNT; RETURN QUERY SELECT n;
END $$;

-- The events of a repeater from dateStart on lose their connection to it (they stay as single events).
CREATE FUNCTION dbo."pResetRepeatersEvent"("fkSchemaRepeaterTemplateId" varchar DEFAULT NULL, "dateStart" timestamp DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblEvent" e SET "fkSchemaRepeaterItemId" = NULL, "fkRepeaterEventId" = NULL, "isDeletedMappedToRepeater" = false
    WHERE e."fkSchemaRepeaterItemId" = $1 AND e."dateStart" >= coalesce($2, '-infinity'::timestamp);
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

CREATE FUNCTION dbo."pUpdateRepeaterIdOnEvent"("oldRepeaterId" varchar DEFAULT NULL, "newRepeaterId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblEvent" e SET "fkSchemaRepeaterItemId" = $2 WHERE e."fkSchemaRepeaterItemId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT;
    UPDATE dbo."tblEvent" e SET "fkSchemaRepeaterTemplateId" = $2 WHERE e."fkSchemaRepeaterTemplateId" = $1;
    RETURN n;
END $$;

CREATE FUNCTION dbo."pRemoveEventSchemaRepeaterFK"("pkId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblEvent" e SET "fkSchemaRepeaterItemId" = NULL, "fkRepeaterEventId" = NULL, "fkSchemaRepeaterTemplateId" = NULL WHERE e."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

-- The event's type is replaced by a copy of it (a type of its own, not active in the lists); returns the copy's id.
CREATE FUNCTION dbo."pReplaceTblEventTypeWithClone"("eventId" varchar DEFAULT NULL, "eventTypeId" varchar DEFAULT NULL)
RETURNS SETOF varchar LANGUAGE plpgsql AS $$
DECLARE newId varchar := dbo."ixNewId"();
BEGIN
    INSERT INTO dbo."tblEventType" ("pkId", "Alias", "Description", "Name", "TimeUnit", "TimeStart", "TimeEnd", "BreakStartTime", "BreakInMinutes", "Color", "BgImage",
        "IsCustom", "isActive", "CreateDate", "ModifyDate", "userCount", "originalColor", "originalFkEventTypeClassificationId",
        "fkCompanyId", "fkCustomerId", "fkEventTypeClassificationId", "fkProjectId", "fkProjectActivityId", "fkSchemaId")
    SELECT newId, t."Alias", t."Description", t."Name", t."TimeUnit", t."TimeStart", t."TimeEnd", t."BreakStartTime", t."BreakInMinutes", t."Color", t."BgImage",
        true, t."isActive", localtimestamp, localtimestamp, t."userCount", t."originalColor", t."originalFkEventTypeClassificationId",
        t."fkCompanyId", t."fkCustomerId", t."fkEventTypeClassificationId", t."fkProjectId", t."fkProjectActivityId", t."fkSchemaId"
    FROM dbo."tblEventType" t WHERE t."pkId" = $2;
    IF NOT FOUND THEN RETURN; END IF;
    UPDATE dbo."tblEvent" e SET "fkEventTypeId" = newId, "ModifyDate" = localtimestamp WHERE e."pkId" = $1;
    RETURN NEXT newId;
END $$;

CREATE FUNCTION dbo."pCopyEventClassToEvent"("toEventType" varchar DEFAULT NULL, "createdBy" varchar DEFAULT NULL, "fromEventType" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    INSERT INTO dbo."tblEventClass" ("pkId", "fkEventTypeId", "fkEventClassTypeId", "StartTime", "EndTime", "createDate", "createdById", "factor", "exportDespiteAbsence", "fkUserId")
    SELECT dbo."ixNewId"(), $1, c."fkEventClassTypeId", c."StartTime", c."EndTime", localtimestamp, coalesce($2, c."createdById"), c."factor", c."exportDespiteAbsence", c."fkUserId"
    FROM dbo."tblEventClass" c WHERE c."fkEventTypeId" = $3;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

CREATE FUNCTION dbo."pCopyEventAddonToEvent"("neweventTypeId" varchar DEFAULT NULL, "createdBy" varchar DEFAULT NULL, "originalEventTypeId" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    INSERT INTO dbo."tblEventAddon" ("fkEventTypeId", "fkEventAddonTypeId", "val_decimal", "createDate", "createdById", "fkUserId")
    SELECT $1, a."fkEventAddonTypeId", a."val_decimal", localtimestamp, coalesce($2, a."createdById"), a."fkUserId"
    FROM dbo."tblEventAddon" a WHERE a."fkEventTypeId" = $3;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN QUERY SELECT n;
END $$;

-- One addon value a type: the addon is set (or replaced) on the event type.
CREATE FUNCTION dbo."pAddEventAddon"("eventTypeId" varchar DEFAULT NULL, "eventAddonId" integer DEFAULT NULL, "value" numeric DEFAULT NULL, "userId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM dbo."tblEventType" t WHERE t."pkId" = $1) OR $2 IS NULL THEN RETURN 0; END IF;
    DELETE FROM dbo."tblEventAddon" a WHERE a."fkEventTypeId" = $1 AND a."fkEventAddonTypeId" = $2;
    INSERT INTO dbo."tblEventAddon" ("fkEventTypeId", "fkEventAddonTypeId", "val_decimal", "createDate", "createdById", "fkUserId")
    VALUES ($1, $2, coalesce($3, 0), localtimestamp, coalesce($4, ''), nullif($4, ''));
    RETURN 1;
END $$;

CREATE FUNCTION dbo."pListEventTypeAddons"("eventTypeId" varchar DEFAULT NULL)
RETURNS SETOF dbo."tblEventAddon" LANGUAGE sql AS $$
    SELECT * FROM dbo."tblEventAddon" a WHERE a."fkEventTypeId" = $1 ORDER BY a."fkEventAddonTypeId"
$$;

-- Ghost (hide) or show again event types: each listed type's isActive is turned over.
CREATE FUNCTION dbo."pGhostOrUnGhostEventType"("stringWithEventTypes" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblEventType" t SET "isActive" = NOT t."isActive", "ModifyDate" = localtimestamp
    WHERE t."pkId" IN (SELECT * FROM dbo."SplitStringWithIdsIntoTable"($1));
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

CREATE FUNCTION dbo."pAddNewDescriptionToEventType"("eventTypeId" varchar DEFAULT NULL, "description" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblEventType" t SET "Description" = $2, "ModifyDate" = localtimestamp WHERE t."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

CREATE FUNCTION dbo."pEventTypeUpdateFKEventTypeClassification"("pkId" varchar DEFAULT NULL, "fkEventTypeClassificationId" integer DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblEventType" t SET "fkEventTypeClassificationId" = $2 WHERE t."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN QUERY SELECT n;
END $$;

-- An empty schema id takes the type off its schema.
CREATE FUNCTION dbo."pEventTypeUpdateSchemaFKIds"("pkId" varchar DEFAULT NULL, "fkSchemaId" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblEventType" t SET "fkSchemaId" = nullif($2, '') WHERE t."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN QUERY SELECT n;
END $$;

CREATE FUNCTION dbo."pAccountableEventTypeFKIds"("pkId" varchar DEFAULT NULL, "fkCustomerId" varchar DEFAULT NULL, "fkProjectId" varchar DEFAULT NULL, "fkProjectActivity" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblEventType" t SET "fkCustomerId" = nullif($2, ''), "fkProjectId" = nullif($3, ''), "fkProjectActivityId" = nullif($4, '') WHERE t."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN QUERY SELECT n;
END $$;

CREATE FUNCTION dbo."pProjectUpdateFKIds"("pkId" varchar DEFAULT NULL, "fkCustomerId" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblProject" p SET "fkCustomerId" = nullif($2, '') WHERE p."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN QUERY SELECT n;
END $$;

CREATE FUNCTION dbo."pProjectActivityUpdateFKIds"("pkId" varchar DEFAULT NULL, "fkProjectId" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblProjectActivity" p SET "fkProjectId" = nullif($2, '') WHERE p."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN QUERY SELECT n;
END $$;

CREATE FUNCTION dbo."pSchemaUpdateFKIds"("pkId" varchar DEFAULT NULL, "fkStationId" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblSchema" s SET "fkStationId" = nullif($2, '') WHERE s."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN QUERY SELECT n;
END $$;

CREATE FUNCTION dbo."pObjectUpdateFKObjectGroup"("pkId" varchar DEFAULT NULL, "fkObjectGroupId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblObject" o SET "fkObjectGroupId" = nullif($2, '') WHERE o."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

-- A schema and what hangs on it are deleted; 1 when it existed.
CREATE FUNCTION dbo."pDeleteSchemaById"("schemaId" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    DELETE FROM dbo."tblNeedEventQueue" q USING dbo."tblEvent" e WHERE q."fkEventId" = e."pkId" AND e."fkSchemaId" = $1;
    DELETE FROM dbo."tblNeedEventQueue" q WHERE q."fkSchemaId" = $1;
    UPDATE dbo."tblStaffTime" t SET "fkSchemaId" = NULL WHERE t."fkSchemaId" = $1;
    UPDATE dbo."tblStaffTime" t SET "fkEventId" = NULL FROM dbo."tblEvent" e WHERE t."fkEventId" = e."pkId" AND e."fkSchemaId" = $1;
    DELETE FROM dbo."tblEventAbsence" a USING dbo."tblEvent" e WHERE a."fkEventId" = e."pkId" AND e."fkSchemaId" = $1;
    DELETE FROM dbo."tblEventUserMapping" m USING dbo."tblEvent" e WHERE m."fkEventId" = e."pkId" AND e."fkSchemaId" = $1;
    DELETE FROM dbo."tblAttestedTimes" a USING dbo."tblEvent" e WHERE a."fkEventId" = e."pkId" AND e."fkSchemaId" = $1;
    DELETE FROM dbo."tblRequestEventMapping" r USING dbo."tblEvent" e WHERE (r."fkEventId" = e."pkId" OR r."fkEventTargetForSwapId" = e."pkId") AND e."fkSchemaId" = $1;
    UPDATE dbo."tblEvent" e SET "fkEvent2Id" = NULL WHERE e."fkEvent2Id" IN (SELECT x."pkId" FROM dbo."tblEvent" x WHERE x."fkSchemaId" = $1);
    DELETE FROM dbo."tblEvent" e WHERE e."fkSchemaId" = $1;
    UPDATE dbo."tblEventType" t SET "fkSchemaId" = NULL WHERE t."fkSchemaId" = $1;
    DELETE FROM dbo."tblSchemaUserOrder" o USING dbo."tblSchemaUsers" su WHERE o."fkSchemaUserId" = su."schemaUsersId" AND su."fkSchemaId" = $1;
    DELETE FROM dbo."tblSchemaUsers" su WHERE su."fkSchemaId" = $1;
    DELETE FROM dbo."tblSchemaUserGroups" g WHERE g."fkSchemaId" = $1;
    DELETE FROM dbo."tblSchemaMessage" m WHERE m."fkSchemaId" = $1;
    DELETE FROM dbo."tblSchemaOwnerMapping" m WHERE m."fkSchemaId" = $1;
    DELETE FROM dbo."tblUserSchemaViewMapping" m WHERE m."fkSchemaId" = $1;
    DELETE FROM dbo."tblEmployeeNotInSchema" m WHERE m."fkSchemaId" = $1;
    DELETE FROM dbo."tblRuleCostSchema" m WHERE m."fkSchemaId" = $1;
    DELETE FROM dbo."tblWeekTurnoverSchema" m WHERE m."fkSchemaId" = $1;
    DELETE FROM dbo."tblUserSchemaRepeaterMapping" m USING dbo."tblSchemaRepeater" r WHERE m."fkSchemaRepeaterId" = r."pkId" AND r."fkSchemaId" = $1;
    DELETE FROM dbo."tblSchemaRepaterActivation" a USING dbo."tblSchemaRepeater" r WHERE a."fkSchemaRepeaterId" = r."pkId" AND r."fkSchemaId" = $1;
    DELETE FROM dbo."tblSchemaRepeater" r WHERE r."fkSchemaId" = $1;
    DELETE FROM dbo."tblSchema" s WHERE s."pkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN QUERY SELECT n;
END $$;

-- The user leaves the schema from dateStart: the user's events there from that day are deleted and the
-- user is no longer listed on it. 1 when done.
CREATE FUNCTION dbo."RemoveUserFromSchema"("userId" varchar DEFAULT NULL, "schemaId" varchar DEFAULT NULL, "dateStart" timestamp DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
BEGIN
    DELETE FROM dbo."tblNeedEventQueue" q USING dbo."tblEvent" e
    WHERE q."fkEventId" = e."pkId" AND e."fkUserId" = $1 AND e."fkSchemaId" = $2 AND e."dateStart" >= $3::date;
    DELETE FROM dbo."tblEventAbsence" a USING dbo."tblEvent" e
    WHERE a."fkEventId" = e."pkId" AND e."fkUserId" = $1 AND e."fkSchemaId" = $2 AND e."dateStart" >= $3::date;
    DELETE FROM dbo."tblEvent" e WHERE e."fkUserId" = $1 AND e."fkSchemaId" = $2 AND e."dateStart" >= $3::date
      AND NOT EXISTS (SELECT 1 FROM dbo."tblStaffTime" t WHERE t."fkEventId" = e."pkId")
      AND NOT EXISTS (SELECT 1 FROM dbo."tblAttestedTimes" a WHERE a."fkEventId" = e."pkId");
    DELETE FROM dbo."tblSchemaUserOrder" o USING dbo."tblSchemaUsers" su
    WHERE o."fkSchemaUserId" = su."schemaUsersId" AND su."fkUserId" = $1 AND su."fkSchemaId" = $2;
    DELETE FROM dbo."tblSchemaUsers" su WHERE su."fkUserId" = $1 AND su."fkSchemaId" = $2;
    RETURN QUERY SELECT 1;
END $$;

-- The user's place in the schema's user list (the tblSchemaUsers row is made when missing). 1 when done.
CREATE FUNCTION dbo."CreateAndUpdateSchemaUserOrder"("currentUserId" varchar DEFAULT NULL, "userId" varchar DEFAULT NULL, "schemaId" varchar DEFAULT NULL,
    "schemaUserId" integer DEFAULT NULL, "sortOrder" integer DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE su integer;
BEGIN
    SELECT s."schemaUsersId" INTO su FROM dbo."tblSchemaUsers" s WHERE s."schemaUsersId" = $4;
    IF su IS NULL THEN
        SELECT s."schemaUsersId" INTO su FROM dbo."tblSchemaUsers" s WHERE s."fkUserId" = $2 AND s."fkSchemaId" = $3 LIMIT 1;
    END IF;
    IF su IS NULL THEN
        IF NOT EXISTS (SELECT 1 FROM dbo."tblSchema" WHERE "pkId" = $3) OR NOT EXISTS (SELECT 1 FROM dbo."tblUsers" WHERE "pkId" = $2) THEN
            RETURN QUERY SELECT 0; RETURN;
        END IF;
        INSERT INTO dbo."tblSchemaUsers" ("visible", "fkSchemaId", "fkUserId") VALUES (true, $3, $2) RETURNING "schemaUsersId" INTO su;
    END IF;
    UPDATE dbo."tblSchemaUserOrder" o SET "SortOrder" = coalesce($5, 0) WHERE o."fkSchemaUserId" = su AND o."fkUserId" = $2;
    IF NOT FOUND THEN
        INSERT INTO dbo."tblSchemaUserOrder" ("fkUserId", "fkSchemaUserId", "SortOrder") VALUES ($2, su, coalesce($5, 0));
    END IF;
    RETURN QUERY SELECT 1;
END $$;

-- The users with events on the schema that day and their first start and last end.
CREATE FUNCTION dbo."pListUsersWithEventTimesOnSchemaAndDate"("date" timestamp DEFAULT NULL, "schemaId" varchar DEFAULT NULL)
RETURNS TABLE("userId" varchar, "dateStart" timestamp, "dateEnd" timestamp) LANGUAGE sql AS $$
    SELECT e."fkUserId", min(e."dateStart"), max(e."dateEnd") FROM dbo."tblEvent" e
    WHERE e."fkSchemaId" = $2 AND e."dateStart" >= $1::date AND e."dateStart" < $1::date + 1 AND e."fkUserId" IS NOT NULL
    GROUP BY e."fkUserId"
$$;

-- The schemas the user has events on or is listed on.
CREATE FUNCTION dbo."pListUserSchemas"("userId" varchar DEFAULT NULL)
RETURNS TABLE("pkId" varchar, "name" varchar) LANGUAGE sql AS $$
    SELECT s."pkId", s."name" FROM dbo."tblSchema" s
    WHERE EXISTS (SELECT 1 FROM dbo."tblEvent" e WHERE e."fkSchemaId" = s."pkId" AND e."fkUserId" = $1)
       OR EXISTS (SELECT 1 FROM dbo."tblSchemaUsers" su WHERE su."fkSchemaId" = s."pkId" AND su."fkUserId" = $1)
    ORDER BY s."name"
$$;

-- A user's events (with type, station and schema) in [dateStart, dateEnd].
CREATE FUNCTION dbo."ListEventsForCalendarByUserIdAndDate"("userId" varchar DEFAULT NULL, "dateStart" timestamp DEFAULT NULL, "dateEnd" timestamp DEFAULT NULL)
RETURNS TABLE("pkId" varchar, "dateStart" timestamp, "TimeStart" time, "TimeEnd" time, "BreakStartTime" time, "BreakInMinutes" integer,
    "EventName" varchar, "Alias" varchar, "StationName" varchar, "SchemaName" varchar, "Color" varchar) LANGUAGE sql AS $$
    SELECT e."pkId", e."dateStart", e."dateStart"::time, e."dateEnd"::time, t."BreakStartTime", t."BreakInMinutes",
           t."Name", t."Alias", coalesce(st."name", ''), coalesce(s."name", ''), t."Color"
    FROM dbo."tblEvent" e
    LEFT JOIN dbo."tblEventType" t ON t."pkId" = e."fkEventTypeId"
    LEFT JOIN dbo."tblSchema" s ON s."pkId" = e."fkSchemaId"
    LEFT JOIN dbo."tblStation" st ON st."pkId" = s."fkStationId"
    WHERE e."fkUserId" = $1 AND e."dateStart" >= $2 AND e."dateStart" <= $3
    ORDER BY e."dateStart"
$$;

-- ===== absence on events =====
CREATE FUNCTION dbo."pUpdateEventAddAbsence"("fkEventId" varchar DEFAULT NULL, "fkAbsenceId" integer DEFAULT NULL, "isWholeEvent" boolean DEFAULT NULL,
    "startTime" time DEFAULT NULL, "stopTime" time DEFAULT NULL, "hadOriginEvent" boolean DEFAULT NULL, "timeInMinutes" integer DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM dbo."tblEvent" e WHERE e."pkId" = $1) THEN RETURN QUERY SELECT 0; RETURN; END IF;
    UPDATE dbo."tblEventAbsence" a SET "fkAbsenceId" = $2, "isWholeEvent" = coalesce($3, false), "startTime" = $4, "stopTime" = $5,
        "hadOriginEvent" = coalesce($6, false), "timeInMinutes" = coalesce($7, 0)
    WHERE a."fkEventId" = $1;
    IF NOT FOUND THEN
        INSERT INTO dbo."tblEventAbsence" ("isWholeEvent", "startTime", "stopTime", "hadOriginEvent", "timeInMinutes", "fkAbsenceId", "fkEventId")
        VALUES (coalesce($3, false), $4, $5, coalesce($6, false), coalesce($7, 0), $2, $1);
    END IF;
    RETURN QUERY SELECT 1;
END $$;

CREATE FUNCTION dbo."pRemoveEventAbsence"("eventId" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    DELETE FROM dbo."tblEventAbsence" a WHERE a."fkEventId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN QUERY SELECT n;
END $$;

-- ===== request codes (SMS/e-mail answers) =====
-- The next code: letter A-Z and number 1-9999; after 9999 the next letter, after Z again A.
CREATE FUNCTION dbo."pCreateNewRequestCode"()
RETURNS SETOF dbo."tblRequestCode" LANGUAGE plpgsql AS $$
DECLARE r dbo."tblRequestCode"; num integer; letter varchar;
BEGIN
    LOCK TABLE dbo."tblRequestCode" IN EXCLUSIVE MODE;
    SELECT * INTO r FROM dbo."tblRequestCode" c ORDER BY c."createDate" DESC LIMIT 1;
    IF r."currentNumber" IS NULL THEN num := 1; letter := 'A';
    ELSIF r."currentNumber" >= 9999 THEN num := 1; letter := CASE WHEN r."currentLetter" >= 'Z' THEN 'A' ELSE chr(ascii(r."currentLetter") + 1) END;
    ELSE num := r."currentNumber" + 1; letter := r."currentLetter";
    END IF;
    DELETE FROM dbo."tblRequestCode";
    RETURN QUERY INSERT INTO dbo."tblRequestCode" ("currentNumber", "currentLetter", "createDate") VALUES (num, letter, clock_timestamp()::timestamp) RETURNING *;
END $$;

-- The user of the request takes the event (give-away, swap and job requests answered with the code).
-- 9999 when already booked, -101 when the code is unknown, 0 when booked.
CREATE FUNCTION dbo."pBookEventByRequest"("requestCode" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE m dbo."tblRequestEventMapping";
BEGIN
    SELECT * INTO m FROM dbo."tblRequestEventMapping" r WHERE r."requestCode" = $1 ORDER BY r."booked" LIMIT 1;
    IF m."pkId" IS NULL THEN RETURN QUERY SELECT -101; RETURN; END IF;
    IF m."booked" THEN RETURN QUERY SELECT 9999; RETURN; END IF;
    IF m."fkEventTargetForSwapId" IS NOT NULL THEN
        UPDATE dbo."tblEvent" e SET "fkUserId" = (SELECT x."fkUserId" FROM dbo."tblEvent" x WHERE x."pkId" = m."fkEventId"), "ModifyDate" = localtimestamp
        WHERE e."pkId" = m."fkEventTargetForSwapId";
    END IF;
    UPDATE dbo."tblEvent" e SET "fkUserId" = m."fkUserId", "ModifyDate" = localtimestamp WHERE e."pkId" = m."fkEventId";
    UPDATE dbo."tblRequestEventMapping" r SET "booked" = true, "bookedDateTime" = localtimestamp WHERE r."pkId" = m."pkId";
    RETURN QUERY SELECT 0;
END $$;

-- A time-off request (a user asks to be let off a shift) is granted: the shift is cancelled, as the SMS answer
-- "<code> ja" does (MessageManager.AcceptRequestChange): its request mappings and queue rows go, then the event.
-- 0 when done, -1 when the code is unknown.
CREATE FUNCTION dbo."pAllowTimeOff"("requestCode" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE ev varchar;
BEGIN
    SELECT r."fkEventId" INTO ev FROM dbo."tblRequestEventMapping" r WHERE r."requestCode" = $1 LIMIT 1;
    IF ev IS NULL THEN RETURN QUERY SELECT -1; RETURN; END IF;
    DELETE FROM dbo."tblRequestEventMapping" r WHERE r."fkEventId" = ev OR r."fkEventTargetForSwapId" = ev;
    PERFORM dbo."pNeedEventQueueDeleteEvent"(ev);
    DELETE FROM dbo."tblEvent" e WHERE e."pkId" = ev;
    RETURN QUERY SELECT 0;
END $$;

-- ===== staff needs: the queue of users who want a need event =====
-- The user asks for the need event of that type on that day in the schema (held by staffNeedUser).
CREATE FUNCTION dbo."pNeedEventQueueUserRequest"("eventTypeId" varchar DEFAULT NULL, "userId" varchar DEFAULT NULL, "eventDate" timestamp DEFAULT NULL,
    "staffNeedUser" varchar DEFAULT NULL, "schemaId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE ev dbo."tblEvent";
BEGIN
    IF EXISTS (SELECT 1 FROM dbo."tblNeedEventQueue" q WHERE q."fkUserId" = $2 AND q."fkEventTypeId" = $1
               AND q."needDateStart"::date = $3::date AND q."fkSchemaId" IS NOT DISTINCT FROM nullif($5, '')) THEN
        RETURN 0;
    END IF;
    SELECT * INTO ev FROM dbo."tblEvent" e
    WHERE e."fkEventTypeId" = $1 AND e."dateStart"::date = $3::date
      AND (nullif($5, '') IS NULL OR e."fkSchemaId" = $5)
      AND (nullif($4, '') IS NULL OR e."fkUserId" = $4)
    ORDER BY (e."dateStart" = $3) DESC, e."dateStart" LIMIT 1;
    IF ev."pkId" IS NULL OR NOT EXISTS (SELECT 1 FROM dbo."tblUsers" u WHERE u."pkId" = $2) THEN RETURN 0; END IF;
    INSERT INTO dbo."tblNeedEventQueue" ("fkEventId", "fkEventTypeId", "fkUserId", "createdDateTime", "booked", "needDateStart", "fkSchemaId")
    VALUES (ev."pkId", $1, $2, localtimestamp, false, ev."dateStart", coalesce(nullif($5, ''), ev."fkSchemaId"));
    RETURN 1;
END $$;

-- The user leaves the queue (a booking already made stays).
CREATE FUNCTION dbo."pNeedEventQueueUserCancel"("userId" varchar DEFAULT NULL, "eventTypeId" varchar DEFAULT NULL, "eventDate" timestamp DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    DELETE FROM dbo."tblNeedEventQueue" q WHERE q."fkUserId" = $1 AND q."fkEventTypeId" = $2 AND q."needDateStart"::date = $3::date AND NOT q."booked";
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

-- The queue of a need (type, day, schema) in the order the users came; booked 1 for the one(s) booked.
CREATE FUNCTION dbo."pNeedEventListQueues"("eventTypeId" varchar DEFAULT NULL, "eventDate" timestamp DEFAULT NULL, "schemaId" varchar DEFAULT NULL)
RETURNS TABLE("pkId" integer, "fkUserId" varchar, "FirstName" varchar, "LastName" varchar, "createdDateTime" timestamp, "booked" integer) LANGUAGE sql AS $$
    SELECT q."pkId", q."fkUserId", u."FirstName", u."LastName", q."createdDateTime", CASE WHEN q."booked" THEN 1 ELSE 0 END
    FROM dbo."tblNeedEventQueue" q JOIN dbo."tblUsers" u ON u."pkId" = q."fkUserId"
    WHERE q."fkEventTypeId" = $1 AND q."needDateStart"::date = $2::date
      AND (nullif($3, '') IS NULL OR q."fkSchemaId" = $3 OR q."fkSchemaId" IS NULL)
    ORDER BY q."createdDateTime", q."pkId"
$$;

-- The booker books the queued user: the queue entry is marked booked with the event made for the user.
CREATE FUNCTION dbo."pNeedEventQueueBookUser"("eventId" varchar DEFAULT NULL, "bookerId" varchar DEFAULT NULL, "userId" varchar DEFAULT NULL, "newEventId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE ev dbo."tblEvent"; n integer;
BEGIN
    SELECT * INTO ev FROM dbo."tblEvent" e WHERE e."pkId" = $1;
    UPDATE dbo."tblNeedEventQueue" q SET "booked" = true, "fkBookerId" = $2, "bookedDateTime" = localtimestamp, "fkBookedEventId" = nullif($4, '')
    WHERE q."fkUserId" = $3 AND NOT q."booked"
      AND (q."fkEventId" = $1 OR (q."fkEventTypeId" = ev."fkEventTypeId" AND q."needDateStart"::date = ev."dateStart"::date
                                  AND q."fkSchemaId" IS NOT DISTINCT FROM ev."fkSchemaId"));
    GET DIAGNOSTICS n = ROW_COUNT;
    IF n = 0 THEN
        INSERT INTO dbo."tblNeedEventQueue" ("fkEventId", "fkEventTypeId", "fkUserId", "createdDateTime", "booked", "fkBookerId", "bookedDateTime", "fkBookedEventId", "needDateStart", "fkSchemaId")
        SELECT ev."pkId", ev."fkEventTypeId", $3, localtimestamp, true, $2, localtimestamp, nullif($4, ''), ev."dateStart", ev."fkSchemaId" WHERE ev."pkId" IS NOT NULL;
        GET DIAGNOSTICS n = ROW_COUNT;
    END IF;
    RETURN n;
END $$;

-- The event goes: its queue goes with it, and bookings made from it forget it.
CREATE FUNCTION dbo."pNeedEventQueueDeleteEvent"("eventId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblNeedEventQueue" q SET "fkBookedEventId" = NULL WHERE q."fkBookedEventId" = $1;
    DELETE FROM dbo."tblNeedEventQueue" q WHERE q."fkEventId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

CREATE FUNCTION dbo."pMoveEventQueueToEvent"("fromEventPkId" varchar DEFAULT NULL, "toEventPkId" varchar DEFAULT NULL)
RETURNS boolean LANGUAGE plpgsql AS $$
DECLARE ev dbo."tblEvent";
BEGIN
    SELECT * INTO ev FROM dbo."tblEvent" e WHERE e."pkId" = $2;
    IF ev."pkId" IS NULL THEN RETURN false; END IF;
    UPDATE dbo."tblNeedEventQueue" q SET "fkEventId" = ev."pkId", "fkEventTypeId" = ev."fkEventTypeId", "needDateStart" = ev."dateStart", "fkSchemaId" = ev."fkSchemaId"
    WHERE q."fkEventId" = $1;
    RETURN FOUND;
END $$;

-- The need events (held by the staff-needs user) the user can take in the period, with what the user may do.
CREATE FUNCTION dbo."pListAllAvailableEventsForUser"("userId" varchar DEFAULT NULL, "staffNeedsDynamicId" varchar DEFAULT NULL, "companyId" varchar DEFAULT NULL,
    "showFromDate" timestamp DEFAULT NULL, "showToDate" timestamp DEFAULT NULL)
RETURNS TABLE("pkId" varchar, "dateStart" timestamp, "TimeStart" time, "TimeEnd" time, "BreakStartTime" time, "BreakInMinutes" integer, "Name" varchar,
    "Desc" varchar, "Station" varchar, "Schema" varchar, "Color" varchar, "Category" varchar, "CanQueue" boolean, "CanBook" boolean, "CanSickLeave" boolean,
    "canMoveToNeeds" boolean, "CanGive" boolean, "AbsenceStart" time, "AbsenceEnd" time, "Absence" varchar, "EvClass" varchar, "EvClassStart" time,
    "EvClassEnd" time, "SchemaId" varchar, "CanSplit" boolean) LANGUAGE sql AS $$
    SELECT e."pkId", e."dateStart", e."dateStart"::time, e."dateEnd"::time, t."BreakStartTime", t."BreakInMinutes", t."Name",
           t."Description", coalesce(st."name", ''), s."name", t."Color", coalesce(c."classification", ''),
           NOT s."GiveEvent" AND NOT EXISTS (SELECT 1 FROM dbo."tblNeedEventQueue" q WHERE q."fkEventId" = e."pkId" AND q."fkUserId" = $1),
           s."GiveEvent", false, false, false, NULL::time, NULL::time, NULL::varchar, NULL::varchar, NULL::time, NULL::time, s."pkId", false
    FROM dbo."tblEvent" e
    JOIN dbo."tblSchema" s ON s."pkId" = e."fkSchemaId" AND s."active" AND s."IsEnabled"
    LEFT JOIN dbo."tblStation" st ON st."pkId" = s."fkStationId"
    LEFT JOIN dbo."tblEventType" t ON t."pkId" = e."fkEventTypeId"
    LEFT JOIN dbo."tblEventTypeClassification" c ON c."pkId" = t."fkEventTypeClassificationId"
    WHERE e."fkUserId" = $2 AND e."dateStart" >= $4 AND e."dateStart" < $5 AND (st."fkCompanyId" = $3 OR st."pkId" IS NULL)
      AND (s."fkUserId" IS NULL OR EXISTS (SELECT 1 FROM dbo."tblUsers" me WHERE me."pkId" = $1 AND me."fkCompanyId" = $3))
    ORDER BY e."dateStart"
$$;

-- One event with what the user may do with it (the same columns as the list above).
CREATE FUNCTION dbo."pGetSpecificEventWithRightsForUser"("userId" varchar DEFAULT NULL, "staffNeedsDynamicId" varchar DEFAULT NULL, "companyId" varchar DEFAULT NULL, "eventId" varchar DEFAULT NULL)
RETURNS TABLE("pkId" varchar, "dateStart" timestamp, "TimeStart" time, "TimeEnd" time, "BreakStartTime" time, "BreakInMinutes" integer, "Name" varchar,
    "Desc" varchar, "Station" varchar, "Schema" varchar, "SchemaId" varchar, "Color" varchar, "Category" varchar, "CanQueue" boolean, "CanBook" boolean,
    "CanSickLeave" boolean, "canMoveToNeeds" boolean, "CanGive" boolean, "CanSplit" boolean, "Absence" varchar, "AbsenceStart" time, "AbsenceEnd" time,
    "EvClass" varchar, "EvClassStart" time, "EvClassEnd" time) LANGUAGE sql AS $$
    SELECT e."pkId", e."dateStart", e."dateStart"::time, e."dateEnd"::time, t."BreakStartTime", t."BreakInMinutes", t."Name", t."Description",
           coalesce(st."name", ''), coalesce(s."name", ''), coalesce(s."pkId", ''), t."Color", coalesce(c."classification", ''),
           e."fkUserId" = $2 AND NOT coalesce(s."GiveEvent", false),
           e."fkUserId" = $2 AND coalesce(s."GiveEvent", false),
           e."fkUserId" = $1 AND e."dateStart" >= current_date,
           e."fkUserId" = $1 AND e."dateStart" >= localtimestamp,
           e."fkUserId" = $1 AND e."dateStart" >= localtimestamp,
           false,
           ab."absenceName", ea."startTime", ea."stopTime", NULL::varchar, NULL::time, NULL::time
    FROM dbo."tblEvent" e
    LEFT JOIN dbo."tblSchema" s ON s."pkId" = e."fkSchemaId"
    LEFT JOIN dbo."tblStation" st ON st."pkId" = s."fkStationId"
    LEFT JOIN dbo."tblEventType" t ON t."pkId" = e."fkEventTypeId"
    LEFT JOIN dbo."tblEventTypeClassification" c ON c."pkId" = t."fkEventTypeClassificationId"
    LEFT JOIN dbo."tblEventAbsence" ea ON ea."fkEventId" = e."pkId"
    LEFT JOIN dbo."tblAbsence" ab ON ab."pkId" = ea."fkAbsenceId"
    WHERE e."pkId" = $4
$$;

-- ===== stamp clock =====
-- Starts a break on the stamp (0) or, when a break is going on, ends it (1); -1 when there is no such stamp.
CREATE FUNCTION dbo."pAddBreakOnStaffTimer"("staffTimeId" varchar DEFAULT NULL, "userId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE onBreak integer := dbo."pIsOnStaffTimerBreak"($1);
BEGIN
    IF NOT EXISTS (SELECT 1 FROM dbo."tblStaffTime" t WHERE t."pkId" = $1) THEN RETURN -1; END IF;
    INSERT INTO dbo."tblStaffTimeBreaks" ("pkId", "fkStaffTimeId", "breakTime", "desiredBreakTime", "breakType", "createdDate", "createdBy")
    VALUES (dbo."ixNewId"(), $1, localtimestamp, NULL, CASE WHEN onBreak = 1 THEN 1 ELSE 0 END, clock_timestamp()::timestamp, coalesce($2, ''));
    IF onBreak = 1 THEN
        UPDATE dbo."tblStaffTime" t SET "breakInMinutes" = coalesce(t."breakInMinutes", 0) + (
            SELECT (extract(epoch FROM localtimestamp - b."breakTime") / 60)::integer FROM dbo."tblStaffTimeBreaks" b
            WHERE b."fkStaffTimeId" = $1 AND b."breakType" = 0 ORDER BY b."createdDate" DESC LIMIT 1)
        WHERE t."pkId" = $1;
    END IF;
    RETURN onBreak;
END $$;

-- 1 when the stamp's last break entry is a start (a break is going on), else 0.
CREATE FUNCTION dbo."pIsOnStaffTimerBreak"("staffTimeId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE sql AS $$
    SELECT coalesce((SELECT CASE WHEN b."breakType" = 0 THEN 1 ELSE 0 END FROM dbo."tblStaffTimeBreaks" b
                     WHERE b."fkStaffTimeId" = $1 ORDER BY b."createdDate" DESC, b."breakTime" DESC LIMIT 1), 0)
$$;

CREATE FUNCTION dbo."pUpdateStaffTimeEventFK"("eventId" varchar DEFAULT NULL, "pkId" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE dbo."tblStaffTime" t SET "fkEventId" = nullif($1, '') WHERE t."pkId" = $2;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 0 ELSE -1 END;
END $$;

CREATE FUNCTION dbo."pUpdateStaffTimeSchemaFK"("schemaId" varchar DEFAULT NULL, "pkId" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE dbo."tblStaffTime" t SET "fkSchemaId" = nullif($1, '') WHERE t."pkId" = $2;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 0 ELSE -1 END;
END $$;

CREATE FUNCTION dbo."pDeleteEventFKFromStaffTimer"("eventId" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE dbo."tblStaffTime" t SET "fkEventId" = NULL WHERE t."fkEventId" = $1;
    RETURN QUERY SELECT 0;
END $$;

-- ===== competences =====
CREATE FUNCTION dbo."pAddCompetencesToUsers"("stringWithUserIds" varchar DEFAULT NULL, "stringWithCompetenceIds" varchar DEFAULT NULL, "modifiedBy" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblUserCompetence" uc SET "hasCompetence" = (uc."fkCompetenceId" IN (SELECT x::integer FROM dbo."SplitStringWithIdsIntoTable"($2) x)),
        "modifiedDate" = localtimestamp, "modifiedBy" = coalesce($3, '')
    WHERE uc."fkUserId" IN (SELECT * FROM dbo."SplitStringWithIdsIntoTable"($1));
    INSERT INTO dbo."tblUserCompetence" ("fkCompetenceId", "fkUserId", "hasCompetence", "createdDate", "createdBy", "modifiedDate", "modifiedBy")
    SELECT c::integer, u, true, localtimestamp, coalesce($3, ''), localtimestamp, coalesce($3, '')
    FROM dbo."SplitStringWithIdsIntoTable"($1) u, dbo."SplitStringWithIdsIntoTable"($2) c
    WHERE NOT EXISTS (SELECT 1 FROM dbo."tblUserCompetence" x WHERE x."fkUserId" = u AND x."fkCompetenceId" = c::integer);
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

-- The listed users of the company have the competence, the company's other users have not.
CREATE FUNCTION dbo."pUpdateUserCompetence"("stringWithUserIds" varchar DEFAULT NULL, "competenceId" integer DEFAULT NULL, "companyId" varchar DEFAULT NULL, "modifiedBy" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblUserCompetence" uc SET "hasCompetence" = (uc."fkUserId" IN (SELECT * FROM dbo."SplitStringWithIdsIntoTable"($1))),
        "modifiedDate" = localtimestamp, "modifiedBy" = coalesce($4, '')
    FROM dbo."tblUsers" u WHERE u."pkId" = uc."fkUserId" AND u."fkCompanyId" = $3 AND uc."fkCompetenceId" = $2;
    INSERT INTO dbo."tblUserCompetence" ("fkCompetenceId", "fkUserId", "hasCompetence", "createdDate", "createdBy", "modifiedDate", "modifiedBy")
    SELECT $2, u, true, localtimestamp, coalesce($4, ''), localtimestamp, coalesce($4, '')
    FROM dbo."SplitStringWithIdsIntoTable"($1) u
    WHERE NOT EXISTS (SELECT 1 FROM dbo."tblUserCompetence" x WHERE x."fkUserId" = u AND x."fkCompetenceId" = $2);
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

CREATE FUNCTION dbo."pAddCompetencesToEventType"("eventType" varchar DEFAULT NULL, "stringWithCompetenceIds" varchar DEFAULT NULL, "modifiedBy" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."tblEventTypeCompetence" tc SET "requiresCompetence" = true, "modifiedDate" = localtimestamp, "modifiedBy" = coalesce($3, '')
    WHERE tc."fkEventTypeId" = $1 AND tc."fkCompetenceId" IN (SELECT x::integer FROM dbo."SplitStringWithIdsIntoTable"($2) x);
    INSERT INTO dbo."tblEventTypeCompetence" ("fkCompetenceId", "fkEventTypeId", "requiresCompetence", "createdDate", "createdBy", "modifiedDate", "modifiedBy")
    SELECT c::integer, $1, true, localtimestamp, coalesce($3, ''), localtimestamp, coalesce($3, '')
    FROM dbo."SplitStringWithIdsIntoTable"($2) c
    WHERE NOT EXISTS (SELECT 1 FROM dbo."tblEventTypeCompetence" x WHERE x."fkEventTypeId" = $1 AND x."fkCompetenceId" = c::integer);
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

CREATE FUNCTION dbo."pListEventTypeCompetences"("eventTypeId" varchar DEFAULT NULL)
RETURNS SETOF dbo."tblEventTypeCompetence" LANGUAGE sql AS $$
    SELECT * FROM dbo."tblEventTypeCompetence" tc WHERE tc."fkEventTypeId" = $1 AND tc."requiresCompetence"
$$;

-- A row for each competence of the user's company; one the user has no row for comes with "hasCompetence" false.
CREATE FUNCTION dbo."pListUserCompetences"("userId" varchar DEFAULT NULL)
RETURNS SETOF dbo."tblUserCompetence" LANGUAGE sql AS $$
    SELECT coalesce(uc."pkId", -c."pkId"), c."pkId", u."pkId", coalesce(uc."hasCompetence", false), coalesce(uc."createdDate", c."createdDate"),
        coalesce(uc."createdBy", ''), coalesce(uc."modifiedDate", c."modifiedDate"), coalesce(uc."modifiedBy", '')
    FROM dbo."tblUsers" u JOIN dbo."tblCompetence" c ON c."fkCompanyId" = u."fkCompanyId"
    LEFT JOIN dbo."tblUserCompetence" uc ON uc."fkUserId" = u."pkId" AND uc."fkCompetenceId" = c."pkId"
    WHERE u."pkId" = $1
$$;

CREATE FUNCTION dbo."ListUserCompetences"("userId" varchar DEFAULT NULL)
RETURNS TABLE("pkId" integer, "fkCompetenceId" integer, "fkUserId" varchar, "hasCompetence" boolean, "createdDate" timestamp, "createdBy" varchar,
    "modifiedDate" timestamp, "modifiedBy" varchar) LANGUAGE sql AS $$
    SELECT uc."pkId", uc."fkCompetenceId", uc."fkUserId", uc."hasCompetence", uc."createdDate", uc."createdBy", uc."modifiedDate", uc."modifiedBy"
    FROM dbo."tblUserCompetence" uc WHERE uc."fkUserId" = $1
$$;

CREATE FUNCTION dbo."pDeleteCompetence"("competenceId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    DELETE FROM dbo."tblUserCompetence" x WHERE x."fkCompetenceId" = $1::integer;
    DELETE FROM dbo."tblEventTypeCompetence" x WHERE x."fkCompetenceId" = $1::integer;
    DELETE FROM dbo."tblCompetence" x WHERE x."pkId" = $1::integer;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

-- The user's future events whose type needs one of the listed competences (those being taken from the user).
CREATE FUNCTION dbo."pListFutureEventsWhereUserLacksCompetence"("userId" varchar DEFAULT NULL, "stringWithUserCompetences" varchar DEFAULT NULL)
RETURNS SETOF dbo."tblEvent" LANGUAGE sql AS $$
    SELECT e.* FROM dbo."tblEvent" e
    WHERE e."fkUserId" = $1 AND e."dateStart" >= localtimestamp
      AND EXISTS (SELECT 1 FROM dbo."tblEventTypeCompetence" tc WHERE tc."fkEventTypeId" = e."fkEventTypeId" AND tc."requiresCompetence"
                  AND tc."fkCompetenceId"::varchar IN (SELECT * FROM dbo."SplitStringWithIdsIntoTable"($2)))
    ORDER BY e."dateStart"
$$;

CREATE FUNCTION dbo."pListUsersWithEventTypeOnFutureSchema"("eventType" varchar DEFAULT NULL)
RETURNS SETOF varchar LANGUAGE sql AS $$
    SELECT DISTINCT e."fkUserId" FROM dbo."tblEvent" e WHERE e."fkEventTypeId" = $1 AND e."dateStart" >= localtimestamp AND e."fkUserId" IS NOT NULL
$$;

CREATE FUNCTION dbo."pListUsersWithFutureEventTypeCounter"("eventType" varchar DEFAULT NULL)
RETURNS TABLE("userId" varchar, "totalEvents" integer) LANGUAGE sql AS $$
    SELECT e."fkUserId", count(*)::integer FROM dbo."tblEvent" e
    WHERE e."fkEventTypeId" = $1 AND e."dateStart" >= localtimestamp AND e."fkUserId" IS NOT NULL
    GROUP BY e."fkUserId"
$$;

CREATE FUNCTION dbo."pListFutureEventsByEventTypeAndUser"("userId" varchar DEFAULT NULL, "eventTypeId" varchar DEFAULT NULL)
RETURNS SETOF varchar LANGUAGE sql AS $$
    SELECT e."pkId" FROM dbo."tblEvent" e WHERE e."fkUserId" = $1 AND e."fkEventTypeId" = $2 AND e."dateStart" >= localtimestamp ORDER BY e."dateStart"
$$;

-- ===== holidays: each company gets the days of a holiday, mapped to its four big-holiday OB rules =====
-- One holiday period of the company, linked to the rules.
CREATE FUNCTION dbo."ixCreateHoliday"("rules" varchar[], "fkCompanyId" varchar, "name" varchar, "startAt" timestamp, "endAt" timestamp)
RETURNS void LANGUAGE plpgsql AS $$
DECLARE hid varchar := dbo."ixNewId"(); r varchar;
BEGIN
    INSERT INTO dbo."tblHolidays" ("pkId", "name", "alias", "startDateTime", "endDateTime", "tblRuleDayToUse", "compensation", "compensationType", "useOnlyHolidayCompForThisDay", "fkCompanyId")
    VALUES (hid, "name", "name", "startAt", "endAt", 7, NULL, NULL, false, "fkCompanyId");
    FOREACH r IN ARRAY "rules" LOOP
        IF nullif(r, '') IS NOT NULL THEN
            INSERT INTO dbo."tblHolidayRule" ("pkId", "fkRulesId", "fkHolidaysId") VALUES (dbo."ixNewId"(), r, hid);
        END IF;
    END LOOP;
END $$;

CREATE FUNCTION dbo."pCreateHolidaysAndRulesForNyar"("idOBA_RULE" varchar DEFAULT NULL, "idOBB" varchar DEFAULT NULL, "idOBC" varchar DEFAULT NULL, "idOBD" varchar DEFAULT NULL, "fkCompanyId" varchar DEFAULT NULL, "nyarsdagen" timestamp DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE d date := $6::date; r varchar[] := ARRAY[$1, $2, $3, $4];
BEGIN
    PERFORM dbo."ixCreateHoliday"(r, $5, 'Nyårsafton', d - 1 + time '18:00', d::timestamp);
    PERFORM dbo."ixCreateHoliday"(r, $5, 'Nyårsdagen', d::timestamp, d + 1 + time '07:00');
    RETURN 2;
END $$;

CREATE FUNCTION dbo."pCreateHolidaysAndRulesForTrettondagen"("idOBA_RULE" varchar DEFAULT NULL, "idOBB" varchar DEFAULT NULL, "idOBC" varchar DEFAULT NULL, "idOBD" varchar DEFAULT NULL, "fkCompanyId" varchar DEFAULT NULL, "trettondagen" timestamp DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE d date := $6::date; r varchar[] := ARRAY[$1, $2, $3, $4];
BEGIN
    PERFORM dbo."ixCreateHoliday"(r, $5, 'Trettondagsafton', d - 1 + time '18:00', d::timestamp);
    PERFORM dbo."ixCreateHoliday"(r, $5, 'Trettondedag jul', d::timestamp, d + 1 + time '07:00');
    RETURN 2;
END $$;

-- Easter, from Skärtorsdag evening to the morning after Annandag påsk.
CREATE FUNCTION dbo."pCreateHolidaysAndRulesForEaster"("idOBA_RULE" varchar DEFAULT NULL, "idOBB" varchar DEFAULT NULL, "idOBC" varchar DEFAULT NULL, "idOBD" varchar DEFAULT NULL, "fkCompanyId" varchar DEFAULT NULL, "skarsTorsdag" timestamp DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE d date := $6::date; r varchar[] := ARRAY[$1, $2, $3, $4];
BEGIN
    PERFORM dbo."ixCreateHoliday"(r, $5, 'Skärtorsdag', d + time '18:00', (d + 1)::timestamp);
    PERFORM dbo."ixCreateHoliday"(r, $5, 'Långfredag', (d + 1)::timestamp, (d + 2)::timestamp);
    PERFORM dbo."ixCreateHoliday"(r, $5, 'Påskafton', (d + 2)::timestamp, (d + 3)::timestamp);
    PERFORM dbo."ixCreateHoliday"(r, $5, 'Påskdagen', (d + 3)::timestamp, (d + 4)::timestamp);
    PERFORM dbo."ixCreateHoliday"(r, $5, 'Annandag påsk', (d + 4)::timestamp, d + 5 + time '07:00');
    RETURN 5;
END $$;

CREATE FUNCTION dbo."pCreateHolidaysAndRulesFor1Maj"("idOBA_RULE" varchar DEFAULT NULL, "idOBB" varchar DEFAULT NULL, "idOBC" varchar DEFAULT NULL, "idOBD" varchar DEFAULT NULL, "fkCompanyId" varchar DEFAULT NULL, "forstamaj" timestamp DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE d date := $6::date;
BEGIN
    PERFORM dbo."ixCreateHoliday"(ARRAY[$1, $2, $3, $4], $5, 'Första maj', d::timestamp, d + 1 + time '07:00');
    RETURN 1;
END $$;

CREATE FUNCTION dbo."pCreateHolidaysAndRulesForKrist"("idOBA_RULE" varchar DEFAULT NULL, "idOBB" varchar DEFAULT NULL, "idOBC" varchar DEFAULT NULL, "idOBD" varchar DEFAULT NULL, "fkCompanyId" varchar DEFAULT NULL, "kristiDay" timestamp DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE d date := $6::date;
BEGIN
    PERFORM dbo."ixCreateHoliday"(ARRAY[$1, $2, $3, $4], $5, 'Kristi himmelsfärdsdag', d::timestamp, d + 1 + time '07:00');
    RETURN 1;
END $$;

CREATE FUNCTION dbo."pCreateHolidaysAndRulesForPingst"("idOBA_RULE" varchar DEFAULT NULL, "idOBB" varchar DEFAULT NULL, "idOBC" varchar DEFAULT NULL, "idOBD" varchar DEFAULT NULL, "fkCompanyId" varchar DEFAULT NULL, "pingstDay" timestamp DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE d date := $6::date; r varchar[] := ARRAY[$1, $2, $3, $4];
BEGIN
    PERFORM dbo."ixCreateHoliday"(r, $5, 'Pingstafton', (d - 1)::timestamp, d::timestamp);
    PERFORM dbo."ixCreateHoliday"(r, $5, 'Pingstdagen', d::timestamp, d + 1 + time '07:00');
    RETURN 2;
END $$;

CREATE FUNCTION dbo."pCreateHolidaysAndRulesForNationaldagen"("idOBA_RULE" varchar DEFAULT NULL, "idOBB" varchar DEFAULT NULL, "idOBC" varchar DEFAULT NULL, "idOBD" varchar DEFAULT NULL, "fkCompanyId" varchar DEFAULT NULL, "nationaldagen" timestamp DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE d date := $6::date;
BEGIN
    PERFORM dbo."ixCreateHoliday"(ARRAY[$1, $2, $3, $4], $5, 'Sveriges nationaldag', d::timestamp, d + 1 + time '07:00');
    RETURN 1;
END $$;

CREATE FUNCTION dbo."pCreateHolidaysAndRulesForMidsommar"("idOBA_RULE" varchar DEFAULT NULL, "idOBB" varchar DEFAULT NULL, "idOBC" varchar DEFAULT NULL, "idOBD" varchar DEFAULT NULL, "fkCompanyId" varchar DEFAULT NULL, "midsommarDay" timestamp DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE d date := $6::date; r varchar[] := ARRAY[$1, $2, $3, $4];
BEGIN
    PERFORM dbo."ixCreateHoliday"(r, $5, 'Midsommarafton', (d - 1)::timestamp, d::timestamp);
    PERFORM dbo."ixCreateHoliday"(r, $5, 'Midsommardagen', d::timestamp, d + 1 + time '07:00');
    RETURN 2;
END $$;

CREATE FUNCTION dbo."pCreateHolidaysAndRulesForAllaHelgon"("idOBA_RULE" varchar DEFAULT NULL, "idOBB" varchar DEFAULT NULL, "idOBC" varchar DEFAULT NULL, "idOBD" varchar DEFAULT NULL, "fkCompanyId" varchar DEFAULT NULL, "allahelgonday" timestamp DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE d date := $6::date; r varchar[] := ARRAY[$1, $2, $3, $4];
BEGIN
    PERFORM dbo."ixCreateHoliday"(r, $5, 'Alla helgons afton', d - 1 + time '18:00', d::timestamp);
    PERFORM dbo."ixCreateHoliday"(r, $5, 'Alla helgons dag', d::timestamp, d + 1 + time '07:00');
    RETURN 2;
END $$;

-- Christmas, Julafton to the morning after Annandag jul.
CREATE FUNCTION dbo."pCreateHolidaysAndRulesForJul"("idOBA_RULE" varchar DEFAULT NULL, "idOBB" varchar DEFAULT NULL, "idOBC" varchar DEFAULT NULL, "idOBD" varchar DEFAULT NULL, "fkCompanyId" varchar DEFAULT NULL, "juldagen" timestamp DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE d date := $6::date; r varchar[] := ARRAY[$1, $2, $3, $4];
BEGIN
    PERFORM dbo."ixCreateHoliday"(r, $5, 'Julafton', (d - 1)::timestamp, d::timestamp);
    PERFORM dbo."ixCreateHoliday"(r, $5, 'Juldagen', d::timestamp, (d + 1)::timestamp);
    PERFORM dbo."ixCreateHoliday"(r, $5, 'Annandag jul', (d + 1)::timestamp, d + 2 + time '07:00');
    RETURN 3;
END $$;

-- The company's holidays with the rules they use.
CREATE FUNCTION dbo."pAdmListAllHolidaysMapping"("companyId" varchar DEFAULT NULL)
RETURNS TABLE("name" varchar, "Alias" varchar, "startDateTime" timestamp, "endDateTime" timestamp, "tblRuleDayToUse" dbo.tinyint,
    "Compensation" numeric, "CompensationType" integer, "DateValidFrom" timestamp, "DateValidTo" timestamp) LANGUAGE sql AS $$
    SELECT h."name", r."Name", h."startDateTime", h."endDateTime", h."tblRuleDayToUse", r."Compensation", r."CompensationType", r."DateValidFrom", r."DateValidTo"
    FROM dbo."tblHolidays" h JOIN dbo."tblHolidayRule" hr ON hr."fkHolidaysId" = h."pkId" JOIN dbo."tblRules" r ON r."pkId" = hr."fkRulesId"
    WHERE h."fkCompanyId" = $1
    ORDER BY h."startDateTime", r."Name"
$$;

-- ===== companies (administration) =====
CREATE FUNCTION dbo."pLatestTermsAndConditionVSCompany"("currCompany" varchar DEFAULT NULL)
RETURNS TABLE("LatestVersion" integer, "CompanyVersion" integer) LANGUAGE sql AS $$
    SELECT (SELECT max(t."id") FROM dbo."tblTermsAndCondition" t),
           (SELECT max(a."fkTermsConditionId") FROM dbo."tblCompanyTermsAccepted" a WHERE a."fkCompanyId" = $1)
$$;

-- The user accepts the latest terms for the company; 0 when done.
CREATE FUNCTION dbo."pAcceptLatestTermsAndCondition"("userId" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE u dbo."tblUsers"; latest integer;
BEGIN
    SELECT * INTO u FROM dbo."tblUsers" x WHERE x."pkId" = $1;
    SELECT max(t."id") INTO latest FROM dbo."tblTermsAndCondition" t;
    IF u."pkId" IS NULL OR latest IS NULL THEN RETURN QUERY SELECT -1; RETURN; END IF;
    INSERT INTO dbo."tblCompanyTermsAccepted" ("fkTermsConditionId", "fkCompanyId", "dateAccepted", "userNameAccepted", "firstNameAccepted", "lastNameAccepted")
    VALUES (latest, u."fkCompanyId", localtimestamp, u."UserName", coalesce(u."FirstName", ''), coalesce(u."LastName", ''));
    RETURN QUERY SELECT 0;
END $$;

-- A product (module) is switched on or off for a company by the administration.
CREATE FUNCTION dbo."spEnableProduct"("productId" varchar DEFAULT NULL, "companyId" varchar DEFAULT NULL, "enable" boolean DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM dbo."tblProduct" p WHERE p."PkId" = $1) OR NOT EXISTS (SELECT 1 FROM dbo."tblCompany" c WHERE c."pkId" = $2) THEN RETURN 0; END IF;
    UPDATE dbo."tblProductMapping" m SET "Enabled" = coalesce($3, false) WHERE m."fkProductId" = $1 AND m."fkCompanyId" = $2;
    IF NOT FOUND THEN
        INSERT INTO dbo."tblProductMapping" ("Enabled", "fkCompanyId", "fkProductId") VALUES (coalesce($3, false), $2, $1);
    END IF;
    RETURN 1;
END $$;

CREATE FUNCTION dbo."CreateContact"("company" varchar DEFAULT NULL, "firstName" varchar DEFAULT NULL, "lastName" varchar DEFAULT NULL,
    "timeArrived" timestamp DEFAULT NULL, "timeContact" timestamp DEFAULT NULL, "timeUpdate" timestamp DEFAULT NULL, "timeReturn" timestamp DEFAULT NULL,
    "email" varchar DEFAULT NULL, "tele" varchar DEFAULT NULL, "fkStatusId" integer DEFAULT NULL, "fkStaffId" integer DEFAULT NULL,
    "message" varchar DEFAULT NULL, "metadata" varchar DEFAULT NULL)
RETURNS integer LANGUAGE sql AS $$
    INSERT INTO dbo."tblContact" ("company", "firstName", "lastName", "timeArrived", "timeContact", "timeUpdate", "timeReturn", "email", "tele", "fkStatusId", "fkStaffId", "message", "metadata")
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13) RETURNING 1
$$;

CREATE FUNCTION dbo."DeleteCompanyActivity"("id" integer DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    DELETE FROM dbo."tblCompanyActivity" a WHERE a."PkId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

-- Deletes the rows of a table whose column has the value, and first, through the foreign keys, every row that
-- points at them.
CREATE FUNCTION dbo."ixDeleteCascade"("tbl" regclass, "col" varchar, "val" varchar)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE fk record; pk record; k varchar; n integer;
BEGIN
    FOR fk IN SELECT c.conrelid::regclass AS child, a.attname::varchar AS childcol, pa.attname::varchar AS parentcol
              FROM pg_constraint c
              JOIN pg_attribute a ON a.attrelid = c.conrelid AND a.attnum = c.conkey[1]
              JOIN pg_attribute pa ON pa.attrelid = c.confrelid AND pa.attnum = c.confkey[1]
              WHERE c.contype = 'f' AND c.confrelid = "tbl" LOOP
        FOR k IN EXECUTE format('SELECT DISTINCT %I::varchar FROM %s WHERE %I::varchar = $1', fk.parentcol, "tbl", "col") USING "val" LOOP
            IF fk.child = "tbl" THEN
                EXECUTE format('UPDATE %s SET %I = NULL WHERE %I::varchar = $1', fk.child, fk.childcol, fk.childcol) USING k;
            ELSE
                PERFORM dbo."ixDeleteCascade"(fk.child, fk.childcol, k);
            END IF;
        END LOOP;
    END LOOP;
    EXECUTE format('DELETE FROM %s WHERE %I::varchar = $1', "tbl", "col") USING "val";
    GET DIAGNOSTICS n = ROW_COUNT; RETURN n;
END $$;

-- The administration deletes a company with all its data.
CREATE FUNCTION dbo."admin_deleteCompany"("pkId" varchar DEFAULT NULL)
RETURNS integer LANGUAGE sql AS $$ SELECT dbo."ixDeleteCascade"('dbo."tblCompany"'::regclass, 'pkId', $1) $$;

-- Companies whose active users exceed the users they pay for.
CREATE FUNCTION dbo."ListCompanysThatOverDrawUsers"()
RETURNS TABLE("Name" varchar, "Fakturasumma" numeric, "Intervall" integer, "antal_anv" integer, "Antal_berättigade_användare" integer,
    "Övertrassering" integer, "pkId" varchar, "maxusers" integer, "Övertrassering2" integer) LANGUAGE sql AS $$
    SELECT c."Name", coalesce(b."billingAmount", 0), coalesce(b."billingMonthInterval", 0), x.n, c."maxUsers", x.n - c."maxUsers", c."pkId", c."maxUsers",
           x.n - c."maxUsers"
    FROM dbo."tblCompany" c
    JOIN LATERAL (SELECT count(*)::integer AS n FROM dbo."tblUsers" u WHERE u."fkCompanyId" = c."pkId" AND u."UserName" NOT LIKE '\_\_%'
                  AND (u."ActiveToDate" IS NULL OR u."ActiveToDate" >= current_date)) x ON true
    LEFT JOIN LATERAL (SELECT * FROM dbo."tblBilling" bb WHERE bb."fkCompanyId" = c."pkId" ORDER BY bb."validFromDate" DESC LIMIT 1) b ON true
    WHERE c."maxUsers" IS NOT NULL AND x.n > c."maxUsers"
    ORDER BY x.n - c."maxUsers" DESC
$$;

-- Active companies where nobody has logged in for 30 days.
CREATE FUNCTION dbo."ListLowActivityCompanies"()
RETURNS TABLE("Name" varchar, "LastLogin" timestamp, "pkId" varchar) LANGUAGE sql AS $$
    SELECT c."Name", max(u."LastLogin"), c."pkId" FROM dbo."tblCompany" c
    LEFT JOIN dbo."tblUsers" u ON u."fkCompanyId" = c."pkId" AND u."UserName" NOT LIKE '\_\_%'
    WHERE c."activeToDate" IS NULL OR c."activeToDate" >= current_date
    GROUP BY c."pkId", c."Name"
    HAVING max(u."LastLogin") IS NULL OR max(u."LastLogin") < localtimestamp - interval '30 days'
    ORDER BY max(u."LastLogin") NULLS FIRST
$$;

CREATE FUNCTION dbo."ListCompaniesWithNoMaxUsers"()
RETURNS TABLE("Name" varchar, "pkId" varchar) LANGUAGE sql AS $$
    SELECT c."Name", c."pkId" FROM dbo."tblCompany" c WHERE c."maxUsers" IS NULL OR c."maxUsers" = 0 ORDER BY c."Name"
$$;

-- Companies whose activeToDate comes within 30 days.
CREATE FUNCTION dbo."ListCustomerSoonToBeInActive"()
RETURNS TABLE("Name" varchar, "activeToDate" timestamp, "pkId" varchar) LANGUAGE sql AS $$
    SELECT c."Name", c."activeToDate", c."pkId" FROM dbo."tblCompany" c
    WHERE c."activeToDate" >= current_date AND c."activeToDate" < current_date + 30 ORDER BY c."activeToDate"
$$;

CREATE FUNCTION dbo."pDeleteStationUnitsMappingByStationId"("stationId" varchar DEFAULT NULL)
RETURNS TABLE("returnValue" integer) LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    DELETE FROM dbo."tblStationUnitMapping" m WHERE m."fkStationId" = $1;
    GET DIAGNOSTICS n = ROW_COUNT; RETURN QUERY SELECT n;
END $$;

-- ===== customers, projects, time reports =====
-- The events in the period whose type is accounted to the customer, with project and activity.
CREATE FUNCTION dbo."ListEventsForCustomerByDate"("fkCustomerId" varchar DEFAULT NULL, "dateStart" timestamp DEFAULT NULL, "dateEnd" timestamp DEFAULT NULL)
RETURNS TABLE("eventId" varchar, "eventTypeId" varchar, "customerId" varchar, "projectId" varchar, "activityId" varchar, "customerName" varchar,
    "projectName" varchar, "projectRate" numeric, "activityRate" numeric, "activityName" varchar, "dateStart" timestamp, "dateEnd" timestamp,
    "TimeStart" time, "TimeEnd" time, "TimeUnit" integer, "Name" varchar, "Alias" varchar, "FirstName" varchar, "LastName" varchar) LANGUAGE sql AS $$
    SELECT e."pkId", t."pkId", c."pkId", coalesce(p."pkId", ''), coalesce(a."pkId", ''), c."customerName", coalesce(p."projectName", ''),
           coalesce(p."rate", 0), coalesce(a."rate", 0), coalesce(a."activityName", ''), e."dateStart", e."dateEnd", t."TimeStart", t."TimeEnd",
           t."TimeUnit", t."Name", t."Alias", u."FirstName", u."LastName"
    FROM dbo."tblEvent" e
    JOIN dbo."tblEventType" t ON t."pkId" = e."fkEventTypeId"
    JOIN dbo."tblCustomer" c ON c."pkId" = t."fkCustomerId"
    LEFT JOIN dbo."tblProject" p ON p."pkId" = t."fkProjectId"
    LEFT JOIN dbo."tblProjectActivity" a ON a."pkId" = t."fkProjectActivityId"
    LEFT JOIN dbo."tblUsers" u ON u."pkId" = e."fkUserId"
    WHERE t."fkCustomerId" = $1 AND e."dateStart" >= $2 AND e."dateStart" <= $3
    ORDER BY e."dateStart"
$$;

CREATE FUNCTION dbo."pListEventsForCustomerByDate"("fkCustomerId" varchar DEFAULT NULL, "dateStart" timestamp DEFAULT NULL, "dateEnd" timestamp DEFAULT NULL)
RETURNS TABLE("eventId" varchar, "eventTypeId" varchar, "customerId" varchar, "projectId" varchar, "activityId" varchar, "customerName" varchar,
    "projectName" varchar, "projectRate" numeric, "activityRate" numeric, "activityName" varchar, "dateStart" timestamp, "dateEnd" timestamp,
    "TimeStart" time, "TimeEnd" time, "TimeUnit" integer, "Name" varchar, "Alias" varchar, "FirstName" varchar, "LastName" varchar) LANGUAGE sql AS $$
    SELECT * FROM dbo."ListEventsForCustomerByDate"($1, $2, $3)
$$;

-- The time-report rows in the period that are reported on a customer, for the company (TimeReportDB passes the
-- company id) or for one customer.
-- A week-report row given from/to times is stored with totalHours 0 (ajax/UpdateDB.AddWeekReportEvent keeps hours only
-- for hours-only input), and its attest with times likewise: its hours (minutes) are the time between its times.
CREATE FUNCTION dbo."tblTimeReportEvent_hours"() RETURNS trigger LANGUAGE plpgsql AS $$
BEGIN
    IF coalesce(NEW."totalHours", 0) = 0 AND NEW."endTime" > NEW."startTime" THEN
        NEW."totalHours" := (extract(epoch FROM NEW."endTime" - NEW."startTime") / 60)::integer;
    END IF;
    IF coalesce(NEW."attestTotalHours", 0) = 0 AND NEW."attestEndTime" > NEW."attestStartTime" THEN
        NEW."attestTotalHours" := (extract(epoch FROM NEW."attestEndTime" - NEW."attestStartTime") / 60)::integer;
    END IF;
    RETURN NEW;
END $$;
CREATE TRIGGER "tblTimeReportEvent_hours" BEFORE INSERT OR UPDATE ON dbo."tblTimeReportEvent" FOR EACH ROW EXECUTE FUNCTION dbo."tblTimeReportEvent_hours"();

CREATE FUNCTION dbo."ListTimeReportEventsForCustomerByDate"("fkCustomerId" varchar DEFAULT NULL, "startTime" timestamp DEFAULT NULL, "endTime" timestamp DEFAULT NULL)
RETURNS TABLE("eventId" varchar, "startTime" timestamp, "endTime" timestamp, "totalHours" integer, "date" timestamp, "customerId" varchar, "projectId" varchar,
    "activityId" varchar, "customerName" varchar, "projectName" varchar, "activityName" varchar, "FirstName" varchar, "LastName" varchar,
    "attestStartTime" timestamp, "attestEndTime" timestamp, "attestTotalHours" integer, "projectRate" numeric, "activityRate" numeric) LANGUAGE sql AS $$
    -- Rates keep two decimals as the invoice basis reads them ("0,00" means no rate of its own); a row without activity
    -- has the activity id ''.
    SELECT r."pkId", r."startTime", r."endTime", r."totalHours",
           r."date", c."pkId", p."pkId", coalesce(a."pkId", ''), c."customerName", coalesce(p."projectName", ''),
           coalesce(a."activityName", ''), u."FirstName", u."LastName", r."attestStartTime", r."attestEndTime", r."attestTotalHours",
           coalesce(p."rate", 0)::numeric(18,2), coalesce(a."rate", 0)::numeric(18,2)
    FROM dbo."tblTimeReportEvent" r
    JOIN dbo."tblCustomer" c ON c."pkId" = r."fkCustomerId"
    LEFT JOIN dbo."tblProject" p ON p."pkId" = r."fkProjectId"
    LEFT JOIN dbo."tblProjectActivity" a ON a."pkId" = r."fkProjectActivityId"
    LEFT JOIN dbo."tblUsers" u ON u."pkId" = r."fkUserId"
    WHERE (r."fkCompanyId" = $1 OR r."fkCustomerId" = $1) AND r."date" >= $2 AND r."date" <= $3
    ORDER BY r."date", u."LastName"
$$;

-- ===== messages =====
CREATE FUNCTION dbo."pListMessages"("userId" varchar DEFAULT NULL)
RETURNS TABLE("pkId" varchar, "Subject" varchar, "fkUserIdFrom" varchar, "IsRead" boolean, "SendDate" timestamp) LANGUAGE sql AS $$
    SELECT m."pkId", m."Subject", m."fkUserIdFrom", m."IsRead", m."SendDate" FROM dbo."tblMsg" m
    WHERE m."fkUserIdTo" = $1 AND NOT m."IsDeletedReceiver"
    ORDER BY m."SendDate" DESC NULLS LAST
$$;

-- ===== SQL Server's diagram support procedure the model imports (diagrams are kept in dbo.sysdiagrams) =====
CREATE TABLE dbo."sysdiagrams" ("name" varchar NOT NULL, "principal_id" integer NOT NULL, "diagram_id" integer GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    "version" integer, "definition" bytea, UNIQUE ("principal_id", "name"));
CREATE FUNCTION dbo."sp_alterdiagram"("diagramname" varchar DEFAULT NULL, "owner_id" integer DEFAULT NULL, "version" integer DEFAULT NULL, "definition" bytea DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
BEGIN
    UPDATE dbo."sysdiagrams" d SET "version" = $3, "definition" = $4 WHERE d."name" = $1 AND d."principal_id" = coalesce($2, 1);
    RETURN CASE WHEN FOUND THEN 0 ELSE -1 END;
END $$;

-- ===== MELVALIN.Users (006): its User class on the same dbo.tblUsers (a superset of its eight columns) =====
CREATE FUNCTION dbo."spORtblUsersCreate"("userlevel" integer DEFAULT NULL, "username" varchar DEFAULT NULL, "password" varchar DEFAULT NULL,
    "firstname" varchar DEFAULT NULL, "lastname" varchar DEFAULT NULL, "email" varchar DEFAULT NULL, "activetodate" timestamp DEFAULT NULL)
RETURNS varchar LANGUAGE sql AS $$
    INSERT INTO dbo."tblUsers" ("pkId", "UserLevel", "UserName", "Password", "FirstName", "LastName", "Email", "ActiveToDate", "LastLogin", "LoginCount", "workMinutesPerDay", "HasFlex")
    VALUES (dbo."ixNewId"(), $1, $2, $3, $4, $5, $6, $7, localtimestamp, 0, 0, false) RETURNING "pkId"
$$;

CREATE FUNCTION dbo."spORtblUsersRetrieve"("pkid" varchar DEFAULT NULL)
RETURNS TABLE("pkId" varchar, "UserLevel" integer, "UserName" varchar, "Password" varchar, "FirstName" varchar, "LastName" varchar, "Email" varchar, "ActiveToDate" timestamp)
LANGUAGE sql AS $$
    SELECT u."pkId", u."UserLevel", u."UserName", u."Password", u."FirstName", u."LastName", u."Email", u."ActiveToDate" FROM dbo."tblUsers" u WHERE u."pkId" = $1
$$;

CREATE FUNCTION dbo."spORtblUsersUpdate"("pkid" varchar DEFAULT NULL, "userlevel" integer DEFAULT NULL, "username" varchar DEFAULT NULL, "password" varchar DEFAULT NULL,
    "firstname" varchar DEFAULT NULL, "lastname" varchar DEFAULT NULL, "email" varchar DEFAULT NULL, "activetodate" timestamp DEFAULT NULL)
RETURNS void LANGUAGE sql AS $$
    UPDATE dbo."tblUsers" u SET "UserLevel" = $2, "UserName" = $3, "Password" = $4, "FirstName" = $5, "LastName" = $6, "Email" = $7, "ActiveToDate" = $8
    WHERE u."pkId" = $1
$$;

CREATE FUNCTION dbo."spORtblUsersDelete"("pkid" varchar DEFAULT NULL)
RETURNS void LANGUAGE sql AS $$ DELETE FROM dbo."tblUsers" u WHERE u."pkId" = $1 $$;

CREATE FUNCTION dbo."spORTblusersLogin"("username" varchar DEFAULT NULL, "password" varchar DEFAULT NULL)
RETURNS TABLE("pkId" varchar, "UserLevel" integer, "UserName" varchar, "Password" varchar, "FirstName" varchar, "LastName" varchar, "Email" varchar, "ActiveToDate" timestamp)
LANGUAGE sql AS $$
    SELECT u."pkId", u."UserLevel", u."UserName", u."Password", u."FirstName", u."LastName", u."Email", u."ActiveToDate" FROM dbo."tblUsers" u
    WHERE lower(u."UserName") = lower($1)
$$;

-- 1 when another user (not pkid) already has the user name, else 0.
CREATE FUNCTION dbo."spORTblusersUserExsists"("username" varchar DEFAULT NULL, "pkid" varchar DEFAULT NULL)
RETURNS integer LANGUAGE sql AS $$
    SELECT CASE WHEN EXISTS (SELECT 1 FROM dbo."tblUsers" u WHERE lower(u."UserName") = lower($1) AND u."pkId" IS DISTINCT FROM $2) THEN 1 ELSE 0 END
$$;
