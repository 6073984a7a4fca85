/*
 * Describes TMySQLConnection to shared connection code. One la instance, published in ahd by its
 * static constructor, holds the runtime type and the TCRConnection metaclass as its parent, and
 * its creation override builds a TMySQLConnection for callers that hold only the metaclass.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Data.Common;
using Borland.Vcl;
using Devart.Dac;

namespace Devart.MyDac
{
    [Borland.Delphi.TUnitName("Devart.MyDac.MyClassesUni")]
    public partial class TMySQLConnection : Devart.Dac.TCRConnection
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class la : Devart.Dac.TCRConnection.__nbc6aaa1ce336c8605f8503d2
        {
            /// <summary>
            /// Metaclass for MySQL connections.
            /// </summary>
            public la() :
                base()
            {
                FInstanceTypeHandle = typeof(Devart.MyDac.TMySQLConnection).TypeHandle;
                FClassParent = Devart.Dac.TCRConnection.__nbc6aaa1ce336c8605f8503d2.__nb235c1e93c71e7796b98d39c;
            }
            
            /// <summary>
            /// Stores the shared instance in ahd.
            /// </summary>
            static la()
            {
                // Set before the connection type's static constructor is run, so that constructor
                // already finds ahd assigned.
                ahd = new Devart.MyDac.TMySQLConnection.la();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TMySQLConnection).TypeHandle);
            }

            /// <summary>
            /// Creates a TMySQLConnection with no arguments.
            /// </summary>
            public override object __n44d8890f883820620ec58307()
            {
                // Because this overrides the base method, creating through a TCRConnection
                // metaclass yields a MySQL connection.
                return new Devart.MyDac.TMySQLConnection();
            }
            
        }
    }
}
