-- Shape dimensions and constants that the shape search of the Search stand-in hands to the BOM line editor
-- (frmBOMDetails.FillAttributeFromShape reads DIMENSIONn as the size names and CONSTANTn; btnbrowseShape filters on them).
-- Run after schema.sql.
ALTER TABLE SHAPE_MASTER ADD COLUMN IF NOT EXISTS DIMENSION1 varchar, ADD COLUMN IF NOT EXISTS DIMENSION2 varchar, ADD COLUMN IF NOT EXISTS DIMENSION3 varchar,
    ADD COLUMN IF NOT EXISTS DIMENSION4 varchar, ADD COLUMN IF NOT EXISTS DIMENSION5 varchar, ADD COLUMN IF NOT EXISTS DIMENSION6 varchar,
    ADD COLUMN IF NOT EXISTS DIMENSION7 varchar, ADD COLUMN IF NOT EXISTS DIMENSION8 varchar, ADD COLUMN IF NOT EXISTS DIMENSION9 varchar,
    ADD COLUMN IF NOT EXISTS CONSTANT1 integer DEFAULT 0, ADD COLUMN IF NOT EXISTS CONSTANT2 integer DEFAULT 0, ADD COLUMN IF NOT EXISTS CONSTANT3 integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS CONSTANT4 integer DEFAULT 0, ADD COLUMN IF NOT EXISTS CONSTANT5 integer DEFAULT 0, ADD COLUMN IF NOT EXISTS CONSTANT6 integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS CONSTANT7 integer DEFAULT 0, ADD COLUMN IF NOT EXISTS CONSTANT8 integer DEFAULT 0, ADD COLUMN IF NOT EXISTS CONSTANT9 integer DEFAULT 0;
-- The default values of a new part created in a genealogy (WBizLogics.CPartMaster.GetDefaultProperties): its number
-- template (NUMBER_TEMPLATE), whether the user may change the numbering, description, unit, part type, revision series, flags.
CREATE TABLE IF NOT EXISTS GENEALOGY_PART_DEFAULTS (GENO_KEY integer PRIMARY KEY, PART_NUM_TMPL_ID integer, CAN_CHANGE_NUM_LOGIC integer DEFAULT 0,
    PART_DESC varchar, UOM_CODE integer, PART_TYPE_ID integer, IS_WF_REQD integer DEFAULT 0, REV_SERIES_ID integer, IS_DESIGN_DRIVEN integer DEFAULT 0,
    IS_APPROVAL_REQD integer DEFAULT 0, IS_CONFIGURABLE integer DEFAULT 0, IS_ASSEMBLY integer DEFAULT 0, IS_ASSEMBLY_DRIVEN integer DEFAULT 0);
