/*
 * Gives TOLEDBLoader a class-reference object, ip, chained to TCRLoader's reference. Besides a
 * parameterless factory, it overrides two class choices: TOLEDBRecordSet is the loader's
 * record-set class and TOLEDBLoaderColumn its column class, both returned as class references.
 */
namespace Devart.Sdac
{
	using Borland.Data;
	using Devart.Dac;
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public partial class TOLEDBLoader : TCRLoader
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class ip : Devart.Dac.TCRLoader.__n4f88db26331223b8bb22fbce
		{
			public ip()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.TOLEDBLoader).TypeHandle;
				FClassParent = Devart.Dac.TCRLoader.__n4f88db26331223b8bb22fbce.__nb235c1e93c71e7796b98d39c;
			}

			static ip()
			{
				Devart.Sdac.TOLEDBLoader.aet = new Devart.Sdac.TOLEDBLoader.ip();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TOLEDBLoader).TypeHandle);
			}

			[return: Borland.Delphi.TAliasType(typeof(Devart.Dac.TCRRecordSet.__na904367952fb923b78345f4c))]
			protected internal override Devart.Dac.TCRRecordSet.__na904367952fb923b78345f4c GetRecordSetClass()
			{
				// Returns the record-set reference reached as TOLEDBRecordSet.hl.ads; no record
				// set is created here.
				return Devart.Sdac.TOLEDBRecordSet.hl.ads;
			}


			public override object __n44d8890f883820620ec58307()
			{
				return new Devart.Sdac.TOLEDBLoader();
			}


			[return: Borland.Delphi.TAliasType(typeof(Devart.Dac.TCRLoaderColumn.__n762b826f3868ef2931e4cab6))]
			public override Devart.Dac.TCRLoaderColumn.__n762b826f3868ef2931e4cab6 GetColumnClass()
			{
				// Returns aeu, the field that iq's static constructor fills with a
				// TOLEDBLoaderColumn reference.
				return Devart.Sdac.TOLEDBLoaderColumn.aeu;
			}


		}
#endregion
		#endregion
	}
}
