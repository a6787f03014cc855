-- Schema of the change-management module's database on PostgreSQL 15: the tables and columns that the module's SQL
-- uses (shared/gaps/TABLES.md), the view V_GET_CR_OBJECT_NUMBER, and the helper functions that let the module's
-- T-SQL run unchanged (isnull, len, isnumeric, replicate, ltrim/rtrim of numbers, text + text, GENEALOGY_DOCS).
-- Names are unquoted (lower case in the catalog). Flags are smallint 0/1, dates timestamp.

-- The host's SQL Server compares text without regard to case: the columns that hold a login name take this collation.
CREATE COLLATION ci (provider = icu, locale = 'und-u-ks-level2', deterministic = false);

CREATE TABLE BOARD_DEFAULT_USERS (
    BOARD_CODE varchar,
    LOGIN_NAME varchar COLLATE ci,
    USER_TYPE integer
);
CREATE TABLE BOARD_MSTR (
    BOARD_CODE varchar,
    CHAIRMAN varchar COLLATE ci,
    CONVENOR varchar COLLATE ci,
    PRIMARY KEY (BOARD_CODE)
);
CREATE TABLE BOM_DTL (
    BASE_QTY numeric,
    BASE_UOM_CODE integer,
    BOM_ID integer,
    CHILD_BOM_ID integer,
    CHILD_PART_ID integer,
    CIRCUIT_REF varchar,
    CONV_FACT1 numeric,
    CONV_FACT2 numeric,
    CONV_FACT3 numeric,
    CONV_FACT4 numeric,
    CONV_FACT5 numeric,
    CONV_UOM1 integer,
    CONV_UOM2 integer,
    CONV_UOM3 integer,
    CONV_UOM4 integer,
    CONV_UOM5 integer,
    CONV_VOL1 numeric,
    CONV_VOL2 numeric,
    CONV_VOL3 numeric,
    CONV_VOL4 numeric,
    CONV_VOL5 numeric,
    GROSS_WEIGHT numeric,
    IS_DELETED smallint DEFAULT 0,
    IS_NON_MOUNTED smallint DEFAULT 0,
    ITEM_CAT_ID integer,
    ITEM_ID integer,
    ITEM_INDICATOR integer,
    ITEM_NO integer,
    ITEM_QTY numeric,
    NET_VOLUME numeric,
    PLANT_ID integer,
    QTY_AS_REQD smallint DEFAULT 0,
    SHAPE_ID integer,
    SOURCE_ID integer,
    STD_BOM_ITEM_ID integer,
    SUB_ITEM_NO integer,
    TEXT_ITEM1 varchar,
    TEXT_ITEM2 varchar,
    VAR_SIZE1 numeric,
    VAR_SIZE2 numeric,
    VAR_SIZE3 numeric,
    VAR_SIZE4 numeric,
    VAR_SIZE5 numeric,
    VAR_SIZE6 numeric,
    VAR_SIZE7 numeric,
    VAR_SIZE8 numeric,
    VAR_SIZE9 numeric,
    WEIGHT_UOM integer
);
CREATE TABLE BOM_DTL_REV (
    BASE_QTY numeric,
    BASE_UOM_CODE integer,
    BOM_ID integer,
    BOM_REV_NO integer,
    CHILD_BOM_ID integer,
    CHILD_PART_ID integer,
    CHILD_PART_REV_NO integer,
    CIRCUIT_REF varchar,
    CONV_FACT1 numeric,
    CONV_FACT2 numeric,
    CONV_FACT3 numeric,
    CONV_FACT4 numeric,
    CONV_FACT5 numeric,
    CONV_UOM1 integer,
    CONV_UOM2 integer,
    CONV_UOM3 integer,
    CONV_UOM4 integer,
    CONV_UOM5 integer,
    CONV_VOL1 numeric,
    CONV_VOL2 numeric,
    CONV_VOL3 numeric,
    CONV_VOL4 numeric,
    CONV_VOL5 numeric,
    GROSS_WEIGHT numeric,
    IS_DELETED smallint DEFAULT 0,
    IS_NON_MOUNTED smallint DEFAULT 0,
    ITEM_CAT_ID integer,
    ITEM_ID integer,
    ITEM_INDICATOR integer,
    ITEM_NO integer,
    ITEM_QTY numeric,
    NET_VOLUME numeric,
    PLANT_ID integer,
    QTY_AS_REQD smallint DEFAULT 0,
    SHAPE_ID integer,
    SOURCE_ID integer,
    STD_BOM_ITEM_ID integer,
    SUB_ITEM_NO integer,
    TEXT_ITEM1 varchar,
    TEXT_ITEM2 varchar,
    VAR_SIZE1 numeric,
    VAR_SIZE2 numeric,
    VAR_SIZE3 numeric,
    VAR_SIZE4 numeric,
    VAR_SIZE5 numeric,
    VAR_SIZE6 numeric,
    VAR_SIZE7 numeric,
    VAR_SIZE8 numeric,
    VAR_SIZE9 numeric,
    WEIGHT_UOM integer
);
CREATE TABLE BOM_HDR (
    APPROVED_BY varchar COLLATE ci,
    APPROVED_ON timestamp,
    BOM_ALT integer,
    BOM_CATEGORY_ID integer,
    BOM_GROUP_ID integer,
    BOM_ID integer,
    BOM_STATUS integer,
    BOM_USAGE_ID integer,
    COMMENT_ON_REVISE varchar,
    CREATED_BY varchar COLLATE ci,
    CREATED_ON timestamp,
    INT_REV_NO integer,
    INT_REV_NO_INDEX integer,
    IS_UNDER_REV smallint DEFAULT 0,
    IS_VARIANT smallint DEFAULT 0,
    LAST_EDITED_BY varchar COLLATE ci,
    LAST_EDITED_ON timestamp,
    ORDER_ID integer,
    PARENT_PART_ID integer,
    PLANT_ID integer,
    QTY numeric,
    RELEASED_BY varchar COLLATE ci,
    RELEASED_ON timestamp,
    REMARKS varchar,
    REVISED_BY varchar COLLATE ci,
    REVISED_ON timestamp,
    REV_SERIES_ID integer,
    STD_BOM_ID integer,
    VALID_FROM varchar,
    PRIMARY KEY (BOM_ID)
);
CREATE TABLE BOM_HDR_REV (
    APPROVED_BY varchar COLLATE ci,
    APPROVED_ON timestamp,
    BOM_ALT integer,
    BOM_CATEGORY_ID integer,
    BOM_GROUP_ID integer,
    BOM_ID integer,
    BOM_STATUS integer,
    BOM_USAGE_ID integer,
    COMMENT_ON_REVISE varchar,
    CREATED_BY varchar COLLATE ci,
    CREATED_ON timestamp,
    INT_REV_NO integer,
    INT_REV_NO_INDEX integer,
    IS_VARIANT smallint DEFAULT 0,
    LAST_EDITED_BY varchar COLLATE ci,
    LAST_EDITED_ON timestamp,
    PARENT_PART_ID integer,
    PART_REV_NO integer,
    PLANT_ID integer,
    QTY numeric,
    RELEASED_BY varchar COLLATE ci,
    RELEASED_ON timestamp,
    REMARKS varchar,
    REVISED_BY varchar COLLATE ci,
    REVISED_ON timestamp,
    REV_SERIES_ID integer,
    STD_BOM_ID integer,
    VALID_FROM varchar,
    PRIMARY KEY (BOM_ID, INT_REV_NO)
);
CREATE TABLE BOM_USAGE_MASTER (
    BOM_USAGE varchar,
    BOM_USAGE_ID integer,
    PRIMARY KEY (BOM_USAGE_ID)
);
CREATE TABLE CAUSE_CODE_MSTR (
    CAUSE_CODE integer,
    CAUSE_DESCR varchar,
    PRIMARY KEY (CAUSE_CODE)
);
CREATE TABLE CHKL_TRN_HDR (
    CHKL_TRN_ID integer,
    DESCR varchar,
    PRIMARY KEY (CHKL_TRN_ID)
);
CREATE TABLE CN_CR_RELATION (
    CR_ID integer,
    DCN_ID integer,
    PRIMARY KEY (DCN_ID, CR_ID)
);
CREATE TABLE CONFIG_BOM (
    ALLOW_PART_NO_DUPLICATE_BOM smallint DEFAULT 0,
    QTY_SAME_GROSS_WT smallint DEFAULT 0
);
CREATE TABLE CONFIG_CR (
    ALLOW_CN_GEN_FRM_CR smallint DEFAULT 0,
    AUTO_CN smallint DEFAULT 0,
    CN_ATTACH_IS_MANDATORY smallint DEFAULT 0,
    CN_CREATION_TYPE integer,
    CN_REFNO_AUTO_GEN smallint DEFAULT 0,
    CN_REL_TYPE integer,
    CN_TEMP_ID integer,
    CONSOLIDATED_CN integer,
    IS_BOM_REDLINE_ENABLED smallint DEFAULT 0,
    IS_CR_REQ_PART smallint DEFAULT 0,
    IS_OBJ_REV_CR_APP smallint DEFAULT 0,
    PMT_HDR_SHT_REV smallint DEFAULT 0,
    REV_HDR_SHT_WITH_DOCS smallint DEFAULT 0,
    PRESET_ROUTING integer DEFAULT 0,
    ROUTING_TYPE integer DEFAULT 0
);
CREATE TABLE CONFIG_PART (
    INCREASE_PART_REV_NO_ON_BOM_REV smallint DEFAULT 0,
    PART_PARTIAL_SEARCH_WIDTH integer,
    REL_PART_ON_DOC_REL smallint DEFAULT 0,
    REV_PART_ON_BOM_REV smallint DEFAULT 0
);
CREATE TABLE CONFIG_WBS (
    ALLOW_START_WF_WITHOUT_SCHEDULING smallint DEFAULT 0
);
CREATE TABLE CR_ATTACHMENTS (
    CR_ID integer,
    IDOC_ID integer,
    INT_REV_NO integer
);
CREATE TABLE CR_BOARD_ROUTING_DETAILS (
    BOARD_CODE varchar,
    COMMENTS varchar,
    CR_BRD_RD_ID integer,
    CR_ID integer,
    ESCAL_CYCLE integer,
    ESCAL_STATUS integer,
    LOGIN_NAME varchar COLLATE ci,
    MOM_ID integer,
    USER_TYPE integer,
    PRIMARY KEY (CR_BRD_RD_ID)
);
CREATE TABLE CR_CATEGORY_MSTR (
    CATEGORY_DESCR varchar,
    CATEGORY_ID integer,
    IS_IMPORTED smallint DEFAULT 0,
    PRIMARY KEY (CATEGORY_ID)
);
CREATE TABLE CR_FORWARD_USERS (
    CR_ID integer,
    LOGIN_NAME varchar COLLATE ci
);
CREATE TABLE CR_MST (
    APPROVED_BY varchar COLLATE ci,
    APPROVED_ON timestamp,
    CANCELLED_BY varchar COLLATE ci,
    CANCELLED_ON timestamp,
    CHECKLIST_ID integer,
    CR_CATEGORY integer,
    CR_ID integer,
    CR_REF_NO varchar,
    EXPECT_COMP_DATE timestamp,
    FORWARDED_BY varchar COLLATE ci,
    FORWARDED_ON timestamp,
    IDOC_ID integer,
    IS_OBJ_REVISED smallint DEFAULT 0,
    LAST_EDITED_BY varchar COLLATE ci,
    LAST_EDITED_ON timestamp,
    RAISED_BY varchar COLLATE ci,
    RAISED_ON timestamp,
    REMARKS varchar,
    ROUTING_TYPE integer,
    STATUS integer,
    SUBMITTED_BY varchar COLLATE ci,
    SUBMITTED_ON timestamp,
    PRIMARY KEY (CR_ID)
);
CREATE TABLE CR_OBJECTS (
    CR_ID integer,
    DCN_ID integer,
    DCN_REF_NO varchar,
    EXPECT_COMP_DATE timestamp,
    INT_REV_NO integer,
    IS_LCS_USER_REV_NO_OVERRIDEN smallint DEFAULT 0,
    NEXT_LCS_CODE varchar,
    NEXT_LCS_REV_SERIES_ID integer,
    NEXT_REVISION_NO varchar,
    NEXT_REV_NO_INDEX integer,
    NEXT_USER_REV_NO_INDEX integer,
    NEXT_USER_REV_NO_VALUE varchar,
    OBJECT_ID integer,
    OBJECT_TYPE integer,
    PARENT_OBJECT_ID integer,
    REASSIGNED_WORKFLOW varchar,
    REFERED_TEMPLATE_IDOC_ID integer,
    REFERED_TEMPLATE_REVISION_NO varchar,
    ROUTING_COMMENTS varchar,
    WF_TEAM_ID integer
);
CREATE TABLE CR_REQUESTS (
    ACC_REJ_BY varchar COLLATE ci,
    ACC_REJ_ON timestamp,
    ACC_REJ_REVOKE_RES varchar,
    CANCEL_REJECTION_BY varchar COLLATE ci,
    CANCEL_REJECTION_ON timestamp,
    CAUSE_CODE integer,
    CR_ID integer,
    DESC_OF_CHANGE_NEEDED varchar,
    FROM_REQ_ID integer,
    IMPORTED_FROM integer,
    IMPORTED_TO integer,
    IMP_REQUEST_ID integer,
    IS_GENERATED smallint DEFAULT 0,
    LAST_EDITED_BY varchar COLLATE ci,
    LAST_EDITED_ON timestamp,
    OBJECT_ID integer,
    OBJECT_TYPE integer,
    PRIORITY integer,
    REASON_FOR_CHANGE varchar,
    REQUEST_BY varchar COLLATE ci,
    REQUEST_ID integer,
    REQUEST_ON timestamp,
    REQUEST_REMARKS varchar,
    REQUEST_STATUS integer,
    REQ_ID integer,
    PRIMARY KEY (REQUEST_ID)
);
CREATE TABLE CR_ROUTING_USERS (
    APPROVE_TYPE integer,
    CR_ID integer,
    LOGIN_NAME varchar COLLATE ci,
    OBJECT_ID integer,
    OBJECT_TYPE integer,
    SEQUENCE integer
);
CREATE TABLE CUSTOM_CHANGE_NOTE_CHAR_DETAILS (
    OBJECT_ID integer,
    OBJECT_REV_NO integer,
    OBJECT_TYPE integer
);
CREATE TABLE CUSTOM_CHANGE_REQUEST_CHAR_DETAILS (
    OBJECT_ID integer,
    OBJECT_REV_NO integer,
    OBJECT_TYPE integer
);
CREATE TABLE CUSTOM_CHAR_MSTR (
    CHAR_ID integer,
    CHAR_NAME varchar,
    DATA_TYPE integer,
    TABLE_ID integer,
    PRIMARY KEY (CHAR_ID)
);
CREATE TABLE CUSTOM_CLASS_CHAR_MSTR (
    CHAR_ID integer,
    CLASS_ID integer
);
CREATE TABLE CUSTOM_CLASS_MSTR (
    CLASS_ID integer,
    PRIMARY KEY (CLASS_ID)
);
CREATE TABLE CUSTOM_CLASS_WORKFLOW_LINK (
    CHAR_ID integer,
    CLASS_ID integer,
    DESTINATION_STAGE_ID integer,
    IS_MANDATORY smallint DEFAULT 0,
    O_C_LINK_ID integer,
    SOURCE_STAGE_ID integer,
    WF_ID integer,
    WF_TEAM_ID integer
);
CREATE TABLE CUSTOM_LOV_MSTR (
    CHAR_ID integer,
    CLASS_ID integer,
    LOV_DESCRIPTION varchar,
    LOV_DISPLAY varchar,
    LOV_ID integer,
    LOV_VALUE varchar,
    PRIMARY KEY (LOV_ID)
);
CREATE TABLE CUSTOM_OBJECT_CHAR_LOV_VALUES (
    CHAR_ID integer,
    LOV_ID integer,
    OBJECT_ID integer,
    OBJECT_TYPE integer
);
CREATE TABLE CUSTOM_OBJECT_TYPE_CHAR_LINK (
    CHAR_ID integer,
    FIELD_NAME varchar,
    OBJECT_TYPE integer
);
CREATE TABLE CUSTOM_OBJ_TYPE_CLASS_LINK (
    CLASS_ID integer,
    FIELD_OBJECT_TYPE integer,
    OBJ_TYPE integer,
    OBJ_TYPE_ID integer,
    O_C_LINK_ID integer
);
CREATE TABLE DCN_MST (
    ADDED_FROM integer,
    APPROVED_BY varchar COLLATE ci,
    APPROVED_ON timestamp,
    CANCELLED_BY varchar COLLATE ci,
    CANCELLED_ON timestamp,
    CHECKLIST_ID integer,
    CR_ID integer,
    DCN_ID integer,
    DCN_REF_NO varchar,
    DOC_REV_NO integer,
    IDOC_ID integer,
    LAST_EDITED_BY varchar COLLATE ci,
    LAST_EDITED_ON timestamp,
    RAISED_BY varchar COLLATE ci,
    RAISED_ON timestamp,
    REMARKS varchar,
    SERVER_ID integer,
    STATUS integer,
    SUBMITTED_BY varchar COLLATE ci,
    SUBMITTED_ON timestamp,
    TASK_ID integer,
    PRIMARY KEY (DCN_ID)
);
CREATE TABLE DCN_OBJECTS (
    ASSO_OBJECT_ID integer,
    DCN_ID integer,
    EXPECT_COMP_DATE timestamp,
    OBJECT_ID integer,
    OBJECT_TYPE integer,
    REVISION_NO integer
);
CREATE TABLE DCN_REQUEST_DET (
    ACCEPTED_BY varchar COLLATE ci,
    ACCEPTED_ON timestamp,
    AUTOCREATE smallint DEFAULT 0,
    CANCEL_REJECTION_BY varchar COLLATE ci,
    CANCEL_REJECTION_ON timestamp,
    CAUSE_CODE integer,
    DCN_ID integer,
    DESC_OF_CHANGE_NEEDED varchar,
    LAST_EDITED_BY varchar COLLATE ci,
    LAST_EDITED_ON timestamp,
    OBJECT_ID integer,
    OBJECT_TYPE integer,
    PRIORITY integer,
    REASON_FOR_CHANGE varchar,
    REJECTED_BY varchar COLLATE ci,
    REJECTED_ON timestamp,
    REJECTION_REASON varchar,
    REQUEST_BY varchar COLLATE ci,
    REQUEST_ID integer,
    REQUEST_ON timestamp,
    REQUEST_REMARKS varchar,
    REQUEST_STATUS integer,
    CANCEL_REJECTION_REASON varchar,
    PRIMARY KEY (REQUEST_ID)
);
CREATE TABLE DCR_EXTERNAL_LINKS (
    DCR_ID integer,
    IDOC_ID integer,
    REVISION_NO integer
);
CREATE TABLE DOC_INFO (
    DOC_DESCRIPTION varchar,
    DOC_NO varchar,
    DOC_STATUS integer,
    FILE_COMPOSITION integer,
    FILE_ID integer,
    GENO_KEY integer,
    IDOC_ID integer,
    INT_REV_NO integer,
    LCS_CODE varchar,
    NO_OF_SHEETS integer,
    ORDER_ID integer,
    REVISION_NO integer,
    REV_NO_VALUE varchar,
    REV_SERIES_ID integer,
    SHEET_NO varchar,
    SHEET_SIZE varchar,
    USER_REV_NO_VALUE varchar,
    PRIMARY KEY (IDOC_ID)
);
CREATE TABLE DOC_INFO_ASSO (
    ASSOCIATION_TYPE integer,
    DOC_ID_ASSO integer,
    FILE_ID integer,
    LINK_OBJECT_ID integer,
    LINK_OBJECT_INT_REV_NO integer,
    LINK_OBJECT_TYPE integer,
    LINK_OBJECT_VER_NO integer
);
CREATE TABLE DOC_INFO_REV (
    DOC_DESCRIPTION varchar,
    DOC_NO varchar,
    IDOC_ID integer,
    INT_REV_NO integer,
    LCS_CODE varchar,
    NO_OF_SHEETS integer,
    REV_NO_VALUE varchar,
    REV_SERIES_ID integer,
    SHEET_NO varchar,
    USER_REV_NO_VALUE varchar,
    PRIMARY KEY (IDOC_ID, INT_REV_NO)
);
CREATE TABLE DOC_REF_DOC (
    DOC_INT_REV_NO integer,
    IDOC_ID integer,
    LAST_EDITED_BY varchar COLLATE ci,
    LAST_EDITED_ON timestamp,
    REF_IDOC_ID integer,
    REF_INT_REV_NO integer
);
CREATE TABLE DOC_SIZE_MSTR (
    SHT_DESC varchar,
    SHT_SIZE varchar
);
CREATE TABLE DOC_STATUS_MSTR (
    DOC_STATUS_DESC varchar,
    DOC_STATUS_ID integer,
    PRIMARY KEY (DOC_STATUS_ID)
);
CREATE TABLE DP_LEVEL_BOM (
    GENO_KEY integer,
    ITEM_INCR_BY varchar
);
CREATE TABLE FILE_INDEX (
    COUT_BY varchar COLLATE ci,
    FILE_ID integer,
    FILE_TYPE varchar,
    PRIMARY KEY (FILE_ID)
);
CREATE TABLE FORM_MENU_MSTR (
    FORM_NAME varchar,
    LOGIN_NAME varchar COLLATE ci,
    MENU_ID integer,
    MENU_NAME varchar,
    OBJECT integer,
    PROJECT varchar,
    PRIMARY KEY (MENU_ID)
);
CREATE TABLE GENEALOGY (
    GENEALOGY_STRING varchar,
    GENO_KEY integer,
    LEVEL_CODE varchar,
    LEVEL_NUMBER integer,
    OBJECT integer,
    PARENT_GENO_KEY integer,
    PRIMARY KEY (GENO_KEY)
);
CREATE TABLE LEVEL_MASTER (
    LEVEL_FIELD_NAME varchar,
    LEVEL_NUMBER integer,
    OBJECT integer
);
CREATE TABLE MAIL_SETTINGS_USR (
    LOGIN_NAME varchar COLLATE ci,
    OPERATION_ID integer
);
CREATE TABLE MAIL_SUB_OBJECTS (
    MAIL_ID integer,
    SUB_OBJECT_ID integer,
    SUB_OBJECT_TYPE integer
);
CREATE TABLE MENU_ITEM_DETAILS (
    IS_DENIED smallint DEFAULT 0,
    MENU_ID integer,
    MENU_ITEM_NAME varchar,
    MENU_ORDER integer,
    SL_NO integer,
    VISIBLE smallint DEFAULT 0
);
CREATE TABLE MESSAGE_CONTENT_MASTER (
    MESSAGE_CONTENT varchar,
    MESSAGE_CONTENT_ID varchar
);
CREATE TABLE MOM_MASTER (
    MEETING_DATE timestamp,
    MOM_ID integer,
    MOM_REF_NO varchar,
    PRIMARY KEY (MOM_ID)
);
CREATE TABLE OBJECT_ATTRIBUTE_VALUES (
    DATE_1 timestamp,
    DATE_10 timestamp,
    DATE_11 timestamp,
    DATE_12 timestamp,
    DATE_13 timestamp,
    DATE_14 timestamp,
    DATE_15 timestamp,
    DATE_16 timestamp,
    DATE_17 timestamp,
    DATE_18 timestamp,
    DATE_19 timestamp,
    DATE_2 timestamp,
    DATE_20 timestamp,
    DATE_21 timestamp,
    DATE_22 timestamp,
    DATE_23 timestamp,
    DATE_24 timestamp,
    DATE_25 timestamp,
    DATE_26 timestamp,
    DATE_27 timestamp,
    DATE_28 timestamp,
    DATE_29 timestamp,
    DATE_3 timestamp,
    DATE_30 timestamp,
    DATE_4 timestamp,
    DATE_5 timestamp,
    DATE_6 timestamp,
    DATE_7 timestamp,
    DATE_8 timestamp,
    DATE_9 timestamp,
    NUMBER_1 numeric,
    NUMBER_10 numeric,
    NUMBER_11 numeric,
    NUMBER_12 numeric,
    NUMBER_13 numeric,
    NUMBER_14 numeric,
    NUMBER_15 numeric,
    NUMBER_16 numeric,
    NUMBER_17 numeric,
    NUMBER_18 numeric,
    NUMBER_19 numeric,
    NUMBER_2 numeric,
    NUMBER_20 numeric,
    NUMBER_21 numeric,
    NUMBER_22 numeric,
    NUMBER_23 numeric,
    NUMBER_24 numeric,
    NUMBER_25 numeric,
    NUMBER_26 numeric,
    NUMBER_27 numeric,
    NUMBER_28 numeric,
    NUMBER_29 numeric,
    NUMBER_3 numeric,
    NUMBER_30 numeric,
    NUMBER_4 numeric,
    NUMBER_5 numeric,
    NUMBER_6 numeric,
    NUMBER_7 numeric,
    NUMBER_8 numeric,
    NUMBER_9 numeric,
    OBJECT_ID integer,
    OBJECT_REV_NO integer,
    OBJECT_TYPE integer,
    PLANT_ID integer,
    TEXT_1 varchar,
    TEXT_10 varchar,
    TEXT_11 varchar,
    TEXT_12 varchar,
    TEXT_13 varchar,
    TEXT_14 varchar,
    TEXT_15 varchar,
    TEXT_16 varchar,
    TEXT_17 varchar,
    TEXT_18 varchar,
    TEXT_19 varchar,
    TEXT_2 varchar,
    TEXT_20 varchar,
    TEXT_21 varchar,
    TEXT_22 varchar,
    TEXT_23 varchar,
    TEXT_24 varchar,
    TEXT_25 varchar,
    TEXT_26 varchar,
    TEXT_27 varchar,
    TEXT_28 varchar,
    TEXT_29 varchar,
    TEXT_3 varchar,
    TEXT_30 varchar,
    TEXT_4 varchar,
    TEXT_5 varchar,
    TEXT_6 varchar,
    TEXT_7 varchar,
    TEXT_8 varchar,
    TEXT_9 varchar
);
CREATE TABLE OBJECT_VIEWS_CACHE (
    CUSTOMIZE_OBJECT integer,
    GENO_KEY integer,
    IS_PERSONALIZE smallint DEFAULT 0,
    LOGIN_NAME varchar COLLATE ci,
    VIEW_ID integer
);
CREATE TABLE ORDER_MASTER (
    ORDER_DESCRIPTION varchar,
    ORDER_ID integer,
    ORDER_NO varchar,
    ORDER_SHORT_DESCRIPTION varchar,
    PRIMARY KEY (ORDER_ID)
);
CREATE TABLE PART_DOCUMENTS (
    DOC_REVNO integer,
    IDOC_ID integer,
    LINKED_REFERED_DESC varchar,
    LINK_TYPE integer,
    PART_ID integer
);
CREATE TABLE PART_DOCUMENTS_REV (
    IDOC_ID integer,
    INT_DOC_REV_NO integer,
    INT_PART_REV_NO integer,
    LINK_TYPE integer,
    PART_ID integer
);
CREATE TABLE PART_MASTER (
    APPROVED_BY varchar COLLATE ci,
    APPROVED_ON timestamp,
    CLBTR_PART_NO varchar,
    COMMENT_ON_CURRENT_STATUS varchar,
    COST numeric,
    CREATED_BY varchar COLLATE ci,
    CREATED_ON timestamp,
    DIM_VALUE_1 numeric,
    DIM_VALUE_2 numeric,
    DIM_VALUE_3 numeric,
    DIM_VALUE_4 numeric,
    DIM_VALUE_5 numeric,
    DIM_VALUE_6 numeric,
    DIM_VALUE_7 numeric,
    DIM_VALUE_8 numeric,
    DIM_VALUE_9 numeric,
    END_OF_LIFE timestamp,
    ERP_STATUS integer,
    GENO_KEY integer,
    IMAGE_ID integer,
    INT_REV_NO integer,
    INT_REV_NO_INDEX integer,
    INT_VER_NO integer,
    IS_APPROVAL_REQD smallint DEFAULT 0,
    IS_ASSEMBLY smallint DEFAULT 0,
    IS_ASSEMBLY_DRIVEN smallint DEFAULT 0,
    IS_CIR_REF_REQD smallint DEFAULT 0,
    IS_CONFIGURABLE smallint DEFAULT 0,
    IS_DESIGN_DRIVEN smallint DEFAULT 0,
    IS_WF_REQD smallint DEFAULT 0,
    LAST_EDITED_BY varchar COLLATE ci,
    LAST_EDITED_ON timestamp,
    MANUFACTURER_PART_NO varchar,
    OBSOLETED_BY varchar COLLATE ci,
    OBSOLETED_ON timestamp,
    OLD_PART_NO varchar,
    PART_DESC varchar,
    PART_ID integer,
    PART_LONG_DESC varchar,
    PART_NO varchar,
    PART_STATUS integer,
    PART_TYPE_ID integer,
    REJECTED_BY varchar COLLATE ci,
    REJECTED_ON timestamp,
    RELEASED_BY varchar COLLATE ci,
    RELEASED_ON timestamp,
    REVOKED_BY varchar COLLATE ci,
    REVOKED_ON timestamp,
    REV_SERIES_ID integer,
    SHAPE_ID integer,
    SOURCE_ID integer,
    SRV_ID integer,
    UOM_CODE integer,
    WORK_FLOW_TEAM_ID integer,
    PRIMARY KEY (PART_ID)
);
CREATE TABLE PART_MASTER_REV (
    APPROVED_BY varchar COLLATE ci,
    APPROVED_ON timestamp,
    CLBTR_PART_NO varchar,
    COMMENT_ON_CURRENT_STATUS varchar,
    COST numeric,
    CREATED_BY varchar COLLATE ci,
    CREATED_ON timestamp,
    DIM_VALUE_1 numeric,
    DIM_VALUE_2 numeric,
    DIM_VALUE_3 numeric,
    DIM_VALUE_4 numeric,
    DIM_VALUE_5 numeric,
    DIM_VALUE_6 numeric,
    DIM_VALUE_7 numeric,
    DIM_VALUE_8 numeric,
    DIM_VALUE_9 numeric,
    END_OF_LIFE timestamp,
    GENO_KEY integer,
    IMAGE_ID integer,
    INT_REV_NO integer,
    INT_REV_NO_INDEX integer,
    IS_APPROVAL_REQD smallint DEFAULT 0,
    IS_ASSEMBLY smallint DEFAULT 0,
    IS_ASSEMBLY_DRIVEN smallint DEFAULT 0,
    IS_CIR_REF_REQD smallint DEFAULT 0,
    IS_CONFIGURABLE smallint DEFAULT 0,
    IS_DESIGN_DRIVEN smallint DEFAULT 0,
    IS_WF_REQD smallint DEFAULT 0,
    LAST_EDITED_BY varchar COLLATE ci,
    LAST_EDITED_ON timestamp,
    MANUFACTURER_PART_NO varchar,
    OBSOLETED_BY varchar COLLATE ci,
    OBSOLETED_ON timestamp,
    OLD_PART_NO varchar,
    PART_DESC varchar,
    PART_ID integer,
    PART_LONG_DESC varchar,
    PART_NO varchar,
    PART_STATUS integer,
    PART_TYPE_ID integer,
    REJECTED_BY varchar COLLATE ci,
    REJECTED_ON timestamp,
    RELEASED_BY varchar COLLATE ci,
    RELEASED_ON timestamp,
    REVISED_BY varchar COLLATE ci,
    REVISED_ON timestamp,
    REVOKED_BY varchar COLLATE ci,
    REVOKED_ON timestamp,
    REV_SERIES_ID integer,
    SHAPE_ID integer,
    SOURCE_ID integer,
    SRV_ID integer,
    UOM_CODE integer,
    WORK_FLOW_TEAM_ID integer,
    PRIMARY KEY (PART_ID, INT_REV_NO)
);
CREATE TABLE REASSIGN_SCHEDULE_DTL (
    LOGIN_NAME varchar COLLATE ci,
    REASSIGN_SCH_ID integer
);
CREATE TABLE REASSIGN_SCHEDULE_MSTR (
    COMMENTS varchar,
    FROM_DATE timestamp,
    FROM_USER varchar COLLATE ci,
    OBJECT_TYPE integer,
    ORDER_ID integer,
    REASSIGN_SCH_ID integer,
    STATUS integer,
    TO_DATE timestamp,
    PRIMARY KEY (REASSIGN_SCH_ID)
);
CREATE TABLE REDLINE_BOM_DTL (
    BASE_QTY numeric,
    BASE_UOM_CODE integer,
    BOM_ID integer,
    BOM_REDLINE_ID integer,
    CHILD_BOM_ID integer,
    CHILD_PART_ID integer,
    CIRCUIT_REF varchar,
    CONV_FACT1 numeric,
    CONV_FACT2 numeric,
    CONV_FACT3 numeric,
    CONV_FACT4 numeric,
    CONV_FACT5 numeric,
    CONV_UOM1 integer,
    CONV_UOM2 integer,
    CONV_UOM3 integer,
    CONV_UOM4 integer,
    CONV_UOM5 integer,
    CONV_VOL1 numeric,
    CONV_VOL2 numeric,
    CONV_VOL3 numeric,
    CONV_VOL4 numeric,
    CONV_VOL5 numeric,
    CR_ID integer,
    GROSS_WEIGHT numeric,
    IS_DELETED smallint DEFAULT 0,
    ITEM_CAT_ID integer,
    ITEM_ID integer,
    ITEM_INDICATOR integer,
    ITEM_MODE integer,
    ITEM_NO integer,
    ITEM_QTY numeric,
    NET_VOLUME numeric,
    PLANT_ID integer,
    QTY_AS_REQD smallint DEFAULT 0,
    REQUEST_ID integer,
    SHAPE_ID integer,
    SOURCE_ID integer,
    STD_BOM_ITEM_ID integer,
    SUB_ITEM_NO integer,
    TEXT_ITEM1 varchar,
    TEXT_ITEM2 varchar,
    VAR_SIZE1 numeric,
    VAR_SIZE2 numeric,
    VAR_SIZE3 numeric,
    VAR_SIZE4 numeric,
    VAR_SIZE5 numeric,
    VAR_SIZE6 numeric,
    VAR_SIZE7 numeric,
    VAR_SIZE8 numeric,
    VAR_SIZE9 numeric,
    WEIGHT_UOM integer
);
CREATE TABLE REDLINE_CR_BOM_LINK (
    BOM_ID integer,
    REQUEST_ID integer
);
CREATE TABLE REV_SERIES_DTL_MSTR (
    EXTERNAL_REV_NO varchar,
    EXTERNAL_REV_NO_MINOR varchar,
    INTERNAL_REV_NO integer,
    REV_SERIES_ID integer
);
CREATE TABLE REV_SERIES_HDR_MST (
    DESCR varchar,
    REV_SERIES_ID integer,
    PRIMARY KEY (REV_SERIES_ID)
);
CREATE TABLE SEC_MODULE_USER (
    CAN_COMPLETE smallint DEFAULT 0,
    CAN_EDIT smallint DEFAULT 0,
    LOGIN_NAME varchar COLLATE ci,
    MODULE_ID integer
);
CREATE TABLE SHAPE_MASTER (
    FORMULA varchar,
    SHAPE_CODE varchar,
    SHAPE_DESC varchar,
    SHAPE_ID integer,
    PRIMARY KEY (SHAPE_ID)
);
CREATE TABLE SOURCE_MASTER (
    SOURCE_ID integer,
    SOURCE_NAME varchar,
    PRIMARY KEY (SOURCE_ID)
);
CREATE TABLE SYS_CONFIG (
    WF_APPROVED_ALL_MANUAL_STAGE smallint DEFAULT 0,
    OPENED_OBJECTS integer,
    RECENTLY_VIEWED_CR_CHART_LIMIT integer
);
CREATE TABLE SYS_COUNTERS (
    NEXT_CR_BRD_ID integer,
    NEXT_DCN_ID integer,
    NEXT_ITEM_ID integer,
    NEXT_MENU_ID integer,
    NEXT_PART_ID integer
);
CREATE TABLE TEMP_WF_START_RES (
    LOGIN_NAME varchar COLLATE ci,
    OBJECT_ID integer,
    OBJECT_TYPE varchar,
    STAGE_ID integer
);
CREATE TABLE TRANSMITTAL_MST (
    TRANS_CATEGORY integer,
    TRANS_ID integer,
    PRIMARY KEY (TRANS_ID)
);
CREATE TABLE TRANS_DOC_DET (
    IDOC_ID integer,
    TRANS_ID integer
);
CREATE TABLE TRANS_TO_CC_DL_DET (
    TO_CC_DL integer,
    TRANS_ID integer,
    USER_ID varchar COLLATE ci
);
CREATE TABLE UOM_MSTR (
    UOM varchar,
    UOM_CODE integer,
    PRIMARY KEY (UOM_CODE)
);
CREATE TABLE USER_CACHE (
    CR_REQ_CREATION_MODEL integer,
    LOGIN_NAME varchar COLLATE ci,
    PRIMARY KEY (LOGIN_NAME)
);
CREATE TABLE USER_MSTR (
    AUTO_REFRESH_WS integer,
    EXT_MAIL_ID varchar,
    LOGIN_NAME varchar COLLATE ci,
    PRT_GENO_KEY integer,
    USERDISABLED smallint DEFAULT 0,
    USER_NAME varchar,
    WBS_VIEW_FILE_ID integer,
    PRIMARY KEY (LOGIN_NAME)
);
CREATE TABLE WBS_DETAILS (
    GENO_KEY integer,
    PLAN_STATUS integer,
    STATUS integer,
    TASK_ID integer,
    TASK_NAME varchar,
    TASK_REVNO integer,
    WBS_ID integer,
    WF_TEAM_ID integer
);
CREATE TABLE WBS_HEADER (
    ORDER_ID integer,
    STATUS integer,
    WBS_ID integer,
    WBS_NAME varchar,
    PRIMARY KEY (WBS_ID)
);
CREATE TABLE WBS_OBJECTS (
    LINK_TYPE integer,
    OBJECT_ID integer,
    OBJECT_TYPE integer,
    TASK_ID integer,
    TASK_REV_NO integer
);
CREATE TABLE WF_MST (
    WF_ID integer,
    WF_NAME varchar,
    ZOOM_PIXEL integer,
    PRIMARY KEY (WF_ID)
);
CREATE TABLE WF_RUN (
    GUIDED_UNGUIDED smallint DEFAULT 0,
    OBJECT_ID integer,
    OBJECT_TYPE varchar,
    RUN_ID integer,
    STATUS integer,
    WF_TEAM_ID integer,
    PRIMARY KEY (RUN_ID)
);
CREATE TABLE WF_RUN_ROUTING_HISTORY (
    ALERT_STATUS integer,
    DUE_DATE timestamp,
    FROM_ROUTING_ID integer,
    FROM_ROUTING_SUB_ID integer,
    FROM_STAGE_ID integer,
    GUIDED_UNGUIDED smallint DEFAULT 0,
    IS_READ smallint DEFAULT 0,
    LAST_EDITED_ON timestamp,
    PERCENT_USER_COMPLETED numeric,
    PLAN_DATE timestamp,
    PROGRESS_AND_CLOSURE integer,
    PROGRESS_MODE integer,
    REQUEST varchar,
    ROUTE_STATUS integer,
    ROUTE_SUB_TYPE integer,
    ROUTING_COMMENTS varchar,
    ROUTING_COMMENTS_ID varchar,
    ROUTING_ID integer,
    ROUTING_SUB_ID integer,
    RUN_ID integer,
    SEND_MAIL smallint DEFAULT 0,
    SENT_BY varchar COLLATE ci,
    SENT_DATE timestamp,
    SENT_TO varchar COLLATE ci,
    SENT_TO_STAGE_ID integer,
    SEQUENCE integer,
    STATUS integer,
    USER_PERCENT_DESC numeric,
    USR_ACCESS smallint DEFAULT 0
);
CREATE TABLE WF_RUN_ROUTING_HISTORY_REV (
    CYCLE integer,
    OBJECT_ID integer,
    OBJECT_TYPE varchar,
    SENT_TO varchar COLLATE ci
);
CREATE TABLE WF_RUN_STAGE_RES_LIST (
    LOGIN_NAME varchar COLLATE ci,
    RUN_ID integer
);
CREATE TABLE WF_RUN_STAGE_RES_LIST_PRES (
    OBJECT_ID integer,
    OBJECT_TYPE varchar
);
CREATE TABLE WF_RUN_STAGE_STATUS (
    APPROVAL_OF_STAGE integer,
    IS_EXTERNAL smallint DEFAULT 0,
    RESPONSE varchar,
    ROUTING_ID integer,
    RUN_ID integer,
    STAGE_ID integer,
    STAGE_TYPE integer
);
CREATE TABLE WF_STAGE_DET (
    STAGE_ID integer,
    WF_ID integer
);
CREATE TABLE WF_TEAM_MST (
    STATUS integer,
    WF_ID integer,
    WF_TEAM_ID integer,
    WF_TEAM_NAME varchar,
    PRIMARY KEY (WF_TEAM_ID)
);
CREATE TABLE WF_TEAM_STAGE_DET (
    ACCEPTED smallint DEFAULT 0,
    APPROVAL_OF_PARALLEL_STAGES varchar,
    IS_COND smallint DEFAULT 0,
    MOREINFO smallint DEFAULT 0,
    REJECTED smallint DEFAULT 0,
    STAGE_ID integer,
    STAGE_NAME varchar,
    STAGE_TYPE integer,
    TIME_ALLOT numeric,
    WF_TEAM_ID integer
);
CREATE TABLE WS_USER_DEFAULT_VIEWS (
    FILE_ID integer,
    IS_WF_PANE integer DEFAULT 0,
    LOGIN_NAME varchar COLLATE ci,
    TYPE integer
);
CREATE TABLE WS_VIEWS (
    FILE_ID integer,
    IS_PUBLIC smallint DEFAULT 0,
    LOGIN_NAME varchar COLLATE ci,
    TYPE integer,
    VIEW_NAME varchar,
    VIEW_TYPE integer
);

-- The objects of a CR by number: documents (0) by DOC_NO, parts (2) by PART_NO, BOMs (8) by their parent part's PART_NO.
CREATE VIEW V_GET_CR_OBJECT_NUMBER AS
SELECT CO.CR_ID,
       CASE CO.OBJECT_TYPE WHEN 0 THEN DI.DOC_NO WHEN 2 THEN PPM.PART_NO WHEN 8 THEN BPM.PART_NO END AS OBJECT_NUMBER
FROM CR_OBJECTS CO
LEFT JOIN DOC_INFO DI ON CO.OBJECT_TYPE = 0 AND DI.IDOC_ID = CO.OBJECT_ID
LEFT JOIN PART_MASTER PPM ON CO.OBJECT_TYPE = 2 AND PPM.PART_ID = CO.OBJECT_ID
LEFT JOIN BOM_HDR BH ON CO.OBJECT_TYPE = 8 AND BH.BOM_ID = CO.OBJECT_ID
LEFT JOIN PART_MASTER BPM ON BPM.PART_ID = BH.PARENT_PART_ID;

-- T-SQL functions and the string + operator.
CREATE FUNCTION isnull(anycompatible, anycompatible) RETURNS anycompatible
    LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE($1, $2)';
CREATE FUNCTION len(text) RETURNS integer
    LANGUAGE sql IMMUTABLE AS 'SELECT length(rtrim($1))';
CREATE FUNCTION isnumeric(text) RETURNS integer
    LANGUAGE sql IMMUTABLE AS $$SELECT CASE WHEN $1 ~ '^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?\s*$' THEN 1 ELSE 0 END$$;
CREATE FUNCTION isnumeric(numeric) RETURNS integer
    LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN $1 IS NULL THEN 0 ELSE 1 END';
CREATE FUNCTION replicate(text, integer) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT repeat($1, $2)';
CREATE FUNCTION ltrim(numeric) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT ltrim($1::text)';
CREATE FUNCTION rtrim(numeric) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT rtrim($1::text)';
CREATE FUNCTION tsql_concat(text, text) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT $1 || $2';
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = tsql_concat);

-- GENEALOGY_DOCS(kind, idoc_id, rev_no, filter, flag): the documents that the given revision refers to ('CHILDREN'),
-- or that refer to it ('PARENTS'), through DOC_REF_DOC, level by level. X_IDOC_ID / X_REVISION_NO name the tree
-- parent (0 on the first level). The filter is SQL on DOC_INFO (" AND DOC_INFO.IDOC_ID <> 12 ...").
CREATE FUNCTION genealogy_docs(p_kind text, p_idoc integer, p_rev integer, p_filter text, p_flag integer)
RETURNS TABLE (idoc_id integer, revision_no integer, x_idoc_id integer, x_revision_no integer, doc_no varchar,
               doc_description varchar, sheet_no varchar, user_rev_no_value varchar, lcs_code varchar, wf_team_id integer,
               user_rev_no varchar, wf_team_name varchar)
LANGUAGE plpgsql AS $$
DECLARE
    sStep text;
BEGIN
    IF upper(p_kind) = 'PARENTS' THEN
        sStep := 'SELECT R.IDOC_ID AS ID, R.DOC_INT_REV_NO AS REV, R.REF_IDOC_ID AS XID, R.REF_INT_REV_NO AS XREV FROM DOC_REF_DOC R';
    ELSE
        sStep := 'SELECT R.REF_IDOC_ID AS ID, R.REF_INT_REV_NO AS REV, R.IDOC_ID AS XID, R.DOC_INT_REV_NO AS XREV FROM DOC_REF_DOC R';
    END IF;
    RETURN QUERY EXECUTE format(
        'WITH RECURSIVE T (ID, REV, XID, XREV, DEPTH) AS ('
        || ' SELECT S.ID, S.REV, 0, 0, 1 FROM (%1$s) S WHERE S.XID = $1 AND S.XREV = $2'
        || ' UNION SELECT S.ID, S.REV, S.XID, S.XREV, T.DEPTH + 1 FROM (%1$s) S JOIN T ON S.XID = T.ID AND S.XREV = T.REV'
        || ' WHERE T.DEPTH < 32)'
        || ' SELECT DISTINCT T.ID, T.REV, T.XID, T.XREV, DOC_INFO.DOC_NO, DOC_INFO.DOC_DESCRIPTION, DOC_INFO.SHEET_NO,'
        || ' DOC_INFO.USER_REV_NO_VALUE, DOC_INFO.LCS_CODE, WR.WF_TEAM_ID, DOC_INFO.REV_NO_VALUE, WT.WF_TEAM_NAME'
        || ' FROM T INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID = T.ID'
        || ' LEFT JOIN (SELECT OBJECT_ID, MAX(WF_TEAM_ID) AS WF_TEAM_ID FROM WF_RUN WHERE OBJECT_TYPE = ''DOC'' GROUP BY OBJECT_ID) WR ON WR.OBJECT_ID = T.ID'
        || ' LEFT JOIN WF_TEAM_MST WT ON WT.WF_TEAM_ID = WR.WF_TEAM_ID WHERE 1 = 1 %2$s', sStep, coalesce(p_filter, ''))
        USING p_idoc, p_rev;
END $$;
