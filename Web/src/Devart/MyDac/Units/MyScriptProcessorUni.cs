/*
 * Runs the script-processor unit's static setup: the static constructor calls __Init, whose body
 * is empty, and UnitTypes names TMyScriptProcessor.
 */
using Devart.Dac.Units;
namespace Devart.MyDac.Units
{
    public sealed class MyScriptProcessorUni
    {
        static MyScriptProcessorUni()
        {
            __Init();
        }
        private static class UnitTypes
        {
            private static TMyScriptProcessor TMyScriptProcessor;
        }

        public static void __Init()
        {
        }
    }
}
