// Stand-in for the host program's Evaluator assembly: evaluates an arithmetic formula (the module's BOM weight
// formula) with DataTable.Compute and returns the result as text; a bad formula throws, as the caller expects.
namespace Evaluator
{
    public static partial class Evaluator
    {
        public static string EvalToString(string sFormula)
        {
            return System.Convert.ToString(new System.Data.DataTable().Compute(sFormula, ""), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
