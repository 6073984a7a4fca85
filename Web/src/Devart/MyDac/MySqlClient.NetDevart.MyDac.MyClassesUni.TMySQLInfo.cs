/*
 * Provides the metaclass that TMySQLCommand's GetSQLInfoClass hands to shared command code. kx's
 * static constructor publishes one instance in aha, the instance constructor records TMySQLInfo
 * and its TSQLInfo parent metaclass, and the creation override returns a new TMySQLInfo.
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
    public partial class TMySQLInfo : Devart.Dac.TSQLInfo
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class kx : Devart.Dac.TSQLInfo.__n04f7c510531a3525211ca975
        {
            /// <summary>
            /// Metaclass for the MySQL SQL info helper.
            /// </summary>
            public kx() :
                base()
            {
                FInstanceTypeHandle = typeof(Devart.MyDac.TMySQLInfo).TypeHandle;
                // Chains this metaclass to the TSQLInfo metaclass, so it ranks as a subclass of
                // it.
                FClassParent = Devart.Dac.TSQLInfo.__n04f7c510531a3525211ca975.__nb235c1e93c71e7796b98d39c;
            }
            
            /// <summary>
            /// Stores aha, which TMySQLCommand's GetSQLInfoClass returns.
            /// </summary>
            static kx()
            {
                // When GetSQLInfoClass reads aha, this static constructor runs first, so the value
                // is set by then.
                aha = new Devart.MyDac.TMySQLInfo.kx();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TMySQLInfo).TypeHandle);
            }

            /// <summary>
            /// Creates a TMySQLInfo with no arguments.
            /// </summary>
            public override object __n44d8890f883820620ec58307()
            {
                return new Devart.MyDac.TMySQLInfo();
            }
            
        }
    }
}
