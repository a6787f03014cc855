// Stand-in for the host program's Shared.Tools: session state, paths, messages, status line, error log, activity log,
// recent items and the host events (the database members are in Tools.Data.cs).
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Shared
{
    public partial class Tools
    {
        #region Session state (set by the host)
        string sLocalUserAppDataPath;
        static readonly object oLogLock = new object();

        public string ApplicationName { get; set; } = "ChangeManagement";
        public string ApplicationPath { get; set; } = AppDomain.CurrentDomain.BaseDirectory;
        public string LoginName { get; set; } = Environment.UserName;
        public object UserName { get; set; }
        // Per-user folder of the program (caches, error log); made on first use.
        public string LocalUserAppDataPath
        {
            get
            {
                if (string.IsNullOrEmpty(sLocalUserAppDataPath))
                    sLocalUserAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ChangeManagement");
                Directory.CreateDirectory(Path.Combine(sLocalUserAppDataPath, "Cache"));
                return sLocalUserAppDataPath;
            }
            set { sLocalUserAppDataPath = value; }
        }
        public int IntegrateBOM { get; set; }
        public int IntegratePart { get; set; }
        public bool IsFiolaEnabled { get; set; }
        public object LocalServerID { get; set; }
        public object LogID { get; set; }
        public object LogOnServerID { get; set; }
        public object LogOnServerName { get; set; }
        public int MainServerID { get; set; }
        public object MainWindowHandle { get; set; }
        public object NextIdleTime { get; set; }
        public int PanelWidth { get; set; }
        public object ProxyPassword { get; set; }
        public object ProxyURL { get; set; }
        public object ProxyUserName { get; set; }
        public int RunningOnThread { get; set; }
        public object ServerConnectionMode { get; set; }
        public object ServerID { get; set; } = 1;   // the one server of the session (DCN_MST.SERVER_ID)
        public object ServerURL { get; set; }
        public int WSActiveForm { get; set; }
        public int WSDefaultView_WFPaneWidth { get; set; }
        public int WSViewPanelWidth { get; set; }
        public int iCNAsyncCallCount { get; set; }
        public int iCRAsyncCallCount { get; set; }
        public int iCustomLOVDisplayStyle { get; set; }
        public int iPartAsyncCallCount { get; set; }
        public string miPlantID { get; set; } = "";
        public Thread oBackgroundRouting { get; set; }
        public Form oCNWKSpace { get; set; }
        public Form oCRWKSpace { get; set; }
        public object oFrmReloginShared { get; set; }
        public object oIShowObj { get; set; }
        public Tools oToolsShared { get; set; }
        public ArrayList objAListIcon { get; set; } = new ArrayList();
        public object[,,] objIconArray { get; set; }
        public string sLocalDateFormat { get; set; } = "dd/MM/yyyy";
        public string sLocalTimeFormat { get; set; } = "HH:mm:ss";
        public object sLogin_ID { get; set; }
        public object sToken { get; set; }

        public void Initilise() { }
        // Server features: none is switched on here, so the caller's default stands.
        public bool IsServerEnabled(string sKey, int iDefault) { return iDefault == 1; }
        // No translations exist: the form keeps its texts.
        public void Localize(Form oForm, Shared.Enumerators.FormID eFormId) { }
        #endregion

        #region Helpers
        public int ConvertToInt(string sValue)
        {
            int iValue;
            if (int.TryParse((sValue ?? "").Trim(), out iValue)) return iValue;
            decimal dValue;
            return decimal.TryParse((sValue ?? "").Trim(), out dValue) ? (int)dValue : 0;
        }
        public static void AllowOnlyNumbersOnKeyPress(object sender, KeyPressEventArgs e, bool bAllowDecimal)
        {
            if (char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)) return;
            string sText = (sender as Control)?.Text ?? "";
            e.Handled = !(bAllowDecimal && e.KeyChar == '.' && sText.IndexOf('.') < 0);
        }
        #endregion

        #region Messages and status line
        // Message texts are not known: the caller's default text is given, else the message number.
        public string GetMessage(string sDefaultText, int iMessageNo, bool bAppendNo)
        {
            if (string.IsNullOrEmpty(sDefaultText)) return iMessageNo.ToString();
            return bAppendNo ? sDefaultText + " (" + iMessageNo + ")" : sDefaultText;
        }
        public string GetMessage(string sDefaultText, int iMessageNo) { return GetMessage(sDefaultText, iMessageNo, false); }
        public string GetMessage(string sDefaultText, WMsg.MessageType eType, bool bAppendNo)
        { return string.IsNullOrEmpty(sDefaultText) ? eType.ToString() : sDefaultText; }
        public string GetMessage(string sDefaultText, Languages.Messages.EDataMessage eMsg, bool bAppendNo)
        { return string.IsNullOrEmpty(sDefaultText) ? eMsg.ToString() : sDefaultText; }

        // The status line: the text is kept and handed to whoever listens (the host's status bar).
        public string StatusText { get; private set; } = "";
        public event EventHandler StatusTextChanged;
        public void Msg(string sStatusText) { StatusText = sStatusText ?? ""; StatusTextChanged?.Invoke(this, EventArgs.Empty); }
        public void Msg() { Msg(""); }
        #endregion

        #region Error log (a text file in the user's folder)
        public string ErrorLogFile { get { return Path.Combine(LocalUserAppDataPath, "ErrorLog.txt"); } }
        public void ErrorLog(string sStackTrace, string sMessage, string sMethod, string sForm, string sModule)
        {
            try
            {
                lock (oLogLock)
                    File.AppendAllText(ErrorLogFile, string.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}\t{2}\t{3}\t{4}\t{5}{6}{7}{6}",
                        DateTime.Now, LoginName, sModule, sForm, (sMethod ?? "").Trim(), sMessage, Environment.NewLine, sStackTrace));
            }
            catch { }
        }
        public void ErrorLog(string sStackTrace, string sMessage, string sMethod, string sForm, Shared.AppEvents.Modules eModule)
        { ErrorLog(sStackTrace, sMessage, sMethod, sForm, eModule.ToString()); }
        #endregion

        #region Activity log and recent items (tables OBJECT_LOG, RECENT_ITEMS of db/stubs.sql)
        public void WriteLog(Shared.Enumerators.LogOperations eOperation, Shared.Enumerators.Objects eObject, int iObjectId, int iRevNo, int iParentId, string sRemarks, ref string rsErr)
        {
            try
            {
                DbExecute("INSERT INTO OBJECT_LOG (OPERATION, OBJECT_TYPE, OBJECT_ID, REV_NO, PARENT_ID, REMARKS, LOGIN_NAME, LOG_DATE) " +
                    "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, now())", eOperation.ToString(), eObject.ToString(), iObjectId, iRevNo, iParentId, sRemarks ?? "", LoginName);
            }
            catch (Exception ex) { rsErr = ex.Message; ErrorLog(ex.ToString(), ex.Message, "WriteLog", "Tools", "Shared"); }
        }
        public void saveRecentItems(int iObjectId, int iObjectType, int iHistoryType, object oExtra1, object oExtra2, string sLoginName, ref string rsErr)
        {
            try
            {
                DbExecute("DELETE FROM RECENT_ITEMS WHERE LOGIN_NAME = @p0 AND OBJECT_ID = @p1 AND OBJECT_TYPE = @p2", sLoginName, iObjectId, iObjectType);
                DbExecute("INSERT INTO RECENT_ITEMS (LOGIN_NAME, OBJECT_ID, OBJECT_TYPE, HISTORY_TYPE, VIEWED_ON) VALUES (@p0, @p1, @p2, @p3, now())",
                    sLoginName, iObjectId, iObjectType, iHistoryType);
            }
            catch (Exception ex) { rsErr = ex.Message; ErrorLog(ex.ToString(), ex.Message, "saveRecentItems", "Tools", "Shared"); }
        }
        #endregion

        #region Host events: raised to whoever listens (the host's main window)
        public event EventHandler<RefreshWorkspaceEventArgs> RefreshWorkspace;
        public event EventHandler<ShowObjectEventArgs> ShowObject;
        public event EventHandler<ShowObjectEventArgs> DocumentCR;
        public event EventHandler<ShowObjectEventArgs> SavePartCustom;
        public event EventHandler ShowHelp;
        public void RefreshWorkspace_Event(RefreshWS eWhat, int iCount, int iTotal, int iExtra, bool bFlag)
        { RefreshWorkspace?.Invoke(this, new RefreshWorkspaceEventArgs { What = eWhat, Count = iCount, Total = iTotal, Extra = iExtra, Flag = bFlag }); }
        public void ShowCN(int iObjectId, int iRevNo, int iObjectType)
        { ShowObject?.Invoke(this, new ShowObjectEventArgs { ObjectId = iObjectId, RevNo = iRevNo, ObjectType = iObjectType }); }
        public void Show_Cn(int iObjectId, int iRevNo) { ShowCN(iObjectId, iRevNo, -1); }
        public void RaiseDocumentCR_Event(int iDocId, int iObjectType)
        { DocumentCR?.Invoke(this, new ShowObjectEventArgs { ObjectId = iDocId, ObjectType = iObjectType }); }
        public void RaiseSavePartCustom_Event(int iPartId, int iPartRevNo, int iFlag)
        { SavePartCustom?.Invoke(this, new ShowObjectEventArgs { ObjectId = iPartId, RevNo = iPartRevNo, ObjectType = iFlag }); }
        public void ShowHelp_Event() { ShowHelp?.Invoke(this, EventArgs.Empty); }
        #endregion
    }

    public class RefreshWorkspaceEventArgs : EventArgs
    {
        public Tools.RefreshWS What; public int Count, Total, Extra; public bool Flag;
    }
    public class ShowObjectEventArgs : EventArgs
    {
        public int ObjectId, RevNo, ObjectType;
    }
}
