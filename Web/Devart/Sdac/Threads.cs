// Devart.Sdac, unit CRThread: the worker threads of the SQL Server provider's non-blocking execute
// and fetch. TCRThreadWrapper owns a TCRThread (created suspended) and hands the thread's end and
// its exception to the events the command or record set set; TExecuteThread runs the method it is
// given (TOLEDBCommand.WaitAsynchCompletion, TOLEDBRecordSet.DoFetchAll).
namespace Devart.Sdac
{
    using System;
    using Borland.Vcl;

    public partial class TCRThreadWrapper : IDisposable
    {
        protected internal TCRThread FThread;
        protected internal Exception FException;
        public TCRThreadExceptionEvent OnException;
        public TCRThreadTerminateEvent OnTerminate;
        public TCRThreadEvent OnSendEvent;
        protected internal bool FreeOnTerminate;
        private bool disposed;

        public TCRThreadWrapper(TCRThread.TCRThreadClass ThreadClass, bool CreateSuspended)
        {
            FThread = (TCRThread)ThreadClass.__n44d8890f883820620ec58307(this);
            if (!CreateSuspended)
                FThread.Resume();
        }

        public TCRThread Thread { get { return FThread; } }

        public void set_OnException(TCRThreadExceptionEvent Value) { OnException = Value; }
        public void set_OnTerminate(TCRThreadTerminateEvent Value) { OnTerminate = Value; }
        public void set_OnSendEvent(TCRThreadEvent Value) { OnSendEvent = Value; }

        public void Resume() { FThread.Resume(); }
        public void Terminate() { FThread.Terminate(); }
        public int WaitFor() { return FThread.WaitFor(); }

        /// <summary>Called on the worker thread when Execute raised: the handler may clear Fail to
        /// drop the exception, else it is kept for the owner to raise.</summary>
        protected internal void DoException(Exception E)
        {
            bool fail = true;
            if (OnException != null)
                OnException(this, E, ref fail);
            if (fail)
                FException = E;
        }

        protected internal void DoTerminate()
        {
            if (OnTerminate != null)
                OnTerminate(this);
            if (FreeOnTerminate)
                Dispose();
        }

        /// <summary>Hands an event from the worker to the owner's OnSendEvent.</summary>
        public void SendEvent(object Event)
        {
            if (OnSendEvent != null)
                OnSendEvent(this, Event);
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            if (FThread != null && !FThread.FDone)
                FThread.Terminate();
        }

        public void Free() { Dispose(); }
    }

    public partial class TCRThread : TThread
    {
        protected internal TCRThreadWrapper FOwner;
        protected internal volatile bool FDone;

        public TCRThread(TCRThreadWrapper Owner) : base(true)
        {
            FOwner = Owner;
        }

        public new bool Terminated { get { return base.Terminated; } }

        /// <summary>The thread's work; descendants override it.</summary>
        protected internal virtual void InternalExecute()
        {
            throw new NotSupportedException(GetType().Name + " has no work to run");
        }

        protected internal override void Execute()
        {
            try
            {
                InternalExecute();
            }
            catch (Exception E)
            {
                FOwner.DoException(E);
            }
            finally
            {
                FDone = true;
                FOwner.DoTerminate();
            }
        }
    }

    public partial class TExecuteThread : TCRThread
    {
        protected internal TRunMethod FRunMethod;

        public TExecuteThread(TCRThreadWrapper Owner) : base(Owner)
        {
        }

        protected internal override void InternalExecute()
        {
            if (FRunMethod != null)
                FRunMethod();
        }
    }

    public partial class TOLEDBThreadWrapper : TCRThreadWrapper
    {
        public TOLEDBThreadWrapper(TCRThread.TCRThreadClass ThreadClass, bool CreateSuspended)
            : base(ThreadClass, CreateSuspended)
        {
        }
    }
}
