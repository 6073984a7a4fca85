/*
 * Gives TOLEDBMetaData a class-reference object of the class it, chained to TCRMetaData's
 * reference. An instance of it is stored in TOLEDBMetaData.aew on first use, and its factory
 * returns a new metadata object from the parameterless constructor.
 */
namespace Devart.Sdac
{
	using Borland.Data;
	using Devart.Dac;
	using Borland.Vcl;
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public partial class TOLEDBMetaData : TCRMetaData
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class it : Devart.Dac.TCRMetaData.__n7db3de2d99b57bcf7c9630dc
		{
			public it()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.TOLEDBMetaData).TypeHandle;
				FClassParent = Devart.Dac.TCRMetaData.__n7db3de2d99b57bcf7c9630dc.__nb235c1e93c71e7796b98d39c;
			}

			static it()
			{
				Devart.Sdac.TOLEDBMetaData.aew = new Devart.Sdac.TOLEDBMetaData.it();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TOLEDBMetaData).TypeHandle);
			}

			/// <summary>
			/// Overrides the base factory with one that creates a TOLEDBMetaData.
			/// </summary>
			public override object __n44d8890f883820620ec58307()
			{
				return new Devart.Sdac.TOLEDBMetaData();
			}


		}
#endregion
		#endregion
	}
}
