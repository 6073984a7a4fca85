/*
 * Nested class kz stands for TMyLocalConnectionPool at run time and is chained under the base
 * local pool's class object. Through its two-argument factory override it builds pools bound to a
 * pool manager and a set of connection parameters.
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
    [Borland.Delphi.TUnitName("Devart.MyDac.MyConnectionPoolUni")]
    public partial class TMyLocalConnectionPool : Devart.Dac.TCRLocalConnectionPool
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class kz : Devart.Dac.TCRLocalConnectionPool.__n964de598c86efd60596b4fe6
        {
            public kz() :
                base()
            {
                FInstanceTypeHandle = typeof(Devart.MyDac.TMyLocalConnectionPool).TypeHandle;
                FClassParent = Devart.Dac.TCRLocalConnectionPool.__n964de598c86efd60596b4fe6.__nb235c1e93c71e7796b98d39c;
            }
            
            static kz()
            {
                // ahc is assigned before TMyLocalConnectionPool's static constructor is forced, so
                // the field is set during that initialisation.
                ahc = new Devart.MyDac.TMyLocalConnectionPool.kz();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TMyLocalConnectionPool).TypeHandle);
            }

            /// <summary>
            /// Overrides the base factory, so code that holds only the base class object still gets
            /// a TMyLocalConnectionPool. Both arguments go straight to its constructor without
            /// checks here.
            /// </summary>
            public override object __n44d8890f883820620ec58307(Devart.Dac.TCRConnectionPoolManager Manager, Devart.Dac.TCRConnectionParameters ConnectionParameters)
            {
                object Result = new Devart.MyDac.TMyLocalConnectionPool(Manager, 
                    ConnectionParameters);
                return Result;
            }
            
        }
    }
}
