// Stand-in for the host program's RevisionManagement assembly: MODIDsDS, which the module names only in a using alias.

namespace RevisionManagement
{
    public partial class MODIDsDS
    {
    }
}

