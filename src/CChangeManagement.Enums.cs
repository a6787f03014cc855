/*
 * Nested enums of CChangeManagement. CRStatus holds the CR_MST.STATUS numbers
 * (0 open/saved, 1 forwarded/in progress, 2 approved, 3 rejected, 4 submitted/in approval, 5 closed,
 * as the STATUS_STR CASE of CChangeManagement.CRData.cs spells them); UPDATE_IN.BOM is the CR_OBJECTS.OBJECT_TYPE of a BOM.
 */
namespace ChangeManagement
{
    public partial class CChangeManagement
    {
        #region Enumerators
        public enum CRStatus
        {
            SAVED = 0,
            IN_PROGRESS = 1,
            REJECTED = 3,
            IN_APPROVAL = 4,
            CLOSED = 5,
        }

        public enum UPDATE_IN
        {
            BOM = 8,
        }
        #endregion
    }
}
