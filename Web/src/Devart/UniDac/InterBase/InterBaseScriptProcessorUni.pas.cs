/*
 * Lets the UniDAC InterBase layer create a concrete script processor. Its meta class derives from
 * the abstract processor's meta class, sets FClassParent to that class's @__instance, and
 * overrides the factory that the base makes throw.
 */
using Borland.Delphi;
using Borland.Delphi.System;
using Devart.Dac;
using Devart.IbDac;
using Devart.UniDac.InterBase;
namespace Devart.UniDac.InterBase {
	[Borland.Delphi.TUnitName("Devart.UniDac.InterBase.InterBaseUniProvider")]
public partial class TUniIBCScriptProcessor : Devart.IbDac.TCustomIBCScriptProcessor {

	
	new public partial class MetaTUniIBCScriptProcessor : Devart.IbDac.TCustomIBCScriptProcessor.MetaTCustomIBCScriptProcessor {
		public MetaTUniIBCScriptProcessor() : base() {
			FInstanceTypeHandle = typeof(TUniIBCScriptProcessor).TypeHandle;
			// Reads the base meta class's __instance rather than the __nb235c1e93c71e7796b98d39c
			// member the other meta classes use. The override below is then the path that actually
			// yields a processor for a script owner.
			FClassParent = Devart.IbDac.TCustomIBCScriptProcessor.MetaTCustomIBCScriptProcessor.__instance;
		}
		static MetaTUniIBCScriptProcessor() {
			@__instance = new TUniIBCScriptProcessor.MetaTUniIBCScriptProcessor();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TUniIBCScriptProcessor).TypeHandle);
		}
		public override object __n44d8890f883820620ec58307(Devart.Dac.TDAScript Owner) {
			return new TUniIBCScriptProcessor(Owner);
		}
	}

}

}
