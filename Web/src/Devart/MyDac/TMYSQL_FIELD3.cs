// file MyCallUni.pas

namespace Devart.MyDac
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Delphi;
	#pragma warning disable 0219

	// Fields are laid out in declaration order with 8-byte packing, and the string members marshal
	// as ANSI text pointers, so order and types must match the native record.
	[TUnitName("Devart.MyDac.MyCallUni")]
	#pragma warning disable 626
	#pragma warning disable 169
	[StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Ansi)]
	public struct TMYSQL_FIELD3
	{
		public string name;
		public string table;
		public IntPtr def;
		public TMySqlFieldType _type;
		/// <summary>
		/// Changing the width of these unsigned 32-bit fields would shift every later field's
		/// offset.
		/// </summary>
		public System.UInt32  length;
		public System.UInt32  max_length;
		public System.UInt32  flags;
		public System.UInt32  decimals;
	}
}
