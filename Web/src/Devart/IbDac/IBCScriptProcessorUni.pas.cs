/*
 * Declares the meta class for the InterBase script processor base class; its factory always throws
 * InvalidOperationException, so a processor can only come from a descendant meta class that
 * overrides the factory.
 */
using Borland.Delphi;
using Borland.Delphi.System;
using Devart.Dac;
using Devart.IbDac;
namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCScriptProcessorUni")]
public partial class TCustomIBCScriptProcessor : Devart.Dac.TDAScriptProcessor {

	
	new public partial class MetaTCustomIBCScriptProcessor : Devart.Dac.TDAScriptProcessor.__n76f899849937bfded546ffbd {
		public MetaTCustomIBCScriptProcessor() : base() {
			FInstanceTypeHandle = typeof(TCustomIBCScriptProcessor).TypeHandle;
			FClassParent = Devart.Dac.TDAScriptProcessor.__n76f899849937bfded546ffbd.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTCustomIBCScriptProcessor() {
			@__instance = new TCustomIBCScriptProcessor.MetaTCustomIBCScriptProcessor();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomIBCScriptProcessor).TypeHandle);
		}
		/// <summary>
		/// The Owner script is never used here. The TUniIBCScriptProcessor meta class later in this
		/// document overrides this method and passes Owner on to a real constructor.
		/// </summary>
		public override object __n44d8890f883820620ec58307(Devart.Dac.TDAScript Owner) {
			// The class is abstract: only its descendants (the UniDAC processor) are created.
			throw new System.InvalidOperationException("Cannot create an instance of the abstract class TCustomIBCScriptProcessor");
		}
	}

}

}
