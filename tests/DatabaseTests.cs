// The database: the module's own public calls read back what the rows say, through Tools on PostgreSQL.
using System.Data;
using Xunit;
using Shared.Enumerators.ChangeManagement;

namespace ChangeManagement.Tests
{
    public class DatabaseTests
    {
        static DataSet Ids(string sColumn, params int[] aIds)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(sColumn, typeof(int));
            foreach (int i in aIds) dt.Rows.Add(i);
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        [Fact]
        public void Get_DCRDetails_ReturnsTheCRsOnTheDocuments()
        {
            Shared.Tools oTools = Db.NewTools();
            // Each id is one above the table's current maximum, so the rows inserted below do not
            // collide with rows left by earlier tests.
            int iCr = Db.NextId(oTools, "CR_MST", "CR_ID"), iDoc = Db.NextId(oTools, "DOC_INFO", "IDOC_ID");
            oTools.DbExecute("INSERT INTO CR_MST (CR_ID, CR_REF_NO, RAISED_BY, STATUS) VALUES (@p0, @p1, 'admin', 0)", iCr, "CR-" + iCr);
            oTools.DbExecute("INSERT INTO CR_OBJECTS (CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO) VALUES (@p0, @p1, 0, 3)", iCr, iDoc);
            DataSet ds = null; string sErr = "";

            // The second document id, iDoc + 1000, has no CR_OBJECTS row, so the expected single
            // row means only documents linked to the listed CR come back.
            int iRet = new CChangeManagement(ref oTools).Get_DCRDetails(Ids("DCR_ID", iCr), Ids("IDOC_ID", iDoc, iDoc + 1000), ref ds, ref sErr);

            Assert.Equal(1, iRet);
            Assert.Single(ds.Tables[0].Rows);
            Assert.Equal("CR-" + iCr, ds.Tables[0].Rows[0]["CR_REF_NO"]);
            Assert.Equal(3, System.Convert.ToInt32(ds.Tables[0].Rows[0]["INT_REV_NO"]));
            // The same call with an empty CR id list is expected to fail with -1 and to put a
            // message code containing M_6315 in sErr; ds is reused from the first call.
            Assert.Equal(-1, new CChangeManagement(ref oTools).Get_DCRDetails(Ids("DCR_ID"), Ids("IDOC_ID", iDoc), ref ds, ref sErr));
            Assert.Contains("M_6315", sErr);
        }

        [Fact]
        public void Get_DCNDetails_ReturnsTheCNRows()
        {
            Shared.Tools oTools = Db.NewTools();
            int iCn = Db.NextId(oTools, "DCN_MST", "DCN_ID");
            // IDOC_ID 7 and revision 2 are fixed filler; the test reads back only DCN_REF_NO.
            oTools.DbExecute("INSERT INTO DCN_MST (DCN_ID, DCN_REF_NO, IDOC_ID, DOC_REV_NO, RAISED_BY, STATUS) VALUES (@p0, @p1, 7, 2, 'admin', 0)", iCn, "CN-" + iCn);
            DataSet ds = null; string sErr = "";

            Assert.Equal(1, new CChangeManagement(ref oTools).Get_DCNDetails(Ids("DCN_ID", iCn), ref ds, ref sErr));
            Assert.Equal("CN-" + iCn, ds.Tables[0].Rows[0]["DCN_REF_NO"]);
        }

        [Fact]
        public void CanHaveChangeNoteForDocument_SaysWhetherAnOpenCNHoldsIt()
        {
            Shared.Tools oTools = Db.NewTools();
            int iDoc = Db.NextId(oTools, "DOC_INFO", "IDOC_ID"), iCn = Db.NextId(oTools, "DCN_MST", "DCN_ID");
            // Two documents are inserted, iDoc and iDoc + 1, but only the first gets a DCN_OBJECTS
            // row on the status-0 change note below.
            oTools.DbExecute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, DOC_STATUS, INT_REV_NO, REV_SERIES_ID) VALUES (@p0, 'D1', 1, 0, 1), (@p0 + 1, 'D2', 1, 0, 1)", iDoc);
            oTools.DbExecute("INSERT INTO DCN_MST (DCN_ID, DCN_REF_NO, STATUS) VALUES (@p0, 'CN', 0)", iCn);
            oTools.DbExecute("INSERT INTO DCN_OBJECTS (DCN_ID, OBJECT_ID, OBJECT_TYPE, REVISION_NO) VALUES (@p0, @p1, 0, 0)", iCn, iDoc);
            CNPublicTools oCN = new CNPublicTools(ref oTools);
            // Both are ref outputs: iDcnId receives the id of the change note holding the
            // document, or -1 when none does.
            int iDcnId = 0; EDCN_STATUS eStatus = default(EDCN_STATUS);

            Assert.Equal(EDOC_STATUS.ALREADY_EXIST, oCN.CanHaveChangeNoteForDocument(iDoc, ref iDcnId, ref eStatus));
            Assert.Equal(iCn, iDcnId);
            // The second document is held by no change note, so the result is OK and iDcnId is
            // reset to -1.
            Assert.Equal(EDOC_STATUS.OK, oCN.CanHaveChangeNoteForDocument(iDoc + 1, ref iDcnId, ref eStatus));
            Assert.Equal(-1, iDcnId);
        }

        [Fact]
        public void GetMaxInnerID_IsOneAboveTheHighestRequestOfCRsAndCNs()
        {
            Shared.Tools oTools = Db.NewTools();
            // Five above the larger of the two next ids makes the inserted request the highest in
            // both tables; with next ids 40 and 37, iNext is 45 and 46 is expected.
            int iNext = System.Math.Max(Db.NextId(oTools, "CR_REQUESTS", "REQUEST_ID"), Db.NextId(oTools, "DCN_REQUEST_DET", "REQUEST_ID")) + 5;
            oTools.DbExecute("INSERT INTO DCN_REQUEST_DET (REQUEST_ID, DCN_ID, REQUEST_STATUS) VALUES (@p0, 1, 0)", iNext);

            Assert.Equal(iNext + 1, new CChangeManagement(ref oTools).GetMaxInnerID());
        }

        [Fact]
        public void GetCRWorkSpaceDataCount_ListsTheCRsRoutedToTheUser()
        {
            // The login wsuser is the user whose pending routing rows should be listed.
            Shared.Tools oTools = Db.NewTools("wsuser");
            int iCr = Db.NextId(oTools, "CR_MST", "CR_ID"), iRun = Db.NextId(oTools, "WF_RUN", "RUN_ID");
            oTools.DbExecute("INSERT INTO CR_MST (CR_ID, CR_REF_NO, STATUS) VALUES (@p0, 'WS' || @p0, 1), (@p0 + 1, 'OTHER' || @p0, 1)", iCr);
            oTools.DbExecute("INSERT INTO WF_RUN (RUN_ID, OBJECT_ID, OBJECT_TYPE, STATUS) VALUES (@p0, @p1, 'DCR', 0), (@p0 + 1, @p1 + 1, 'DCR', 0)", iRun, iCr);
            // Only the first run is routed to wsuser with status 0; the second goes to another
            // login, so its CR must stay out of the result.
            oTools.DbExecute("INSERT INTO WF_RUN_ROUTING_HISTORY (RUN_ID, SENT_TO, STATUS, SENT_TO_STAGE_ID) VALUES (@p0, 'wsuser', 0, 1), (@p0 + 1, 'someone', 0, 1)", iRun);
            DataSet ds = null; string sErr = "";

            Assert.Equal(1, new CChangeManagement(ref oTools).GetCRWorkSpaceDataCount(ref ds, ref sErr));
            // DataTable.Select filters by the generated reference, so one row for the WS CR and
            // none for the OTHER CR are expected.
            Assert.Single(ds.Tables[0].Select("CR_REF_NO = 'WS" + iCr + "'"));
            Assert.Empty(ds.Tables[0].Select("CR_REF_NO = 'OTHER" + iCr + "'"));
        }
    }
}
