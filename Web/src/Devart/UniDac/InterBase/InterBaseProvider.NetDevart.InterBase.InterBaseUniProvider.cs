/*
 * Nested class kh stands for TIBCConnectDialogService at run time. Its instance constructor
 * records that type and links to the base connect-dialog service's class object. Its static
 * constructor stores the one shared instance in agk, and its factory override returns a new
 * TIBCConnectDialogService.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Data.Common;
using Borland.Vcl;
using Devart.Dac;
using System.Data.Sql;

namespace Devart.UniDac.InterBase
{
    [Borland.Delphi.TUnitName("Devart.UniDac.InterBase.InterBaseUniProvider")]
    public partial class TIBCConnectDialogService : Devart.UniDac.TConnectDialogService
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class kh : Devart.UniDac.TConnectDialogService.__n011865f4e060b485209eeffc
        {
            public kh() :
                base()
            {
                FInstanceTypeHandle = typeof(Devart.UniDac.InterBase.TIBCConnectDialogService).TypeHandle;
                FClassParent = Devart.UniDac.TConnectDialogService.__n011865f4e060b485209eeffc.__nb235c1e93c71e7796b98d39c;
            }
            
            static kh()
            {
                // agk is assigned before the outer type's static constructor is forced, so the
                // field is set during that setup.
                agk = new Devart.UniDac.InterBase.TIBCConnectDialogService.kh();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.InterBase.TIBCConnectDialogService).TypeHandle);
            }

            /// <summary>
            /// Because this overrides the base factory, code that creates the service through a
            /// base-typed class object receives the InterBase variant.
            /// </summary>
            public override object __n44d8890f883820620ec58307()
            {
                return new Devart.UniDac.InterBase.TIBCConnectDialogService();
            }
            
        }
    }
}
