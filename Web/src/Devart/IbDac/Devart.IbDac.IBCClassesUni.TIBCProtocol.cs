/*
 * Byte-backed enum of three network transports, numbered by position: _TCP 0, _NetBEUI 1, _SPX 2.
 */
namespace Devart.IbDac {
    #pragma warning disable 1591

    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCClassesUni")]
    public enum _TIBCProtocol : byte {
        
        _TCP,
        
        _NetBEUI,
        
        _SPX,
    }

        #pragma warning restore 1591
}
