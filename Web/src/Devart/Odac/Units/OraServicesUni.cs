/*
 * Declares Oracle service property constants and an internal ushort lookup table. The static
 * constructor forces the listed data, parser and Oracle call units' class constructors, in order,
 * before this unit's own start-up. It then calls InitializeUnit, which is empty. Unlike the
 * connection pool and provider units, it passes no _FinalizeHandler, so it has nothing to tear
 * down.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;

namespace Devart.Odac.Units
{
	public sealed class OraServicesUni
	{
		/// <summary>
		/// Table of 44 entries, valid indexes 0 to 43; readonly fixes only the array reference, so
		/// code in this assembly can still change its elements.
		/// </summary>
		internal static readonly ushort[] OraDataTypeMap = new ushort[] {
			0, 1, 4, 4, 4, 10, 5, 5, 0, 8, 8, 8, 21, 22, 0, 13, 14, 
			0, 0, 0, 0, 0, 32, 107, 25, 11, 15, 17, 16, 18, 102, 103, 0, 0, 
			0, 0, 31, 28, 117, 30, 109, 0
		};
		
		/// <summary>
		/// prKeySequence and prSequenceMode take 101 and 102, and prTNSPath takes 104; 101 is also
		/// the value of OraConnectionPoolUni.prPoolingType, so these ids repeat across units.
		/// </summary>
		public const byte prKeySequence = 101;
		
		public const byte prSequenceMode = 102;
		
		public const byte prTNSPath = 104;
		
		static OraServicesUni()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Registry).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.MemUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.MemData).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.CRAccess).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.MemDS).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.DBAccess).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.DADump).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.DAConsts).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.DASQLMonitor).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.CRParser).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(OraCallUni).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(OraClassesUni).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(OraParserUni).TypeHandle);
	
			InitializeUnit();
		}
		
		/// <summary>
		/// Has no body, so this unit's only start-up work is forcing its dependencies'
		/// constructors.
		/// </summary>
		public static void InitializeUnit()
		{
		}
		
		/// <summary>
		/// Private class with one field per listed service type and no members that use them.
		/// </summary>
		private class ReferencedTypes
		{ 
			private _TSequenceMode _TSequenceMode;
			private TCustomOraDataTypesMap TCustomOraDataTypesMap;
			private TCustomOraSQLGenerator TCustomOraSQLGenerator;
			private TCustomOraDataSetUpdater TCustomOraDataSetUpdater;
			private TCustomOraDataSetService TCustomOraDataSetService;
			private TOraServerEnumerator TOraServerEnumerator;
			private TCustomOraDumpProcessor TCustomOraDumpProcessor;
		}
	}
}
