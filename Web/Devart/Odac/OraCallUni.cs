// Devart.Odac, unit OraCallUni: the Oracle provider's access to OCI. It loads the client library
// (InitOCI: the entry points of Units/Oci.cs into the provider's delegate fields, one environment
// and error handle for the process), tells its version and call styles, turns OCI statuses into
// EOraError, and moves strings between .NET and OCI buffers in the environment's character set.
namespace Devart.Odac.Units
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    using Devart.Odac;

    public sealed partial class OraCallUni
    {
        /// <summary>
        /// Status codes that OCI calls return. Check lets the first four pass and raises EOraError
        /// on any other, so OCI_NEED_DATA and OCI_NO_DATA reach the caller as plain return values
        /// that it must test itself.
        /// </summary>
        public const int OCI_SUCCESS = 0, OCI_SUCCESS_WITH_INFO = 1, OCI_NEED_DATA = 99, OCI_NO_DATA = 100,
            OCI_ERROR = -1, OCI_INVALID_HANDLE = -2, OCI_STILL_EXECUTING = -3123;

        /// <summary>
        /// Environment modes that InitOCI ORs together. OCI_OBJECT is always set, OCI_THREADED only
        /// while threadSafety is true, and OCI_UTF16 only when OCIUnicode is true. For example, all
        /// three together give 0x4003.
        /// </summary>
        public const uint OCI_DEFAULT = 0, OCI_THREADED = 1, OCI_OBJECT = 2, OCI_UTF16 = 0x4000;

        /// <summary>
        /// Handle types passed to OCIHandleAlloc and OCIHandleFree. InitOCI allocates an ERROR
        /// handle and FreeOCI frees it and the ENV handle. OCI_HTYPE_SESSION and OCI_HTYPE_AUTHINFO
        /// share the value 9.
        /// </summary>
        public const uint OCI_HTYPE_ENV = 1, OCI_HTYPE_ERROR = 2, OCI_HTYPE_SVCCTX = 3, OCI_HTYPE_STMT = 4,
            OCI_HTYPE_DESCRIBE = 7, OCI_HTYPE_SERVER = 8, OCI_HTYPE_SESSION = 9, OCI_HTYPE_AUTHINFO = 9,
            OCI_HTYPE_TRANS = 10, OCI_HTYPE_DIRPATH_CTX = 14, OCI_HTYPE_DIRPATH_COLUMN_ARRAY = 15,
            OCI_HTYPE_DIRPATH_STREAM = 16, OCI_HTYPE_SPOOL = 27;

        /// <summary>
        /// Descriptor types, passed to OCIDescriptorAlloc and OCIDescriptorFree.
        /// </summary>
        public const uint OCI_DTYPE_LOB = 50, OCI_DTYPE_PARAM = 53, OCI_DTYPE_FILE = 56;

        /// <summary>
        /// Attribute numbers for OCIAttrGet and OCIAttrSet. Some names share a number (ENV and
        /// PRECISION are both 5, SERVER and SCALE both 6). The handle or descriptor type passed
        /// with the number tells which one is meant. IsUnicodeEnv reads OCI_ATTR_ENV_UTF16 from the
        /// environment handle.
        /// </summary>
        public const uint OCI_ATTR_DATA_SIZE = 1, OCI_ATTR_DATA_TYPE = 2, OCI_ATTR_NAME = 4, OCI_ATTR_ENV = 5,
            OCI_ATTR_PRECISION = 5, OCI_ATTR_SERVER = 6, OCI_ATTR_SCALE = 6, OCI_ATTR_SESSION = 7,
            OCI_ATTR_ROW_COUNT = 9, OCI_ATTR_SCHEMA_NAME = 9, OCI_ATTR_USERNAME = 22, OCI_ATTR_PASSWORD = 23,
            OCI_ATTR_INTERNAL_NAME = 25, OCI_ATTR_CHARSET_ID = 31, OCI_ATTR_FOCBK = 33, OCI_ATTR_LOBEMPTY = 45,
            OCI_ATTR_DATEFORMAT = 75, OCI_ATTR_BUF_SIZE = 77, OCI_ATTR_NUM_ROWS = 81, OCI_ATTR_COL_COUNT = 82,
            OCI_ATTR_PROXY_CREDENTIALS = 99, OCI_ATTR_NUM_COLS = 102, OCI_ATTR_LIST_COLUMNS = 103,
            OCI_ATTR_LINK = 111, OCI_ATTR_PTYPE = 123, OCI_ATTR_PARAM = 124, OCI_ATTR_STMTCACHESIZE = 176,
            OCI_ATTR_ENV_UTF16 = 209, OCI_ATTR_DESC_PUBLIC = 250, OCI_ATTR_CLIENT_IDENTIFIER = 278;

        /// <summary>
        /// Kinds of object that a describe reports.
        /// </summary>
        public const byte OCI_PTYPE_TABLE = 1, OCI_PTYPE_VIEW = 2, OCI_PTYPE_SYN = 7, OCI_PTYPE_LIST = 11;

        /// <summary>
        /// Credential kinds for starting a session: database password, external, or proxy.
        /// </summary>
        public const uint OCI_CRED_RDBMS = 1, OCI_CRED_EXT = 2, OCI_CRED_PROXY = 3;
        /// <summary>
        /// Privileged session modes. These are int while the other modes here are uint, so a caller
        /// may need a cast to combine them.
        /// </summary>
        public const int OCI_SYSDBA = 2, OCI_SYSOPER = 4, OCI_SYSASM = 0x8000;
        public const uint OCI_AUTH = 8, OCI_STMT_CACHE = 0x40;
        /// <summary>
        /// Flags for getting sessions from a pool and for their statement cache.
        /// </summary>
        public const uint OCI_SESSGET_SPOOL = 1, OCI_SESSGET_STMTCACHE = 4, OCI_SPC_STMTCACHE = 4;
        public const ushort OCI_DURATION_SESSION = 10;
        public const byte OCI_TEMP_BLOB = 1, OCI_TEMP_CLOB = 2, OCI_LOB_READONLY = 1;
        /// <summary>
        /// External data type codes that bind and define calls use for character, integer, float,
        /// date and unsigned integer buffers.
        /// </summary>
        public const ushort SQLT_CHR = 1, SQLT_INT = 3, SQLT_FLT = 4, SQLT_DAT = 12, SQLT_UIN = 68;

        /// <summary>The process's environment and error handles, made by InitOCI.</summary>
        public static IntPtr hOCIEnv;
        /// <summary>
        /// The process-wide error handle that every thread shares. GetOraError uses it whenever it
        /// is passed a zero handle, and Check(int) always passes it.
        /// </summary>
        public static IntPtr hOCIError;

        /// <summary>
        /// Set as the last step of a successful InitOCI, so it is true only when both handles
        /// exist. Every entry point in this class checks it before loading the client.
        /// </summary>
        public static bool OCIInited;
        /// <summary>
        /// Decides both the UTF-16 mode of the environment and how every string helper here encodes
        /// text. It must be set before InitOCI: the environment keeps the mode it was made with,
        /// but the helpers read this field on each call.
        /// </summary>
        public static bool OCIUnicode;
        public static bool OCILite;
        /// <summary>
        /// Set by InitMTS once the client is loaded.
        /// </summary>
        public static bool MTSInited;

        /// <summary>The client's version as major*1000 + minor*100 + update*10 + patch (10.2.0.1 is 10201).</summary>
        public static int OCIVersion;
        /// <summary>
        /// The client's full version as text, with a fifth part (the port number) that OCIVersion
        /// leaves out, e.g. "11.2.0.4.0". It is "8.1" when the client has no OCIClientVersion.
        /// </summary>
        public static string OCIVersionSt = "";

        /// <summary>
        /// The call style in use. InitOCI sets it to OCI80 and FreeOCI resets it to None.
        /// </summary>
        public static TOCICallStyle OCICallStyle = TOCICallStyle.None;
        /// <summary>
        /// The styles the loaded client allows. OCI80 is always allowed; OCI73 is allowed only for
        /// clients below 11000. FreeOCI leaves this value as it is until the next InitOCI
        /// recomputes it.
        /// </summary>
        public static TOCICallStyleSet PossibleOCICallStyles = TOCICallStyleSet.None;

        /// <summary>The Oracle home whose client is used; empty for the default one.</summary>
        public static string OracleHomeName = "";

        /// <summary>
        /// Read only when an environment is made. SetThreadSafety is the only place that changes
        /// it, and it reloads the client so that the new value takes effect.
        /// </summary>
        private static bool threadSafety = true;
        /// <summary>
        /// Serializes InitOCI and FreeOCI, so a load and a free never interleave and two threads
        /// never create two environments.
        /// </summary>
        private static readonly object initLock = new object();

        /// <summary>
        /// Entry points into the client. They stay null until InitOCI binds them, so calling one
        /// before the client is loaded throws NullReferenceException.
        /// </summary>
        public static _OCIAttrGet1 OCIAttrGet1;
        public static _OCIAttrGet2 OCIAttrGet2;
        public static _OCIAttrSet1 OCIAttrSet1;
        public static _OCIAttrSet2 OCIAttrSet2;
        public static _OCIBreak OCIBreak;
        /// <summary>
        /// The only entry point whose absence InitOCI tolerates: a client that lacks it is treated
        /// as version 8.1.
        /// </summary>
        public static _OCIClientVersion OCIClientVersion;
        public static _OCICollAppend OCICollAppend;
        public static _OCICollAssignElem OCICollAssignElem;
        public static _OCICollGetElem OCICollGetElem;
        public static _OCICollSize OCICollSize;
        public static _OCIDateTimeAssign OCIDateTimeAssign;
        public static _OCIDateTimeCheck OCIDateTimeCheck;
        public static _OCIDateTimeCompare OCIDateTimeCompare;
        public static _OCIDateTimeConstruct OCIDateTimeConstruct;
        public static _OCIDateTimeFromText OCIDateTimeFromText;
        public static _OCIDateTimeGetDate OCIDateTimeGetDate;
        public static _OCIDateTimeGetTime OCIDateTimeGetTime;
        public static _OCIDateTimeGetTimeZoneName OCIDateTimeGetTimeZoneName;
        public static _OCIDateTimeGetTimeZoneOffset OCIDateTimeGetTimeZoneOffset;
        public static _OCIDateTimeToText OCIDateTimeToText;
        public static _OCIDescribeAny OCIDescribeAny;
        public static _OCIDescriptorAlloc OCIDescriptorAlloc;
        public static _OCIDescriptorFree OCIDescriptorFree;
        public static _OCIDirPathColArrayEntrySet OCIDirPathColArrayEntrySet;
        public static _OCIDirPathColArrayReset OCIDirPathColArrayReset;
        public static _OCIDirPathColArrayToStream OCIDirPathColArrayToStream;
        public static _OCIDirPathFinish OCIDirPathFinish;
        public static _OCIDirPathLoadStream OCIDirPathLoadStream;
        public static _OCIDirPathPrepare OCIDirPathPrepare;
        public static _OCIDirPathStreamReset OCIDirPathStreamReset;
        public static _OCIEnvCreate OCIEnvCreate;
        /// <summary>
        /// Used by GetOraError to read the ORA- code and message of a failed call.
        /// </summary>
        public static _OCIErrorGet OCIErrorGet;
        public static _OCIHandleAlloc OCIHandleAlloc;
        public static _OCIHandleFree OCIHandleFree;
        public static _OCIIntervalAssign OCIIntervalAssign;
        public static _OCIIntervalCheck OCIIntervalCheck;
        public static _OCIIntervalCompare OCIIntervalCompare;
        public static _OCIIntervalFromNumber OCIIntervalFromNumber;
        public static _OCIIntervalFromText OCIIntervalFromText;
        public static _OCIIntervalGetDaySecond OCIIntervalGetDaySecond;
        public static _OCIIntervalGetYearMonth OCIIntervalGetYearMonth;
        public static _OCIIntervalSetDaySecond OCIIntervalSetDaySecond;
        public static _OCIIntervalSetYearMonth OCIIntervalSetYearMonth;
        public static _OCIIntervalToText OCIIntervalToText;
        public static _OCILdaToSvcCtx OCILdaToSvcCtx;
        public static _OCILobCharSetForm OCILobCharSetForm;
        public static _OCILobCreateTemporary OCILobCreateTemporary;
        public static _OCILobDisableBuffering OCILobDisableBuffering;
        public static _OCILobEnableBuffering OCILobEnableBuffering;
        public static _OCILobFileClose OCILobFileClose;
        public static _OCILobFileExists OCILobFileExists;
        public static _OCILobFileGetName OCILobFileGetName;
        public static _OCILobFileIsOpen OCILobFileIsOpen;
        public static _OCILobFileOpen OCILobFileOpen;
        public static _OCILobFileSetName OCILobFileSetName;
        public static _OCILobFreeTemporary OCILobFreeTemporary;
        public static _OCILobGetLength OCILobGetLength;
        public static _OCILobIsTemporary OCILobIsTemporary;
        public static _OCILobLocatorIsInit OCILobLocatorIsInit;
        public static _OCILobRead OCILobRead;
        public static _OCILobRead2 OCILobRead2;
        public static _OCINumberAssign OCINumberAssign;
        public static _OCINumberCmp OCINumberCmp;
        public static _OCINumberFromInt OCINumberFromInt;
        public static _OCINumberFromReal OCINumberFromReal;
        public static _OCINumberFromText OCINumberFromText;
        public static _OCINumberToInt OCINumberToInt;
        public static _OCINumberToReal OCINumberToReal;
        public static _OCINumberToText OCINumberToText;
        public static _OCIObjectCopy OCIObjectCopy;
        public static _OCIObjectExists OCIObjectExists;
        public static _OCIObjectFlush OCIObjectFlush;
        public static _OCIObjectFree OCIObjectFree;
        public static _OCIObjectGetAttr OCIObjectGetAttr;
        public static _OCIObjectGetInd OCIObjectGetInd;
        public static _OCIObjectGetObjectRef OCIObjectGetObjectRef;
        public static _OCIObjectIsDirty OCIObjectIsDirty;
        public static _OCIObjectIsLocked OCIObjectIsLocked;
        public static _OCIObjectLock OCIObjectLock;
        public static _OCIObjectMarkDelete OCIObjectMarkDelete;
        public static _OCIObjectMarkUpdate OCIObjectMarkUpdate;
        public static _OCIObjectNew OCIObjectNew;
        public static _OCIObjectPin OCIObjectPin;
        public static _OCIObjectRefresh OCIObjectRefresh;
        public static _OCIObjectSetAttr OCIObjectSetAttr;
        public static _OCIObjectUnmark OCIObjectUnmark;
        public static _OCIObjectUnpin OCIObjectUnpin;
        public static _OCIParamGet OCIParamGet;
        public static _OCIPasswordChange OCIPasswordChange;
        public static _OCIPing OCIPing;
        public static _OCIBindByName OCIBindByName;
        public static _OCIBindObject OCIBindObject;
        public static _OCIRowidToChar OCIRowidToChar;
        public static _OCIStmtExecute OCIStmtExecute;
        public static _OCIStmtPrepare OCIStmtPrepare;
        public static _OCIDefineByPos OCIDefineByPos;
        public static _OCIStmtFetch OCIStmtFetch;
        public static _OCILobTrim OCILobTrim;
        public static _OCILobWrite OCILobWrite;
        public static _OCISubscriptionEnable OCISubscriptionEnable;
        public static _OCISubscriptionRegister OCISubscriptionRegister;
        public static _OCISubscriptionUnRegister OCISubscriptionUnRegister;
        public static _OCIRefIsNull OCIRefIsNull;
        public static _OCIServerAttach OCIServerAttach;
        public static _OCIServerDetach OCIServerDetach;
        public static _OCIServerVersion OCIServerVersion;
        public static _OCISessionBegin OCISessionBegin;
        public static _OCISessionEnd OCISessionEnd;
        public static _OCISessionGet OCISessionGet;
        public static _OCISessionPoolCreate OCISessionPoolCreate;
        public static _OCISessionPoolDestroy OCISessionPoolDestroy;
        public static _OCISessionRelease OCISessionRelease;
        public static _OCIStringAssign OCIStringAssign;
        public static _OCIStringAssignText OCIStringAssignText;
        public static _OCIStringPtr OCIStringPtr;
        public static _OCIStringResize OCIStringResize;
        public static _OCIStringSize OCIStringSize;
        public static _OCISubscriptionDisable OCISubscriptionDisable;

        /// <summary>Loads the client: binds the entry points, reads the version and makes the
        /// process's environment (threaded and object mode, UTF-16 when OCIUnicode) and error handle.</summary>
        public static void InitOCI()
        {
            // A second thread that arrives while a load is running waits here, then sees OCIInited
            // and returns without making a second environment.
            lock (initLock)
            {
                if (OCIInited)
                    return;
                // Every delegate is rebound on each load, including a load after FreeOCI. This
                // only binds them: a missing library or entry point shows up at the first call
                // through them, inside the try below.
                OCIAttrGet1 = Oci.OCIAttrGet1;
                OCIAttrGet2 = Oci.OCIAttrGet2;
                OCIAttrSet1 = Oci.OCIAttrSet1;
                OCIAttrSet2 = Oci.OCIAttrSet2;
                OCIBreak = Oci.OCIBreak;
                OCIClientVersion = Oci.OCIClientVersion;
                OCICollAppend = Oci.OCICollAppend;
                OCICollAssignElem = Oci.OCICollAssignElem;
                OCICollGetElem = Oci.OCICollGetElem;
                OCICollSize = Oci.OCICollSize;
                OCIDateTimeAssign = Oci.OCIDateTimeAssign;
                OCIDateTimeCheck = Oci.OCIDateTimeCheck;
                OCIDateTimeCompare = Oci.OCIDateTimeCompare;
                OCIDateTimeConstruct = Oci.OCIDateTimeConstruct;
                OCIDateTimeFromText = Oci.OCIDateTimeFromText;
                OCIDateTimeGetDate = Oci.OCIDateTimeGetDate;
                OCIDateTimeGetTime = Oci.OCIDateTimeGetTime;
                OCIDateTimeGetTimeZoneName = Oci.OCIDateTimeGetTimeZoneName;
                OCIDateTimeGetTimeZoneOffset = Oci.OCIDateTimeGetTimeZoneOffset;
                OCIDateTimeToText = Oci.OCIDateTimeToText;
                OCIDescribeAny = Oci.OCIDescribeAny;
                OCIDescriptorAlloc = Oci.OCIDescriptorAlloc;
                OCIDescriptorFree = Oci.OCIDescriptorFree;
                OCIDirPathColArrayEntrySet = Oci.OCIDirPathColArrayEntrySet;
                OCIDirPathColArrayReset = Oci.OCIDirPathColArrayReset;
                OCIDirPathColArrayToStream = Oci.OCIDirPathColArrayToStream;
                OCIDirPathFinish = Oci.OCIDirPathFinish;
                OCIDirPathLoadStream = Oci.OCIDirPathLoadStream;
                OCIDirPathPrepare = Oci.OCIDirPathPrepare;
                OCIDirPathStreamReset = Oci.OCIDirPathStreamReset;
                OCIEnvCreate = Oci.OCIEnvCreate;
                OCIErrorGet = Oci.OCIErrorGet;
                OCIHandleAlloc = Oci.OCIHandleAlloc;
                OCIHandleFree = Oci.OCIHandleFree;
                OCIIntervalAssign = Oci.OCIIntervalAssign;
                OCIIntervalCheck = Oci.OCIIntervalCheck;
                OCIIntervalCompare = Oci.OCIIntervalCompare;
                OCIIntervalFromNumber = Oci.OCIIntervalFromNumber;
                OCIIntervalFromText = Oci.OCIIntervalFromText;
                OCIIntervalGetDaySecond = Oci.OCIIntervalGetDaySecond;
                OCIIntervalGetYearMonth = Oci.OCIIntervalGetYearMonth;
                OCIIntervalSetDaySecond = Oci.OCIIntervalSetDaySecond;
                OCIIntervalSetYearMonth = Oci.OCIIntervalSetYearMonth;
                OCIIntervalToText = Oci.OCIIntervalToText;
                OCILdaToSvcCtx = Oci.OCILdaToSvcCtx;
                OCILobCharSetForm = Oci.OCILobCharSetForm;
                OCILobCreateTemporary = Oci.OCILobCreateTemporary;
                OCILobDisableBuffering = Oci.OCILobDisableBuffering;
                OCILobEnableBuffering = Oci.OCILobEnableBuffering;
                OCILobFileClose = Oci.OCILobFileClose;
                OCILobFileExists = Oci.OCILobFileExists;
                OCILobFileGetName = Oci.OCILobFileGetName;
                OCILobFileIsOpen = Oci.OCILobFileIsOpen;
                OCILobFileOpen = Oci.OCILobFileOpen;
                OCILobFileSetName = Oci.OCILobFileSetName;
                OCILobFreeTemporary = Oci.OCILobFreeTemporary;
                OCILobGetLength = Oci.OCILobGetLength;
                OCILobIsTemporary = Oci.OCILobIsTemporary;
                OCILobLocatorIsInit = Oci.OCILobLocatorIsInit;
                OCILobRead = Oci.OCILobRead;
                OCILobRead2 = Oci.OCILobRead2;
                OCINumberAssign = Oci.OCINumberAssign;
                OCINumberCmp = Oci.OCINumberCmp;
                OCINumberFromInt = Oci.OCINumberFromInt;
                OCINumberFromReal = Oci.OCINumberFromReal;
                OCINumberFromText = Oci.OCINumberFromText;
                OCINumberToInt = Oci.OCINumberToInt;
                OCINumberToReal = Oci.OCINumberToReal;
                OCINumberToText = Oci.OCINumberToText;
                OCIObjectCopy = Oci.OCIObjectCopy;
                OCIObjectExists = Oci.OCIObjectExists;
                OCIObjectFlush = Oci.OCIObjectFlush;
                OCIObjectFree = Oci.OCIObjectFree;
                OCIObjectGetAttr = Oci.OCIObjectGetAttr;
                OCIObjectGetInd = Oci.OCIObjectGetInd;
                OCIObjectGetObjectRef = Oci.OCIObjectGetObjectRef;
                OCIObjectIsDirty = Oci.OCIObjectIsDirty;
                OCIObjectIsLocked = Oci.OCIObjectIsLocked;
                OCIObjectLock = Oci.OCIObjectLock;
                OCIObjectMarkDelete = Oci.OCIObjectMarkDelete;
                OCIObjectMarkUpdate = Oci.OCIObjectMarkUpdate;
                OCIObjectNew = Oci.OCIObjectNew;
                OCIObjectPin = Oci.OCIObjectPin;
                OCIObjectRefresh = Oci.OCIObjectRefresh;
                OCIObjectSetAttr = Oci.OCIObjectSetAttr;
                OCIObjectUnmark = Oci.OCIObjectUnmark;
                OCIObjectUnpin = Oci.OCIObjectUnpin;
                OCIParamGet = Oci.OCIParamGet;
                OCIPasswordChange = Oci.OCIPasswordChange;
                OCIPing = Oci.OCIPing;
                OCIBindByName = Oci.OCIBindByName;
                OCIBindObject = Oci.OCIBindObject;
                OCIRowidToChar = Oci.OCIRowidToChar;
                OCIStmtExecute = Oci.OCIStmtExecute;
                OCIStmtPrepare = Oci.OCIStmtPrepare;
                OCIDefineByPos = Oci.OCIDefineByPos;
                OCIStmtFetch = Oci.OCIStmtFetch;
                OCILobTrim = Oci.OCILobTrim;
                OCILobWrite = Oci.OCILobWrite;
                OCISubscriptionEnable = Oci.OCISubscriptionEnable;
                OCISubscriptionRegister = Oci.OCISubscriptionRegister;
                OCISubscriptionUnRegister = Oci.OCISubscriptionUnRegister;
                OCIRefIsNull = Oci.OCIRefIsNull;
                OCIServerAttach = Oci.OCIServerAttach;
                OCIServerDetach = Oci.OCIServerDetach;
                OCIServerVersion = Oci.OCIServerVersion;
                OCISessionBegin = Oci.OCISessionBegin;
                OCISessionEnd = Oci.OCISessionEnd;
                OCISessionGet = Oci.OCISessionGet;
                OCISessionPoolCreate = Oci.OCISessionPoolCreate;
                OCISessionPoolDestroy = Oci.OCISessionPoolDestroy;
                OCISessionRelease = Oci.OCISessionRelease;
                OCIStringAssign = Oci.OCIStringAssign;
                OCIStringAssignText = Oci.OCIStringAssignText;
                OCIStringPtr = Oci.OCIStringPtr;
                OCIStringResize = Oci.OCIStringResize;
                OCIStringSize = Oci.OCIStringSize;
                OCISubscriptionDisable = Oci.OCISubscriptionDisable;
                try
                {
                    // The port is read but is not weighted into OCIVersion; it appears only in
                    // OCIVersionSt.
                    int major = 0, minor = 0, update = 0, patch = 0, port = 0;
                    OCIClientVersion(ref major, ref minor, ref update, ref patch, ref port);
                    OCIVersion = major * 1000 + minor * 100 + update * 10 + patch;
                    OCIVersionSt = string.Format("{0}.{1}.{2}.{3}.{4}", major, minor, update, patch, port);
                }
                catch (EntryPointNotFoundException)
                {
                    // Clients before 10g have no OCIClientVersion: the 8.1 call set is taken.
                    OCIVersion = 8100;
                    // 8100 keeps CheckOCI81 passing for such clients, and because it is below
                    // 11000 the OCI73 style becomes possible as well.
                    OCIVersionSt = "8.1";
                }
                catch (DllNotFoundException E)
                {
                    // A missing library is reported as EOCIInitError with the home name (empty
                    // when none is set) and the original exception kept as the inner one.
                    // OCIInited stays false, so the next call tries the load again.
                    throw new EOCIInitError("OCI is not found (" + (OracleHomeName ?? "") + "): " + E.Message, E);
                }
                // Example: a client at 10201 gets OCI80 and OCI73, while one at 11204 gets only
                // OCI80.
                PossibleOCICallStyles = TOCICallStyleSet.OCI80;
                if (OCIVersion < 11000)
                    PossibleOCICallStyles |= TOCICallStyleSet.OCI73;
                // The active style is OCI80 whatever the version, even when OCI73 is also
                // possible.
                OCICallStyle = TOCICallStyle.OCI80;

                // Example: threadSafety true and OCIUnicode false give OCI_OBJECT | OCI_THREADED =
                // 3.
                uint mode = OCI_OBJECT | (threadSafety ? OCI_THREADED : 0) | (OCIUnicode ? OCI_UTF16 : 0);
                IntPtr env = IntPtr.Zero;
                // OCIInited is still false at this point, so a failure here is reported through
                // the fallback in GetOraError as "OCI error" plus the status, not as an ORA-
                // message.
                Check(OCIEnvCreate(ref env, mode, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, 0, IntPtr.Zero), IntPtr.Zero);
                // The field is written only after creation succeeds, so a failed create leaves
                // hOCIEnv unchanged.
                hOCIEnv = env;
                IntPtr err = IntPtr.Zero;
                // The error handle is allocated inside the new environment, which is why it has to
                // come after hOCIEnv is set.
                Check(OCIHandleAlloc(hOCIEnv, ref err, OCI_HTYPE_ERROR, 0, IntPtr.Zero), IntPtr.Zero);
                hOCIError = err;
                // Set last, so a failure at any earlier step leaves the client marked as not
                // loaded and the next InitOCI retries the whole load.
                OCIInited = true;
            }
        }

        /// <summary>Frees the process's handles; the next InitOCI loads the client again (e.g. of another home).</summary>
        public static void FreeOCI()
        {
            // Same lock as InitOCI, so a free can never run halfway through a load.
            lock (initLock)
            {
                // Freeing a client that is not loaded does nothing, so FreeOCI can be called more
                // than once.
                if (!OCIInited)
                    return;
                // The error handle was allocated in the environment, so it is freed first and the
                // environment after it.
                if (hOCIError != IntPtr.Zero)
                    OCIHandleFree(hOCIError, OCI_HTYPE_ERROR);
                if (hOCIEnv != IntPtr.Zero)
                    OCIHandleFree(hOCIEnv, OCI_HTYPE_ENV);
                hOCIError = IntPtr.Zero;
                hOCIEnv = IntPtr.Zero;
                // Cleared so that the next InitOCI rebinds the entry points and makes a fresh
                // environment. OCIVersion and OCIVersionSt keep their values until that load
                // overwrites them.
                OCIInited = false;
                OCICallStyle = TOCICallStyle.None;
            }
        }

        /// <summary>Readies distributed transactions: the client, then the MTS library.</summary>
        public static void InitMTS()
        {
            // Loads the client first if needed. This test runs outside initLock, but InitOCI
            // checks the flag again under the lock, so a race here cannot load the client twice.
            if (!OCIInited)
                InitOCI();
            // Nothing here clears this flag; FreeOCI leaves it set.
            MTSInited = true;
        }

        public static bool GetThreadSafety()
        {
            return threadSafety;
        }

        /// <summary>Threaded mode is set when the environment is made: a loaded client is freed so that
        /// the next InitOCI makes it again.</summary>
        public static void SetThreadSafety(bool Value)
        {
            // Setting the same value again returns here and keeps the loaded client.
            if (threadSafety == Value)
                return;
            threadSafety = Value;
            // The threaded mode is fixed when the environment is made, so a loaded client is freed
            // and the next InitOCI builds it with the new mode. A client that is not loaded just
            // picks the value up on its first load.
            if (OCIInited)
                FreeOCI();
        }

        /// <summary>Raises when the client is older than 8.1 (direct path, temporary LOBs, ...).</summary>
        public static void CheckOCI81()
        {
            // The client is loaded first so that OCIVersion is known before it is compared.
            if (!OCIInited)
                InitOCI();
            // Example: "8.0.5" gives 8050, which is below 8100 and raises; the 8.1 fallback gives
            // exactly 8100 and passes.
            if (OCIVersion < 8100)
                throw new Exception("Oracle client 8.1 or higher is required for this operation (found " + OCIVersionSt + ")");
        }

        /// <summary>"9.2.0.1.0" as 9201: major*1000 + minor*100 + update*10 + patch.</summary>
        public static ushort VersionStrToWord(string Version)
        {
            // A null version is read as an empty string, which yields 0.
            string[] parts = (Version ?? "").Split('.');
            // Only the first four parts are weighted; a fifth part, such as the port in
            // "9.2.0.1.0", is ignored.
            int[] weights = { 1000, 100, 10, 1 };
            int r = 0;
            for (int i = 0; i < weights.Length && i < parts.Length; i++)
            {
                int n;
                string digits = parts[i].Trim();
                // Only the leading digits of each part count. "0 Production" gives 0 and "2beta"
                // gives 2. A part with no leading digits leaves an empty string, TryParse fails,
                // and the part adds nothing.
                int len = 0;
                while (len < digits.Length && char.IsDigit(digits[len]))
                    len++;
                if (int.TryParse(digits.Substring(0, len), out n))
                    r += n * weights[i];
            }
            return (ushort)r;
        }

        /// <summary>Raises on a failed status: the error handle's ORA- error, or the status itself.</summary>
        public static void Check(int Status, IntPtr hError)
        {
            // Success with info, need-data and no-data all return quietly; only the remaining
            // statuses raise.
            if (Status == OCI_SUCCESS || Status == OCI_SUCCESS_WITH_INFO || Status == OCI_NEED_DATA || Status == OCI_NO_DATA)
                return;
            // The message is read as UTF-16 or ANSI according to OCIUnicode, the same setting the
            // process's environment was made with.
            OraError(Status, OCIUnicode, hError);
        }

        public static void Check(int Status)
        {
            // Reports through the process's shared error handle, so it suits calls made with
            // hOCIError.
            Check(Status, hOCIError);
        }

        public static void OraError(int Status, bool UnicodeEnv, IntPtr hError)
        {
            string msg = "";
            int code = GetOraError(Status, UnicodeEnv, ref msg, hError);
            // Always throws, with the ORA- code from GetOraError, or the raw status when there is
            // no code to read.
            throw new EOraError(code, msg, null);
        }

        /// <summary>The ORA- code of a failed status and its text, read from the error handle (the
        /// process's one when hError is zero); without one the status itself is the code.</summary>
        public static int GetOraError(int Status, bool UnicodeEnv, ref string Message, IntPtr hError)
        {
            // A zero handle falls back to the process's handle. That handle is itself zero before
            // a load, in which case the branch below gives the fallback message.
            if (hError == IntPtr.Zero)
                hError = hOCIError;
            // An invalid handle leaves no error record to read, so the status (-2) becomes the
            // code and the message is its name.
            if (Status == OCI_INVALID_HANDLE)
            {
                Message = "OCI_INVALID_HANDLE";
                return Status;
            }
            // With no usable error handle, the status is the code, e.g. -1 gives "OCI error -1".
            if (hError == IntPtr.Zero || !OCIInited)
            {
                Message = "OCI error " + Status;
                return Status;
            }
            // 2048 bytes holds 2048 ANSI characters or 1024 UTF-16 ones.
            const int size = 2048;
            IntPtr buf = Marshal.AllocHGlobal(size);
            try
            {
                int code = 0;
                // Reads record 1, the first error on the handle. If even that read fails, the
                // status falls back to being the code.
                if (OCIErrorGet(hError, 1, IntPtr.Zero, ref code, buf, size, OCI_HTYPE_ERROR) != OCI_SUCCESS)
                {
                    Message = "OCI error " + Status;
                    return Status;
                }
                // The text is read up to its first null character and any trailing line breaks are
                // trimmed off.
                Message = (UnicodeEnv ? Marshal.PtrToStringUni(buf) : Marshal.PtrToStringAnsi(buf)).TrimEnd('\n', '\r', '\0');
                // Returns the ORA- number, e.g. 1017, in place of the status (-1).
                return code;
            }
            finally
            {
                Marshal.FreeHGlobal(buf);
            }
        }

        /// <summary>
        /// The same lookup when only the code is wanted; the message text is thrown away.
        /// </summary>
        public static int GetOraError(int Status, bool UnicodeEnv, IntPtr hError)
        {
            string msg = "";
            return GetOraError(Status, UnicodeEnv, ref msg, hError);
        }

        /// <summary>The error of a failed MTS call: its code, with the OCI error behind it when there is one.</summary>
        public static int GetMTSError(int Status, bool UnicodeEnv, ref string Message, IntPtr hError)
        {
            string oci = "";
            // Looks up the OCI error only when there is a handle and the client is loaded. Only a
            // positive ORA- code adds its text to the message.
            int code = hError != IntPtr.Zero && OCIInited ? GetOraError(OCI_ERROR, UnicodeEnv, ref oci, hError) : 0;
            Message = "Oracle MTS error " + Status + (code > 0 ? ": " + oci : "");
            // The code returned is the MTS status, not the ORA- number; the ORA- error appears
            // only inside the message.
            return Status;
        }

        /// <summary>True when the environment handle was made for UTF-16 text.</summary>
        public static bool IsUnicodeEnv(IntPtr hEnv, IntPtr hError)
        {
            // With no environment there is nothing to ask, so the answer is false.
            if (hEnv == IntPtr.Zero)
                return false;
            // A zeroed 4-byte cell. Only its first byte is read as the flag, so any byte OCI
            // leaves untouched stays zero.
            IntPtr val = Marshal.AllocHGlobal(4);
            try
            {
                Marshal.WriteInt32(val, 0);
                // A failed attribute read answers false rather than raising.
                if (OCIAttrGet1(hEnv, OCI_HTYPE_ENV, val, IntPtr.Zero, OCI_ATTR_ENV_UTF16, hError) != OCI_SUCCESS)
                    return false;
                return Marshal.ReadByte(val) != 0;
            }
            finally
            {
                Marshal.FreeHGlobal(val);
            }
        }

        /// <summary>OCIAttrGet of an attribute that is a handle or pointer: read through a cell of a
        /// pointer's size (an int cell takes only half of it on a 64-bit process).</summary>
        public static int OCIAttrGetPtr(IntPtr trgthndlp, uint trghndltyp, ref IntPtr attributep, uint attrtype, IntPtr errhp)
        {
            // The cell is pointer-sized so that a handle written by OCI is read whole on both
            // 32-bit and 64-bit processes.
            IntPtr cell = Marshal.AllocHGlobal(IntPtr.Size);
            try
            {
                Marshal.WriteIntPtr(cell, IntPtr.Zero);
                int status = OCIAttrGet1(trgthndlp, trghndltyp, cell, IntPtr.Zero, attrtype, errhp);
                // The cell is read even when the call fails. Because it was zeroed first, a failed
                // call yields IntPtr.Zero together with its status.
                attributep = Marshal.ReadIntPtr(cell);
                return status;
            }
            finally
            {
                Marshal.FreeHGlobal(cell);
            }
        }

        public static int SizeOfCharOCI(bool UnicodeEnv)
        {
            // Bytes per character used to size OCI buffers, e.g. the 0x40-character buffer below
            // takes 128 bytes in UTF-16 and 64 in ANSI.
            return UnicodeEnv ? 2 : 1;
        }

        /// <summary>A copy of the text in unmanaged memory, UTF-16 or ANSI, with its length in bytes
        /// (no terminator counted).</summary>
        public static IntPtr StringToHGlobalOCI(string S, ref int Size, bool UnicodeEnv)
        {
            // Null is treated as empty, giving a buffer that holds only a terminator and a Size of
            // 0.
            S = S ?? "";
            if (UnicodeEnv)
            {
                // Two bytes per UTF-16 code unit, e.g. "abc" gives Size 6. The terminator is
                // allocated but not counted.
                Size = S.Length * 2;
                return Marshal.StringToHGlobalUni(S);
            }
            // The byte count follows Encoding.Default, so in a multi-byte code page Size can
            // exceed the character count.
            Size = Encoding.Default.GetByteCount(S);
            return Marshal.StringToHGlobalAnsi(S);
        }

        public static void FreeStringOCI(IntPtr P, bool UnicodeEnv)
        {
            // Both encodings are allocated with HGlobal, so both are freed the same way. A zero
            // pointer is ignored.
            if (P != IntPtr.Zero)
                Marshal.FreeHGlobal(P);
        }

        /// <summary>The text of an OCI buffer of Size bytes.</summary>
        public static string PtrToStringOCI(IntPtr P, int Size, bool UnicodeEnv)
        {
            // Size is in bytes. A zero pointer or a Size of zero or less gives an empty string.
            if (P == IntPtr.Zero || Size <= 0)
                return "";
            // In UTF-16, bytes are halved into characters, e.g. 10 bytes read as 5 characters. An
            // odd final byte is dropped.
            return UnicodeEnv ? Marshal.PtrToStringUni(P, Size / 2) : Marshal.PtrToStringAnsi(P, Size);
        }

        public static string PtrToStringOCI(IntPtr P, bool UnicodeEnv)
        {
            if (P == IntPtr.Zero)
                return "";
            // With no size given, the text is read up to its first null character.
            return UnicodeEnv ? Marshal.PtrToStringUni(P) : Marshal.PtrToStringAnsi(P);
        }

        /// <summary>An OCINumber as the bytes of a TBcd: its text in the TM9 format, read as a decimal.</summary>
        public static void OCINumberToBCD(IntPtr Number, ref byte[] Bcd)
        {
            // The TM9 format, together with '.' as the decimal character, makes the text the same
            // whatever the session's NLS settings are.
            int fmtSize = 0, nlsSize = 0;
            IntPtr fmt = StringToHGlobalOCI("TM9", ref fmtSize, OCIUnicode);
            IntPtr nls = StringToHGlobalOCI("NLS_NUMERIC_CHARACTERS='.,'", ref nlsSize, OCIUnicode);
            // Room for 64 characters.
            int bufSize = 0x40 * SizeOfCharOCI(OCIUnicode);
            IntPtr buf = Marshal.AllocHGlobal(bufSize);
            try
            {
                // Goes in as the buffer's capacity in bytes and comes back as the number of bytes
                // OCI wrote.
                uint len = (uint)bufSize;
                Check(OCINumberToText(hOCIError, Number, fmt, (uint)fmtSize, nls, (uint)nlsSize, ref len, buf), hOCIError);
                string text = PtrToStringOCI(buf, (int)len, OCIUnicode).Trim();
                // The invariant '.' is swapped for the local decimal separator that StrToBcd
                // parses, e.g. "-12.5" becomes "-12,5" where the separator is a comma.
                Borland.Vcl.TBcd b = Borland.Vcl.Units.FMTBcd.StrToBcd(text.Replace(".", Borland.Vcl.Units.SysUtils.DecimalSeparator));
                byte[] bytes = Borland.Vcl.TBcd.ToBytes(b);
                // Bcd must already be allocated by the caller. At most its length is copied: extra
                // bytes are dropped, and a longer array keeps its old trailing bytes.
                Array.Copy(bytes, Bcd, Math.Min(bytes.Length, Bcd.Length));
            }
            finally
            {
                Marshal.FreeHGlobal(buf);
                FreeStringOCI(fmt, OCIUnicode);
                FreeStringOCI(nls, OCIUnicode);
            }
        }

        /// <summary>
        /// Unlike the delegate fields, these forward straight to Oci. They do not depend on the
        /// bindings InitOCI makes, and they do not check statuses: each returns its status to the
        /// caller.
        /// </summary>
        public static int OCISvcCtxToLda(IntPtr srvhp, IntPtr errhp, IntPtr ldap)
        {
            return Oci.OCISvcCtxToLda(srvhp, errhp, ldap);
        }
        public static int OCITableSize(IntPtr env, IntPtr err, IntPtr tbl, ref int size)
        {
            return Oci.OCITableSize(env, err, tbl, ref size);
        }
        public static int OCITransCommit(IntPtr svchp, IntPtr errhp, uint flags)
        {
            return Oci.OCITransCommit(svchp, errhp, flags);
        }
        public static int OCITransRollback(IntPtr svchp, IntPtr errhp, uint flags)
        {
            return Oci.OCITransRollback(svchp, errhp, flags);
        }
        /// <summary>
        /// The MTS entry points take user name, password and database as .NET strings rather than
        /// OCI buffers.
        /// </summary>
        public static int OraMTSEnlCtxGet(string lpUName, string lpPsswd, string lpDbnam, IntPtr pOCISvc, IntPtr errhp, uint dwFlags, ref IntPtr pCtxt)
        {
            return Oci.OraMTSEnlCtxGet(lpUName, lpPsswd, lpDbnam, pOCISvc, errhp, dwFlags, ref pCtxt);
        }
        public static int OraMTSEnlCtxRel(IntPtr pCtxt)
        {
            return Oci.OraMTSEnlCtxRel(pCtxt);
        }
        public static int OraMTSJoinTxn(IntPtr svchp, object lpTrans)
        {
            return Oci.OraMTSJoinTxn(svchp, lpTrans);
        }
        public static int OraMTSSvcEnlist(IntPtr OCISvc, IntPtr OCIErr, object lpTrans, int dwFlags)
        {
            return Oci.OraMTSSvcEnlist(OCISvc, OCIErr, lpTrans, dwFlags);
        }
        public static int OraMTSSvcGet(string lpUName, string lpPsswd, string lpDbnam, ref IntPtr pOCISvc, ref IntPtr pOCIEnv, uint ConFlg)
        {
            return Oci.OraMTSSvcGet(lpUName, lpPsswd, lpDbnam, ref pOCISvc, ref pOCIEnv, ConFlg);
        }
        public static int OraMTSSvcRel(IntPtr OCISvc)
        {
            return Oci.OraMTSSvcRel(OCISvc);
        }
        /// <summary>
        /// These take an lda pointer instead of a service context, which matches the OCI73 call
        /// style.
        /// </summary>
        public static int obreak(IntPtr lda)
        {
            return Oci.obreak(lda);
        }
        public static int oerhms(IntPtr lda, short rcode, IntPtr buf, int bufsiz)
        {
            return Oci.oerhms(lda, rcode, buf, bufsiz);
        }
        public static int OCITypeByName(IntPtr env, IntPtr err, IntPtr svc, IntPtr schema_name, uint s_length, IntPtr type_name, uint t_length, IntPtr version_name, uint v_length, ushort pin_duration, int get_option, ref IntPtr tdo)
        {
            return Oci.OCITypeByName(env, err, svc, schema_name, s_length, type_name, t_length, version_name, v_length, pin_duration, get_option, ref tdo);
        }

        public static int ocom(IntPtr lda)
        {
            return Oci.ocom(lda);
        }

        public static int orol(IntPtr lda)
        {
            return Oci.orol(lda);
        }

        /// <summary>
        /// The user, password and connect string are passed with explicit lengths beside the
        /// strings.
        /// </summary>
        public static int olog(IntPtr lda, IntPtr hda, string uid, int uidl, string pswd, int pswdl, string conn, int connl, uint mode)
        {
            return Oci.olog(lda, hda, uid, uidl, pswd, pswdl, conn, connl, mode);
        }
        public static int ologof(IntPtr lda)
        {
            return Oci.ologof(lda);
        }
        public static int onbclr(IntPtr lda)
        {
            return Oci.onbclr(lda);
        }
        public static int onbset(IntPtr lda)
        {
            return Oci.onbset(lda);
        }

    }
}
