// Stand-in for the Borland RTL of Delphi for .NET: the SyncObjs unit's TEvent and TCriticalSection
// (namespace Borland.Vcl) over .NET's wait handles and monitors.
using System;
using System.Threading;

namespace Borland.Vcl
{
    public enum TWaitResult { wrSignaled, wrTimeout, wrAbandoned, wrError }

    /// <summary>An event that threads wait for; manual-reset events stay signalled until ResetEvent.</summary>
    public class TEvent : IDisposable
    {
        private readonly EventWaitHandle handle;

        public TEvent(IntPtr EventAttributes, bool ManualReset, bool InitialState, string Name, bool UseCOMWait)
        {
            handle = new EventWaitHandle(InitialState, ManualReset ? EventResetMode.ManualReset : EventResetMode.AutoReset);
        }

        public TEvent(IntPtr EventAttributes, bool ManualReset, bool InitialState, string Name)
            : this(EventAttributes, ManualReset, InitialState, Name, false) { }

        public TEvent() : this(IntPtr.Zero, true, false, "", false) { }

        public WaitHandle Handle { get { return handle; } }

        /// <summary>Waits up to Timeout milliseconds; uint.MaxValue (INFINITE) waits for ever.</summary>
        public TWaitResult WaitFor(uint Timeout)
        {
            try
            {
                return handle.WaitOne(Timeout == uint.MaxValue ? -1 : (int)Math.Min(Timeout, int.MaxValue)) ? TWaitResult.wrSignaled : TWaitResult.wrTimeout;
            }
            catch (AbandonedMutexException) { return TWaitResult.wrAbandoned; }
            catch (ObjectDisposedException) { return TWaitResult.wrError; }
        }

        public void SetEvent() { handle.Set(); }
        public void ResetEvent() { handle.Reset(); }

        public void Free() { Dispose(); }
        public void Dispose() { handle.Close(); }
    }

    /// <summary>A re-entrant lock: Enter/Acquire take it, Leave/Release give it back.</summary>
    public class TCriticalSection : IDisposable
    {
        private readonly object sync = new object();

        public void Enter() { Monitor.Enter(sync); }
        public void Leave() { Monitor.Exit(sync); }
        public void Acquire() { Enter(); }
        public void Release() { Leave(); }

        public void Free() { Dispose(); }
        public void Dispose() { }
    }
}
