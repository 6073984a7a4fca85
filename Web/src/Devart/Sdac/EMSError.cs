/*
 * Gives EMSError a class-reference object, hw, whose parent is EOLEDBError's reference (hu.aea).
 * Its two factories match EMSError's two constructors: one builds the error from SQL Server's
 * SSERRORINFO, the other from a bare error code and message.
 */
namespace Devart.Sdac
{
	using Devart.Dac;
	using Borland.Vcl;
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public partial class EMSError : EOLEDBError
	{
		#region Отсутствующие члены EMSError
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class hw : Devart.Sdac.EOLEDBError.hu
		{
			public hw()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.EMSError).TypeHandle;
				FClassParent = Devart.Sdac.EOLEDBError.hu.aea;
			}

			static hw()
			{
				Devart.Sdac.EMSError.aec = new Devart.Sdac.EMSError.hw();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.EMSError).TypeHandle);
			}

			/// <summary>
			/// The new error takes its ErrorCode from pServerErrorInfo.lNative and keeps
			/// OLEDBErrorCode separate. A null server or procedure name becomes an empty string.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307([System.Runtime.InteropServices.In] Devart.Sdac.SSERRORINFO pServerErrorInfo, int OLEDBErrorCode, string Msg)
			{
				return new Devart.Sdac.EMSError(pServerErrorInfo, OLEDBErrorCode, Msg);
			}


			public virtual object __n44d8890f883820620ec58307(int ErrorCode, string Msg)
			{
				return new Devart.Sdac.EMSError(ErrorCode, Msg);
			}


		}
#endregion
		#endregion
	}
}
