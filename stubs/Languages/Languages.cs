// Stand-in for the host program's Languages assembly: the message ids that the module hands to Tools.GetMessage.

namespace Languages
{
    public static partial class Messages
    {
        public enum EDataMessage
        {
            CAN_NOT_READ_REQUESTS_FROM_SERVER = 0,
            CN_CREATION_FAILED = 1,
            WORKFLOW_RELEASE_FAILED = 2,
        }
    }
}

