/*
 * Defines the exception raised for client library errors. Besides the base code and message, it
 * carries the library's error number, a separate SQL error message and an optional sender
 * component. It classifies an error as fatal or as a key violation by comparing that number with
 * fixed codes.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Devart.Dac;
using Devart.IbDac.Units;


namespace Devart.IbDac
{
    #region EIBCError
    [TUnitName("Devart.IbDac.IBCErrorUni")]
    public partial class EIBCError : EDAError, IDisposable
    {
        internal string FSQLErrorMsg;
        internal int FErrorNumber;
        internal Component FSender;
        protected internal bool Disposed_;

        /// <summary>
        /// ErrorCode goes to the base and is also stored in FErrorCode; TGDSTransaction.IBCError
        /// passes the SQL code here and the library's own code as ErrorNumber.
        /// </summary>
        public EIBCError(int ErrorCode, int ErrorNumber, string ErrorMsg, string SQLErrorMsg)
        : base(ErrorCode, ErrorMsg)
        {
            FSQLErrorMsg = SQLErrorMsg;
            FErrorNumber = ErrorNumber;
            FErrorCode = ErrorCode;
            FSender = null;
        }

        /// <summary>
        /// Only sets the flag; no resources are released.
        /// </summary>
        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Returns true only for the three listed error numbers; the first argument is never read.
        /// </summary>
        [TMethod(4u)]
        public static bool IsFatalError(jk Self, int ErrorNumber)
        {
            switch (ErrorNumber)
            {
                case 335544648:
                case 335544721:
                case 335544741:
                    return true;
            }
            return false;
        }

        public override bool IsFatalError()
        {
            // Tests ErrorNumber, not the base ErrorCode.
            return IsFatalError(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc(this) as jk, ErrorNumber);
        }

        public override bool IsKeyViolation()
        {
            return ErrorNumber == 335544665;
        }

        [Browsable(false)]
        public string SQLErrorMsg
        {
        get
        {
            return FSQLErrorMsg;
        }
        }

        [Browsable(false)]
        public int ErrorNumber
        {
        get
        {
            return FErrorNumber;
        }
        }

        [Browsable(false)]
        public Component Sender
        {
        get
        {
            return FSender;
        }
        set
        {
            FSender = value;
        }
        }

        /// <summary>
        /// Forces the IBCErrorUni type initializer to run before this type is first used.
        /// </summary>
        static EIBCError()
        {
            RuntimeHelpers.RunClassConstructor(typeof(IBCErrorUni).TypeHandle);
        }

    }
    #endregion

}
