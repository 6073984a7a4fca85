/*
 * Gives TIBCParser's meta class three factories: one over SQL text, one over a stream with an
 * optional encoding, and a parameterless one that is declared virtual rather than as an override.
 */
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Devart.Dac;
using Devart.IbDac;
namespace Devart.IbDac {
	[Borland.Delphi.TUnitName("Devart.IbDac.IBCParserUni")]
public partial class TIBCParser : Devart.Dac.TSQLParser {

	
	new public partial class MetaTIBCParser : Devart.Dac.TSQLParser.__n38cd6fa4204e93bd06eda00f {
		public MetaTIBCParser() : base() {
			FInstanceTypeHandle = typeof(TIBCParser).TypeHandle;
			FClassParent = Devart.Dac.TSQLParser.__n38cd6fa4204e93bd06eda00f.__nb235c1e93c71e7796b98d39c;
		}
		static MetaTIBCParser() {
			@__instance = new TIBCParser.MetaTIBCParser();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIBCParser).TypeHandle);
		}
		public override object __n44d8890f883820620ec58307([System.Runtime.InteropServices.InAttribute()] string Text) {
			return new TIBCParser(Text);
		}
		/// <summary>
		/// AEncoding defaults to null for callers that honour DefaultParameterValue. The factory
		/// passes null on unchanged and leaves what it means to the TIBCParser constructor.
		/// </summary>
		public override object __n44d8890f883820620ec58307([System.Runtime.InteropServices.InAttribute()] Borland.Vcl.TStream Stream, [System.Runtime.InteropServices.DefaultParameterValueAttribute(null)] System.Text.Encoding AEncoding) {
			return new TIBCParser(Stream, AEncoding);
		}
		public virtual object __n44d8890f883820620ec58307() {
			return new TIBCParser();
		}
	}

}

}
