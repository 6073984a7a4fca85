/*
 * Nested class kr stands for EMySqlException at run time and offers six factory overloads. They
 * create the exception from an error code, from a code and a message, or from a code with format
 * arguments and a message. The other three use the usual Exception forms: no arguments, a message,
 * or a message with an inner exception. Each overload builds and returns the exception without
 * throwing it.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using Borland.Vcl;
using System.Data.Common;

namespace Devart.MyDac
{
    [Borland.Delphi.TUnitName("Devart.MyDac.MySqlErrorsUni")]
    public partial class EMySqlException : System.Exception
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class kr : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            public kr() :
                base()
            {
                // Only the type handle is set; no parent class object is named.
                FInstanceTypeHandle = typeof(Devart.MyDac.EMySqlException).TypeHandle;
            }
            
            static kr()
            {
                agu = new Devart.MyDac.EMySqlException.kr();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.EMySqlException).TypeHandle);
            }

            public virtual object __n44d8890f883820620ec58307(int ErrorCode)
            {
                return new Devart.MyDac.EMySqlException(ErrorCode);
            }

            public virtual object __n44d8890f883820620ec58307(int ErrorCode, string Msg)
            {
                object Result = new Devart.MyDac.EMySqlException(ErrorCode, 
                    Msg);
                return Result;
            }

            /// <summary>
            /// Args comes before Msg here, matching the constructor it calls. A null Args is passed
            /// on unchanged.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(int ErrorCode, object[] Args, string Msg)
            {
                object Result = new Devart.MyDac.EMySqlException(ErrorCode, 
                    Args, Msg);
                return Result;
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                return new Devart.MyDac.EMySqlException();
            }

            public virtual object __n44d8890f883820620ec58307(string message)
            {
                return new Devart.MyDac.EMySqlException(message);
            }

            /// <summary>
            /// innerException is forwarded as given, so a chained cause reaches the new exception.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(string message, System.Exception innerException)
            {
                object Result = new Devart.MyDac.EMySqlException(message, 
                    innerException);
                return Result;
            }
            
        }
    }
}
