// The unit Global of the UniDAC page's program (Web/Units/Web.cs runs it before the page's unit):
// the unit of the program's application class. Only its initialization is called.
namespace Global.Units
{
    using System.Runtime.CompilerServices;

    public sealed class Global
    {
        static Global()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            InitializeUnit();
        }

        public static void InitializeUnit()
        {
        }
    }
}
