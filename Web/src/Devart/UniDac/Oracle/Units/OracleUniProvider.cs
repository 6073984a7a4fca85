/*
 * Registers the Oracle provider class with UniProvider.UniProviders and builds two string lists
 * that map portable function names and macros to Oracle SQL text. The static constructor forces
 * the listed units' class constructors, including the Oracle pool, services and call units. It
 * passes Finalization as a _FinalizeHandler and then calls InitializeUnit. Finalization reverses
 * InitializeUnit by unregistering the same class and freeing both lists. RegisterComponent is
 * separate: it adds the provider class as a component under the "UniDAC Providers" category.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using Devart.Odac.Units;
using Devart.UniDac.Units;

namespace Devart.UniDac.Oracle.Units
{
	public sealed class OracleUniProvider
	{
		/// <summary>
		/// Each entry's string is a portable function name and its object is a Format-style Oracle
		/// template: plain %s takes arguments in order, while %1:s and %0:s pick them by index.
		/// </summary>
		internal static TStringList OraFunctions;
		
		/// <summary>
		/// Maps macro names to Oracle-specific replacement text, for example VARCHAR to VARCHAR2
		/// and DOUBLE to NUMBER.
		/// </summary>
		internal static TStringList OraMacros;

		static OracleUniProvider()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.CRAccess).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.CRConnectionPool).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.MemData).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.MemDS).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.DBAccess).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.MemUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.CRParser).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.DAScript).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.DADump).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.Units.UniProvider).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.TypInfo).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.DAConsts).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.Units.UniConsts).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(OraParserUni).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(OraConnectionPoolUni).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(OraClassesUni).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(OraServicesUni).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(OraCallUni).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(OraScriptProcessorUni).TypeHandle);
			Borland.Delphi.Units.System.__na72c6c8fc57917a5275fac75(new _FinalizeHandler(OracleUniProvider.Finalization));
	
			InitializeUnit();
		}
		
		public static void RegisterComponent()
		{
			Borland.Vcl.Units.Classes.RegisterComponents("UniDAC Providers", new TComponentClass[] {TOracleUniProvider.gt.acz});
		}
		
		public static void Finalization()
		{
			// Unregisters the same class that InitializeUnit registered, then frees both lists;
			// the fields still refer to the freed lists afterwards.
			UniProvider.UniProviders.UnRegisterProvider(TOracleUniProvider.gt.acz);
			OraFunctions.Free();
			OraMacros.Free();
		}
	
		public static void InitializeUnit()
		{
			// Registration comes before the lists are built, so the provider is already registered
			// while OraFunctions and OraMacros are still unset.
			UniProvider.UniProviders.RegisterProvider(TOracleUniProvider.gt.acz);
			
			OraFunctions = new TStringList();
			
			// A new TStringList is unsorted, so entries keep this insertion order and nothing here
			// checks for duplicate names.
			OraFunctions.AddObject("USER", "USER");
			OraFunctions.AddObject("CHAR_LENGTH", "LENGTH(%s)");
			// LOCATE swaps its arguments: LOCATE('x', col) becomes INSTR(col, 'x'), because %1:s
			// takes the second argument first.
			OraFunctions.AddObject("LOCATE", "INSTR(%1:s, %0:s)");
			OraFunctions.AddObject("SUBSTRING", "SUBSTR(%s, %s, %s)");
			// CONCAT(a, b) becomes a || b with no surrounding parentheses.
			OraFunctions.AddObject("CONCAT", "%s || %s");
			OraFunctions.AddObject("CHAR", "CHR(%s)");
			OraFunctions.AddObject("TRIM", "TRIM(%s)");
			OraFunctions.AddObject("TRUNCATE", "TRUNC(%s, %s)");
			OraFunctions.AddObject("CEILING", "CEIL(%s)");
			OraFunctions.AddObject("CURRENT_DATE", "CURRENT_DATE");
			OraFunctions.AddObject("YEAR", "EXTRACT(YEAR FROM %s)");
			OraFunctions.AddObject("MONTH", "EXTRACT(MONTH FROM %s)");
			OraFunctions.AddObject("DAY", "EXTRACT(DAY FROM %s)");
			// The double-underscore entries turn literal strings into DATE values with fixed
			// formats; TODATE below uses the same format as __DATE_TIME_LITERAL.
			OraFunctions.AddObject("__DATE_TIME_LITERAL", "TO_DATE(%s, 'yyyy-mm-dd hh24:mi:ss')");
			OraFunctions.AddObject("__DATE_LITERAL", "TO_DATE(%s, 'yyyy-mm-dd')");
			OraFunctions.AddObject("__TIME_LITERAL", "TO_DATE(%s, 'hh24:mi:ss')");
			OraFunctions.AddObject("TODATE", "TO_DATE(%s, 'yyyy-mm-dd hh24:mi:ss')");
			OraFunctions.AddObject("TONUMBER", "TO_NUMBER(%s)");
			OraFunctions.AddObject("TOCHAR", "TO_CHAR(%s)");
			
			OraMacros = new TStringList();
			
			OraMacros.AddObject("PROVIDER", "Oracle");
			OraMacros.AddObject("ORACLE", "");
			OraMacros.AddObject("DATETIME", "DATE");
			OraMacros.AddObject("DOUBLE", "NUMBER");
			OraMacros.AddObject("VARCHAR", "VARCHAR2");
		}
	
		private class ReferencedTypes
		{ 
			private TOracleUniProvider TOracleUniProvider;
			private TOraConnectDialogService TOraConnectDialogService;
			private TOraSqlFormatter TOraSqlFormatter;
		}
	}
}
