// Stands in for Microsoft ActiveX Data Objects (ADODB): the enumerations its callers name, with ADO's documented values.
namespace ADODB
{
    public enum DataTypeEnum
    {
        adEmpty = 0,
        adSmallInt = 2,
        adInteger = 3,
        adSingle = 4,
        adDouble = 5,
        adCurrency = 6,
        adDate = 7,
        adBSTR = 8,
        adIDispatch = 9,
        adError = 10,
        adBoolean = 11,
        adVariant = 12,
        adIUnknown = 13,
        adDecimal = 14,
        adTinyInt = 16,
        adUnsignedTinyInt = 17,
        adUnsignedSmallInt = 18,
        adUnsignedInt = 19,
        adBigInt = 20,
        adUnsignedBigInt = 21,
        adFileTime = 64,
        adGUID = 72,
        adBinary = 128,
        adChar = 129,
        adWChar = 130,
        adNumeric = 131,
        adUserDefined = 132,
        adDBDate = 133,
        adDBTime = 134,
        adDBTimeStamp = 135,
        adChapter = 136,
        adPropVariant = 138,
        adVarNumeric = 139,
        adVarChar = 200,
        adLongVarChar = 201,
        adVarWChar = 202,
        adLongVarWChar = 203,
        adVarBinary = 204,
        adLongVarBinary = 205,
        adArray = 0x2000
    }

    public enum FieldAttributeEnum
    {
        adFldUnspecified = -1,
        adFldMayDefer = 0x2,
        adFldUpdatable = 0x4,
        adFldUnknownUpdatable = 0x8,
        adFldFixed = 0x10,
        adFldIsNullable = 0x20,
        adFldMayBeNull = 0x40,
        adFldLong = 0x80,
        adFldRowID = 0x100,
        adFldRowVersion = 0x200,
        adFldCacheDeferred = 0x1000,
        adFldKeyColumn = 0x8000
    }

    public enum EditModeEnum
    {
        adEditNone = 0,
        adEditInProgress = 1,
        adEditAdd = 2,
        adEditDelete = 4
    }

    public enum CursorTypeEnum
    {
        adOpenUnspecified = -1,
        adOpenForwardOnly = 0,
        adOpenKeyset = 1,
        adOpenDynamic = 2,
        adOpenStatic = 3
    }

    public enum LockTypeEnum
    {
        adLockUnspecified = -1,
        adLockReadOnly = 1,
        adLockPessimistic = 2,
        adLockOptimistic = 3,
        adLockBatchOptimistic = 4
    }

    public enum CursorLocationEnum
    {
        adUseNone = 1,
        adUseServer = 2,
        adUseClient = 3,
        adUseClientBatch = 3
    }

    public enum CommandTypeEnum
    {
        adCmdUnspecified = -1,
        adCmdText = 1,
        adCmdTable = 2,
        adCmdStoredProc = 4,
        adCmdUnknown = 8,
        adCmdFile = 256,
        adCmdTableDirect = 512
    }

    public enum ExecuteOptionEnum
    {
        adOptionUnspecified = -1,
        adAsyncExecute = 0x10,
        adAsyncFetch = 0x20,
        adAsyncFetchNonBlocking = 0x40,
        adExecuteNoRecords = 0x80
    }

    public enum ObjectStateEnum
    {
        adStateClosed = 0,
        adStateOpen = 1,
        adStateConnecting = 2,
        adStateExecuting = 4,
        adStateFetching = 8
    }

    public enum ParameterDirectionEnum
    {
        adParamUnknown = 0,
        adParamInput = 1,
        adParamOutput = 2,
        adParamInputOutput = 3,
        adParamReturnValue = 4
    }

    public enum AffectEnum
    {
        adAffectCurrent = 1,
        adAffectGroup = 2,
        adAffectAll = 3
    }

    public enum RecordStatusEnum
    {
        adRecOK = 0,
        adRecNew = 0x1,
        adRecModified = 0x2,
        adRecDeleted = 0x4,
        adRecUnmodified = 0x8,
        adRecDBDeleted = 0x40000
    }

    public enum FilterGroupEnum
    {
        adFilterNone = 0,
        adFilterPendingRecords = 1
    }

    public enum CursorOptionEnum
    {
        adHoldRecords = 0x100,
        adMovePrevious = 0x200,
        adBookmark = 0x2000,
        adApproxPosition = 0x4000,
        adUpdateBatch = 0x10000,
        adResync = 0x20000,
        adNotify = 0x40000,
        adFind = 0x80000,
        adSeek = 0x400000,
        adIndex = 0x800000,
        adAddNew = 0x1000400,
        adDelete = 0x1000800,
        adUpdate = 0x1008000
    }

    public enum SeekEnum
    {
        adSeekFirstEQ = 1,
        adSeekLastEQ = 2,
        adSeekAfterEQ = 4,
        adSeekAfter = 8,
        adSeekBeforeEQ = 16,
        adSeekBefore = 32
    }

    public enum SearchDirectionEnum
    {
        adSearchBackward = -1,
        adSearchForward = 1
    }
}
