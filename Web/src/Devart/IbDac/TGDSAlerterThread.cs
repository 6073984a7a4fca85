/*
 * Watches one group of up to 15 database event names from an alerter and reports the ones that
 * fire. The constructor allocates the unmanaged status vector, the event ID slot, a GC handle to
 * the thread and a signal, then starts the thread. Execute registers and queues the events, then
 * repeats a cycle of waiting on the signal, reading counts and requeuing. Each count above zero is
 * posted as an EventArgs message to a window. Terminate wakes the wait so the loop can leave,
 * cancel the events and exit.
 */
using System;
using System.Data.Common;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Devart.Dac.Units;
using Devart.IbDac.Units;
using Devart.IbDac;

namespace Devart.IbDac
{
	#region TGDSAlerterThread
	public partial class TGDSAlerterThread : TThread
	{
		internal TGDSAlerter FAlerter;
		internal TGDSConnection FConnection;
		internal System.IntPtr FStatusVector;
		internal System.IntPtr FEventBuffer;
		internal int FEventBufferLen;
		internal System.IntPtr FResultBuffer;
		internal System.IntPtr FEventIDPtr;
		/// <summary>
		/// The block index into the alerter's names: group g covers names g*15 through g*15+14.
		/// </summary>
		internal int FEventGroup;
		internal int FEventCount;
		internal bool FFirstActivation;
		internal System.IntPtr FGCHandle;
		internal Borland.Vcl.TEvent FSignal;
		/// <summary>
		/// Example: with 40 names, group 2 gets 40-30=10 events (names 30 to 39), while group 0 is
		/// capped at 15. Registration resets FFirstActivation, so the next check posts nothing.
		/// </summary>
		internal void RegisterEvents()
		{
			int I = 0;
			int IMax = 0;
			int n = 0;
			AnsiString[] EventNames = new AnsiString[15];
			System.IntPtr[] EventPointers = new System.IntPtr[] {	
				System.IntPtr.Zero, System.IntPtr.Zero, System.IntPtr.Zero, System.IntPtr.Zero, System.IntPtr.Zero, 
				System.IntPtr.Zero, System.IntPtr.Zero, System.IntPtr.Zero, System.IntPtr.Zero, System.IntPtr.Zero, 
				System.IntPtr.Zero, System.IntPtr.Zero, System.IntPtr.Zero, System.IntPtr.Zero, System.IntPtr.Zero };
			FEventBuffer = System.IntPtr.Zero;
			FResultBuffer = System.IntPtr.Zero;
			FEventBufferLen = 0;
			FFirstActivation = true;
			FEventCount = FAlerter.EventNames.Count - FEventGroup * 15;
			if	(FEventCount > 15) FEventCount = 15;
			for (I = 0; I <= 15 - 1; I++)
				EventPointers[I] = System.IntPtr.Zero;
			try
			{
				IMax = FEventCount - 1;
				for (I = 0; I <= IMax; I++)
				{
					n = I + FEventGroup * 15;
					EventNames[I] = StringUtils.StrToAnsiChar(FAlerter.EventNames.get_Strings(n));
					// The ANSI copies live in unmanaged memory. Unused slots stay Zero and are
					// passed as null pointers.
					EventPointers[I] = Marshal.StringToHGlobalAnsi(StringUtils.op_Implicit(EventNames[I]));
				}

				// The returned length is stored because every later queue and count call needs it.
				FEventBufferLen = FConnection.GDS.isc_event_block(
					ref FEventBuffer,
					ref FResultBuffer,
					(ushort)FEventCount,
					EventPointers[0],
					EventPointers[1],
					EventPointers[2],
					EventPointers[3],
					EventPointers[4],
					EventPointers[5],
					EventPointers[6],
					EventPointers[7],
					EventPointers[8],
					EventPointers[9],
					EventPointers[10],
					EventPointers[11],
					EventPointers[12],
					EventPointers[13],
					EventPointers[14]);
			}
			finally
			{
				// The name copies are freed whether or not isc_event_block succeeds; only its two
				// buffers outlive this method.
				for (I = 0; I <= 15 - 1; I++)
					if (EventPointers[I] != System.IntPtr.Zero)
						Devart.Dac.Units.MemUtils.FreeString(EventPointers[I]);
			}
		}

		/// <summary>
		/// Registration happens lazily, so after CancelEvents zeroes the buffer the next queue
		/// rebuilds it. FGCHandle is passed with the callback pointer so the callback can reach
		/// this thread.
		/// </summary>
		internal void QueueEvents()
		{
			if (FEventBuffer == System.IntPtr.Zero)
				RegisterEvents();
			FConnection.Check(FConnection.GDS.isc_que_events(
				FStatusVector,
				FConnection.FDatabaseHandle,
				FEventIDPtr,
				(short)FEventBufferLen,
				FEventBuffer,
				IBCClassesUni.ISCCallbackPtr,
				FGCHandle));
		}

		#region CancelEvents
		/// <summary>
		/// Does nothing when no buffers exist, so a second call, such as from Destroy after Execute
		/// has cancelled, is a no-op.
		/// </summary>
		internal void CancelEvents()
		{
			if (FEventBuffer != System.IntPtr.Zero)
			{
				FConnection.GDS.isc_cancel_events(FStatusVector, FConnection.FDatabaseHandle, FEventIDPtr);
				FConnection.GDS.isc_free(FEventBuffer); FEventBuffer = System.IntPtr.Zero;
				FConnection.GDS.isc_free(FResultBuffer);	FResultBuffer = System.IntPtr.Zero;
				FEventBufferLen = 0;
			}
		}
		#endregion

		#region CheckEvents
		/// <summary>
		/// isc_event_counts leaves one 32-bit count per event in the status vector, read at offset
		/// I*4. Example: in group 1, a count of 2 at I=1 posts name index 16 with Count 2.
		/// </summary>
		internal void CheckEvents()
		{
			int I = 0;
			int IMax = 0;
			int n;
			EventArgs Message;

			FConnection.GDS.isc_event_counts(FStatusVector, (short)FEventBufferLen, FEventBuffer, FResultBuffer);

			if	(!FFirstActivation)
			{
				IMax = FEventCount - 1;
				for (I = 0; I <= IMax; I++)
				{
					n = Marshal.ReadInt32(FStatusVector, I << 2);
					if	(n > 0)
					{
						Message = new Devart.IbDac.EventArgs();
						Message.Name = FAlerter.EventNames.get_Strings(FEventGroup * 15 + I);
						Message.Count = n;
						// The handle allocated for Message is not freed in this class, so it
						// travels with the message to the receiving window.
						Borland.Vcl.Units.Windows.PostMessage(IBCClassesUni.hIBDACWindow, 1025u, (int)FAlerter.GCHandle, (int)MemUtils.AllocGCHandle(Message, false));
					}
				}
			}
			else FFirstActivation = false;
		}
		#endregion

		#region UpdateResultBuffer
		/// <summary>
		/// Length is used as given, so it must fit within the result buffer.
		/// </summary>
		internal void UpdateResultBuffer(short Length, System.IntPtr Updated)
		{
			MemUtils.CopyBuffer(Updated, FResultBuffer, (uint)Length);
		}
		#endregion

		/// <summary>
		/// Any exception ends the thread quietly because the catch swallows it.
		/// </summary>
		protected internal override void Execute()
		{
			try
			{
				QueueEvents();
				while (!Terminated)
				{
					// The signal is created non-signalled and is waited on without a timeout.
					FSignal.WaitFor(uint.MaxValue);
					// The flag is checked again because Terminate sets this same signal.
					if	(!Terminated)
					{
						CheckEvents();
						QueueEvents();
					}
				}
				// The events are cancelled here, on the thread that reads their buffers, so
				// Terminate cannot free them under CheckEvents or QueueEvents.
				CancelEvents();
			}
			catch (System.Exception)
			{
			}
		}

		#region GDSAlerterThread
		/// <summary>
		/// base(true) creates the thread suspended so all fields are ready before Resume lets
		/// Execute run.
		/// </summary>
		public TGDSAlerterThread(TGDSAlerter Alerter, int EventGroup) : base(true)
		{
			FAlerter = Alerter;
			FConnection = FAlerter.Connection as TGDSConnection;
			FEventGroup = EventGroup;
			FStatusVector = Marshal.AllocHGlobal(80);
			FEventIDPtr = Marshal.AllocHGlobal(4);
			FGCHandle = MemUtils.AllocGCHandle(this, false);
			FSignal = new Borland.Vcl.TEvent(System.IntPtr.Zero, false, false, "", false);
			Resume();
		}
		#endregion

		#region Destroy
		/// <summary>
		/// Frees the unmanaged memory, the GC handle and the signal exactly once, after cancelling
		/// any events still registered.
		/// </summary>
		public override void Destroy()
		{
			if (!Disposed_)
			{
				CancelEvents();
				Marshal.FreeHGlobal(FEventIDPtr);
				Marshal.FreeHGlobal(FStatusVector);
				MemUtils.FreeGCHandle(FGCHandle);
				FSignal.Free();
				base.Destroy();
				Disposed_ = true;
			}
		}
		#endregion

		#region Terminate
		/// <summary>
		/// Terminated is set before the signal, so the woken loop sees it and exits.
		/// </summary>
		public void Terminate()
		{
			base.Terminate();
			FSignal.SetEvent();
		}
		#endregion
	}
	#endregion
}
