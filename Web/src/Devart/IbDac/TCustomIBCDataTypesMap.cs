// file IBCServicesUni.pas

namespace Devart.IbDac
{
	using Borland.Delphi;
	using Devart.Dac;
	#pragma warning disable 0219

	/// <summary>
	/// Declares no members of its own, so all mapping behaviour comes from TDataTypesMap; it serves
	/// as a common base type for InterBase services.
	/// </summary>
	[TUnitName("Devart.IbDac.IBCServicesUni")]
	public partial class TCustomIBCDataTypesMap : TDataTypesMap
	{
	}
}
