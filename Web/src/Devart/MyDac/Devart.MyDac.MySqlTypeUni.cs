/*
 * Byte-backed enum of fourteen column types listed alphabetically, so ordinals follow name order,
 * from mtBigInt 0 to mtYear 13. Adding a type in alphabetical place would renumber every type
 * after it.
 */
namespace Devart.MyDac {
    #pragma warning disable 1591

    
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MySqlTypeUni")]
    public enum TMySqlType : byte {
        
        mtBigInt,
        
        mtBlob,
        
        mtChar,
        
        mtDate,
        
        mtDateTime,
        
        mtDouble,
        
        mtFloat,
        
        mtInt,
        
        mtSmallInt,
        
        mtText,
        
        mtTime,
        
        mtTinyInt,
        
        mtVarChar,
        
        mtYear,
    }

    #pragma warning restore 1591
}
