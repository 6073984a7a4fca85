/*
 * Gives TCustomMSDataSetUpdater a class-reference object, il, chained to TDADataSetUpdater's
 * reference. An il is stored in TCustomMSDataSetUpdater.aeq on first use, and its factory creates
 * an updater owned by a TDataSetService.
 */
namespace Devart.Sdac
{
	using Borland.Data;
	using Devart.Dac;
	using Borland.Vcl;
	using System;
	using Borland.Delphi;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.Sdac.MSServicesUni")]
	public partial class TCustomMSDataSetUpdater : TDADataSetUpdater
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class il : Devart.Dac.TDADataSetUpdater.__n11efdaa9a6da4c8c78702e58
		{
			public il()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.TCustomMSDataSetUpdater).TypeHandle;
				FClassParent = Devart.Dac.TDADataSetUpdater.__n11efdaa9a6da4c8c78702e58.__nb235c1e93c71e7796b98d39c;
			}

			static il()
			{
				Devart.Sdac.TCustomMSDataSetUpdater.aeq = new Devart.Sdac.TCustomMSDataSetUpdater.il();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TCustomMSDataSetUpdater).TypeHandle);
			}

			/// <summary>
			/// The owner is typed as the base TDataSetService, not as TDADataSetService, and goes
			/// unchanged to the updater's constructor.
			/// </summary>
			public override object __n44d8890f883820620ec58307(Devart.Dac.TDataSetService AOwner)
			{
				return new Devart.Sdac.TCustomMSDataSetUpdater(AOwner);
			}


		}
#endregion
		#endregion
	}
}
