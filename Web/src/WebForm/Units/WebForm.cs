/*
 * Pulls in the UniDAC core and the Oracle, SQL Server, InterBase and MySQL provider units by
 * forcing their class constructors. Each provider unit's own start-up runs before WebForm
 * initializes. InitializeUnit is empty.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using Devart.UniDac.Units;
using Devart.UniDac.Oracle.Units;
using Devart.UniDac.SQLServer.Units;
using Devart.UniDac.InterBase.Units;
using Devart.UniDac.MySQL.Units;
using Devart.Dac.Units;

namespace WebForm.Units
{
	public sealed class WebForm
	{
		static WebForm()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.Units.Uni).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.Units.UniProvider).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.Units.DataAdapter).TypeHandle);
			// Forcing OracleUniProvider here runs its InitializeUnit, which registers the Oracle
			// provider and builds its function and macro lists.
			RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.Oracle.Units.OracleUniProvider).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.SQLServer.Units.SQLServerUniProvider).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.InterBase.Units.InterBaseUniProvider).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.MySQL.Units.MySQLUniProvider).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.DataAdapter).TypeHandle);
	
			InitializeUnit();
		}
		
		public static void InitializeUnit()
		{
		}
		
		/// <summary>
		/// Holds a single TWebForm field that nothing in the class reads.
		/// </summary>
		private class ReferencedTypes
		{ 
			private TWebForm TWebForm;
		}
	}
}
