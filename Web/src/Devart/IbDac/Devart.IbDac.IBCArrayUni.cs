/*
 * Byte-backed enum with two members, adGDS (0) and adGDS7 (1).
 */
namespace Devart.IbDac {
  using Borland.Delphi;
  using Borland.Delphi.Units;
  using Devart.Dac.Units;
  
  
  [TUnitName("Devart.IbDac.IBCArrayUni")]
  public enum TARRAYDESCType : byte {
    
    adGDS,
    
    adGDS7,
  }
}
