-- Tables and columns that the host stand-ins (stubs/Shared, WSecurity, NumberGenerator, Utilities, Search)
-- read or write and that the module's own SQL does not name. Run after schema.sql.

-- Rights (WSecurity): a row grants (ALLOWED 1) or withholds (0) a right (SecurityAccess name or '*') on an object type
-- (Nucleus_Objects name or '*'), for one object (OBJECT_ID) or all (-1). USER_MSTR.IS_ADMIN = 1: every right.
CREATE TABLE IF NOT EXISTS USER_RIGHTS (LOGIN_NAME varchar COLLATE ci NOT NULL, OBJECT_TYPE varchar NOT NULL, OBJECT_ID integer DEFAULT -1,
    RIGHT_ID varchar NOT NULL, ALLOWED smallint DEFAULT 1);
ALTER TABLE USER_MSTR ADD COLUMN IF NOT EXISTS IS_ADMIN smallint DEFAULT 0;

-- Reference numbers (NumberGenerator): FORMAT = text, {FIELD} values and a run of # for the counter NEXT_NO.
-- MODULE_ID is the module/object code the callers pass with logic "MODULE" (Nucleus_Objects.COMPANY 10 for CRs,
-- DCN 14 and ScreenId.Module 0 / 4 for CNs, eChangeManagement 35 for the CR screen).
CREATE TABLE IF NOT EXISTS NUMBER_TEMPLATE (TEMPLATE_ID integer PRIMARY KEY, MODULE_ID integer, TEMPLATE_NAME varchar,
    FORMAT varchar NOT NULL, NEXT_NO integer DEFAULT 1);
CREATE TABLE IF NOT EXISTS NUMBER_GEN_LOG (GEN_ID serial PRIMARY KEY, TEMPLATE_ID integer, GEN_NO varchar, STATUS smallint DEFAULT 0,
    LOGIN_NAME varchar COLLATE ci, GEN_DATE timestamp);
INSERT INTO NUMBER_TEMPLATE (TEMPLATE_ID, MODULE_ID, TEMPLATE_NAME, FORMAT) VALUES
    (1, 10, 'CR', 'CR-{YYYY}-#####'), (2, 35, 'CR', 'CR-{YYYY}-#####'), (3, 14, 'CN', 'CN-{YYYY}-#####'),
    (4, 0, 'CN', 'CN-{YYYY}-#####'), (5, 4, 'CN', 'CN-{YYYY}-#####')
    ON CONFLICT (TEMPLATE_ID) DO NOTHING;

-- Activity log (Tools.WriteLog) and recently opened objects (Tools.saveRecentItems).
CREATE TABLE IF NOT EXISTS OBJECT_LOG (LOG_ID serial PRIMARY KEY, OPERATION varchar, OBJECT_TYPE varchar, OBJECT_ID integer,
    REV_NO integer, PARENT_ID integer, REMARKS varchar, LOGIN_NAME varchar COLLATE ci, LOG_DATE timestamp);
CREATE TABLE IF NOT EXISTS RECENT_ITEMS (LOGIN_NAME varchar COLLATE ci, OBJECT_ID integer, OBJECT_TYPE integer, HISTORY_TYPE integer, VIEWED_ON timestamp);

-- Pick lists of the CR request dialog (Search.CommomSearch).
CREATE TABLE IF NOT EXISTS CR_REASON_MSTR (REASON_ID integer PRIMARY KEY, REASON_DESCR varchar);
CREATE TABLE IF NOT EXISTS CR_NARRATION_MSTR (NARRATION_ID integer PRIMARY KEY, REQ_NARRATION varchar);

-- Documents, files, transmittals (Utilities.DocumentTools, Search templates).
ALTER TABLE DOC_INFO ADD COLUMN IF NOT EXISTS DOC_TYPE integer DEFAULT 0;          -- 1 = template (Enumerators.DocumentType)
ALTER TABLE FILE_INDEX ADD COLUMN IF NOT EXISTS ORIGINAL_F_NAME varchar;
ALTER TABLE FILE_INDEX ADD COLUMN IF NOT EXISTS COUT_ON timestamp;                -- check-out time (the CN's attachment list shows it)
ALTER TABLE TRANSMITTAL_MST ADD COLUMN IF NOT EXISTS RELEASED smallint DEFAULT 0;

-- Workspace read status, personal folders, task progress (Utilities.DocumentTools, WBSPublicTools).
CREATE TABLE IF NOT EXISTS WS_READ_STATUS (LOGIN_NAME varchar COLLATE ci, OBJECT_TYPE integer, OBJECT_ID integer, ROUTING_ID integer, IS_READ smallint);
CREATE TABLE IF NOT EXISTS PERSONAL_FOLDERS (FOLDER_ID integer PRIMARY KEY, FOLDER_NAME varchar, LOGIN_NAME varchar COLLATE ci, FOLDER_TYPE integer);
CREATE TABLE IF NOT EXISTS PERSONAL_FOLDER_ITEMS (FOLDER_ID integer, OBJECT_TYPE integer, OBJECT_ID integer);
CREATE TABLE IF NOT EXISTS WBS_TASK_PROGRESS (TASK_ID integer, CR_ID integer, OBJECT_ID integer, LOGIN_NAME varchar COLLATE ci, UPDATED_ON timestamp);

-- Read by the module (GenerateCRRefNo) from CONFIG_CR: 1 = CR numbers from NumberGenerator.
ALTER TABLE CONFIG_CR ADD COLUMN IF NOT EXISTS CR_REFNO_AUTO_GEN smallint DEFAULT 0;
