/*
 * Tells the connect dialog to disable its server, database and port inputs once property 1030 has
 * set the embedded flag. Every other property is handled by the base class.
 */
namespace Devart.UniDac.MySQL
{
using Borland.Delphi.Units;
using Borland.Vcl;
using Devart.UniDac.MySQL.Units;

	[Borland.Delphi.TUnitNameAttribute("Devart.UniDac.MySQL.MySQLUniProvider")]
	public partial class TMyConnectDialogService : TConnectDialogService
	{
		internal bool FEmbedded;
		
		public override bool SetProp(int Prop, [global::System.Runtime.InteropServices.In][Borland.Vcl.Variant]object Value)
		{
			bool Result = true;
			// Property 1030 is converted to a bool through VariantHelper and always reports
			// success.
			if (Prop == 1030)
				FEmbedded = VariantHelper.op_Implicit(Value);
			else
				Result = base.SetProp(Prop, Value);
			return Result;
		}
		
		public override bool ServerEnabled()
		{
			return !FEmbedded;
		}
		
		public override bool DatabaseEnabled()
		{
			return !FEmbedded;
		}
		
		public override bool PortEnabled()
		{
			return !FEmbedded;
		}
		static TMyConnectDialogService()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.MySQL.Units.MySQLUniProvider).TypeHandle);
		}
	}
}
