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

        // A workflow team with a stage for each user (the last one approves); returns the team.
        public static int NewTeam(Shared.Tools oTools, params string[] aLogins)
        {
            // team 1 is the manual (unguided) routing
            int iTeam = Math.Max(2, Db.NextId(oTools, "WF_TEAM_MST", "WF_TEAM_ID")), iWf = Db.NextId(oTools, "WF_MST", "WF_ID");
            oTools.DbExecute("INSERT INTO WF_MST (WF_ID, WF_NAME) VALUES (@p0, @p1)", iWf, "WF" + iWf);
            oTools.DbExecute("INSERT INTO WF_TEAM_MST (WF_TEAM_ID, WF_ID, WF_TEAM_NAME, STATUS) VALUES (@p0, @p1, @p2, 1)", iTeam, iWf, "Team" + iTeam);
            for (int i = 1; i <= aLogins.Length; i++)
            {
                oTools.DbExecute("INSERT INTO WF_TEAM_STAGE_DET (WF_TEAM_ID, STAGE_ID, STAGE_NAME, STAGE_TYPE, TIME_ALLOT) VALUES (@p0, @p1, @p2, 1, 1)", iTeam, i, "Stage" + i);
                oTools.DbExecute("INSERT INTO WF_TEAM_STAGE_RES (WF_TEAM_ID, STAGE_ID, LOGIN_NAME, SEQUENCE) VALUES (@p0, @p1, @p2, 1)", iTeam, i, aLogins[i - 1]);
            }
            return iTeam;
        }

        public static DataTable Rows(Shared.Tools oTools, string sSql, params object[] aArgs)
        {
            return oTools.DbQuery(sSql, aArgs);
        }
    }
}
