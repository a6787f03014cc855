// Stand-in for the host program's CheckList assembly: the module only constructs CheckList.Functions (its checklist
// actions have empty bodies in the module), so the stand-in keeps the Tools it is given.
namespace CheckList
{
    public partial class Functions
    {
        private Shared.Tools oTools;
        public Functions(ref Shared.Tools roTools) { oTools = roTools; }
    }
}
