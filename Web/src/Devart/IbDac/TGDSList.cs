/*
 * Gives TGDSList, a TThreadList, a class-reference object, ix, whose parent is TThreadList's
 * reference and whose factory builds a TGDSList with no arguments.
 */
namespace Devart.IbDac
{
	using System;
	using Borland.Vcl;
	using System.Runtime.InteropServices;
	using Borland.Delphi.Helpers;

	[Borland.Delphi.TUnitName("Devart.IbDac.IBCCallUni")]
	public partial class TGDSList : TThreadList, IDisposable
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class ix : Borland.Vcl.TThreadList.__n5713730ce5b3e8d9e5f6d7e3
		{
			public ix()
			{
				FInstanceTypeHandle = typeof(Devart.IbDac.TGDSList).TypeHandle;
				FClassParent = Borland.Vcl.TThreadList.__n5713730ce5b3e8d9e5f6d7e3.__nb235c1e93c71e7796b98d39c;
			}

			static ix()
			{
				// This static constructor runs once, when ix is first used, and leaves an ix
				// instance in TGDSList.afa.
				Devart.IbDac.TGDSList.afa = new Devart.IbDac.TGDSList.ix();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.TGDSList).TypeHandle);
			}

			/// <summary>
			/// Builds a TGDSList with its parameterless constructor.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
				return new Devart.IbDac.TGDSList();
			}


		}
#endregion
		#endregion
	}
}
