/*
 * Declares managed delegate types whose parameter lists mirror functions of the Oracle Call
 * Interface (OCI) C library, so that native entry points can be held and invoked through typed
 * delegates. No state or logic lives here: each delegate is only a signature, and most return the
 * native int status code while handles, descriptors and buffers cross as raw IntPtr values. A ref
 * parameter lets the native side write a scalar or handle straight into the caller's variable,
 * whereas a bare IntPtr output needs memory the caller has allocated. Borland.Delphi supplies
 * LongBool, used by the temporary-LOB check and the pooled session call.
 */
using Borland.Delphi;
using System;

namespace Devart.Odac

{
	/// <summary>
	/// The OCIDate group takes only an error handle and works on the fixed-size native date struct,
	/// unlike the OCIDateTime group below, which also needs an environment or session handle.
	/// </summary>
	public delegate int _OCIDateAssign(IntPtr err, IntPtr from, IntPtr todate);

	/// <summary>
	/// Lengths are byte counts of the pointed-to text; fmt_length is a byte, so a format string can
	/// be at most 255 bytes long.
	/// </summary>
	public delegate int _OCIDateFromText(IntPtr err, IntPtr date_str, uint d_str_length, IntPtr fmt, byte fmt_length, IntPtr lang_name, uint lang_length, IntPtr date);

	/// <summary>
	/// All outputs here are bare pointers, so the caller must supply writable memory sized to the
	/// native fields: two bytes for the year and one each for month and day.
	/// </summary>
	public delegate int _OCIDateGetDate(IntPtr date, IntPtr year, IntPtr month, IntPtr day);

	public delegate int _OCIDateGetTime(IntPtr date, IntPtr hour, IntPtr min, IntPtr sec);

	/// <summary>
	/// Year is a signed 16-bit value while month and day are single bytes, matching the packed
	/// layout of the native date.
	/// </summary>
	public delegate int _OCIDateSetDate(IntPtr date, short year, byte month, byte day);

	public delegate int _OCIDateSetTime(IntPtr date, byte hour, byte min, byte sec);

	public delegate int _OCIDateTimeAssign(IntPtr hndl, IntPtr err, IntPtr src, IntPtr dst);

	/// <summary>
	/// The native call writes a bit mask of problems into valid; zero means the datetime passed
	/// every check.
	/// </summary>
	public delegate int _OCIDateTimeCheck(IntPtr hndl, IntPtr err, IntPtr date, ref uint valid);

	/// <summary>
	/// Result is negative, zero or positive as date1 is earlier than, equal to or later than date2.
	/// </summary>
	public delegate int _OCIDateTimeCompare(IntPtr hndl, IntPtr err, IntPtr date1, IntPtr date2, ref int result);

	/// <summary>
	/// The fsec argument carries the fractional seconds as an unsigned integer, and timezone with
	/// timezone_length passes the zone text as a pointer plus byte count.
	/// </summary>
	public delegate int _OCIDateTimeConstruct(IntPtr hndl, IntPtr err, IntPtr datetime, short year, byte month, byte day, byte hour, byte min, byte sec, uint fsec, IntPtr timezone, int timezone_length);

	public delegate int _OCIDateTimeFromText(IntPtr hndl, IntPtr err, IntPtr date_str, int d_str_length, IntPtr fmt, byte fmt_length, IntPtr lang_name, int lang_length, IntPtr date);

	public delegate int _OCIDateTimeGetDate(IntPtr hndl, IntPtr err, IntPtr date, ref short year, ref byte month, ref byte day);

	public delegate int _OCIDateTimeGetTime(IntPtr hndl, IntPtr err, IntPtr datetime, ref byte hour, ref byte minute, ref byte sec, ref uint fsec);

	public delegate int _OCIDateTimeGetTimeZoneName(IntPtr hndl, IntPtr err, IntPtr datetime, IntPtr buf, ref uint buflen);

	public delegate int _OCIDateTimeGetTimeZoneOffset(IntPtr hndl, IntPtr err, IntPtr datetime, ref sbyte hour, ref sbyte minute);

	/// <summary>
	/// The buf_size argument is in and out: it goes in as the capacity of buf and comes back as the
	/// number of bytes written, so the caller reads only that many.
	/// </summary>
	public delegate int _OCIDateTimeToText(IntPtr hndl, IntPtr err, IntPtr date, IntPtr fmt, byte fmt_length, byte fsprec, IntPtr lang_name, int lang_length, ref uint buf_size, IntPtr buf);

	public delegate int _OCIDateToText(IntPtr err, IntPtr date, IntPtr fmt, byte fmt_length, IntPtr lang_name, uint lang_length, IntPtr buf_size, IntPtr buf);

	public delegate int _OCIDefineArrayOfStruct(IntPtr defnp, IntPtr errhp, uint pvskip, uint indskip, uint rlskip, uint rcskip);

	/// <summary>
	/// Select-list position counts from 1, and defnpp receives the define handle the native library
	/// creates for that column.
	/// </summary>
	public delegate int _OCIDefineByPos(IntPtr stmtp, ref IntPtr defnpp, IntPtr errhp, uint position, IntPtr valuep, int value_sz, ushort dty, IntPtr indp, IntPtr rlenp, IntPtr rcodep, uint mode);

	public delegate int _OCIDefineDynamic(IntPtr defnp, IntPtr errhp, IntPtr octxp, IntPtr ocbfp);

	public delegate int _OCIDefineObject(IntPtr defnp, IntPtr errhp, IntPtr otype, IntPtr pgvpp, IntPtr pvszsp, IntPtr indpp, IntPtr indszp);

	public delegate int _OCIDescribeAny(IntPtr svchp, IntPtr errhp, IntPtr objptr, uint objnm_len, byte objptr_typ, byte info_level, byte objtyp, IntPtr dschp);

	/// <summary>
	/// The new descriptor comes back through descpp; OCIDescriptorFree must later be called with
	/// the same dtype value used here.
	/// </summary>
	public delegate int _OCIDescriptorAlloc(IntPtr parenth, ref IntPtr descpp, uint dtype, int xtramem_sz, IntPtr usrmempp);

	public delegate int _OCIDescriptorFree(IntPtr descp, uint dtype);

	public delegate int _OCIDirPathAbort(IntPtr dpctx, IntPtr errhp);

	/// <summary>
	/// The entry getter hands back a pointer to the stored value and its length through ref
	/// arguments, while the flag is read through a bare pointer.
	/// </summary>
	public delegate int _OCIDirPathColArrayEntryGet(IntPtr dpca, IntPtr errhp, uint rownum, ushort colIdx, ref IntPtr cvalpp, ref uint clenp, IntPtr cflgp);

	public delegate int _OCIDirPathColArrayEntrySet(IntPtr dpca, IntPtr errhp, uint rownum, ushort colIdx, IntPtr cvalp, uint clen, byte cflg);

	public delegate int _OCIDirPathColArrayReset(IntPtr dpca, IntPtr errhp);

	public delegate int _OCIDirPathColArrayRowGet(IntPtr dpca, IntPtr errhp, uint rownum, ref IntPtr cvalppp, ref IntPtr clenpp, IntPtr cflgpp);

	/// <summary>
	/// Converts rowcnt rows of the column array, beginning at row rowoff, into the stream that
	/// OCIDirPathLoadStream then sends.
	/// </summary>
	public delegate int _OCIDirPathColArrayToStream(IntPtr dpca, IntPtr dpctx, IntPtr dpstr, IntPtr errhp, uint rowcnt, uint rowoff);

	public delegate int _OCIDirPathFinish(IntPtr dpctx, IntPtr errhp);

	public delegate int _OCIDirPathLoadStream(IntPtr dpctx, IntPtr dpstr, IntPtr errhp);

	/// <summary>
	/// In OCI a direct path load runs prepare, then repeated column-array fill, stream conversion
	/// and load, then finish; abort discards the load instead.
	/// </summary>
	public delegate int _OCIDirPathPrepare(IntPtr dpctx, IntPtr svchp, IntPtr errhp);

	public delegate int _OCIDirPathStreamReset(IntPtr dpstr, IntPtr errhp);

	/// <summary>
	/// OCIEnvCreate builds the environment in one call, whereas OCIInitialize followed by
	/// OCIEnvInit is the two-step form; either way the handle comes back through envhpp.
	/// </summary>
	public delegate int _OCIEnvCreate(ref IntPtr envhpp, uint mode, IntPtr ctxp, IntPtr malocfp, IntPtr ralocfp, IntPtr mfreefp, int xtramemsz, IntPtr usrmempp);

	public delegate int _OCIEnvInit(ref IntPtr envhpp, uint mode, int xtramemsz, IntPtr usrmempp);

	/// <summary>
	/// In OCI error records are numbered from 1; errcodep receives the numeric error and bufp, of
	/// bufsiz bytes, receives the message text.
	/// </summary>
	public delegate int _OCIErrorGet(IntPtr hndlp, uint recordno, IntPtr sqlstate, ref int errcodep, IntPtr bufp, uint bufsiz, uint htype);

	public delegate int _OCIExtProcAllocCallMemory(IntPtr with_context, uint amount);

	public delegate int _OCIExtProcGetEnv(IntPtr with_context, ref IntPtr envh, ref IntPtr svch, ref IntPtr errh);

	public delegate int _OCIExtProcRaiseExcpWithMsg(IntPtr with_context, int errnum, string errmsg, int msglen);

	/// <summary>
	/// The new handle is written into hndlpp; the same htype must be given to OCIHandleFree when it
	/// is released.
	/// </summary>
	public delegate int _OCIHandleAlloc(IntPtr parenth, ref IntPtr hndlpp, uint htype, int xtramem_sz, IntPtr usrmempp);

	public delegate int _OCIHandleFree(IntPtr hndlp, uint htype);

	public delegate int _OCIInitialize(uint mode, IntPtr ctxp, IntPtr malocfp, IntPtr ralocfp, IntPtr mfreefp);

	public delegate int _OCIIntervalAssign(IntPtr hndl, IntPtr err, IntPtr ininter, IntPtr outinter);

	public delegate int _OCIIntervalCheck(IntPtr hndl, IntPtr err, IntPtr interval, ref uint valid);

	public delegate int _OCIIntervalCompare(IntPtr hndl, IntPtr err, IntPtr inter1, IntPtr inter2, ref int result);

	public delegate int _OCIIntervalFromNumber(IntPtr hndl, IntPtr err, IntPtr interval, IntPtr number);

	public delegate int _OCIIntervalFromText(IntPtr hndl, IntPtr err, IntPtr inpstr, int str_len, IntPtr result);

	/// <summary>
	/// Each day-to-second component comes back through its own ref int, so the caller needs no
	/// native buffer for them.
	/// </summary>
	public delegate int _OCIIntervalGetDaySecond(IntPtr hndl, IntPtr err, ref int dy, ref int hr, ref int mm, ref int ss, ref int fsec, IntPtr result);

	public delegate int _OCIIntervalGetYearMonth(IntPtr hndl, IntPtr err, ref int yr, ref int mnth, IntPtr result);

	public delegate int _OCIIntervalSetDaySecond(IntPtr hndl, IntPtr err, int dy, int hr, int mm, int ss, int fsec, IntPtr result);

	public delegate int _OCIIntervalSetYearMonth(IntPtr hndl, IntPtr err, int yr, int mnth, IntPtr result);

	/// <summary>
	/// The lfprec and fsprec arguments set leading-field and fractional-second precision of the
	/// text; resultlen receives how many bytes of buffer were filled.
	/// </summary>
	public delegate int _OCIIntervalToText(IntPtr hndl, IntPtr err, IntPtr inter, byte lfprec, byte fsprec, IntPtr buffer, int buflen, ref int resultlen);

	public delegate int _OCILdaToSvcCtx(ref IntPtr svchpp, IntPtr errhp, IntPtr ldap);

	public delegate int _OCILobAppend(IntPtr svchp, IntPtr errhp, IntPtr dst_locp, IntPtr src_locp);

	public delegate int _OCILobAssign(IntPtr envhp, IntPtr errhp, IntPtr src_locp, ref IntPtr dst_locpp);

	public delegate int _OCILobCharSetForm(IntPtr envhp, IntPtr errhp, IntPtr locp, ref byte csfrm);

	public delegate int _OCILobCharSetId(IntPtr envhp, IntPtr errhp, IntPtr locp, IntPtr csid);

	public delegate int _OCILobCopy(IntPtr svchp, IntPtr errhp, IntPtr dst_locp, IntPtr src_locp, uint amount, uint dst_offset, uint src_offset);

	/// <summary>
	/// The csid, csfrm and lobtype arguments choose the character set and LOB kind, cache is an int
	/// flag, and duration says how long the temporary LOB lives before the native library frees it.
	/// </summary>
	public delegate int _OCILobCreateTemporary(IntPtr svchp, IntPtr errhp, IntPtr locp, ushort csid, byte csfrm, byte lobtype, int cache, ushort duration);

	public delegate int _OCILobDisableBuffering(IntPtr svchp, IntPtr errhp, IntPtr locp);

	public delegate int _OCILobEnableBuffering(IntPtr svchp, IntPtr errhp, IntPtr locp);

	public delegate int _OCILobErase(IntPtr svchp, IntPtr errhp, IntPtr locp, IntPtr amount, uint offset);

	public delegate int _OCILobFileClose(IntPtr svchp, IntPtr errhp, IntPtr filep);

	public delegate int _OCILobFileExists(IntPtr svchp, IntPtr errhp, IntPtr filep, ref int flag);

	public delegate int _OCILobFileGetName(IntPtr envhp, IntPtr errhp, IntPtr filep,
		IntPtr dir_alias, IntPtr d_length,
		IntPtr filename, IntPtr f_length);

	public delegate int _OCILobFileIsOpen(IntPtr svchp, IntPtr errhp, IntPtr filep, ref int flag);

	public delegate int _OCILobFileOpen(IntPtr svchp, IntPtr errhp, IntPtr filep, byte mode);

	public delegate int _OCILobFileSetName(IntPtr envhp, IntPtr errhp, IntPtr filepp, IntPtr dir_alias, ushort d_length, IntPtr filename, ushort f_length);

	public delegate int _OCILobFlushBuffer(IntPtr svchp, IntPtr errhp, IntPtr locp, uint flag);

	public delegate int _OCILobFreeTemporary(IntPtr svchp, IntPtr errhp, IntPtr locp);

	public delegate int _OCILobGetLength(IntPtr svchp, IntPtr errhp, IntPtr locp, ref uint lenp);

	public delegate int _OCILobIsEqual(IntPtr envhp, IntPtr x, IntPtr y, IntPtr is_equal);

	/// <summary>
	/// The answer arrives as a LongBool written through the ref argument, not through the returned
	/// status.
	/// </summary>
	public delegate int _OCILobIsTemporary(IntPtr envhp, IntPtr errhp, IntPtr locp, ref LongBool is_temporary);

	public delegate int _OCILobLoadFromFile(IntPtr svchp, IntPtr errhp, IntPtr dst_locp, IntPtr src_locp, uint amount, uint dst_offset, uint src_offset);

	public delegate int _OCILobLocatorIsInit(IntPtr envhp, IntPtr errhp, IntPtr locp, ref int is_initialized);

	/// <summary>
	/// Amounts and offsets here are 32-bit; amtp is in and out, going in as the amount requested
	/// and coming back as the amount actually read.
	/// </summary>
	public delegate int _OCILobRead(IntPtr svchp, IntPtr errhp, IntPtr locp, ref uint amtp, uint offset, IntPtr bufp, uint bufl, IntPtr ctxp, IntPtr cbfp, ushort csid, byte csfrm);

	/// <summary>
	/// The second read form widens amounts, offset and buffer length to 64 bits and tracks byte and
	/// character amounts separately; piece selects one-piece or polling reads.
	/// </summary>
	public delegate int _OCILobRead2(IntPtr svchp, IntPtr errhp, IntPtr locp, ref long byte_amtp, ref long char_amtp, long offset, IntPtr bufp, long bufl, byte piece, IntPtr ctxp, IntPtr cbfp, ushort csid, byte csfrm);

	public delegate int _OCILobTrim(IntPtr svchp, IntPtr errhp, IntPtr locp, uint newlen);

	/// <summary>
	/// As with reading, amtp reports how much was written, and piece marks a write as whole or as
	/// the first, next or last of several parts.
	/// </summary>
	public delegate int _OCILobWrite(IntPtr svchp, IntPtr errhp, IntPtr locp, ref uint amtp, uint offset, IntPtr bufp, uint bufl, byte piece, IntPtr ctxp, IntPtr cbfp, ushort csid, byte csfrm);

	public delegate int _OCINumberAssign(IntPtr err, IntPtr from, IntPtr tonum);

	public delegate int _OCINumberCmp(IntPtr err, IntPtr number1, IntPtr number2, ref int result);

	/// <summary>
	/// The inum_length argument gives the byte size of the integer behind inum, which for the long
	/// used here is 8, and inum_s_flag says whether it is signed.
	/// </summary>
	public delegate int _OCINumberFromInt(IntPtr err, ref long inum, uint inum_length, uint inum_s_flag, IntPtr number);

	public delegate int _OCINumberFromReal(IntPtr err, ref double rnum, uint rnum_length, IntPtr number);

	public delegate int _OCINumberFromText(IntPtr err, IntPtr str, uint str_length, IntPtr fmt, uint fmt_length, IntPtr nls_params, uint nls_p_length, IntPtr number);

	/// <summary>
	/// The rsl_length argument should match the 8-byte long that rsl points to, and rsl_flag
	/// selects a signed or unsigned result.
	/// </summary>
	public delegate int _OCINumberToInt(IntPtr err, IntPtr number, uint rsl_length, uint rsl_flag, ref long rsl);

	public delegate int _OCINumberToReal(IntPtr err, IntPtr number, uint rsl_length, ref double rsl);

	public delegate int _OCINumberToText(IntPtr err, IntPtr number, IntPtr fmt, uint fmt_length, IntPtr nls_params, uint nls_p_length, ref uint buf_size, IntPtr buf);

	public delegate int _OCIObjectCopy(IntPtr env, IntPtr err, IntPtr svc, IntPtr source, IntPtr null_source, IntPtr target, IntPtr null_target, IntPtr tdo, ushort duration, byte option);

	public delegate int _OCIObjectExists(IntPtr env, IntPtr err, IntPtr ins, ref int exist);

	public delegate int _OCIObjectFlush(IntPtr env, IntPtr err, IntPtr pobject);

	public delegate int _OCIObjectFree(IntPtr env, IntPtr err, IntPtr instance, ushort flags);

	public delegate int _OCIObjectGetAttr(IntPtr env, IntPtr err, IntPtr instance, IntPtr null_struct, IntPtr tdo, IntPtr namesp, IntPtr lengths,
		uint name_count, IntPtr indexes, uint index_count, IntPtr attr_null_status, IntPtr attr_null_structp, IntPtr attr_valuep, IntPtr attr_tdop);

	public delegate int _OCIObjectGetInd(IntPtr env, IntPtr err, IntPtr instance, IntPtr null_structp);

	public delegate int _OCIObjectGetObjectRef(IntPtr env, IntPtr err, IntPtr pobject, IntPtr object_ref);

	public delegate int _OCIObjectGetProperty(IntPtr env, IntPtr err, IntPtr obj, byte propertyId,
		IntPtr prop, IntPtr size);

	public delegate int _OCIObjectGetTypeRef(IntPtr env, IntPtr err, IntPtr instance, IntPtr type_ref);

	public delegate int _OCIObjectIsDirty(IntPtr env, IntPtr err, IntPtr ins, ref int dirty);

	public delegate int _OCIObjectIsLocked(IntPtr env, IntPtr err, IntPtr ins, ref int @lock);

	public delegate int _OCIObjectLock(IntPtr env, IntPtr err, IntPtr pobject);

	public delegate int _OCIObjectMarkDelete(IntPtr env, IntPtr err, IntPtr instance);

	public delegate int _OCIObjectMarkDeleteByRef(IntPtr env, IntPtr err, IntPtr object_ref);

	public delegate int _OCIObjectMarkUpdate(IntPtr env, IntPtr err, IntPtr pobject);

	public delegate int _OCIObjectNew(IntPtr env, IntPtr err, IntPtr svc, ushort typecode, IntPtr tdo, IntPtr table, ushort duration, int value, ref IntPtr instance);

	/// <summary>
	/// The pinned object's address is written through pobjectp, a bare pointer to caller memory
	/// rather than a ref argument.
	/// </summary>
	public delegate int _OCIObjectPin(IntPtr env, IntPtr err, IntPtr object_ref, IntPtr corhdl, int pin_option, ushort pin_duration, int lock_option, IntPtr pobjectp);

	public delegate int _OCIObjectPinCountReset(IntPtr env, IntPtr err, IntPtr pobject);

	public delegate int _OCIObjectPinTable(IntPtr env, IntPtr err, IntPtr svc, IntPtr schema_name, uint s_n_length, IntPtr object_name, uint o_n_length, IntPtr not_used, ushort pin_duration, ref IntPtr pobject);

	public delegate int _OCIObjectRefresh(IntPtr env, IntPtr err, IntPtr pobject);

	public delegate int _OCIObjectSetAttr(IntPtr env, IntPtr err, IntPtr instance, IntPtr null_struct, IntPtr tdo, IntPtr namesp, IntPtr lengths, uint name_count, IntPtr indexes, uint index_count, short null_status, IntPtr attr_null_struct, IntPtr attr_value);

	public delegate int _OCIObjectUnmark(IntPtr env, IntPtr err, IntPtr pobject);

	public delegate int _OCIObjectUnmarkByRef(IntPtr env, IntPtr err, IntPtr @ref);

	public delegate int _OCIObjectUnpin(IntPtr env, IntPtr err, IntPtr pobject);

	public delegate int _OCIPStreamClose(IntPtr errhp, IntPtr phOCIDescriptor);

	public delegate int _OCIPStreamFromXMLType(IntPtr errhp, IntPtr phOCIDescriptor, IntPtr pobject, int res);

	public delegate int _OCIPStreamRead(IntPtr errhp, IntPtr phOCIDescriptor, IntPtr pStr, ref Int64 Len, int res);

	/// <summary>
	/// Parameter positions count from 1; the descriptor for that position comes back through
	/// parmdpp.
	/// </summary>
	public delegate int _OCIParamGet(IntPtr hndlp, uint htype, IntPtr errhp, ref IntPtr parmdpp, uint pos);

	public delegate int _OCIPasswordChange(IntPtr svchp, IntPtr errhp, IntPtr user_name, uint usernm_len, IntPtr opasswd, uint opasswd_len, IntPtr npasswd, int npasswd_len, uint mode);

	public delegate int _OCIPing(IntPtr svchp, IntPtr errhp, uint mode);

	public delegate int _OCIRefAssign(IntPtr env, IntPtr err, IntPtr source, ref IntPtr target);

	public delegate int _OCIRefClear(IntPtr env, IntPtr @ref);

	/// <summary>
	/// These two return the boolean answer itself as an int rather than a status code.
	/// </summary>
	public delegate int _OCIRefIsEqual(IntPtr env, IntPtr x, IntPtr y);

	public delegate int _OCIRefIsNull(IntPtr env, IntPtr @ref);

	public delegate int _OCIRefToHex(IntPtr env, IntPtr err, IntPtr @ref, IntPtr hex, ref uint hex_length);

	public delegate int _OCIRowidToChar(IntPtr rowidDesc, IntPtr outbfp, ref ushort outbflp, IntPtr errhp);

	public delegate int _OCIServerAttach(IntPtr srvhp, IntPtr errhp, IntPtr dblink, int dblink_len, uint mode);

	public delegate int _OCIServerDetach(IntPtr srvhp, IntPtr errhp, uint mode);

	public delegate int _OCIServerVersion(IntPtr hndlp, IntPtr errhp, IntPtr bufp, uint bufsz, byte hndltype);

	public delegate int _OCISessionBegin(IntPtr svchp, IntPtr errhp, IntPtr usrhp, uint credt, uint mode);

	public delegate int _OCISessionEnd(IntPtr svchp, IntPtr errhp, IntPtr usrhp, uint mode);

	/// <summary>
	/// The found flag reports whether a pooled session matching tagInfo was returned, and
	/// retTagInfo with its length receives that session's tag.
	/// </summary>
	public delegate int _OCISessionGet(IntPtr envhp, IntPtr errhp, ref IntPtr svchp, IntPtr authhp, IntPtr poolName, uint poolName_len, IntPtr tagInfo, uint tagInfo_len, ref IntPtr retTagInfo, ref uint retTagInfo_len, ref LongBool found, uint mode);

	/// <summary>
	/// The native library writes the pool's name pointer and length back through poolName and
	/// poolNameLen, which OCISessionGet later takes to pick the pool.
	/// </summary>
	public delegate int _OCISessionPoolCreate(IntPtr envhp, IntPtr errhp, IntPtr spoolhp, ref IntPtr poolName, ref uint poolNameLen, IntPtr connStr, uint connStrLen, uint sessMin, uint sessMax, uint sessIncr, IntPtr userid, uint useridLen, IntPtr password, uint passwordLen, uint mode);

	public delegate int _OCISessionPoolDestroy(IntPtr spoolhp, IntPtr errhp, uint mode);

	public delegate int _OCISessionRelease(IntPtr svchp, IntPtr errhp, IntPtr tag, uint tag_len, uint mode);

	/// <summary>
	/// The iters argument sets how many times the statement runs or how many rows are prefetched,
	/// and rowoff is the first bind-array row used.
	/// </summary>
	public delegate int _OCIStmtExecute(IntPtr svchp, IntPtr stmtp, IntPtr errhp, uint iters, uint rowoff, IntPtr snap_in, IntPtr snap_out, uint mode);

	public delegate int _OCIStmtFetch(IntPtr stmtp, IntPtr errhp, uint nrows, ushort orientation, uint mode);

	/// <summary>
	/// The scrollOffset argument is the row position or step used when the orientation asks for an
	/// absolute or relative fetch on a scrollable cursor.
	/// </summary>
	public delegate int _OCIStmtFetch2(IntPtr stmtp, IntPtr errhp, uint nrows, ushort orientation, int scrollOffset, uint mode);

	public delegate int _OCIStmtGetPieceInfo(IntPtr stmtp, IntPtr errhp, ref IntPtr hndlpp, IntPtr htypep, IntPtr in_outp, IntPtr iterp, IntPtr idxp, IntPtr piecep);

	public delegate int _OCIStmtPrepare(IntPtr stmtp, IntPtr errhp, IntPtr stmt, uint stmt_len, uint language, uint mode);

	/// <summary>
	/// The key names an entry in the statement cache; releasing with OCIStmtRelease and the same
	/// key returns the statement to that cache.
	/// </summary>
	public delegate int _OCIStmtPrepare2(IntPtr svchp, ref IntPtr stmtp, IntPtr errhp, IntPtr stmt, uint stmt_len, IntPtr key, uint key_len, uint language, uint mode);

	public delegate int _OCIStmtRelease(IntPtr stmtp, IntPtr errhp, IntPtr key, uint key_len, uint mode);

	public delegate int _OCIStmtSetPieceInfo(IntPtr hndlp, uint htype, IntPtr errhp, IntPtr bufp, IntPtr alenp, byte piece, IntPtr indp, IntPtr rcodep);

	public delegate int _OCIStringAllocSize(IntPtr env, IntPtr err, IntPtr vs, IntPtr allocsize);

	public delegate int _OCIStringAssign(IntPtr env, IntPtr err, IntPtr rhs, IntPtr lhs);

	public delegate int _OCIStringAssignText(IntPtr env, IntPtr err, IntPtr rhs, uint rhs_len, IntPtr lhs);

	/// <summary>
	/// Unlike most delegates here, this returns the text pointer inside the native string directly,
	/// with no status or error handle.
	/// </summary>
	public delegate IntPtr _OCIStringPtr(IntPtr env, IntPtr vs);

	public delegate int _OCIStringResize(IntPtr env, IntPtr err, uint new_size, IntPtr str);

	/// <summary>
	/// Also returns a value rather than a status: the size of the native string.
	/// </summary>
	public delegate uint _OCIStringSize(IntPtr env, IntPtr vs);

	/// <summary>
	/// Takes the subscription handle and a mode, returning the usual int status.
	/// </summary>
	public delegate int _OCISubscriptionDisable(IntPtr subscrhp, IntPtr errhp, uint mode);
}
