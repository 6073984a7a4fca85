/*
 * Gives TOLEDBParamDesc a class-reference object, hy, chained to TParamDesc's reference. An hy is
 * stored in TOLEDBParamDesc.aee on first use, and its factory returns a new parameter description
 * from the parameterless constructor.
 */
namespace Devart.Sdac
{
	using Devart.Dac;
	using Borland.Vcl;
	using DLH = Borland.Delphi.Helpers;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public partial class TOLEDBParamDesc : TParamDesc
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class hy : Devart.Dac.TParamDesc.__nafe39093fcddf54f98bc6cdf
		{
			public hy()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.TOLEDBParamDesc).TypeHandle;
				FClassParent = Devart.Dac.TParamDesc.__nafe39093fcddf54f98bc6cdf.__nb235c1e93c71e7796b98d39c;
			}

			static hy()
			{
				// Because aee is set and then TOLEDBParamDesc's static constructor is forced, both
				// are initialized once hy is first touched.
				Devart.Sdac.TOLEDBParamDesc.aee = new Devart.Sdac.TOLEDBParamDesc.hy();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TOLEDBParamDesc).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new Devart.Sdac.TOLEDBParamDesc();
			}


		}
#endregion
		#endregion
	}
}
