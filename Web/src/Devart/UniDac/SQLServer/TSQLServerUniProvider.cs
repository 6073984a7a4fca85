/*
 * Gives TSQLServerUniProvider a class-reference object, ii, chained to TUniProvider's reference.
 * The ii object reports the provider name "SQL Server" without needing an instance and has two
 * factories, one taking an owning component and one taking nothing.
 */
namespace Devart.UniDac.SQLServer
{
	using Borland.Vcl;
	using System;
	using System.ComponentModel;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.UniDac.SQLServer.SQLServerUniProvider")]
	public partial class TSQLServerUniProvider : TUniProvider
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class ii : Devart.UniDac.TUniProvider.__n007649034f3ce461491a08a6
		{
			public ii()
			{
				FInstanceTypeHandle = typeof(Devart.UniDac.SQLServer.TSQLServerUniProvider).TypeHandle;
				FClassParent = Devart.UniDac.TUniProvider.__n007649034f3ce461491a08a6.__nb235c1e93c71e7796b98d39c;
			}

			static ii()
			{
				Devart.UniDac.SQLServer.TSQLServerUniProvider.aen = new Devart.UniDac.SQLServer.TSQLServerUniProvider.ii();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.SQLServer.TSQLServerUniProvider).TypeHandle);
			}

			public override string GetProviderName()
			{
				// The name comes from the reference object, so it is available before any provider
				// is created.
				return "SQL Server";
			}


			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
				return new Devart.UniDac.SQLServer.TSQLServerUniProvider(AOwner);
			}


			/// <summary>
			/// This parameterless factory is declared virtual rather than override, and sits beside
			/// the overriding one that takes AOwner.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
				return new Devart.UniDac.SQLServer.TSQLServerUniProvider();
			}


		}
#endregion
		#endregion
	}
}
