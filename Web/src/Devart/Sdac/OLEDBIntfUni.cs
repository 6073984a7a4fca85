/*
 * Declares managed COM import definitions of OLE DB and SQL Server provider interfaces. They cover
 * rowset fetching, bookmarks, immediate and deferred changes, bulk fast-load, rowset and session
 * properties, error records, asynchronous status, sequential streams, and local and distributed
 * transactions. Each interface derives from IUnknown and is identified by its GUID. Every method
 * uses PreserveSig, so the raw HRESULT comes back as an int instead of being thrown, and callers
 * must check it themselves. COM calls by vtable slot, so the method order inside each interface
 * must match the native declaration.
 */
namespace Devart.Sdac
{
	using Borland.Delphi;
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using Borland.Vcl;
	/// <summary>
	/// Forward row cursor. GetNextRows hands out row handles, and GetData copies a row's columns
	/// into a buffer laid out by an accessor. Every handle obtained must later go to ReleaseRows,
	/// which drops the reference count that AddRefRows raises.
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[TUnitName("Devart.Sdac.OLEDBIntfUni")]
	[Guid("0C733A7C-2A1C-11CE-ADE5-00AA0044773D")]
	public interface IRowset
	{
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int AddRefRows(uint cRows, IntPtr rghRows, IntPtr rgRefCounts, IntPtr rgRowStatus);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int GetData(uint HROW, uint HACCESSOR, IntPtr pData);
		/// <summary>
		/// prghRows is passed by ref. If it holds zero, the provider allocates the handle array and
		/// the caller frees it with the COM task allocator. pcRowsObtained can be less than cRows
		/// at the end of the rowset.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int GetNextRows(uint hReserved, int lRowsOffset, int cRows, out uint pcRowsObtained, ref IntPtr prghRows);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int ReleaseRows(uint cRows, IntPtr rghRows, IntPtr rgRowOptions, IntPtr rgRefCounts, IntPtr rgRowStatus);
		/// <summary>
		/// Moves the next-fetch position back to the start. A provider may refuse while row handles
		/// are still held.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int RestartPosition(uint hReserved);
	}

	/// <summary>
	/// Immediate changes through row handles. SetData writes a buffer through an accessor, and
	/// InsertRow returns the new row's handle in phRow, which is released like any other handle.
	/// </summary>
	[ComImport]
	[TUnitName("Devart.Sdac.OLEDBIntfUni")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("0C733A05-2A1C-11CE-ADE5-00AA0044773D")]
	public interface IRowsetChange
	{
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int DeleteRows(uint hReserved, uint cRows, IntPtr rghRows, IntPtr rgRowStatus);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int SetData(uint HROW, uint HACCESSOR, IntPtr pData);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int InsertRow(uint hReserved, uint HACCESSOR, IntPtr pData, out uint phRow);
	}

	/// <summary>
	/// Bulk-load interface: rows go in one at a time as an accessor plus a data buffer.
	/// </summary>
	[ComImport]
	[Guid("5CF4CA13-EF21-11d0-97E7-00C04FC2AD98")]
	[TUnitName("Devart.Sdac.OLEDBIntfUni")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IRowsetFastLoad
	{
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int InsertRow(uint HACCESSOR, IntPtr pData);
		/// <summary>
		/// Passing true ends the load. Passing false commits the rows sent so far and keeps the
		/// interface open for more.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int Commit(bool fDone);
	}

	[Guid("0C733A55-2A1C-11CE-ADE5-00AA0044773D")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	[TUnitName("Devart.Sdac.OLEDBIntfUni")]
	public interface IRowsetInfo
	{
		/// <summary>
		/// With zero property ID sets, every supported property comes back. The returned property
		/// set array is then owned by the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int GetProperties(uint cPropertyIDSets, IntPtr rgPropertyIDSets, out uint pcPropertySets, out PDBPropSet prgPropertySets);
		/// <summary>
		/// LPStruct marshaling passes a pointer to the interface ID, which is the by-reference form
		/// the native side expects.
		/// </summary>
		[return: HRESULT]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int GetReferencedRowset(uint iOrdinal, [In][MarshalAs(UnmanagedType.LPStruct)] Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppReferencedRowset);
		[return: HRESULT]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int GetSpecification([In][MarshalAs(UnmanagedType.LPStruct)] Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppSpecification);
	}

	/// <summary>
	/// Bookmark-based access. The first five methods repeat IRowset in the same order because a COM
	/// import interface takes no vtable slots from another C# interface. The bookmark methods
	/// follow in their native slot order.
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[TUnitName("Devart.Sdac.OLEDBIntfUni")]
	[Guid("0C733A7D-2A1C-11CE-ADE5-00AA0044773D")]
	public interface IRowsetLocate
	{
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int AddRefRows(uint cRows, IntPtr rghRows, IntPtr rgRefCounts, IntPtr rgRowStatus);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int GetData(uint HROW, uint HACCESSOR, IntPtr pData);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int GetNextRows(uint hReserved, int lRowsOffset, int cRows, out uint pcRowsObtained, ref IntPtr prghRows);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int ReleaseRows(uint cRows, IntPtr rghRows, IntPtr rgRowOptions, IntPtr rgRefCounts, IntPtr rgRowStatus);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int RestartPosition(uint hReserved);
		/// <summary>
		/// Each bookmark is given as a byte length plus a pointer. pComparison receives the code
		/// for how the two rows are ordered.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int Compare(uint hReserved, uint cbBookmark1, IntPtr pBookmark1, uint cbBookmark2, IntPtr pBookmark2, out uint pComparison);
		/// <summary>
		/// Starts at the row marked by the bookmark, moves lRowsOffset rows, then fetches up to
		/// cRows as GetNextRows does, without moving the next-fetch position.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int GetRowsAt(uint hReserved1, uint hReserved2, uint cbBookmark, IntPtr pBookmark, int lRowsOffset, int cRows, out uint pcRowsObtained, ref IntPtr prghRows);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int GetRowsByBookmark(uint hReserved, uint cRows, IntPtr rgcbBookmarks, IntPtr rgpBookmarks, IntPtr rghRows, IntPtr rgRowStatus);
		/// <summary>
		/// Writes one hash value per bookmark to rgHashedValues and one status per bookmark to
		/// rgBookmarkStatus.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int Hash(uint hReserved, uint cBookmarks, IntPtr rgcbBookmarks, IntPtr rgpBookmarks, IntPtr rgHashedValues, IntPtr rgBookmarkStatus);
	}

	/// <summary>
	/// Deferred updates. The first three methods repeat IRowsetChange in slot order, and changes
	/// stay pending until Update sends them or Undo drops them.
	/// </summary>
	[Guid("0C733A6D-2A1C-11CE-ADE5-00AA0044773D")]
	[TUnitName("Devart.Sdac.OLEDBIntfUni")]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IRowsetUpdate
	{

		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int DeleteRows(uint hReserved, uint cRows, IntPtr rghRows, IntPtr rgRowStatus);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int SetData(uint HROW, uint HACCESSOR, IntPtr pData);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int InsertRow(uint hReserved, uint HACCESSOR, IntPtr pData, out uint phRow);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int GetOriginalData(uint HROW, uint HACCESSOR, IntPtr pData);
		/// <summary>
		/// The uint** arguments let the provider store the addresses of the arrays it allocates for
		/// pending row handles and their statuses, so this method needs an unsafe context.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		unsafe int GetPendingRows(uint hReserved, uint dwRowStatus, [MarshalAs(UnmanagedType.U4)] out uint pcPendingRows, uint** prgPendingRows, uint** prgPendingStatus);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int GetRowStatus(uint hReserved, [MarshalAs(UnmanagedType.U4)] uint cRows, IntPtr rghRows, IntPtr rgPendingStatus);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		unsafe int Undo(uint hReserved, uint cRows, IntPtr rghRows, IntPtr pcRowsUndone, uint** prgRowsUndone, IntPtr prgRowStatus);
		/// <summary>
		/// With cRows at zero, every pending row is sent. The provider allocates the returned row
		/// and status arrays.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		unsafe int Update(uint hReserved, uint cRows, IntPtr rghRows, IntPtr pcRows, uint** prgRows, out IntPtr prgRowStatus);
	}

	[Guid("5CF4CA12-EF21-11d0-97E7-00C04FC2AD98")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	[TUnitName("Devart.Sdac.OLEDBIntfUni")]
	public interface ISQLServerErrorInfo
	{
		/// <summary>
		/// Both outputs are provider-allocated pointers: a SQL Server error record and the string
		/// buffer its text fields point into. The caller reads them by hand and frees both.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int GetErrorInfo(out IntPtr ppErrorInfo, out IntPtr ppStringsBuffer);
	}

	/// <summary>
	/// Tracks asynchronous initialization or execution. GetStatus fills progress counters and a
	/// status text pointer through its ref arguments, Abort cancels, and WaitForAsynchCompletion
	/// blocks for up to the given number of milliseconds.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	[Guid("1FF1F743-8BB0-4c00-ACC4-C10E43B08FC1")]
	[TUnitName("Devart.Sdac.OLEDBIntfUni")]
	public interface ISSAsynchStatus
	{
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int Abort(uint Chapter, uint Operation);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int GetStatus(uint Chapter, uint Operation, ref uint Progress, ref uint ProgressMax, ref uint AsynchPhase, ref IntPtr pStatusText);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int WaitForAsynchCompletion(uint MillisecTimeOut);
	}

	[TUnitName("Devart.Sdac.OLEDBIntfUni")]
	[Guid("0c733a30-2a1c-11ce-ade5-00aa0044773d")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	public interface ISequentialStream
	{
		/// <summary>
		/// pcbRead is a raw pointer, so zero can be passed when the count is not needed. Reading
		/// fewer than cb bytes means the stream has ended.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int Read(IntPtr pv, int cb, IntPtr pcbRead);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int Write(IntPtr pv, int cb, IntPtr pcbWritten);
	}

	/// <summary>
	/// Reads and sets session properties as whole property sets passed through raw pointers.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	[TUnitName("Devart.Sdac.OLEDBIntfUni")]
	[Guid("0C733A85-2A1C-11CE-ADE5-00AA0044773d")]
	public interface ISessionProperties
	{
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int GetProperties(uint cPropertyIDSets, IntPtr rgPropertyIDSets, ref uint pcPropertySets, out PDBPropSet prgPropertySets);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int SetProperties(uint cPropertySets, IntPtr rgPropertySets);
	}

	[ComImport]
	[TUnitName("Devart.Sdac.OLEDBIntfUni")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("0C733A1E-2A1C-11CE-ADE5-00AA0044773D")]
	public interface ISourcesRowset
	{
		/// <summary>
		/// punkOuter is null unless the rowset is created inside an aggregate. riid chooses which
		/// interface comes back in ppSourcesRowset.
		/// </summary>
		[return: HRESULT]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int GetSourcesRowset([In] [MarshalAs(UnmanagedType.IUnknown)] object punkOuter, [In] [MarshalAs(UnmanagedType.LPStruct)] Guid riid, uint cPropertySets, IntPtr rgProperties, [MarshalAs(UnmanagedType.IUnknown)] out object ppSourcesRowset);
	}

	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	[TUnitName("Devart.Sdac.OLEDBIntfUni")]
	[Guid("0FB15084-AF41-11CE-BD2B-204C4F4F5020")]
	public interface ITransaction
	{
		/// <summary>
		/// fRetaining asks for a new transaction to start right after the commit. grfTC and grfRM
		/// carry commit flags.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int Commit(LongBool fRetaining, uint grfTC, uint grfRM);
		/// <summary>
		/// pboidReason may be zero when no reason is given. fAsync asks for the abort to complete
		/// asynchronously.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int Abort(IntPtr pboidReason, LongBool fRetaining, LongBool fAsync);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int GetTransactionInfo(out XACTTRANSINFO pinfo);
	}

	[TUnitName("Devart.Sdac.OLEDBIntfUni")]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("0C733A5E-2A1C-11CE-ADE5-00AA0044773D")]
	public interface ITransactionJoin
	{
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int GetOptionsObject([MarshalAs(UnmanagedType.Interface)] out ITransactionOptions ppOptions);
		/// <summary>
		/// Enlists the session in the distributed transaction held by punkTransactionCoord at the
		/// given isolation level. pOtherOptions can carry options obtained from GetOptionsObject.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int JoinTransaction([In] [MarshalAs(UnmanagedType.IUnknown)] object punkTransactionCoord, int isoLevel, uint isoFlags, [In] [MarshalAs(UnmanagedType.Interface)] ITransactionOptions pOtherOptions);
	}

	/// <summary>
	/// Local transaction control. Commit, Abort and GetTransactionInfo repeat ITransaction in its
	/// slot order ahead of the two local methods, so the vtable layout matches.
	/// </summary>
	[ComImport]
	[TUnitName("Devart.Sdac.OLEDBIntfUni")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("0C733A5F-2A1C-11CE-ADE5-00AA0044773D")]
	public interface ITransactionLocal
	{
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int Commit(LongBool fRetaining, uint grfTC, uint grfRM);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int Abort(IntPtr pboidReason, LongBool fRetaining, LongBool fAsync);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int GetTransactionInfo(out XACTTRANSINFO pinfo);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int GetOptionsObject(out ITransactionOptions ppOptions);
		/// <summary>
		/// pulTransactionLevel is a raw pointer, so zero can be passed. When it is set, it receives
		/// the nesting level of the new transaction.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int StartTransaction(int isoLevel, uint isoFlags, [In] ITransactionOptions pOtherOptions, IntPtr pulTransactionLevel);
	}

	/// <summary>
	/// Exchanges a transaction's timeout and description as an XACTOPT record passed by reference
	/// in both directions.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("3A6AD9E0-23B9-11CF-AD60-00AA00A74CCD")]
	[ComImport]
	[TUnitName("Devart.Sdac.OLEDBIntfUni")]
	public interface ITransactionOptions
	{
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int SetOptions(ref XACTOPT pOptions);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: HRESULT]
		int GetOptions(ref XACTOPT pOptions);
	}

}
