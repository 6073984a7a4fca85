// OraNetUni: the provider's Direct mode, in which it would speak Oracle's network protocol itself
// instead of calling the client library. That protocol layer is not part of this build: InitNet
// refuses Direct mode with an error that says so, and FreeNet has nothing to release.
namespace OraNetUni.Units
{
    public sealed partial class OraNetUni
    {
        public static void InitNet()
        {
            throw new Devart.Odac.EOraError(0, "Direct mode is not available: the Oracle network protocol layer is not part of this build; connect through the Oracle client (Direct = False)", null);
        }

        public static void FreeNet()
        {
        }
    }
}
