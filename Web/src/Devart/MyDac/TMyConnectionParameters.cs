/*
 * Carries the MySQL-specific connection settings, such as database, port, charset, protocol, SSL
 * files and embedded-server lines, on top of the base connection parameters. SetProp fills fields
 * from numeric property ids. AssignTo copies them to another instance. Equals decides whether two
 * parameter sets match. ConnectParamsToString adds the port and database to the base text. The
 * embedded-parameter list is created in the constructor and freed in Destroy, so it lives exactly
 * as long as this object.
 */
namespace Devart.MyDac
{
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	using Borland.Delphi;
	using Borland.Delphi.Units;
	
	using Borland.Vcl;
	using Borland.Vcl.Units;
	using Borland.Vcl.Design;
	using Devart.Dac;
	using Devart.Dac.Units;
	using Devart.MyDac.Units;
	
		[TUnitName("Devart.MyDac.MyConnectionPoolUni")]
	public partial class TMyConnectionParameters : TCRConnectionParameters
	{
		static TMyConnectionParameters()
		{
			RuntimeHelpers.RunClassConstructor(typeof(MyConnectionPoolUni).TypeHandle);
		}

		/// <summary>
		/// Owned list created in the constructor; the setter and AssignTo replace its contents,
		/// never the instance.
		/// </summary>
		protected internal TStrings FEmbParams;
		
		public string Database;
		
		public int Port;

		public int ConnectionTimeout;

		public bool Compress;
		
		public bool UseUnicode;
		
		public string Charset;
		public TMyProtocol Protocol;
		
		public bool Embedded;
		public bool Direct;
		
		/// <summary>
		/// These four values are compared in Equals only when Protocol is mpSSL.
		/// </summary>
		public string SSL_Chipher;
		public string SSL_CA;
		public string SSL_Key;
		public string SSL_Cert;

		protected internal void SetEmbParams(TStrings Value) { FEmbParams.Assign(Value); }

		/// <summary>
		/// Copies the MySQL fields only when Dest is a TMyConnectionParameters, then always lets
		/// the base copy its own fields.
		/// </summary>
		protected internal override void AssignTo(MarshalByRefObject Dest)
		{
			if (Dest is TMyConnectionParameters)
			{
				(Dest as TMyConnectionParameters).Database = Database;
				(Dest as TMyConnectionParameters).Port = Port;
				(Dest as TMyConnectionParameters).ConnectionTimeout = ConnectionTimeout;
				(Dest as TMyConnectionParameters).Compress = Compress;
				(Dest as TMyConnectionParameters).UseUnicode = UseUnicode;
				(Dest as TMyConnectionParameters).Charset = Charset;
				(Dest as TMyConnectionParameters).Protocol = Protocol;
				(Dest as TMyConnectionParameters).Embedded = Embedded;
				(Dest as TMyConnectionParameters).Direct = Direct;
				(Dest as TMyConnectionParameters).SSL_Chipher = SSL_Chipher;
				(Dest as TMyConnectionParameters).SSL_CA = SSL_CA;
				(Dest as TMyConnectionParameters).SSL_Key = SSL_Key;
				(Dest as TMyConnectionParameters).SSL_Cert = SSL_Cert;
				(Dest as TMyConnectionParameters).EmbParams.Assign(EmbParams);
			}
			// Runs for any destination type, so a non-MySQL Dest still receives the base
			// parameters.
			base.AssignTo(Dest);
		}

		/// <summary>
		/// Example: base text plus Port 3306 and Database "shop" gives
		/// "...Port=3306\rDatabase=shop\r", with carriage returns as separators.
		/// </summary>
		protected internal override string ConnectParamsToString() { string __result = default(string); __result = base.ConnectParamsToString() + MemUtils._Format("Port=%d\rDatabase=%s\r", new object[] { Port, Database }); return __result; }

		[Browsable(false)]
		public TStrings EmbParams { get { TStrings __result = default(TStrings); __result = FEmbParams; return __result; } set { SetEmbParams(value); } }

		public TMyConnectionParameters() : base()
		{
			FEmbParams = new TStringList();
		}

		/// <summary>
		/// The Disposed_ flag makes a second Destroy call do nothing, so the list is freed once.
		/// </summary>
		public override void Destroy()
		{
			if (!Disposed_)
			{
				FEmbParams.Free();
				base.Destroy();
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Starts from the base result. Database is compared with AnsiCompareText, and the SSL
		/// fields only under mpSSL. EmbParams is never compared. A non-MySQL Obj keeps the base
		/// result.
		/// </summary>
		public override bool Equals(TCRConnectionParameters Obj) { bool __result = base.Equals(Obj); if (__result && Obj is TMyConnectionParameters)
				__result = SysUtils.AnsiCompareText((Obj as TMyConnectionParameters).Database, Database) == 0 && (Obj as TMyConnectionParameters).Port == Port && (Obj as TMyConnectionParameters).ConnectionTimeout == ConnectionTimeout && (Obj as TMyConnectionParameters).Compress == Compress && (Obj as TMyConnectionParameters).UseUnicode == UseUnicode && Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747((Obj as TMyConnectionParameters).Charset, Charset) == 0 && (Obj as TMyConnectionParameters).Protocol == Protocol && (Obj as TMyConnectionParameters).Embedded == Embedded && (Obj as TMyConnectionParameters).Direct == Direct && (Protocol != TMyProtocol.mpSSL || (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747((Obj as TMyConnectionParameters).SSL_Chipher, SSL_Chipher) == 0 && Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747((Obj as TMyConnectionParameters).SSL_CA, SSL_CA) == 0 && Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747((Obj as TMyConnectionParameters).SSL_Key, SSL_Key) == 0 && Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747((Obj as TMyConnectionParameters).SSL_Cert, SSL_Cert) == 0)); return __result; }

		/// <summary>
		/// Returns true for every id handled here; unknown ids return whatever the base SetProp
		/// returns.
		/// </summary>
		public override bool SetProp(int Prop, [In] [Variant] object Value) { bool __result = default(bool); __result = true;
  switch (Prop)
  {
    // Ids 38, 39 and 1001 are matched as literal numbers rather than named constants.
    case 38:
      Database = Convert.ToString(Value);
      break;
    case 39:
      Port = Convert.ToInt32(Value);
      break;
    case 1000 + 1:
      ConnectionTimeout = Convert.ToInt32(Value);
      break;
    case MyClassesUni.prCompress:
      Compress = Convert.ToBoolean(Value);
      break;
    case MyClassesUni.prCharset:
      Charset = Convert.ToString(Value);
      break;
    case MyClassesUni.prProtocol:
      // A direct cast, so Value must hold a boxed TMyProtocol; other types throw
      // InvalidCastException.
      Protocol = (TMyProtocol)Value;
      break;
    case MyClassesUni.prUseUnicode:
      UseUnicode = Convert.ToBoolean(Value);
      break;
    case MyClassesUni.prEmbParams:
      // Trimmed text is assigned to Text, which splits it into one list entry per line.
      FEmbParams.Text = SysUtils.Trim(Convert.ToString(Value));
      break;
    case MyClassesUni.prSSL_Chipher:
      SSL_Chipher = Convert.ToString(Value);
      break;
    case MyClassesUni.prSSL_CA:
      SSL_CA = Convert.ToString(Value);
      break;
    case MyClassesUni.prSSL_Key:
      SSL_Key = Convert.ToString(Value);
      break;
    case MyClassesUni.prSSL_Cert:
      SSL_Cert = Convert.ToString(Value);
      break;
    case MyClassesUni.prEmbedded:
      Embedded = Convert.ToBoolean(Value);
      break;
    case MyClassesUni.prDirect:
      Direct = Convert.ToBoolean(Value);
      break;
    default:
      __result = base.SetProp(Prop, Value);
      break;
  }
 return __result; }
	}
}
