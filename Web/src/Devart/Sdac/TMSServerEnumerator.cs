/*
 * Gives TMSServerEnumerator a class-reference object, ij, chained to TCRServerEnumerator's
 * reference. An ij is stored in TMSServerEnumerator.aeo on first use, and its factory returns a
 * new enumerator from the parameterless constructor.
 */
namespace Devart.Sdac
{
	using Borland.Data;
	using Devart.Dac;
	using Borland.Vcl;
	using System;
	using Borland.Delphi.Helpers;

	[Borland.Delphi.TUnitName("Devart.Sdac.MSServicesUni")]
	public partial class TMSServerEnumerator : TCRServerEnumerator
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class ij : Devart.Dac.TCRServerEnumerator.__n034ef829da5dfc445c8af38e
		{
			public ij()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.TMSServerEnumerator).TypeHandle;
				FClassParent = Devart.Dac.TCRServerEnumerator.__n034ef829da5dfc445c8af38e.__nb235c1e93c71e7796b98d39c;
			}

			/// <summary>
			/// This static constructor runs once per application domain, when ij is first used.
			/// </summary>
			static ij()
			{
				Devart.Sdac.TMSServerEnumerator.aeo = new Devart.Sdac.TMSServerEnumerator.ij();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TMSServerEnumerator).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new Devart.Sdac.TMSServerEnumerator();
			}


		}
#endregion
		#endregion
	}
}
