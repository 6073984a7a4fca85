/*
 * Gives TGDSAlerter a class-reference object, iz, whose parent is TCRAlerter's reference. An iz is
 * stored in TGDSAlerter.afc, and its parameterless factory creates an alerter.
 */
namespace Devart.IbDac
{
	using Devart.Dac;
	using Borland.Vcl;
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.IbDac.IBCClassesUni")]
	public partial class TGDSAlerter : TCRAlerter
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public partial class iz : Devart.Dac.TCRAlerter.__nc8bc9eeedaf92dd69a64467f
		{
			public iz()
			{
				FInstanceTypeHandle = typeof(Devart.IbDac.TGDSAlerter).TypeHandle;
				// FClassParent links this reference to the one held in the
				// __nb235c1e93c71e7796b98d39c member of the base reference type.
				FClassParent = Devart.Dac.TCRAlerter.__nc8bc9eeedaf92dd69a64467f.__nb235c1e93c71e7796b98d39c;
			}

			static iz()
			{
				Devart.IbDac.TGDSAlerter.afc = new Devart.IbDac.TGDSAlerter.iz();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.TGDSAlerter).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new Devart.IbDac.TGDSAlerter();
			}


		}
#endregion
		#endregion
	}
}
