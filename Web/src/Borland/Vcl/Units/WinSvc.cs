/*
 * Forces the System and Windows static constructors to run before its own empty Init, so those
 * units are set up first whenever this class is first used.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace Borland.Vcl.Units
{
    internal sealed class WinSvc
    {
        static WinSvc()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
            Init();
        }

        internal static void Init()
        {
        }
    }
}
