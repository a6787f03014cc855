-- Tables and columns that the Workflow stand-in (stubs/Workflow) needs beyond gaps/TABLES.md.
-- WF_TEAM_STAGE_RES: the default users of each stage of a workflow team (a run copies them into WF_RUN_STAGE_RES_LIST
-- unless frmRunAssignUsers / frmChangeObjWF picked others for the object in TEMP_WF_START_RES).
CREATE TABLE IF NOT EXISTS WF_TEAM_STAGE_RES (
    WF_TEAM_ID integer,
    STAGE_ID integer,
    LOGIN_NAME varchar COLLATE ci,
    SEQUENCE integer
);
-- the stage a run's user belongs to
ALTER TABLE WF_RUN_STAGE_RES_LIST ADD COLUMN IF NOT EXISTS STAGE_ID integer;
