/*
 * Gives TGDSCommand a class-reference object, ja, that creates commands and names the helper
 * classes they use: TIBCSQLInfo for SQL information and TIBCParser for parsing. Each helper is
 * returned as a class reference, not as an instance.
 */
namespace Devart.IbDac
{
	using Devart.Dac;
	using System;
	using Borland.Data;
	using Borland.Vcl;
	using Borland.Delphi.Helpers;
	using System.Data.Common;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.IbDac.IBCClassesUni")]
	public partial class TGDSCommand : TCRCommand
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public partial class ja : Devart.Dac.TCRCommand.__ne24cc889a3b1db99dd7c14a1
		{
			public ja()
			{
				FInstanceTypeHandle = typeof(Devart.IbDac.TGDSCommand).TypeHandle;
				FClassParent = Devart.Dac.TCRCommand.__ne24cc889a3b1db99dd7c14a1.__nb235c1e93c71e7796b98d39c;
			}

			static ja()
			{
				Devart.IbDac.TGDSCommand.afd = new Devart.IbDac.TGDSCommand.ja();
				// The reference is stored in TGDSCommand.afd before TGDSCommand's own static
				// constructor is forced to run.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.TGDSCommand).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new Devart.IbDac.TGDSCommand();
			}


			[return: Borland.Delphi.TAliasType(typeof(TSQLInfo.__n04f7c510531a3525211ca975))]
			public override TSQLInfo.__n04f7c510531a3525211ca975 GetSQLInfoClass()
			{
				// Returns the reference object reached as TIBCSQLInfo.jb.afe; no TIBCSQLInfo
				// instance is made here.
				return TIBCSQLInfo.jb.afe;
			}


			[return: Borland.Delphi.TAliasType(typeof(TSQLParser.__n38cd6fa4204e93bd06eda00f))]
			public override TSQLParser.__n38cd6fa4204e93bd06eda00f GetParserClass()
			{
				// Does the same for the parser, returning TIBCParser's reference reached through
				// jc.aff.
				return TIBCParser.jc.aff;
			}


		}
#endregion
		#endregion
	}
}
