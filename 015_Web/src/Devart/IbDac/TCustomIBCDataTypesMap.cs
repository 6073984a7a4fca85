// file IBCServicesUni.pas

namespace Devart.IbDac
{
	using Borland.Delphi;
	using Devart.Common;
	using Devart.Dac;
	using Devart.IbDac.Classes;
	using Devart.IbDac.Classes.CacheUpdate;
	using Devart.IbDac.Classes.CacheUpdate.MemData;
	using Devart.IbDac.Classes.Constraints;
	using Devart.IbDac.Classes.CRRemove;
	using Devart.IbDac.Classes.DataSetUtils;
	using Devart.IbDac.Classes.ErrorsHandling;
	using Devart.IbDac.Classes.Loader;
	using Devart.IbDac.Classes.LocalOrder;
	using Devart.IbDac.Classes.Memory;
	using Devart.IbDac.Classes.SQLLexer;
	using Devart.IbDac.Classes.SQLObjects;
	using Devart.IbDac.Constants;
	using Devart.IbDac.Controls;
	using Devart.IbDac.Js;
	using Devart.IbDac.Js.Classes;
	using Devart.IbDac.Js.Classes.Utils;
	using Devart.IbDac.MetaData;
	using Devart.IbDac.Monitor;
	using Devart.IbDac.Services;
	using Devart.IbDac.Services.Export;
	using Devart.IbDac.Services.Meta;
	using Devart.IbDac.SqlGen;
	using Devart.IbDac.SqlGen.IB;
	using Devart.IbDac.Utils;
	#pragma warning disable 0219

	/// <summary>
	/// Declares no members of its own, so all mapping behaviour comes from TDataTypesMap; it serves
	/// as a common base type for InterBase services.
	/// </summary>
	[TUnitName("Devart.IbDac.IBCServicesUni")]
	public class TCustomIBCDataTypesMap : TDataTypesMap
	{
	}
}
