/*
 * Provides error-code constants and two helpers that turn an error into a thrown exception. The
 * static constructor first forces the class constructors of the units this one depends on to run,
 * then calls the empty InitializeUnit. RaiseError throws a plain Exception, while RaiseIBCError
 * throws EIBCError carrying both codes and both messages.
 */
using System;
using System.Runtime.CompilerServices;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using Devart.Dac.Units;

namespace Devart.IbDac.Units
{
	public sealed class IBCErrorUni
	{
		public static void InitializeUnit()
		{
		}
		
		private class ErrorHolder
		{
			private EIBCError EIBCError = null;
		}
		
		/// <summary>
		/// RunClassConstructor runs each type's static constructor at most once, so these
		/// dependency units are initialized in this listed order before this unit's own
		/// initialization.
		/// </summary>
		static IBCErrorUni()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.MemUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.DBAccess).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.Units.IBCCallUni).TypeHandle);
			InitializeUnit();
		}
		
		public const uint isc_integ_fail = 335544342;
		public const uint isc_no_dup = 335544349;
		public const uint isc_unique_key_violation = 335544665;
		public const uint isc_deadlock = 335544336;
		public const uint isc_lock_conflict = 335544345;
		public const uint isc_segment = 335544366;
		public const uint isc_network_error = 335544721;
		public const uint isc_lost_db_connection = 335544741;
		public const uint isc_conn_lost = 335544648;
		
		/// <summary>
		/// Always throws, so a call never returns normally to its caller.
		/// </summary>
		public static void RaiseError(string Msg)
		{
			throw new Exception(Msg);
		}
		
		/// <summary>
		/// Always throws, passing all four arguments unchanged to the EIBCError constructor.
		/// </summary>
		public static void RaiseIBCError(int ErrorCode, int ErrorNumber, string ErrorMsg, string SQLErrorMsg)
		{
			throw new EIBCError(ErrorCode, ErrorNumber, ErrorMsg, SQLErrorMsg);
		}
	}
}
