/*
 * Byte-backed two-member enum with no explicit values, so _gmInsert is 0 and _gmPost is 1.
 */
namespace Devart.IbDac {
    #pragma warning disable 1591

    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCServicesUni")]
    public enum _TGeneratorMode : byte {
        
        _gmInsert,

        _gmPost,
    }

        #pragma warning restore 1591
}
