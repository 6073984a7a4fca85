// Devart.Odac: asynchronous calls of a connection (RunThread): the method to run and the one that
// receives its end (TMethodDesc), and the thread that runs them (TMethodThread).
namespace Devart.Odac
{
    using System;
    using Borland.Vcl;

    public partial class TMethodDesc
    {
        internal static TMethodDescClass aag;
        public TRunMethod RunMethod;
        public TEndMethod EndMethod;
        /// <summary>The window the end is reported through (OraClassesUni.hODACWindow).</summary>
        public uint hWindow;

        public TMethodDesc()
        {
        }
    }

    /// <summary>
    /// Runs a TMethodDesc: RunMethod, then EndMethod with the exception RunMethod raised (null when
    /// it ended normally). There is no message window in a server process, so EndMethod runs on
    /// this thread.
    /// </summary>
    internal partial class TMethodThread
    {
        internal static TMethodThreadClass aaf;
        internal readonly TMethodDesc FMethodDesc;

        public TMethodThread(TMethodDesc MethodDesc, bool CreateSuspended) : base(true)
        {
            FMethodDesc = MethodDesc;
            FreeOnTerminate = true;
            if (!CreateSuspended)
                Resume();
        }

        protected internal override void Execute()
        {
            Exception error = null;
            try
            {
                if (FMethodDesc.RunMethod != null)
                    FMethodDesc.RunMethod();
            }
            catch (Exception E)
            {
                error = E;
            }
            if (FMethodDesc.EndMethod != null)
                FMethodDesc.EndMethod(error);
        }
    }
}
