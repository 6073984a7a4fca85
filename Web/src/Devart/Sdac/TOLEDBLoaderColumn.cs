/*
 * Gives TOLEDBLoaderColumn a class-reference object, iq, chained to TCRLoaderColumn's reference.
 * An iq is stored in TOLEDBLoaderColumn.aeu, the field that TOLEDBLoader's GetColumnClass returns,
 * and its factory creates a column.
 */
namespace Devart.Sdac
{
	using Devart.Dac;
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public partial class TOLEDBLoaderColumn : TCRLoaderColumn
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class iq : Devart.Dac.TCRLoaderColumn.__n762b826f3868ef2931e4cab6
		{
			public iq()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.TOLEDBLoaderColumn).TypeHandle;
				FClassParent = Devart.Dac.TCRLoaderColumn.__n762b826f3868ef2931e4cab6.__nb235c1e93c71e7796b98d39c;
			}

			static iq()
			{
				// aeu is set before TOLEDBLoaderColumn's static constructor is forced to run.
				Devart.Sdac.TOLEDBLoaderColumn.aeu = new Devart.Sdac.TOLEDBLoaderColumn.iq();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TOLEDBLoaderColumn).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new Devart.Sdac.TOLEDBLoaderColumn();
			}


		}
#endregion
		#endregion
	}
}
