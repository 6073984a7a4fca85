/*
 * Supplies the metaclass through which TMySQLCommand's GetTableInfoClass makes shared command code
 * create MySQL table info entries. ld's static constructor publishes one instance in ahf, and its
 * creation override builds a TMyTableInfo for a given owning TCRTablesInfo.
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
    public partial class TMyTableInfo : Devart.Dac.TCRTableInfo
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class ld : Devart.Dac.TCRTableInfo.__n70839da1c91b10f6441df297
        {
            /// <summary>
            /// Metaclass for MySQL table info.
            /// </summary>
            public ld() :
                base()
            {
                FInstanceTypeHandle = typeof(Devart.MyDac.TMyTableInfo).TypeHandle;
                // Parents this metaclass to the TCRTableInfo metaclass, matching the class
                // inheritance.
                FClassParent = Devart.Dac.TCRTableInfo.__n70839da1c91b10f6441df297.__nb235c1e93c71e7796b98d39c;
            }
            
            /// <summary>
            /// Stores ahf, which GetTableInfoClass returns.
            /// </summary>
            static ld()
            {
                ahf = new Devart.MyDac.TMyTableInfo.ld();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TMyTableInfo).TypeHandle);
            }

            /// <summary>
            /// Creates a table info object attached to its owning collection.
            /// </summary>
            public override object __n44d8890f883820620ec58307(Devart.Dac.TCRTablesInfo Owner)
            {
                // Owner is passed through unchanged. Overriding the base method is what makes
                // creation through GetTableInfoClass yield TMyTableInfo rather than the base
                // class.
                return new Devart.MyDac.TMyTableInfo(Owner);
            }
            
        }
    }
}
