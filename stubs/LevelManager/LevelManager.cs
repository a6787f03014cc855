// Stand-in for the host program's LevelManager assembly: the genealogy (classification tree, table GENEALOGY) of objects.
using System;
using System.Data;
using HostStubs;

namespace LevelManager
{
    public partial class LevelSecurity
    {
        public LevelSecurity(ref Shared.Tools roTools) { }
    }

    public partial class LevelTools
    {
        private Shared.Tools oTools;
        public LevelTools(ref Shared.Tools roTools) { oTools = StubTools.T(roTools); }
        // The node's GENEALOGY_STRING, or the path of level codes from the root to it.
        public int Get_Genealogy_String(Shared.Enumerators.Objects p0, int iPartGenKey, ref string sGenealogyString, ref string sErr)
        {
            try
            {
                sGenealogyString = StubTools.S(oTools.DbScalar("WITH RECURSIVE up AS (SELECT geno_key, parent_geno_key, level_code, genealogy_string, 0 AS d FROM genealogy WHERE geno_key=@p0 " +
                    "UNION ALL SELECT g.geno_key, g.parent_geno_key, g.level_code, g.genealogy_string, up.d+1 FROM genealogy g JOIN up ON g.geno_key=up.parent_geno_key) " +
                    "SELECT COALESCE((SELECT NULLIF(genealogy_string,'') FROM up WHERE d=0), string_agg(level_code, '/' ORDER BY d DESC)) FROM up", iPartGenKey));
                return sGenealogyString.Length > 0 ? 1 : -1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "Get_Genealogy_String", "LevelTools", ref sErr); }
        }
        // The root genealogy key of the object kind (0 when it has none).
        public int GetObjectGenokey(Shared.Enumerators.Objects p0, ref int iItemGenoKey, ref string sErr)
        {
            try
            {
                iItemGenoKey = StubTools.N(oTools, "SELECT COALESCE(MIN(geno_key),0) FROM genealogy WHERE object=@p0 AND COALESCE(parent_geno_key,0)<=0", (int)p0);
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "GetObjectGenokey", "LevelTools", ref sErr); }
        }
        // The node and everything below it.
        public void GetSelectedGenealogy(Shared.Enumerators.Objects p0, int iPartGenoKey, ref DataTable oDs, ref string sErr)
        {
            try
            {
                oDs = StubTools.Q(oTools, "WITH RECURSIVE dn AS (SELECT * FROM genealogy WHERE geno_key=@p0 UNION ALL SELECT g.* FROM genealogy g JOIN dn ON g.parent_geno_key=dn.geno_key) SELECT * FROM dn", iPartGenoKey);
            }
            catch (Exception ex) { StubTools.Log(oTools, ex, "GetSelectedGenealogy", "LevelTools", ref sErr); }
        }
    }

    public partial class Status
    {
    }
}
