-- Tables and columns that the host stand-ins of stubs/ (DCRBL, WBizLogics, Nucleus_GateWay, Document, BOM, PartMaster,
-- CustomProperties, WMstLogics, LevelManager, ChangeMgmtLogic) read or write and that the module's own SQL does not name.
-- Run after schema.sql.
ALTER TABLE DOC_INFO ADD COLUMN IF NOT EXISTS REV_NO_INDEX integer;       -- index of REV_NO_VALUE in the revision series
ALTER TABLE CUSTOM_CHAR_MSTR ADD COLUMN IF NOT EXISTS IS_MANDATORY integer DEFAULT 0;
CREATE TABLE IF NOT EXISTS CUSTOM_CHAR_VALUES (OBJECT_TYPE integer, OBJECT_ID integer, CHAR_ID integer, CHAR_VALUE varchar, LOV_IDS varchar);
CREATE TABLE IF NOT EXISTS BOM_CIRCUIT_REF (CIRCUIT_REF_ID integer PRIMARY KEY, BOM_ID integer, ITEM_ID integer, CIRCUIT_REF varchar);
CREATE TABLE IF NOT EXISTS BOM_SUBSTITUTE_PARTS (ITEM_ID integer, PART_ID integer, SUB_PART_ID integer, CR_ID integer);
CREATE TABLE IF NOT EXISTS PART_SUBSTITUTES (PART_ID integer, SUB_PART_ID integer);
CREATE TABLE IF NOT EXISTS PART_CONVERSION_TYPES (PART_ID integer, CONV_UOM integer, CONV_FACT numeric);
CREATE TABLE IF NOT EXISTS PART_APPROVED_VENDORS (PART_ID integer, SOURCE_ID integer, SEQUENCE integer);
CREATE TABLE IF NOT EXISTS OBJECT_PLANT_LINK (OBJECT_TYPE integer, OBJECT_ID integer, PLANT_ID integer);
-- Sub item number series of a BOM line (CBom.GetSubItemSeries): per item indicator (SUB_ITEM_VAL 0 standard, 1 alternate,
-- 2 optional) the n-th sub item (INTERNAL_SERIES_ID) and the number it shows (EXTERNAL_SERIES_ID): standard 0.., others 1...
CREATE TABLE IF NOT EXISTS BOM_SUB_ITEM_SERIES (SUB_ITEM_VAL integer, INTERNAL_SERIES_ID integer, EXTERNAL_SERIES_ID varchar);
INSERT INTO BOM_SUB_ITEM_SERIES SELECT v, i, (CASE WHEN v = 0 THEN i - 1 ELSE i END)::text FROM generate_series(0, 2) v, generate_series(1, 9) i
    WHERE NOT EXISTS (SELECT 1 FROM BOM_SUB_ITEM_SERIES);
