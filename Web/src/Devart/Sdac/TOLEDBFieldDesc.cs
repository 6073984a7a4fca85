/*
 * Gives TOLEDBFieldDesc a class-reference object, id, chained to TCRFieldDesc's reference. An id
 * is stored in TOLEDBFieldDesc.aej on first use, and its factory returns a new field description
 * from the parameterless constructor.
 */
namespace Devart.Sdac
{
	using Borland.Data;
	using Devart.Dac;
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public partial class TOLEDBFieldDesc : TCRFieldDesc
	{
		#region Отсутствующие члены TOLEDBFieldDesc
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class id : Devart.Dac.TCRFieldDesc.__n37d499c68cd5d73d4f0d5444
		{
			public id()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.TOLEDBFieldDesc).TypeHandle;
				FClassParent = Devart.Dac.TCRFieldDesc.__n37d499c68cd5d73d4f0d5444.__nb235c1e93c71e7796b98d39c;
			}

			static id()
			{
				Devart.Sdac.TOLEDBFieldDesc.aej = new Devart.Sdac.TOLEDBFieldDesc.id();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TOLEDBFieldDesc).TypeHandle);
			}

			/// <summary>
			/// Overrides the base factory, so creating through this reference yields a
			/// TOLEDBFieldDesc.
			/// </summary>
			public override object __n44d8890f883820620ec58307()
			{
				return new Devart.Sdac.TOLEDBFieldDesc();
			}


		}
#endregion
		#endregion
	}
}
