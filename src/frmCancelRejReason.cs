/*
 * Asks for the reason when the rejection of a CN request is cancelled (frmDCN.RequestEvents). It is the
 * reject-reason dialog with its own caption: RejectReason, OK refused while the reason is empty, Cancel.
 */
namespace ChangeManagement
{
    /// <summary>
    /// Reason for cancelling a rejection.
    /// </summary>
    public class frmCancelRejReason : frmReqRejRes
    {
        #region "Constructors"
        public frmCancelRejReason(ref Shared.Tools roTools) : base(ref roTools)
        {
            this.Name = "frmCancelRejReason";
            this.Text = "Cancel Rejection";
        }
        #endregion
    }
}
