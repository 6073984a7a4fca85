/*
 * Gives TMSScriptProcessor a class-reference object, io, chained to TDAScriptProcessor's
 * reference. Its static constructor stores an io in TMSScriptProcessor.aes, and its factory builds
 * a processor for the TDAScript it is given.
 */
namespace Devart.Sdac
{
	using Devart.Dac;
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.Sdac.MSScriptProcessorUni")]
	public partial class TMSScriptProcessor : TDAScriptProcessor
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class io : Devart.Dac.TDAScriptProcessor.__n76f899849937bfded546ffbd
		{
			public io()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.TMSScriptProcessor).TypeHandle;
				FClassParent = Devart.Dac.TDAScriptProcessor.__n76f899849937bfded546ffbd.__nb235c1e93c71e7796b98d39c;
			}

			static io()
			{
				Devart.Sdac.TMSScriptProcessor.aes = new Devart.Sdac.TMSScriptProcessor.io();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TMSScriptProcessor).TypeHandle);
			}

			/// <summary>
			/// Overrides the base reference's factory with one that takes the owning TDAScript and
			/// returns the processor as object.
			/// </summary>
			public override object __n44d8890f883820620ec58307(Devart.Dac.TDAScript Owner)
			{
				return new Devart.Sdac.TMSScriptProcessor(Owner);
			}


		}
#endregion
		#endregion
	}
}
