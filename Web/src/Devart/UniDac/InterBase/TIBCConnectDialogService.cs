// file InterBaseUniProvider.pas

namespace Devart.UniDac.InterBase
{
	using Borland.Delphi;
	using Devart.UniDac;
	#pragma warning disable 0219

	[TUnitName("Devart.UniDac.InterBase.InterBaseUniProvider")]
	public partial class TIBCConnectDialogService : TConnectDialogService
	{
		/// <summary>
		/// Overrides the base answer unconditionally, so this InterBase dialog service always
		/// reports that database history is used.
		/// </summary>
		public override bool UseDatabaseHistory()
		{
			return true;
		}
	}
}
