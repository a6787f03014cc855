// The tests' host part: a Shared.Tools on the database that tests/run.sh made from db/, as the example host builds it.
using System;
using System.Data;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ChangeManagement.Tests
{
    public static class Db
    {
        public static Shared.Tools NewTools(string sLogin = "admin")
        {
            Shared.Tools oTools = new Shared.Tools();
            oTools.ConnectionString = Environment.GetEnvironmentVariable("CM_CONNECTION")
                ?? "Host=127.0.0.1;Port=5432;Database=changemgmt;Username=changemgmt;Password=changemgmt";
            oTools.LoginName = sLogin;
            oTools.miPlantID = "1";
            oTools.ApplicationName = "ChangeManagement";
            return oTools;
        }

        // Next free id of a table's key column, so that each test makes rows of its own.
        public static int NextId(Shared.Tools oTools, string sTable, string sKey)
        {
            return Convert.ToInt32(oTools.DbScalar("SELECT COALESCE(MAX(" + sKey + "), 0) + 1 FROM " + sTable));
        }

        public static DataTable Rows(Shared.Tools oTools, string sSql, params object[] aArgs)
        {
            return oTools.DbQuery(sSql, aArgs);
        }
    }
}
