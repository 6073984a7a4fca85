/*
 * Provides the metaclass for TMySqlSession, the object that the statement and result set factories
 * take as their session argument. kp keeps one instance in ags and creates sessions with no
 * arguments.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using Borland.Vcl;
using System.Data.Common;

namespace Devart.MyDac
{
    [Borland.Delphi.TUnitName("Devart.MyDac.MySqlSessionUni")]
    public partial class TMySqlSession : System.IDisposable
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class kp : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Metaclass for MySQL sessions.
            /// </summary>
            public kp() :
                base()
            {
                // No parent metaclass is set, unlike the TCR-derived metaclasses, because the
                // session class derives only from object and IDisposable.
                FInstanceTypeHandle = typeof(Devart.MyDac.TMySqlSession).TypeHandle;
            }
            
            /// <summary>
            /// Stores the shared instance in ags.
            /// </summary>
            static kp()
            {
                ags = new Devart.MyDac.TMySqlSession.kp();
                // Runs after ags is set, so the session type's static constructor can already read
                // it.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TMySqlSession).TypeHandle);
            }

            /// <summary>
            /// Creates a TMySqlSession with no arguments.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307()
            {
                return new Devart.MyDac.TMySqlSession();
            }
            
        }
    }
}
