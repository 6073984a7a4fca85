/*
 * Gives the Oracle dump processor a static constructor that runs the OraServicesUni unit
 * initializer before the type is first used; the constructor only hands its owning TDADump to the
 * base class.
 */
#pragma warning disable 108
#pragma warning disable 162
namespace Devart.Odac {
    using System.ComponentModel.Design;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac;

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraServicesUni")]
    public partial class TCustomOraDumpProcessor : Devart.Dac.TDADumpProcessor {
        
        /// <summary>
        /// Runs the OraServicesUni unit initializer before the type is first used.
        /// </summary>
        static TCustomOraDumpProcessor() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Odac.Units.OraServicesUni).TypeHandle);
        }
        
        public TCustomOraDumpProcessor(Devart.Dac.TDADump Owner) : 
                base(Owner) {
        }
    }
}
