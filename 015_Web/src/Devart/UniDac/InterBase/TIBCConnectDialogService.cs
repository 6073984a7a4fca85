// file InterBaseUniProvider.pas

namespace Devart.UniDac.InterBase
{
	using Borland.Delphi;
	using Devart.Common;
	using Devart.UniDac.InterBase.Classes;
	using Devart.UniDac.InterBase.Classes.DataSetUtils;
	using Devart.UniDac.InterBase.Classes.Engine;
	using Devart.UniDac.InterBase.Classes.Memory;
	using Devart.UniDac.InterBase.Classes.Utils;
	using Devart.UniDac.InterBase.Providers;
	using Devart.UniDac.Classes.Utils;
	using Devart.UniDac.Classes;
	using Devart.UniDac;
	#pragma warning disable 0219

	[TUnitName("Devart.UniDac.InterBase.InterBaseUniProvider")]
	public class TIBCConnectDialogService : TConnectDialogService
	{
		/// <summary>
		/// Returning true makes the connect dialog keep a history of databases for InterBase
		/// connections.
		/// </summary>
		public override bool UseDatabaseHistory()
		{
			return true;
		}
	}
}
