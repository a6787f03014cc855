// Stand-in for the host program's WDCRApp assembly: CR flow states compared with CR_MST.STATUS (the module's own SQL
// names the codes: 0 open, 1 forwarded, 2 approved, 3 rejected, 4 submitted, 5 closed; implemented lies past them).

namespace WDCRApp
{
    public enum DCRFlowStatus
    {
        Completed = 5,
        Implemented = 6,
        Released = 2,
    }
}

