/*
 * Applies InterBase script directives to a universal connection or script by writing them as
 * InterBase-prefixed SpecificOptions entries. It also creates or drops databases through the
 * low-level GDS connection.
 */
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac;
using Devart.Dac.Units;
using Devart.IbDac;
using Devart.IbDac.Units;

namespace Devart.UniDac.InterBase
{
  [TUnitNameAttribute("Devart.UniDac.InterBase.InterBaseUniProvider")]
  public partial class TUniIBCScriptProcessor : TCustomIBCScriptProcessor
  {
	protected internal override void  SetAutoDDL(bool Value)
	{
		((TUniScript)FOwner).SpecificOptions.set_Values("InterBase.AutoDDL", SysUtils.BoolToStr(Value, true)
		 );
	}
	 
	/// <summary>
	/// A value with a server part is split into server, protocol and database; the protocol option
	/// stores the enum name minus its first character. A value without one is used whole as the
	/// database, in the variable User.
	/// </summary>
	protected internal override void  SetDatabase(Devart.Dac.TCustomDAConnection Connection, [System.Runtime.InteropServices.In] string Value)
	{
		string DatabaseName = default(string);
		_TIBCProtocol Protocol = default(_TIBCProtocol);
		string User = default(string);
		if (IBCClassesUni.GetDBNamePos(Value) > 0)
		{
			IBCClassesUni.ParseDatabaseName(Value, ref DatabaseName, ref Protocol, ref User);
			Connection.Server = DatabaseName;
			(Connection as TUniConnection).SpecificOptions.set_Values("InterBase.Protocol", TypInfo.GetEnumName(typeof(_TIBCProtocol), (byte)Protocol)
			  .Substring(1));
		}
		else
			User = Value;
		(Connection as TUniConnection).Database = User;
	}
	 
	protected internal override void  SetRole(Devart.Dac.TCustomDAConnection Connection, [System.Runtime.InteropServices.In] string Value)
	{
		(Connection as TUniConnection).SpecificOptions.set_Values("InterBase.Role", Value);
	}
	 
	protected internal override void  SetCharset(Devart.Dac.TCustomDAConnection Connection, [System.Runtime.InteropServices.In] string Value)
	{
		(Connection as TUniConnection).SpecificOptions.set_Values("InterBase.Charset", Value);
	}
	 
	protected internal override void  SetSQLDialect(Devart.Dac.TCustomDAConnection Connection, int Value)
	{
		(Connection as TUniConnection).SpecificOptions.set_Values("InterBase.SQLDialect", SysUtils.IntToStr(Value));
	}
	 
	/// <summary>
	/// The low-level connection is created first, so the server and parameters can be set on it
	/// before the database is created; each line of Params becomes one parameter.
	/// </summary>
	protected internal override void  CreateDatabase(Devart.Dac.TCustomDAConnection Connection, [System.Runtime.InteropServices.In] string Params)
	{
		TDBAccessUtils.CreateIConnection(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, Connection);
		TGDSConnection GDSConnection = TDBAccessUtils.GetIConnection(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, Connection) as TGDSConnection;
		GDSConnection.SetServer(Connection.Server);
		TStringList ConnParams = new TStringList();
		try
		{
			ConnParams.Text = Params;
			GDSConnection.SetParams(ConnParams);
		}
		finally
		{
			// The parameter list is freed even if SetParams raises.
			ConnParams.Free();
		}
		GDSConnection.CreateDatabase();
	}
	 
	protected internal override void  DropDatabase(Devart.Dac.TCustomDAConnection Connection)
	{
		TGDSConnection GDSConnection;
		// Dropping requires an open connection and raises a database error otherwise.
		if (!Connection.Connected)
			Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(DAConsts), "Devart.Dac.DAConsts:SConnectionIsClosed"), null);
		// The transaction is disconnected before the drop.
		TDBAccessUtils.DisconnectTransaction(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, Connection);
		GDSConnection = TDBAccessUtils.GetIConnection(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, Connection) as 
		  TGDSConnection;
		GDSConnection.DropDatabase();
	}

	public TUniIBCScriptProcessor(Devart.Dac.TDAScript Owner) : base(Owner)
	{
	}
  }
}
