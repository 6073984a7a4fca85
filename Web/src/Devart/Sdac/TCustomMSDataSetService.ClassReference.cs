/*
 * Gives TCustomMSDataSetService a class-reference object, ik, chained to TDADataSetService's
 * reference. Its static constructor stores an ik in TCustomMSDataSetService.aep, and its factory
 * creates a service for the TMemDataSet it is given.
 */
namespace Devart.Sdac
{
	using Borland.Data;
	using Devart.Dac;
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.Sdac.MSServicesUni")]
	public partial class TCustomMSDataSetService : TDADataSetService
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class ik : Devart.Dac.TDADataSetService.__ne518c55cab910aed6b8122cc
		{
			public ik()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.TCustomMSDataSetService).TypeHandle;
				FClassParent = Devart.Dac.TDADataSetService.__ne518c55cab910aed6b8122cc.__nb235c1e93c71e7796b98d39c;
			}

			static ik()
			{
				Devart.Sdac.TCustomMSDataSetService.aep = new Devart.Sdac.TCustomMSDataSetService.ik();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TCustomMSDataSetService).TypeHandle);
			}

			/// <summary>
			/// AOwner goes unchanged to the service's constructor, and the new service comes back
			/// typed as object.
			/// </summary>
			public override object __n44d8890f883820620ec58307(Devart.Dac.TMemDataSet AOwner)
			{
				return new Devart.Sdac.TCustomMSDataSetService(AOwner);
			}


		}
#endregion
		#endregion
	}
}
