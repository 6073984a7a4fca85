/*
 * Byte-backed enums for lock timing, lock kinds, duplicate-key handling and insert statement
 * types, each numbered by position from 0.
 */
namespace Devart.MyDac {
    #pragma warning disable 1591
    
    
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyServicesUni")]
    public enum TLockRecordTypeI : byte {
        
        ilrImmediately,
        
        ilrDelayed,
    }
    
    
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyServicesUni")]
    public enum TLockTypeI : byte {
        
        iltRead,
        
        iltReadLocal,
        
        iltWrite,
        
        iltWriteLowPriority,
    }
    
    /// <summary>
    /// Carries the MyClassesUni unit name, unlike the enums beside it. Its three members line up by
    /// ordinal with _itInsert, _itInsertIgnore and _itReplaceInto.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyClassesUni")]
    public enum _TMyDuplicateKeys : byte {
        
        _dkNone,
        
        _dkIgnore,
        
        _dkReplace,
    }
    
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyServicesUni")]
    public enum _TMyInsertType : byte {
        
        _itInsert,
        
        _itInsertIgnore,
        
        _itReplaceInto,
    }

    #pragma warning restore 1591
}
