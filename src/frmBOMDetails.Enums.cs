/*
 * Nested enums of frmBOMDetails: the pending operation on the BOM item (EnableDisableBtns) and the
 * action taken on the selected item. They live in memory only.
 */
namespace ChangeManagement
{
    public partial class frmBOMDetails
    {
        #region Enumerators
        public enum BOMOperations
        {
            None = 0,
            Add = 1,
            Modify = 2,
            Delete = 3,
            Replace = 4,
        }

        public enum ItemActions
        {
            None = 0,
            Update = 1,
            Replace = 2,
        }
        #endregion
    }
}
