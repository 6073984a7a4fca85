/*
 * Declares constants and a static constructor for a sealed class that has no instance members. On
 * first use of the class, the static constructor forces the class constructors of the listed units
 * to run in a fixed order and then calls anb. A nested holder keeps one private static
 * TOraScriptProcessor field.
 */
namespace Devart.Odac.Units {
  using Borland.Delphi;
  using Borland.Vcl;
  using Borland.Vcl.Units;
  using Devart.Dac;
  using Devart.Dac.Units;
  
  
  public sealed class OraScriptProcessorUni {
    
    /// <summary>
    /// ST_NORMAL is a byte with the value 100. The other codes are ushort values numbered
    /// consecutively from 0x100 (256) to 0x105 (261), so none of them collides with ST_NORMAL.
    /// </summary>
    public const byte ST_NORMAL = 100;
    
    public const ushort ST_SQLPLUS = 0x100;
    
    public const ushort ST_IGNORED = 0x101;
    
    public const ushort ST_CONNECT = 0x102;
    
    public const ushort ST_DISCONNECT = 0x103;
    
    public const ushort ST_DEFINE = 0x104;
    
    public const ushort ST_EXECUTE = 0x105;
    
    /// <summary>
    /// RunClassConstructor runs each type's static constructor at most once, so repeating it causes
    /// no re-initialization. This order makes sure the listed units are initialized before anb is
    /// called.
    /// </summary>
    static OraScriptProcessorUni() {
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.MemUtils).TypeHandle);
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.DBAccess).TypeHandle);
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.DAScript).TypeHandle);
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.CRParser).TypeHandle);
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.CRAccess).TypeHandle);
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(OraParserUni).TypeHandle);
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.DAConsts).TypeHandle);
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(OraConstsUni).TypeHandle);
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(OraClassesUni).TypeHandle);
      OraScriptProcessorUni.anb();
    }
    
    public static void anb() {
    }
    
    private static class ProcessorHolder {
      
      private static TOraScriptProcessor TOraScriptProcessor;
    }
  }
}
