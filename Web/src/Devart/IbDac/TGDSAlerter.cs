/*
 * Manages server event notification. Start cleans the event name list and spreads the names over
 * worker threads, and Stop terminates and frees those threads. SendEvent posts an event by running
 * an EXECUTE BLOCK with POST_EVENT. DoOnEvent passes each received event to both the inherited
 * handler and the typed OnEvent callback. FActive stops Start or Stop from running twice in a row,
 * and Destroy calls Stop before freeing the thread list.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Devart.Dac;

namespace Devart.IbDac
{
	[TUnitName("Devart.IbDac.IBCClassesUni")]
	public partial class TGDSAlerter : Devart.Dac.TCRAlerter
	{
		internal TList FThreads;
		internal nint FGCHandle;
		internal TGDSAlerterEventCallback FOnEvent;

		#region Methods
		/// <summary>
		/// Dest: TGDSAlerter; Source: @Devart.IbDac.IBCClasses.TGDSAlerter.GetGCHandle
		/// <para>brief: function GetGCHandle(): IntPtr;</para>
		/// </summary>
		/// <returns>IntPtr</returns>
		internal nint GetGCHandle()
		{
			// The handle is made on the first request and the same value is returned afterwards;
			// Destroy frees it only when it is non-zero.
			if (FGCHandle == (IntPtr) 0)
			{
				FGCHandle = Devart.Dac.Units.MemUtils.AllocGCHandle(this, false);
			}
			return FGCHandle;
		}

		/// <summary>
		/// Dest: TGDSAlerter; Source: @Devart.IbDac.IBCClasses.TGDSAlerter.DoOnEvent
		/// <para>brief: procedure DoOnEvent([In] const EventName: String; EventCount: Integer);</para>
		/// </summary>
		/// <param name="EventName">[In] const EventName: String</param>
		/// <param name="EventCount">Integer</param>
		/// <returns>void</returns>
		protected internal void DoOnEvent([In] string EventName, int EventCount)
		{
			Devart.Dac.TCRAlerterEventCallback OnEventFunc = base.OnEvent;
			if ((object) OnEventFunc != null)
			{
				// The inherited callback has no count parameter, so it gets an empty message; the
				// typed callback below also receives the count.
				OnEventFunc(EventName, @"");
			}
			if (FOnEvent != null)
			{
				FOnEvent(EventName, EventCount);
			}
		}
		#endregion Methods

		#region Properties
		/// <summary>
		/// Dest: TGDSAlerter; Source: @Devart.IbDac.IBCClasses.TGDSAlerter.GCHandle
		/// </summary>
		protected internal nint GCHandle
		{
			get
			{
				return GetGCHandle();
			}
		}
		#endregion Properties

		#region Constructors, destructor
		/// <summary>
		/// Dest: TGDSAlerter; Source: @Devart.IbDac.IBCClasses.TGDSAlerter.Create
		/// </summary>
		public TGDSAlerter()
		{
			FThreads = new TList();
		}

		/// <summary>
		/// Dest: TGDSAlerter; Source: @Devart.IbDac.IBCClasses.TGDSAlerter.Destroy
		/// <para>brief: destructor Destroy(); override;</para>
		/// </summary>
		public override void Destroy()
		{
			if (!Disposed_)
			{
				// Stop must come first because it walks FThreads, which is freed on the next line.
				Stop();
				FThreads.Free();
				if (FGCHandle != (IntPtr) 0)
				{
					Devart.Dac.Units.MemUtils.FreeGCHandle(FGCHandle);
				}
				base.Destroy();
				Disposed_ = true;
			}
		}
		#endregion Constructors, destructor

		#region Nonstatic

		public override bool SetProp(int Prop, [In] [Variant] object Value) // virtual;
		{
			bool Result = base.SetProp(Prop, Value);
			return Result;
		}

		public override bool GetProp(int Prop, [Variant] ref object Value) // virtual;
		{
			bool Result = base.GetProp(Prop, ref Value);
			return Result;
		}

		public override void SendEvent([In] string EventName, [In] string Message) // virtual;
		{
			// Posting needs IsFBServer to be true and a major server version of 2 or higher;
			// otherwise an error is raised through RaiseError before any command is made.
			if (!((TGDSConnection) FConnection).IsFBServer() || ((TGDSConnection) FConnection).GetMajorServerVersion() < 2)
			{
				Devart.IbDac.Units.IBCErrorUni.RaiseError(Borland.Delphi.Units.System.AnsiResourceStringVal(typeof(Devart.IbDac.Units.IBCConstsUni), "Devart.IbDac.IBCConstsUni:SSendEventNotSupported"));
			}
			TGDSCommand Command = ((TGDSConnection)FConnection).CreateCommand();
			try
			{
				Command.SetTransaction(Transaction);
				Command.SetSQL("EXECUTE BLOCK (Name VARCHAR(1000) = :Name) AS\r\nBEGIN POST_EVENT Name; END");
				TParamDesc P = Command.Params[0];
				P.SetParamType(Devart.Dac.TParamDirection.pdInput);
				if (((TGDSConnection) FConnection).FUseUnicode)
				{
					P.SetDataType(25);
					// Size is the character count of the name, or 0 for null; the ANSI branch
					// measures the converted string instead.
					P.SetSize(EventName == null ? 0 : EventName.Length);
				}
				else
				{
					P.SetDataType(1);
					P.SetSize(Borland.Delphi.Units.System.ConvertToAnsi(EventName) == null ? 0 : Borland.Delphi.Units.System.ConvertToAnsi(EventName).Length);
				}
				P.SetValue(EventName);
				Command.Execute(1);
			}
			finally
			{
				Command.Free();
			}
		}

		public override void Start() // virtual;
		{
			if (!FActive)
			{
				Borland.Delphi.Units.System.Assert(FEventNames.Count > 0, "Assertion failure", "D:\\Projects\\Delphi\\Dac\\InterBase\\Source\\IBCClasses.pas", 8491);
				Devart.IbDac.Units.IBCClassesUni.AllocIBDACWnd();
				// Walks backwards so deleting index i never shifts entries still to be visited;
				// blank names are removed, and a name equal ignoring case to an earlier entry is
				// removed, keeping the first occurrence.
				for (int i = FEventNames.Count - 1; i >= 0; --i)
				{
					string EventName = Borland.Vcl.Units.SysUtils.Trim(FEventNames[i]);
					if (string.IsNullOrEmpty(EventName))
					{
						FEventNames.Delete(i);
						continue;
					}
					// A name longer than 63 characters stops Start with an error before FActive is
					// set.
					if (EventName.Length > 63)
					{
						Devart.IbDac.Units.IBCErrorUni.RaiseError(Borland.Vcl.Units.SysUtils.Format(Borland.Delphi.Units.System.AnsiResourceStringVal(typeof(Devart.IbDac.Units.IBCConstsUni), "Devart.IbDac.IBCConstsUni:SEventNameTooLong"), new object[] { (byte) 64 }));
					}
					for (int j = 0; j < i; ++j)
					{
						if (Devart.Dac.Units.MemUtils.AnsiSameText(EventName, FEventNames[j]))
						{
							FEventNames.Delete(i);
							break;
						}
					}
				}
				FActive = true;
				// Creates ((Count - 1) / 15) + 1 threads, each given its index i; for example 31
				// names give 30 / 15 = 2, so threads 0, 1 and 2. With no names left, -1 / 15
				// truncates to 0 and one thread is still made.
				for (int i = 0; i <= (FEventNames.Count - 1) / 15; i++)
				{
					TGDSAlerterThread Thread = new TGDSAlerterThread(this, i);
					FThreads.Add(Thread);
				}
			}
		}

		public override void Stop() // virtual;
		{
			if (FActive)
			{
				FActive = false;
				// Each thread is told to terminate and waited on before it is freed.
				for (int i = 0; i < FThreads.Count; ++i)
				{
					TGDSAlerterThread Thread = (TGDSAlerterThread) FThreads[i];
					Thread.Terminate();
					Thread.WaitFor();
					Thread.Free();
				}
				FThreads.Clear();
			}
		}
		#endregion Nonstatic

		#region Accessors

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TGDSAlerterEventCallback get_OnEvent()
		{
			return FOnEvent;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnEvent(TGDSAlerterEventCallback Value)
		{
			FOnEvent = Value;
		}
		#endregion Accessors

		[BrowsableAttribute(false)]
		public event TGDSAlerterEventCallback OnEvent
		{
			// Adding a handler replaces the single stored callback instead of combining delegates;
			// removing clears it only when the given delegate is the one stored.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnEvent(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (get_OnEvent() == (object) value)
				{
					set_OnEvent(null);
				}
			}
		}

		static TGDSAlerter() // unit constructor
		{
			RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.Units.IBCClassesUni).TypeHandle);
		}
	}
}
