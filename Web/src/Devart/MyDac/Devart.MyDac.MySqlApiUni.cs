/*
 * Declares a callback that receives one piece of log text as a string.
 */
namespace Devart.MyDac {
    #pragma warning disable 1591

    
    [Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MySqlApiUni")]
    public delegate void TMyLogEvent(string Text);

    #pragma warning restore 1591
}
