/*
 * Supplies SQL Server specifics: TMSSqlFormatter quotes identifiers with square brackets and takes
 * its function and macro tables from the unit. TMSConnectDialogService records provider and
 * authentication through SetProp and derives from them which connect dialog fields are enabled.
 * Each static constructor forces the unit's class initializer to run first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Devart.Dac;
using Devart.Sdac;
using Devart.UniDac;

namespace Devart.UniDac.SQLServer
{
	#region Base classes

	#region TMSSqlFormatter

	[TUnitName("Devart.UniDac.SQLServer.SQLServerUniProvider")]
	public partial class TMSSqlFormatter : TUniSqlFormatter
	{
		protected internal override char LeftQuote()
		{
			return '\x5b';
		}

		protected internal override char RightQuote()
		{
			return '\x5d';
		}

		public TMSSqlFormatter()
			: base()
		{
			FFunctions = Units.SQLServerUniProvider.MSFunctions;
			FPredefinedMacros = Units.SQLServerUniProvider.MSMacros;
		}

		static TMSSqlFormatter()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Units.SQLServerUniProvider).TypeHandle);
		}
	}
	#endregion TMSSqlFormatter

	#region TMSConnectDialogService

	[TUnitName("Devart.UniDac.SQLServer.SQLServerUniProvider")]
	public partial class TMSConnectDialogService : TConnectDialogService
	{
		internal TOLEDBProvider FProvider;
		internal TMSAuthentication FAuthentication;

		public override bool SetProp(int Prop, [In] [Variant] object Value) // virtual;
		{
			bool Result = true;
			int P = Prop;
			// Property 1002 sets the authentication and 1028 the provider, both cast from an
			// integer value; these return true, and other properties go to the base class.
			if (P == /*Ord*/(1002))
			{
				{
					FAuthentication = (TMSAuthentication)(Convert.ToInt32(Value));
				}
			}
			else if (P == /*Ord*/(1028))
			{
				{
					FProvider = (TOLEDBProvider)(Convert.ToInt32(Value));
				}
			}
			else
			{
				Result = base.SetProp(Prop, Value);
			}
			return Result;
		}

		public override bool UseDatabaseHistory() // virtual;
		{
			bool Result = FProvider == (TOLEDBProvider.prCompact);
			return Result;
		}

		public override bool UsernameEnabled() // virtual;
		{
			// Username is disabled for the compact provider or for Windows authentication; for
			// example, compact with server authentication still gives false.
			bool Result = (((int)FProvider == (int)TOLEDBProvider.prCompact) || ((int)FAuthentication == (int)TMSAuthentication.auWindows)) == false;
			return Result;
		}

		public override bool PasswordEnabled() // virtual;
		{
			// Password is disabled only for a non-compact provider with Windows authentication, so
			// the compact provider always enables it.
			bool Result = ((int)FProvider != (int)TOLEDBProvider.prCompact && (int)FAuthentication == (int)TMSAuthentication.auWindows) == false;
			return Result;
		}

		public override bool ServerEnabled() // virtual;
		{
			// The server field is enabled for every provider except compact.
			bool Result = !((int)FProvider == (int)TOLEDBProvider.prCompact);
			return Result;
		}

		public TMSConnectDialogService()
			: base()
		{
		}

		static TMSConnectDialogService()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Units.SQLServerUniProvider).TypeHandle);
		}
	}
	#endregion TMSConnectDialogService

	#endregion Base classes
}

namespace Devart.Sdac
{
	#region ancestors

	#region TCustomMSDataTypesMap

	[TUnitName("Devart.Sdac.MSServicesUni")]
	public partial class TCustomMSDataTypesMap : TDataTypesMap
	{
		public TCustomMSDataTypesMap()
			: base()
		{
		}

		static TCustomMSDataTypesMap()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Units.MSServicesUni).TypeHandle);
		}
	}
	#endregion TCustomMSDataTypesMap

	#endregion ancestors
}
