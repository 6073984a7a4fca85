// Stand-in for OCI, Oracle's client library (oci.dll / libclntsh), which is outside code: the
// entry points the Oracle provider calls, declared for platform invoke with the signatures of the
// provider's own delegate types (src/Devart/Odac/OraCallUni.cs, Devart.Odac.OraCallUni.cs,
// Devart.Sdac.cs). Nothing here is implemented: the calls go to the client
// library installed on the machine; without one they raise DllNotFoundException. The pre-8 calls
// (olog, ...) and the MTS ones (oramts) are declared the same way.
namespace Devart.Odac.Units
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Static holder of platform-invoke declarations only; it has no fields with state and no
    /// logic, so every member forwards its arguments unchanged to the native entry point. None of
    /// the declarations set SetLastError, so Marshal.GetLastWin32Error says nothing after these
    /// calls. Apart from OCIStringPtr, OCIStringSize and OCIRefIsNull, each call returns the client
    /// library's status code, and details of a failure are read back through OCIErrorGet with the
    /// error handle that was passed in.
    /// </summary>
    internal static class Oci
    {
        /// <summary>
        /// The library name has no extension, so the runtime's loader adds the platform's usual
        /// prefix and suffix when it looks for the file. The file is loaded at the first call into
        /// any member that uses this name, not when the class is first touched. A caller can
        /// therefore reference the class freely and only meets a missing library at the first real
        /// call.
        /// </summary>
        internal const string OciDll = "oci";
        /// <summary>
        /// The transaction calls load from this second library, which is resolved on its own. A
        /// machine that has the main client library but not this one can still use every member
        /// that names OciDll, and fails only when one of the OraMTS members is called.
        /// </summary>
        internal const string MtsDll = "oramts";

        /// <summary>
        /// Raw form of the attribute getter. attributep is passed through unchanged, so the caller
        /// supplies the address of whatever the attribute needs: a buffer, or a slot that receives
        /// a pointer. sizep is also a raw address and receives the length where the attribute
        /// reports one.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIAttrGet")]
        public static extern int OCIAttrGet1(IntPtr trgthndlp, uint trghndltyp, IntPtr attributep, IntPtr sizep, uint attrtype, IntPtr errhp);

        /// <summary>
        /// Same native entry point as OCIAttrGet1, declared a second time so that 4-byte attributes
        /// can be read straight into a managed int. The runtime passes the int's address for the
        /// length of the call. Using it for a wider attribute would let the library write past
        /// those 4 bytes.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIAttrGet")]
        public static extern int OCIAttrGet2(IntPtr trgthndlp, uint trghndltyp, ref int attributep, IntPtr sizep, uint attrtype, IntPtr errhp);

        /// <summary>
        /// Raw form of the attribute setter. The library reads size bytes starting at attributep,
        /// so the memory must hold at least that many bytes for the whole call.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIAttrSet")]
        public static extern int OCIAttrSet1(IntPtr trgthndlp, uint trghndltyp, IntPtr attributep, uint size, uint attrtype, IntPtr errhp);

        /// <summary>
        /// Passes the address of a managed int for 4-byte attributes. Callers pass a size that
        /// matches those 4 bytes; a larger size would make the library read beyond the int.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIAttrSet")]
        public static extern int OCIAttrSet2(IntPtr trgthndlp, uint trghndltyp, ref int attributep, uint size, uint attrtype, IntPtr errhp);

        /// <summary>
        /// Interrupts a call that is running on the given handle. Because it is meant to act on a
        /// call already in progress, it is normally issued from a thread other than the one blocked
        /// in that call.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIBreak")]
        public static extern int OCIBreak(IntPtr hndlp, IntPtr errhp);

        /// <summary>
        /// The five numbers are written through the references. The caller's current values are
        /// ignored.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIClientVersion")]
        public static extern int OCIClientVersion(ref int major_version, ref int minor_version, ref int update_num, ref int patch_num, ref int port_update_num);

        /// <summary>
        /// The element and its null indicator are given as raw addresses, and the library copies
        /// from them into the collection.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCICollAppend")]
        public static extern int OCICollAppend(IntPtr env, IntPtr err, IntPtr elem, IntPtr elemind, IntPtr coll);

        [DllImport(OciDll, EntryPoint = "OCICollAssignElem")]
        public static extern int OCICollAssignElem(IntPtr env, IntPtr err, int index, IntPtr elem, IntPtr elemind, IntPtr coll);

        /// <summary>
        /// On return, elem and elemind point into memory that the library owns, not into copies.
        /// exists is set to zero when no element is stored at index.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCICollGetElem")]
        public static extern int OCICollGetElem(IntPtr env, IntPtr err, IntPtr coll, int index, ref int exists, ref IntPtr elem, ref IntPtr elemind);

        [DllImport(OciDll, EntryPoint = "OCICollSize")]
        public static extern int OCICollSize(IntPtr env, IntPtr err, IntPtr coll, ref int size);

        [DllImport(OciDll, EntryPoint = "OCIDateTimeAssign")]
        public static extern int OCIDateTimeAssign(IntPtr hndl, IntPtr err, IntPtr src, IntPtr dst);

        /// <summary>
        /// valid receives a bit mask of the problems found. Zero means the datetime passed the
        /// check.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIDateTimeCheck")]
        public static extern int OCIDateTimeCheck(IntPtr hndl, IntPtr err, IntPtr date, ref uint valid);

        [DllImport(OciDll, EntryPoint = "OCIDateTimeCompare")]
        public static extern int OCIDateTimeCompare(IntPtr hndl, IntPtr err, IntPtr date1, IntPtr date2, ref int result);

        /// <summary>
        /// The field widths follow the native layout: a 2-byte year, 1-byte parts and a 4-byte
        /// fraction. The time-zone text is passed as an address plus a byte length.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIDateTimeConstruct")]
        public static extern int OCIDateTimeConstruct(IntPtr hndl, IntPtr err, IntPtr datetime, short year, byte month, byte day, byte hour, byte min, byte sec, uint fsec, IntPtr timezone, int timezone_length);

        /// <summary>
        /// fmt_length is a byte, so a format string longer than 255 bytes cannot be described.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIDateTimeFromText")]
        public static extern int OCIDateTimeFromText(IntPtr hndl, IntPtr err, IntPtr date_str, int d_str_length, IntPtr fmt, byte fmt_length, IntPtr lang_name, int lang_length, IntPtr date);

        /// <summary>
        /// year, month and day are written through references whose widths must match the native
        /// fields: 2, 1 and 1 bytes.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIDateTimeGetDate")]
        public static extern int OCIDateTimeGetDate(IntPtr hndl, IntPtr err, IntPtr date, ref short year, ref byte month, ref byte day);

        [DllImport(OciDll, EntryPoint = "OCIDateTimeGetTime")]
        public static extern int OCIDateTimeGetTime(IntPtr hndl, IntPtr err, IntPtr datetime, ref byte hour, ref byte minute, ref byte sec, ref uint fsec);

        [DllImport(OciDll, EntryPoint = "OCIDateTimeGetTimeZoneName")]
        public static extern int OCIDateTimeGetTimeZoneName(IntPtr hndl, IntPtr err, IntPtr datetime, IntPtr buf, ref uint buflen);

        /// <summary>
        /// The two parts are signed, so offsets west of UTC come back as negative numbers.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIDateTimeGetTimeZoneOffset")]
        public static extern int OCIDateTimeGetTimeZoneOffset(IntPtr hndl, IntPtr err, IntPtr datetime, ref sbyte hour, ref sbyte minute);

        /// <summary>
        /// buf_size works in both directions. It holds the capacity of buf on entry and the number
        /// of bytes written on return, so the caller resets it before each reuse.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIDateTimeToText")]
        public static extern int OCIDateTimeToText(IntPtr hndl, IntPtr err, IntPtr date, IntPtr fmt, byte fmt_length, byte fsprec, IntPtr lang_name, int lang_length, ref uint buf_size, IntPtr buf);

        /// <summary>
        /// The object to describe is named by an address plus a length. The result lands in the
        /// describe handle dschp, which the caller allocates beforehand.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIDescribeAny")]
        public static extern int OCIDescribeAny(IntPtr svchp, IntPtr errhp, IntPtr objptr, uint objnm_len, byte objptr_typ, byte info_level, byte objtyp, IntPtr dschp);

        /// <summary>
        /// The new descriptor's address is written into descpp. It is released with
        /// OCIDescriptorFree, passing the same dtype it was allocated with.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIDescriptorAlloc")]
        public static extern int OCIDescriptorAlloc(IntPtr parenth, ref IntPtr descpp, uint dtype, int xtramem_sz, IntPtr usrmempp);

        [DllImport(OciDll, EntryPoint = "OCIDescriptorFree")]
        public static extern int OCIDescriptorFree(IntPtr descp, uint dtype);

        /// <summary>
        /// Sets one column value for one row of a direct-path column array; the library reads clen
        /// bytes from cvalp. A direct load runs in order: prepare, fill the array, convert it to a
        /// stream, load the stream, reset the array and the stream for the next batch, and finish.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIDirPathColArrayEntrySet")]
        public static extern int OCIDirPathColArrayEntrySet(IntPtr dpca, IntPtr errhp, uint rownum, ushort colIdx, IntPtr cvalp, uint clen, byte cflg);

        [DllImport(OciDll, EntryPoint = "OCIDirPathColArrayReset")]
        public static extern int OCIDirPathColArrayReset(IntPtr dpca, IntPtr errhp);

        /// <summary>
        /// Converts rowcnt rows, starting at row rowoff, into the stream. A status that the buffer
        /// is full means the stream is loaded and reset, and conversion then resumes from a later
        /// offset.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIDirPathColArrayToStream")]
        public static extern int OCIDirPathColArrayToStream(IntPtr dpca, IntPtr dpctx, IntPtr dpstr, IntPtr errhp, uint rowcnt, uint rowoff);

        [DllImport(OciDll, EntryPoint = "OCIDirPathFinish")]
        public static extern int OCIDirPathFinish(IntPtr dpctx, IntPtr errhp);

        [DllImport(OciDll, EntryPoint = "OCIDirPathLoadStream")]
        public static extern int OCIDirPathLoadStream(IntPtr dpctx, IntPtr dpstr, IntPtr errhp);

        /// <summary>
        /// Must succeed on the context before any column array or stream call. It binds the load to
        /// the given service context.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIDirPathPrepare")]
        public static extern int OCIDirPathPrepare(IntPtr dpctx, IntPtr svchp, IntPtr errhp);

        [DllImport(OciDll, EntryPoint = "OCIDirPathStreamReset")]
        public static extern int OCIDirPathStreamReset(IntPtr dpstr, IntPtr errhp);

        /// <summary>
        /// The new environment's address is written into envhpp. Passing zero for the three
        /// allocator callbacks makes the library use its own memory routines. Every other handle
        /// hangs off this environment.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIEnvCreate")]
        public static extern int OCIEnvCreate(ref IntPtr envhpp, uint mode, IntPtr ctxp, IntPtr malocfp, IntPtr ralocfp, IntPtr mfreefp, int xtramemsz, IntPtr usrmempp);

        /// <summary>
        /// recordno counts from 1. The message is written into bufp, which holds bufsiz bytes, and
        /// the numeric code into errcodep. htype says whether hndlp is an error handle or an
        /// environment handle.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIErrorGet")]
        public static extern int OCIErrorGet(IntPtr hndlp, uint recordno, IntPtr sqlstate, ref int errcodep, IntPtr bufp, uint bufsiz, uint htype);

        /// <summary>
        /// Allocates a handle of type htype under parenth and writes its address into hndlpp. It is
        /// released with OCIHandleFree, passing the same type.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIHandleAlloc")]
        public static extern int OCIHandleAlloc(IntPtr parenth, ref IntPtr hndlpp, uint htype, int xtramem_sz, IntPtr usrmempp);

        [DllImport(OciDll, EntryPoint = "OCIHandleFree")]
        public static extern int OCIHandleFree(IntPtr hndlp, uint htype);

        [DllImport(OciDll, EntryPoint = "OCIIntervalAssign")]
        public static extern int OCIIntervalAssign(IntPtr hndl, IntPtr err, IntPtr iIntPtrer, IntPtr outinter);

        [DllImport(OciDll, EntryPoint = "OCIIntervalCheck")]
        public static extern int OCIIntervalCheck(IntPtr hndl, IntPtr err, IntPtr interval, ref uint valid);

        [DllImport(OciDll, EntryPoint = "OCIIntervalCompare")]
        public static extern int OCIIntervalCompare(IntPtr hndl, IntPtr err, IntPtr inter1, IntPtr inter2, ref int result);

        [DllImport(OciDll, EntryPoint = "OCIIntervalFromNumber")]
        public static extern int OCIIntervalFromNumber(IntPtr hndl, IntPtr err, IntPtr interval, IntPtr number);

        [DllImport(OciDll, EntryPoint = "OCIIntervalFromText")]
        public static extern int OCIIntervalFromText(IntPtr hndl, IntPtr err, IntPtr inpstr, int str_len, IntPtr result);

        /// <summary>
        /// Each component comes back through its own reference, so a value of 1 day 2 hours is
        /// returned as dy 1 and hr 2, not as one total.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIIntervalGetDaySecond")]
        public static extern int OCIIntervalGetDaySecond(IntPtr hndl, IntPtr err, ref int dy, ref int hr, ref int mm, ref int ss, ref int fsec, IntPtr result);

        [DllImport(OciDll, EntryPoint = "OCIIntervalGetYearMonth")]
        public static extern int OCIIntervalGetYearMonth(IntPtr hndl, IntPtr err, ref int yr, ref int mnth, IntPtr result);

        [DllImport(OciDll, EntryPoint = "OCIIntervalSetDaySecond")]
        public static extern int OCIIntervalSetDaySecond(IntPtr hndl, IntPtr err, int dy, int hr, int mm, int ss, int fsec, IntPtr result);

        [DllImport(OciDll, EntryPoint = "OCIIntervalSetYearMonth")]
        public static extern int OCIIntervalSetYearMonth(IntPtr hndl, IntPtr err, int yr, int mnth, IntPtr result);

        [DllImport(OciDll, EntryPoint = "OCIIntervalToText")]
        public static extern int OCIIntervalToText(IntPtr hndl, IntPtr err, IntPtr inter, byte lfprec, byte fsprec, IntPtr buffer, int buflen, ref int resultlen);

        /// <summary>
        /// Builds a service context from an older login data area, so the handle-based calls can
        /// run on a connection opened with olog. OCISvcCtxToLda goes the other way.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCILdaToSvcCtx")]
        public static extern int OCILdaToSvcCtx(ref IntPtr svchpp, IntPtr errhp, IntPtr ldap);

        [DllImport(OciDll, EntryPoint = "OCILobCharSetForm")]
        public static extern int OCILobCharSetForm(IntPtr envhp, IntPtr errhp, IntPtr locp, ref byte csfrm);

        /// <summary>
        /// The new temporary LOB is written into the locator at locp. It lives until
        /// OCILobFreeTemporary is called or its duration ends.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCILobCreateTemporary")]
        public static extern int OCILobCreateTemporary(IntPtr svchp, IntPtr errhp, IntPtr locp, ushort csid, byte csfrm, byte lobtype, int cache, ushort duration);

        [DllImport(OciDll, EntryPoint = "OCILobDisableBuffering")]
        public static extern int OCILobDisableBuffering(IntPtr svchp, IntPtr errhp, IntPtr locp);

        [DllImport(OciDll, EntryPoint = "OCILobEnableBuffering")]
        public static extern int OCILobEnableBuffering(IntPtr svchp, IntPtr errhp, IntPtr locp);

        [DllImport(OciDll, EntryPoint = "OCILobFileClose")]
        public static extern int OCILobFileClose(IntPtr svchp, IntPtr errhp, IntPtr filep);

        [DllImport(OciDll, EntryPoint = "OCILobFileExists")]
        public static extern int OCILobFileExists(IntPtr svchp, IntPtr errhp, IntPtr filep, ref int flag);

        /// <summary>
        /// d_length and f_length are raw addresses. On entry they hold the buffer sizes and on
        /// return the lengths written, unlike OCILobFileSetName, which takes plain lengths by
        /// value.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCILobFileGetName")]
        public static extern int OCILobFileGetName(IntPtr envhp, IntPtr errhp, IntPtr filep, IntPtr dir_alias, IntPtr d_length, IntPtr filename, IntPtr f_length);

        [DllImport(OciDll, EntryPoint = "OCILobFileIsOpen")]
        public static extern int OCILobFileIsOpen(IntPtr svchp, IntPtr errhp, IntPtr filep, ref int flag);

        [DllImport(OciDll, EntryPoint = "OCILobFileOpen")]
        public static extern int OCILobFileOpen(IntPtr svchp, IntPtr errhp, IntPtr filep, byte mode);

        /// <summary>
        /// filepp is the address of the locator pointer, not the locator itself, because the
        /// library may allocate the locator there.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCILobFileSetName")]
        public static extern int OCILobFileSetName(IntPtr envhp, IntPtr errhp, IntPtr filepp, IntPtr dir_alias, ushort d_length, IntPtr filename, ushort f_length);

        [DllImport(OciDll, EntryPoint = "OCILobFreeTemporary")]
        public static extern int OCILobFreeTemporary(IntPtr svchp, IntPtr errhp, IntPtr locp);

        [DllImport(OciDll, EntryPoint = "OCILobGetLength")]
        public static extern int OCILobGetLength(IntPtr svchp, IntPtr errhp, IntPtr locp, ref uint lenp);

        /// <summary>
        /// The flag is written into the LongBool passed by reference, so the layout of that type
        /// has to match the native boolean.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCILobIsTemporary")]
        public static extern int OCILobIsTemporary(IntPtr envhp, IntPtr errhp, IntPtr locp, ref Borland.Delphi.LongBool is_temporary);

        [DllImport(OciDll, EntryPoint = "OCILobLocatorIsInit")]
        public static extern int OCILobLocatorIsInit(IntPtr envhp, IntPtr errhp, IntPtr locp, ref int is_initialized);

        /// <summary>
        /// Offsets count from 1. amtp holds the amount requested on entry and the amount read on
        /// return. Both are 4-byte values, so larger LOBs go through OCILobRead2.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCILobRead")]
        public static extern int OCILobRead(IntPtr svchp, IntPtr errhp, IntPtr locp, ref uint amtp, uint offset, IntPtr bufp, uint bufl, IntPtr ctxp, IntPtr cbfp, ushort csid, byte csfrm);

        /// <summary>
        /// The 8-byte variant. The caller fills either the byte amount or the character amount, and
        /// on return both references report what was transferred.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCILobRead2")]
        public static extern int OCILobRead2(IntPtr svchp, IntPtr errhp, IntPtr locp, ref long byte_amtp, ref long char_amtp, long offset, IntPtr bufp, long bufl, byte piece, IntPtr ctxp, IntPtr cbfp, ushort csid, byte csfrm);

        [DllImport(OciDll, EntryPoint = "OCINumberAssign")]
        public static extern int OCINumberAssign(IntPtr err, IntPtr from, IntPtr tonum);

        [DllImport(OciDll, EntryPoint = "OCINumberCmp")]
        public static extern int OCINumberCmp(IntPtr err, IntPtr number1, IntPtr number2, ref int result);

        /// <summary>
        /// inum_length tells the library how many bytes to read at inum. Since inum is a long, the
        /// caller passes 8; a larger value would read past the variable. inum_s_flag chooses signed
        /// or unsigned reading.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCINumberFromInt")]
        public static extern int OCINumberFromInt(IntPtr err, ref long inum, uint inum_length, uint inum_s_flag, IntPtr number);

        /// <summary>
        /// rnum_length gives the size of the real number at rnum, 8 for the double declared here.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCINumberFromReal")]
        public static extern int OCINumberFromReal(IntPtr err, ref double rnum, uint rnum_length, IntPtr number);

        [DllImport(OciDll, EntryPoint = "OCINumberFromText")]
        public static extern int OCINumberFromText(IntPtr err, IntPtr str, uint str_length, IntPtr fmt, uint fmt_length, IntPtr nls_params, uint nls_p_length, IntPtr number);

        /// <summary>
        /// rsl_length must match the 8-byte long that receives the result, for the same reason as
        /// in OCINumberFromInt.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCINumberToInt")]
        public static extern int OCINumberToInt(IntPtr err, IntPtr number, uint rsl_length, uint rsl_flag, ref long rsl);

        [DllImport(OciDll, EntryPoint = "OCINumberToReal")]
        public static extern int OCINumberToReal(IntPtr err, IntPtr number, uint rsl_length, ref double rsl);

        /// <summary>
        /// buf_size is the capacity of buf on entry and the length of the text written on return.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCINumberToText")]
        public static extern int OCINumberToText(IntPtr err, IntPtr number, IntPtr fmt, uint fmt_length, IntPtr nls_params, uint nls_p_length, ref uint buf_size, IntPtr buf);

        [DllImport(OciDll, EntryPoint = "OCIObjectCopy")]
        public static extern int OCIObjectCopy(IntPtr env, IntPtr err, IntPtr svc, IntPtr source, IntPtr null_source, IntPtr target, IntPtr null_target, IntPtr tdo, ushort duration, byte option);

        [DllImport(OciDll, EntryPoint = "OCIObjectExists")]
        public static extern int OCIObjectExists(IntPtr env, IntPtr err, IntPtr ins, ref int exist);

        [DllImport(OciDll, EntryPoint = "OCIObjectFlush")]
        public static extern int OCIObjectFlush(IntPtr env, IntPtr err, IntPtr pobject);

        [DllImport(OciDll, EntryPoint = "OCIObjectFree")]
        public static extern int OCIObjectFree(IntPtr env, IntPtr err, IntPtr instance, ushort flags);

        /// <summary>
        /// namesp and lengths are parallel arrays with name_count entries that name the attribute
        /// path, for example two entries to reach a field inside a nested object. The three result
        /// pointers are written through the trailing addresses.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIObjectGetAttr")]
        public static extern int OCIObjectGetAttr(IntPtr env, IntPtr err, IntPtr instance, IntPtr null_struct, IntPtr tdo, IntPtr namesp, IntPtr lengths, uint name_count, IntPtr indexes, uint index_count, IntPtr attr_null_status, IntPtr attr_null_structp, IntPtr attr_valuep, IntPtr attr_tdop);

        [DllImport(OciDll, EntryPoint = "OCIObjectGetInd")]
        public static extern int OCIObjectGetInd(IntPtr env, IntPtr err, IntPtr instance, IntPtr null_structp);

        [DllImport(OciDll, EntryPoint = "OCIObjectGetObjectRef")]
        public static extern int OCIObjectGetObjectRef(IntPtr env, IntPtr err, IntPtr pobject, IntPtr object_ref);

        [DllImport(OciDll, EntryPoint = "OCIObjectIsDirty")]
        public static extern int OCIObjectIsDirty(IntPtr env, IntPtr err, IntPtr ins, ref int dirty);

        [DllImport(OciDll, EntryPoint = "OCIObjectIsLocked")]
        public static extern int OCIObjectIsLocked(IntPtr env, IntPtr err, IntPtr ins, ref int @lock);

        [DllImport(OciDll, EntryPoint = "OCIObjectLock")]
        public static extern int OCIObjectLock(IntPtr env, IntPtr err, IntPtr pobject);

        [DllImport(OciDll, EntryPoint = "OCIObjectMarkDelete")]
        public static extern int OCIObjectMarkDelete(IntPtr env, IntPtr err, IntPtr instance);

        [DllImport(OciDll, EntryPoint = "OCIObjectMarkUpdate")]
        public static extern int OCIObjectMarkUpdate(IntPtr env, IntPtr err, IntPtr pobject);

        /// <summary>
        /// The new instance is written into instance. duration controls how long the library keeps
        /// it.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIObjectNew")]
        public static extern int OCIObjectNew(IntPtr env, IntPtr err, IntPtr svc, ushort typecode, IntPtr tdo, IntPtr table, ushort duration, int value, ref IntPtr instance);

        /// <summary>
        /// Pins the referenced object in the object cache and writes its address through pobjectp.
        /// Each successful pin is paired with OCIObjectUnpin.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIObjectPin")]
        public static extern int OCIObjectPin(IntPtr env, IntPtr err, IntPtr object_ref, IntPtr corhdl, int pin_option, ushort pin_duration, int lock_option, IntPtr pobjectp);

        [DllImport(OciDll, EntryPoint = "OCIObjectRefresh")]
        public static extern int OCIObjectRefresh(IntPtr env, IntPtr err, IntPtr pobject);

        /// <summary>
        /// Unlike the getter, the null status is passed by value as a short, next to the address of
        /// the new value.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIObjectSetAttr")]
        public static extern int OCIObjectSetAttr(IntPtr env, IntPtr err, IntPtr instance, IntPtr null_struct, IntPtr tdo, IntPtr namesp, IntPtr lengths, uint name_count, IntPtr indexes, uint index_count, short null_status, IntPtr attr_null_struct, IntPtr attr_value);

        [DllImport(OciDll, EntryPoint = "OCIObjectUnmark")]
        public static extern int OCIObjectUnmark(IntPtr env, IntPtr err, IntPtr pobject);

        [DllImport(OciDll, EntryPoint = "OCIObjectUnpin")]
        public static extern int OCIObjectUnpin(IntPtr env, IntPtr err, IntPtr pobject);

        /// <summary>
        /// pos counts from 1. The parameter descriptor is written into parmdpp.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIParamGet")]
        public static extern int OCIParamGet(IntPtr hndlp, uint htype, IntPtr errhp, ref IntPtr parmdpp, uint pos);

        [DllImport(OciDll, EntryPoint = "OCIPasswordChange")]
        public static extern int OCIPasswordChange(IntPtr svchp, IntPtr errhp, IntPtr user_name, uint usernm_len, IntPtr opasswd, uint opasswd_len, IntPtr npasswd, int npasswd_len, uint mode);

        [DllImport(OciDll, EntryPoint = "OCIPing")]
        public static extern int OCIPing(IntPtr svchp, IntPtr errhp, uint mode);

        [DllImport(OciDll, EntryPoint = "OCIServerAttach")]
        public static extern int OCIServerAttach(IntPtr srvhp, IntPtr errhp, IntPtr dblink, int dblink_len, uint mode);

        [DllImport(OciDll, EntryPoint = "OCIServerDetach")]
        public static extern int OCIServerDetach(IntPtr srvhp, IntPtr errhp, uint mode);

        /// <summary>
        /// The version text is written into bufp, which holds bufsz bytes. hndltype says what kind
        /// of handle hndlp is.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIServerVersion")]
        public static extern int OCIServerVersion(IntPtr hndlp, IntPtr errhp, IntPtr bufp, uint bufsz, byte hndltype);

        /// <summary>
        /// Starts a user session on the service context. It is paired with OCISessionEnd before
        /// detaching the server with OCIServerDetach.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCISessionBegin")]
        public static extern int OCISessionBegin(IntPtr svchp, IntPtr errhp, IntPtr usrhp, uint credt, uint mode);

        [DllImport(OciDll, EntryPoint = "OCISessionEnd")]
        public static extern int OCISessionEnd(IntPtr svchp, IntPtr errhp, IntPtr usrhp, uint mode);

        /// <summary>
        /// The service context is written into svchp. found reports whether a session with the
        /// requested tag existed, and retTagInfo with its length returns the tag actually matched,
        /// pointing into library memory.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCISessionGet")]
        public static extern int OCISessionGet(IntPtr envhp, IntPtr errhp, ref IntPtr svchp, IntPtr authhp, IntPtr poolName, uint poolName_len, IntPtr tagInfo, uint tagInfo_len, ref IntPtr retTagInfo, ref uint retTagInfo_len, ref Borland.Delphi.LongBool found, uint mode);

        /// <summary>
        /// The pool's name is returned by reference together with its length. Sessions are then
        /// drawn with OCISessionGet using that name and given back with OCISessionRelease before
        /// the pool is destroyed.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCISessionPoolCreate")]
        public static extern int OCISessionPoolCreate(IntPtr envhp, IntPtr errhp, IntPtr spoolhp, ref IntPtr poolName, ref uint poolNameLen, IntPtr connStr, uint connStrLen, uint sessMin, uint sessMax, uint sessIncr, IntPtr userid, uint useridLen, IntPtr password, uint passwordLen, uint mode);

        [DllImport(OciDll, EntryPoint = "OCISessionPoolDestroy")]
        public static extern int OCISessionPoolDestroy(IntPtr spoolhp, IntPtr errhp, uint mode);

        [DllImport(OciDll, EntryPoint = "OCISessionRelease")]
        public static extern int OCISessionRelease(IntPtr svchp, IntPtr errhp, IntPtr tag, uint tag_len, uint mode);

        [DllImport(OciDll, EntryPoint = "OCIStringAssign")]
        public static extern int OCIStringAssign(IntPtr env, IntPtr err, IntPtr rhs, IntPtr lhs);

        [DllImport(OciDll, EntryPoint = "OCIStringAssignText")]
        public static extern int OCIStringAssignText(IntPtr env, IntPtr err, IntPtr rhs, uint rhs_len, IntPtr lhs);

        /// <summary>
        /// Returns the address of the text inside the string object directly, with no status code.
        /// The text is owned by the library and is read with the length from OCIStringSize.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIStringPtr")]
        public static extern IntPtr OCIStringPtr(IntPtr env, IntPtr vs);

        [DllImport(OciDll, EntryPoint = "OCIStringResize")]
        public static extern int OCIStringResize(IntPtr env, IntPtr err, uint new_size, IntPtr str);

        /// <summary>
        /// Returns the size in bytes directly instead of a status code.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIStringSize")]
        public static extern uint OCIStringSize(IntPtr env, IntPtr vs);

        [DllImport(OciDll, EntryPoint = "OCISubscriptionDisable")]
        public static extern int OCISubscriptionDisable(IntPtr subscrhp, IntPtr errhp, uint mode);

        [DllImport(OciDll, EntryPoint = "OCISvcCtxToLda")]
        public static extern int OCISvcCtxToLda(IntPtr srvhp, IntPtr errhp, IntPtr ldap);

        /// <summary>
        /// Counts the elements that still exist in a nested table, so the result can be smaller
        /// than the highest index when elements have been deleted.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCITableSize")]
        public static extern int OCITableSize(IntPtr env, IntPtr err, IntPtr tbl, ref int size);

        [DllImport(OciDll, EntryPoint = "OCITransCommit")]
        public static extern int OCITransCommit(IntPtr svchp, IntPtr errhp, uint flags);

        [DllImport(OciDll, EntryPoint = "OCITransRollback")]
        public static extern int OCITransRollback(IntPtr svchp, IntPtr errhp, uint flags);

        /// <summary>
        /// CharSet.Ansi makes the runtime pass each string as a null-terminated ANSI copy for the
        /// duration of the call. The enlistment context comes back through pCtxt and is released
        /// with OraMTSEnlCtxRel.
        /// </summary>
        [DllImport(MtsDll, CharSet = CharSet.Ansi, EntryPoint = "OraMTSEnlCtxGet")]
        public static extern int OraMTSEnlCtxGet(string lpUName, string lpPsswd, string lpDbnam, IntPtr pOCISvc, IntPtr errhp, uint dwFlags, ref IntPtr pCtxt);

        [DllImport(MtsDll, EntryPoint = "OraMTSEnlCtxRel")]
        public static extern int OraMTSEnlCtxRel(IntPtr pCtxt);

        /// <summary>
        /// The transaction object is marshaled as a COM IUnknown pointer, so it must be a
        /// COM-visible object or a runtime callable wrapper.
        /// </summary>
        [DllImport(MtsDll, EntryPoint = "OraMTSJoinTxn")]
        public static extern int OraMTSJoinTxn(IntPtr svchp, [MarshalAs(UnmanagedType.IUnknown)] object lpTrans);

        [DllImport(MtsDll, EntryPoint = "OraMTSSvcEnlist")]
        public static extern int OraMTSSvcEnlist(IntPtr OCISvc, IntPtr OCIErr, [MarshalAs(UnmanagedType.IUnknown)] object lpTrans, int dwFlags);

        /// <summary>
        /// Writes both a service context and an environment handle into the references. The service
        /// context is handed back with OraMTSSvcRel.
        /// </summary>
        [DllImport(MtsDll, CharSet = CharSet.Ansi, EntryPoint = "OraMTSSvcGet")]
        public static extern int OraMTSSvcGet(string lpUName, string lpPsswd, string lpDbnam, ref IntPtr pOCISvc, ref IntPtr pOCIEnv, uint ConFlg);

        [DllImport(MtsDll, EntryPoint = "OraMTSSvcRel")]
        public static extern int OraMTSSvcRel(IntPtr OCISvc);

        [DllImport(OciDll, EntryPoint = "obreak")]
        public static extern int obreak(IntPtr lda);

        /// <summary>
        /// Returns the boolean result itself, with no status code and no error handle.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIRefIsNull")]
        public static extern int OCIRefIsNull(IntPtr env, IntPtr @ref);

        [DllImport(OciDll, EntryPoint = "OCITypeByName")]
        public static extern int OCITypeByName(IntPtr env, IntPtr err, IntPtr svc, IntPtr schema_name, uint s_length, IntPtr type_name, uint t_length, IntPtr version_name, uint v_length, ushort pin_duration, int get_option, ref IntPtr tdo);

        /// <summary>
        /// The library keeps the addresses of valuep, indp, alenp and rcodep and reads them during
        /// execute, not during this call. They must point to memory that stays fixed until the
        /// statement has run; moving or freeing them first leaves the library reading stale memory.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIBindByName")]
        public static extern int OCIBindByName(IntPtr stmtp, ref IntPtr bindpp, IntPtr errhp, IntPtr placeholder, int placeh_len, IntPtr valuep, int value_sz, ushort dty, IntPtr indp, IntPtr alenp, IntPtr rcodep, uint maxarr_len, IntPtr curelep, uint mode);

        [DllImport(OciDll, EntryPoint = "OCIBindObject")]
        public static extern int OCIBindObject(IntPtr bindp, IntPtr errhp, IntPtr otype, IntPtr pgvpp, IntPtr pvszsp, IntPtr indpp, IntPtr indszp);

        [DllImport(OciDll, EntryPoint = "OCIRowidToChar")]
        public static extern int OCIRowidToChar(IntPtr rowidDesc, IntPtr outbfp, ref ushort outbflp, IntPtr errhp);

        /// <summary>
        /// iters is the number of times the statement runs with array binds. For a query it sets
        /// how many rows are fetched as part of the execute.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIStmtExecute")]
        public static extern int OCIStmtExecute(IntPtr svchp, IntPtr stmtp, IntPtr errhp, uint iters, uint rowoff, IntPtr snap_in, IntPtr snap_out, uint mode);

        [DllImport(OciDll, EntryPoint = "OCIStmtPrepare")]
        public static extern int OCIStmtPrepare(IntPtr stmtp, IntPtr errhp, IntPtr stmt, uint stmt_len, uint language, uint mode);

        /// <summary>
        /// position counts from 1. As with binds, the library stores the buffer addresses and
        /// writes into them during each fetch, so they must stay fixed for as long as rows are
        /// fetched.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIDefineByPos")]
        public static extern int OCIDefineByPos(IntPtr stmtp, ref IntPtr defnpp, IntPtr errhp, uint position, IntPtr valuep, int value_sz, ushort dty, IntPtr indp, IntPtr rlenp, IntPtr rcodep, uint mode);

        /// <summary>
        /// Fetches up to nrows rows into the defined buffers. A status meaning no more data marks
        /// the end of the result.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCIStmtFetch")]
        public static extern int OCIStmtFetch(IntPtr stmtp, IntPtr errhp, uint nrows, ushort orientation, uint mode);

        [DllImport(OciDll, EntryPoint = "OCILobTrim")]
        public static extern int OCILobTrim(IntPtr svchp, IntPtr errhp, IntPtr locp, uint newlen);

        /// <summary>
        /// amtp holds the amount to write on entry and the amount written on return. piece marks a
        /// one-piece write or the first, next or last part of a write in several steps.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCILobWrite")]
        public static extern int OCILobWrite(IntPtr svchp, IntPtr errhp, IntPtr locp, ref uint amtp, uint offset, IntPtr bufp, uint bufl, byte piece, IntPtr ctxp, IntPtr cbfp, ushort csid, byte csfrm);

        [DllImport(OciDll, EntryPoint = "OCISubscriptionEnable")]
        public static extern int OCISubscriptionEnable(IntPtr subscrhp, IntPtr errhp, uint mode);

        /// <summary>
        /// count is the number of subscription handles at subscrhpp to register.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "OCISubscriptionRegister")]
        public static extern int OCISubscriptionRegister(IntPtr svchp, ref IntPtr subscrhpp, ushort count, IntPtr errhp, uint mode);

        [DllImport(OciDll, EntryPoint = "OCISubscriptionUnRegister")]
        public static extern int OCISubscriptionUnRegister(IntPtr svchp, IntPtr subscrhp, IntPtr errhp, uint mode);

        [DllImport(OciDll, EntryPoint = "ocom")]
        public static extern int ocom(IntPtr lda);

        [DllImport(OciDll, EntryPoint = "orol")]
        public static extern int orol(IntPtr lda);

        /// <summary>
        /// The message for rcode is written into buf, which holds bufsiz bytes.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "oerhms")]
        public static extern int oerhms(IntPtr lda, short rcode, IntPtr buf, int bufsiz);

        /// <summary>
        /// The user, password and connect strings are passed as ANSI copies, each followed by its
        /// own length argument. The login fills the caller's lda and hda areas, which the other
        /// pre-8 calls then use.
        /// </summary>
        [DllImport(OciDll, CharSet = CharSet.Ansi, EntryPoint = "olog")]
        public static extern int olog(IntPtr lda, IntPtr hda, string uid, int uidl, string pswd, int pswdl, string conn, int connl, uint mode);

        [DllImport(OciDll, EntryPoint = "ologof")]
        public static extern int ologof(IntPtr lda);

        [DllImport(OciDll, EntryPoint = "onbclr")]
        public static extern int onbclr(IntPtr lda);

        /// <summary>
        /// Sets the connection to non-blocking mode, so calls on it can return before they finish;
        /// onbclr switches it back.
        /// </summary>
        [DllImport(OciDll, EntryPoint = "onbset")]
        public static extern int onbset(IntPtr lda);
    }
}
