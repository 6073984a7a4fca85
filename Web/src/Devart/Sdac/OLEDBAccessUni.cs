/*
 * Declares the option enums and callback delegate types used by an OLE DB access layer for SQL
 * Server. They cover provider, client and compact versions, cursor and accessor kinds, login mode,
 * output encoding, storage and commit modes.
 */
namespace Devart.Sdac
{
	using Borland.Delphi;
	using Borland.Vcl;
	using System;

	/// <summary>
	/// Set form of TMSCursorType: each flag is 1 shifted left by the matching ordinal, so ctKeyset,
	/// ordinal 2, is 4, and any mix of cursor types fits in one byte when combined with bitwise OR.
	/// </summary>
	[TSetElementType(typeof(TMSCursorType))]
	[Flags]
	[TUnitName("Devart.Sdac.OLEDBAccessUni")]
	[Serializable]
	public enum TMSCursorTypes : byte
	{
		ctDefaultResultSet = 1,
		ctStatic = 2,
		ctKeyset = 4,
		ctDynamic = 8,
		ctBaseTable = 0x10
	}

	[TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public enum TAccessorBlockType : byte
	{
		abOrdinary,
		abReadOnly,
		abBLOB,
		abFetchBlock
	}

	[TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public delegate string TAnalyzeMethod([HRESULT] int Status, IntPtr Arg);

	[TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public enum TCompactCommitMode : byte
	{
		cmAsynchCommit,
		cmSynchCommit
	}

	[TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public enum TCompactVersion : byte
	{
		cvAuto,
		cv30,
		cv35
	}

	[TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public delegate void TCursorTypeChangedProc();

	[TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public enum TMSAuthentication : byte
	{
		auWindows,
		auServer
	}

	/// <summary>
	/// These ordinals match the bit positions in TMSCursorTypes, so reordering the members would
	/// break that mapping.
	/// </summary>
	[TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public enum TMSCursorType : byte
	{
		ctDefaultResultSet,
		ctStatic,
		ctKeyset,
		ctDynamic,
		ctBaseTable
	}

	[TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public delegate void TMSInfoMessageProc(EMSError E);

	[TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public enum TMSInitMode : byte
	{
		imReadOnly,
		imReadWrite,
		imExclusive,
		imShareRead
	}

	[TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public enum TNativeClientVerison : byte
	{
		ncAuto,
		nc2008
	}

	[TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public enum TOLEDBOutputEncoding : byte
	{
		oeANSI,
		oeUTF8,
		oeUnicode
	}

	[TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public enum TOLEDBProvider : byte
	{
		prAuto,
		prSQL,
		prNativeClient,
		prCompact
	}

	[TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public delegate void TRunMethod();

	[TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public enum TStorageType : byte
	{
		stBlob,
		stStream
	}
}
