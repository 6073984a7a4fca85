/*
 * Gives TMSConnectDialogService a class-reference object, iu, chained to TConnectDialogService's
 * reference. An iu is stored in TMSConnectDialogService.aex on first use, and its factory returns
 * a new dialog service from the parameterless constructor.
 */
namespace Devart.UniDac.SQLServer
{
	using Borland.Vcl;
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.UniDac.SQLServer.SQLServerUniProvider")]
	public partial class TMSConnectDialogService : TConnectDialogService
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class iu : Devart.UniDac.TConnectDialogService.__n011865f4e060b485209eeffc
		{
			public iu()
			{
				FInstanceTypeHandle = typeof(Devart.UniDac.SQLServer.TMSConnectDialogService).TypeHandle;
				FClassParent = Devart.UniDac.TConnectDialogService.__n011865f4e060b485209eeffc.__nb235c1e93c71e7796b98d39c;
			}

			static iu()
			{
				// The reference lives in the outer class's static field aex, which other code can
				// read without creating a TMSConnectDialogService.
				Devart.UniDac.SQLServer.TMSConnectDialogService.aex = new Devart.UniDac.SQLServer.TMSConnectDialogService.iu();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.SQLServer.TMSConnectDialogService).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new Devart.UniDac.SQLServer.TMSConnectDialogService();
			}


		}
#endregion
		#endregion
	}
}
