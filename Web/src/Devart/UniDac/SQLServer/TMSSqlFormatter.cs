/*
 * Gives TMSSqlFormatter a class-reference object, iw, chained to TUniSqlFormatter's reference. An
 * iw is stored in TMSSqlFormatter.aez on first use, and its factory returns a new formatter from
 * the parameterless constructor.
 */
namespace Devart.UniDac.SQLServer
{
	using System;
	using Devart.Dac;
	using Borland.Vcl;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.UniDac.SQLServer.SQLServerUniProvider")]
	public partial class TMSSqlFormatter : TUniSqlFormatter
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class iw : Devart.UniDac.TUniSqlFormatter.__n2afd33a463d392b22db95699
		{
			public iw()
			{
				FInstanceTypeHandle = typeof(Devart.UniDac.SQLServer.TMSSqlFormatter).TypeHandle;
				FClassParent = Devart.UniDac.TUniSqlFormatter.__n2afd33a463d392b22db95699.__nb235c1e93c71e7796b98d39c;
			}

			static iw()
			{
				// RunClassConstructor does nothing if TMSSqlFormatter's static constructor has
				// already run, so it never runs twice.
				Devart.UniDac.SQLServer.TMSSqlFormatter.aez = new Devart.UniDac.SQLServer.TMSSqlFormatter.iw();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.SQLServer.TMSSqlFormatter).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new Devart.UniDac.SQLServer.TMSSqlFormatter();
			}


		}
#endregion
		#endregion
	}
}
