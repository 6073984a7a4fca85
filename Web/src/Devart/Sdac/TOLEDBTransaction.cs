/*
 * Gives TOLEDBTransaction a class-reference object, ig, chained to TCRTransaction's reference. An
 * ig is stored in TOLEDBTransaction.ael on first use, and its factory returns a new transaction
 * from the parameterless constructor.
 */
namespace Devart.Sdac
{
	using Devart.Dac;
	using Borland.Vcl;
	using System;
	using System.Data.SqlClient;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public partial class TOLEDBTransaction : TCRTransaction
	{
		#region Отсутствующие члены TOLEDBTransaction
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class ig : Devart.Dac.TCRTransaction.__n06d4a1f28db97cde30976b5c
		{
			public ig()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.TOLEDBTransaction).TypeHandle;
				// FClassParent links this reference to the one held by TCRTransaction's reference
				// type, as with the other provider classes.
				FClassParent = Devart.Dac.TCRTransaction.__n06d4a1f28db97cde30976b5c.__nb235c1e93c71e7796b98d39c;
			}

			static ig()
			{
				Devart.Sdac.TOLEDBTransaction.ael = new Devart.Sdac.TOLEDBTransaction.ig();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TOLEDBTransaction).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new Devart.Sdac.TOLEDBTransaction();
			}


		}
#endregion
		#endregion
	}
}
