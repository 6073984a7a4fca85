/*
 * Gives TIBCSQLInfo a class-reference object, jb, chained to TSQLInfo's reference through
 * FClassParent. Its static constructor stores a jb in TIBCSQLInfo.afe and then forces
 * TIBCSQLInfo's static constructor, and its factory returns a new TIBCSQLInfo.
 */
namespace Devart.IbDac
{
	using Borland.Data;
	using Borland.Vcl;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;
	using System;
	using Devart.Dac;
	using Borland.Delphi;

	[Borland.Delphi.TUnitName("Devart.IbDac.IBCClassesUni")]
	public partial class TIBCSQLInfo : TSQLInfo
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public partial class jb : Devart.Dac.TSQLInfo.__n04f7c510531a3525211ca975
		{
			public jb()
			{
				// FInstanceTypeHandle ties this reference to TIBCSQLInfo, the type its factory
				// creates.
				FInstanceTypeHandle = typeof(Devart.IbDac.TIBCSQLInfo).TypeHandle;
				FClassParent = Devart.Dac.TSQLInfo.__n04f7c510531a3525211ca975.__nb235c1e93c71e7796b98d39c;
			}

			static jb()
			{
				Devart.IbDac.TIBCSQLInfo.afe = new Devart.IbDac.TIBCSQLInfo.jb();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.TIBCSQLInfo).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new Devart.IbDac.TIBCSQLInfo();
			}


		}
#endregion
		#endregion
	}
}
