/*
 * Gives TMySqlStmt a metaclass whose creation method requires a TMySqlSession, so statements made
 * through it are tied to a session. kw keeps its one shared instance in agz.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using Borland.Vcl;
using System.Data.Common;

namespace Devart.MyDac
{
    [Borland.Delphi.TUnitName("Devart.MyDac.MySqlStmtUni")]
    public partial class TMySqlStmt : System.IDisposable
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class kw : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Metaclass for MySQL statements.
            /// </summary>
            public kw() :
                base()
            {
                // Only the runtime type is recorded; no parent metaclass is set, because the class
                // derives directly from object.
                FInstanceTypeHandle = typeof(Devart.MyDac.TMySqlStmt).TypeHandle;
            }
            
            /// <summary>
            /// Stores the shared instance in agz.
            /// </summary>
            static kw()
            {
                agz = new Devart.MyDac.TMySqlStmt.kw();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TMySqlStmt).TypeHandle);
            }

            /// <summary>
            /// Creates a statement bound to the given session.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(Devart.MyDac.TMySqlSession session)
            {
                // The session is passed on unchanged; a null session is not checked here and
                // reaches the constructor as is.
                return new Devart.MyDac.TMySqlStmt(session);
            }
            
        }
    }
}
