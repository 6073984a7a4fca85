/*
 * Lists MySQL servers for the enumerator: GetServerList fills a temporary string list through the
 * network manager's "mysql" lookup, copies it into the caller's list, and frees the temporary list
 * even if the lookup throws.
 */
namespace Devart.MyDac
{
	using System.Runtime.InteropServices;
	using Borland.Delphi;
	using Borland.Vcl;
	using Devart.Dac;
	
	[TUnitName("Devart.MyDac.MyServicesUni")]
	public partial class TMyServerEnumerator: TCRServerEnumerator
	{
		public override bool SetProp(int Prop, [In] [Variant] object Value)
		{
			return base.SetProp(Prop, Value);
		}
		
		public override bool GetProp(int Prop, [Variant] ref object Value)
		{
			return base.GetProp(Prop, ref Value);
		}
		
		public override void GetServerList(global::Borland.Vcl.TStrings List)
		{
			TStringList Hosts = new TStringList();
			try
			{
				Devart.Dac.Units.DBAccess.CRNetManager.GetServerList(Hosts, "mysql", 1, 120);
				Devart.Dac.Units.MemUtils.AssignStrings(Hosts, List);
			}
			finally
			{
				Hosts.Free();
			}
		}
	}
}
