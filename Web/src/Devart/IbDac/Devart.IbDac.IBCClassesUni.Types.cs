/*
 * Declares an event callback that receives an event name and a count, plus two byte-backed enums
 * whose members are numbered from 0 in declared order.
 */
namespace Devart.IbDac {
  using Borland.Delphi;
  using Borland.Delphi.Units;
  using Borland.Vcl.Units;
  using Devart.Dac.Units;
  using System;
  
  
  [TUnitName("Devart.IbDac.IBCClassesUni")]
  public delegate void TGDSAlerterEventCallback(String EventName, Int32 EventCount);
  
  [TUnitName("Devart.IbDac.IBCClassesUni")]
  public enum TIBCIsolationLevel : byte {
    
    iblSnapshot,
    
    iblReadCommitted,
    
    iblReadOnlyReadCommitted,
    
    iblTableStability,
    
    iblReadOnlyTableStability,
    
    /// <summary>
    /// iblCustom is the last member, with value 5.
    /// </summary>
    iblCustom,
  }
  
  [TUnitName("Devart.IbDac.IBCClassesUni")]
  public enum TXSQLVARType : byte {
    
    vtGDS,
    
    vtGDS7,
  }
}
