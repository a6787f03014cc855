// Stand-in for the host program's WConstants assembly: enums whose names the module uses as column names and table
// indexes; enumDBAccessResult.SUCCESS is the 1 that Tools.GetDate returns on success, enumDS.MAIN the first table.

namespace WConstants
{
    public enum NucleusUserCodes
    {
        NUCLEUS_ADMIN = 0,
    }
    public enum SecUsers
    {
        CC = 0,
        LOGIN_NAME = 1,
        MESSAGE = 2,
        SUBJECT = 3,
    }
    public enum enumCRStatus
    {
        Closed = 5,
    }
    public enum enumCR_REQUESTS
    {
        CAUSE_CODE = 0,
        DESC_OF_CHANGE_NEEDED = 1,
        LAST_EDITED_BY = 2,
        OBJECT_ID = 3,
        OBJECT_TYPE = 4,
        PRIORITY = 5,
        REASON_FOR_CHANGE = 6,
        REQUEST_BY = 7,
        REQUEST_ID = 8,
        REQUEST_REMARKS = 9,
    }
    public enum enumDBAccessResult
    {
        SUCCESS = 1,
    }
    public enum enumDCR_OBJECTS
    {
        OBJECT_ID = 0,
        OBJECT_NAME = 1,
    }
    public enum enumDCR_REQUEST_DET
    {
        ACCEPTED_REJECTED_BY = 0,
        ACCEPTED_REJECTED_ON = 1,
        OBJECT_ID = 2,
        OBJECT_TYPE = 3,
        REQUEST_STATUS = 4,
    }
    public enum enumDS
    {
        MAIN = 0,
    }
    public enum enumModule
    {
        ViewDCRLog = 0,
    }
    public enum enumPersonalFolder
    {
        CHANGE_MANAGEMENT = 0,
    }
}

