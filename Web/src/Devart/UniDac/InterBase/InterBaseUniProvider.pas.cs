/*
 * Defines the InterBase provider's meta class, which reports the provider name "InterBase" and
 * builds TInterBaseUniProvider instances either for an owning component or with no arguments.
 */
using Borland.Delphi;
using Borland.Delphi.System;
using Devart.UniDac;
using Devart.UniDac.InterBase;
namespace Devart.UniDac.InterBase {
	[Borland.Delphi.TUnitName("Devart.UniDac.InterBase.InterBaseUniProvider")]
public partial class TInterBaseUniProvider : Devart.UniDac.TUniProvider {

	
	new public partial class MetaTInterBaseUniProvider : Devart.UniDac.TUniProvider.__n007649034f3ce461491a08a6 {
		public MetaTInterBaseUniProvider() : base() {
			FInstanceTypeHandle = typeof(TInterBaseUniProvider).TypeHandle;
			FClassParent = Devart.UniDac.TUniProvider.__n007649034f3ce461491a08a6.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTInterBaseUniProvider() {
			@__instance = new TInterBaseUniProvider.MetaTInterBaseUniProvider();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TInterBaseUniProvider).TypeHandle);
		}
		/// <summary>
		/// This is an override, so code holding only the TUniProvider meta object gets "InterBase"
		/// as well. Changing the literal changes the name this provider reports on every call.
		/// </summary>
		public override string GetProviderName() {
			return "InterBase";
		}
		/// <summary>
		/// Overrides the base factory that takes a Component owner; the parameterless overload
		/// below is a separate virtual method, not an override.
		/// </summary>
		public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
			return new TInterBaseUniProvider(AOwner);
		}
		public virtual object __n44d8890f883820620ec58307() {
			return new TInterBaseUniProvider();
		}
	}

}

}
