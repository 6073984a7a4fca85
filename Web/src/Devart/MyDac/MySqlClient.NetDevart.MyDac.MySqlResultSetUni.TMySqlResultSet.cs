/*
 * Nested class ko stands for TMySqlResultSet at run time and keeps one shared instance in agr. It
 * offers three factory overloads that create a result set: with no arguments, from a session
 * alone, or from a session plus field descriptions and a result bind.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using Borland.Vcl;
using System.Data.Common;

namespace Devart.MyDac
{
    [Borland.Delphi.TUnitName("Devart.MyDac.MySqlResultSetUni")]
    public partial class TMySqlResultSet : System.IDisposable
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class ko : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            public ko() :
                base()
            {
                FInstanceTypeHandle = typeof(Devart.MyDac.TMySqlResultSet).TypeHandle;
            }
            
            static ko()
            {
                agr = new Devart.MyDac.TMySqlResultSet.ko();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TMySqlResultSet).TypeHandle);
            }

            /// <summary>
            /// The session goes to the constructor as given; nothing here checks it for null.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(Devart.MyDac.TMySqlSession session)
            {
                return new Devart.MyDac.TMySqlResultSet(session);
            }

            /// <summary>
            /// fieldCount is passed separately from fields, and nothing here checks it against
            /// fields.Length. All four arguments go to the constructor unchecked.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(Devart.MyDac.TMySqlSession session,
                Devart.MyDac.TMySqlFieldInfo[] fields, int fieldCount, Devart.MyDac.TMySqlBinds resultBind)
            {
                object Result = new Devart.MyDac.TMySqlResultSet(session, 
                    fields, fieldCount, resultBind);
                return Result;
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                return new Devart.MyDac.TMySqlResultSet();
            }
            
        }
    }
}
