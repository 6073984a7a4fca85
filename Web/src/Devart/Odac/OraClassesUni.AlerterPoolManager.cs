/*
 * Lets Oracle sessions signal each other through DBMS_ALERT or DBMS_PIPE, and hands Oracle
 * connections out of a pool, wrapping them in proxy-user sessions when the parameters ask for it.
 * Start copies the settings of the main connection onto a second, private listen connection. It
 * registers the alert names there, builds and prepares a blocking wait command, and starts a
 * listen thread. The thread runs the wait over and over, sending each result through
 * ProcessWaitResult to OnEvent or OnTimeOut. It posts a window message when it stops on its own or
 * fails. Stop wakes the thread by sending a terminate marker, joins it, then unregisters and
 * disconnects. Sending always goes through the main connection.
 */
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac;
using Devart.Dac.Units;
using Devart.Odac.Units;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace Devart.Odac {

	[TUnitName("Devart.Odac.OraClassesUni")]
	public partial class TOCIAlerter : TCRAlerter
	{
		/// <summary>
		/// Created on first use by GetGCHandle and freed in Destroy; its integer value is what the
		/// listen thread posts to the ODAC window to name this alerter.
		/// </summary>
		internal IntPtr FGCHandle;
		/// <summary>
		/// Kept apart from the main connection because the wait command blocks this session.
		/// Registration, the wait and pipe unpacking all run here, so they share one session.
		/// </summary>
		internal TOCIConnection FListenConnection;
		internal TOCICommand FWaitCommand;
		internal TOCIAlerterListenThread FListenThread;
		internal int FTimeOut;
		internal TOCIAlerterTimeoutCallback FOnTimeOut;
		internal int FInterval;
		internal _TEventType FEventType;
		/// <summary>
		/// When self events are off, this holds the last message this alerter sent so that its echo
		/// can be dropped; the blank marker means nothing is pending.
		/// </summary>
		internal string FSelfMessage;
		internal bool FRegistered;
		internal bool FAutoCommit;
		internal bool FSelfEvents;
		internal TEvent FResponseEvent;
		internal TEvent FIntervalEvent;
		internal IntPtr GetGCHandle()
		{
			if (FGCHandle == IntPtr.Zero)
				FGCHandle = MemUtils.AllocGCHandle(this, false);
			return FGCHandle;
		}
		/// <summary>
		/// Each name is trimmed and its single quotes are doubled to keep it inside the PL/SQL
		/// literal. For example, the name O'Hara becomes DBMS_ALERT.Register('O''Hara'). A pipe
		/// needs no registration, so for pipes only the flag is set.
		/// </summary>
		internal void RegisterEvents()
		{
			Debug.Assert(FEventNames.Count > 0);
			if (FEventType == _TEventType._etAlert)
			{
				string EventNames = "";
				for (int I = 0; I < FEventNames.Count; I++)
					EventNames += "  DBMS_ALERT.Register('" + (SysUtils.Trim(FEventNames.get_Strings(I)) ?? "").Replace("'", "''") + "');" + "\r\n";
				TOCICommand Cmd = FListenConnection.GetCommand();
				Cmd.SetSQL($"begin{"\r\n"}{EventNames}end;");
				try
				{
					Cmd.Execute(1);
				}
				catch (EOraError E)
				{
					// Error 6550 is rethrown with the same code, with a GRANT hint naming the user
					// placed before the server text. Any other Oracle error passes through
					// unchanged.
					if (E.ErrorCode == 6550)
						throw new EOraError(E.ErrorCode, $"Please execute GRANT EXECUTE ON DBMS_ALERT TO {FConnection.GetUsername()} as SYS{"\r\n"}{"\r\n"}{E.Message}", null);
					else
						throw;
				}
			}
			FRegistered = true;
		}
		internal void RemoveEvents()
		{
			Debug.Assert(FEventNames.Count > 0);
			// The flag is cleared before the server call, so if Remove fails the next Start still
			// registers again.
			FRegistered = false;
			if (FEventType == _TEventType._etAlert)
			{
				string EventNames = "";
				for (int I = 0; I < FEventNames.Count; I++)
					EventNames += "  DBMS_ALERT.Remove('" + (SysUtils.Trim(FEventNames.get_Strings(I)) ?? "").Replace("'", "''") + "');" + "\r\n";
				TOCICommand Cmd = FListenConnection.GetCommand();
				Cmd.SetSQL($"begin{"\r\n"}{EventNames}end;");
				Cmd.Execute(1);
			}
		}
		/// <summary>
		/// Signals on the main connection, not the listen one, so the call never has to wait for
		/// the blocked WaitAny. In Unicode mode the parameter size is a character count; otherwise
		/// it is the byte count in the default ANSI code page.
		/// </summary>
		internal void SendAlertMessage([In]string EventName, [In]string Message)
		{
			// The recorded text is checked in ProcessMessage, which drops the first incoming
			// message equal to it.
			if (!FSelfEvents)
				FSelfMessage = Message;
			TOCICommand Cmd = ((TOCIConnection)FConnection).GetCommand();
			Cmd.SetSQL("begin DBMS_ALERT.Signal(:Name, :Message); end;");
			TParamDesc NameParam = Cmd.Params.get_Items(0);
			NameParam.SetParamType(TParamDirection.pdInput);
			if (((TOCIConnection)FConnection).FUseUnicode)
			{
				NameParam.SetDataType(25);
				NameParam.SetSize((EventName != null) ? EventName.Length : 0);
			}
			else
			{
				NameParam.SetDataType(1);
				NameParam.SetSize((EventName != null) ? Encoding.Default.GetByteCount(EventName) : 0);
			}
			NameParam.Value = EventName;
			TParamDesc MsgParam = Cmd.Params.get_Items(1);
			MsgParam.SetParamType(TParamDirection.pdInput);
			if (((TOCIConnection)FConnection).FUseUnicode)
			{
				MsgParam.SetDataType(25);
				MsgParam.SetSize((Message != null) ? Message.Length : 0);
			}
			else
			{
				MsgParam.SetDataType(1);
				MsgParam.SetSize((Message != null) ? Encoding.Default.GetByteCount(Message) : 0);
			}
			MsgParam.Value = Message;
			Cmd.Execute(1);
			// Commits only when both the alerter and the connection allow auto-commit. Otherwise
			// the caller has to commit before listeners see the signal.
			if (FAutoCommit && ((TOCIConnection)FConnection).AutoCommit)
				FConnection.GetInternalTransaction().Commit();
		}
		/// <summary>
		/// Status 0 means a message arrived and the result is true, so the thread waits again. Any
		/// other status goes to ProcessError, whose result decides whether the loop goes on.
		/// </summary>
		internal bool ProcessWaitResult()
		{
			int Status = Convert.ToInt32(FWaitCommand.Params.ParamByName("Status").GetValue());
			bool result;
			if (Status == 0)
			{
				ProcessMessage();
				result = true;
			}
			else
				result = ProcessError(Status);
			return result;
		}
		internal void ProcessMessage()
		{
			TOCIAlerterMessage Msg = new TOCIAlerterMessage();
			object Message = null;
			try
			{
				switch (FEventType)
				{
					case _TEventType._etAlert:
						Msg.Name = MemUtils._VarToStr(FWaitCommand.Params.ParamByName("Name").GetValue());
						Msg.Message = MemUtils._VarToStr(FWaitCommand.Params.ParamByName("Message").GetValue());
						break;
					case _TEventType._etPipe:
						// A pipe receive returns no name, so the first configured name stands in,
						// and the body is the first item unpacked on the listen session.
						Msg.Name = FEventNames.get_Strings(0);
						UnpackMessage(ref Message);
						Msg.Message = MemUtils._VarToStr(Message);
						break;
				}
				// One echo is swallowed and the marker is reset, so a later message with the same
				// text from another session is delivered. The terminate marker sent by Stop is
				// never delivered.
				if (Msg.Message == FSelfMessage)
				{
					FSelfMessage = "__ODAC_Blank_Message__";
					Msg.Free();
				}
				else if (Msg.Message == "__ODAC_Terminate_Event__")
					Msg.Free();
				else
				{
					// A server process has no message window, so the message is handed to OnEvent
					// on this thread, before a later wait can overwrite the command parameters.
					DoOnEvent(Msg.Name, Msg.Message);
				}
			}
			catch (Exception)
			{
				// The message object is freed on any failure before the error moves up to the
				// listen thread.
				Msg.Free();
				throw;
			}
		}
		/// <summary>
		/// Status 1 is treated as a timeout. With no user timeout, FTimeOut is below zero, the wait
		/// runs with the large default instead, and the result is true, so a status of 1 just
		/// restarts the wait. Any other status throws, and the listen thread reports the error by
		/// window message.
		/// </summary>
		internal bool ProcessError(int Status)
		{
			bool result;
			if (Status == 1)
			{
				if (FTimeOut >= 0)
				{
					// The result is false unless the OnTimeOut handler, called on this thread (a
					// server process has no message window), sets it. Left false, the listen
					// thread either sleeps FInterval seconds or stops.
					result = false;
					DoOnTimeout(ref result);
				}
				else
					result = true;
			}
			else
				throw ExceptionHelper.CreateFmt(TMetaClass.Of(typeof(Exception)), OraConstsUni.SAlerterReceiveFailed, new object[] {Status});
			return result;
		}
		internal void DoOnEvent([In]string EventName, [In]string Message)
		{
			if (OnEvent != null)
				OnEvent(EventName, Message);
		}
		internal void DoOnTimeout(ref bool Continue)
		{
			if (get_OnTimeOut() != null)
				get_OnTimeOut()(ref Continue);
		}
		internal void DoOnError(Exception E)
		{
			if (OnError != null)
				OnError(E);
		}
		protected internal IntPtr GCHandle { get {
			return GetGCHandle();
		}}
		/// <summary>
		/// Defaults: no timeout (-1), no interval pause, alert mode, auto-commit on, own events
		/// delivered, and no echo pending.
		/// </summary>
		public TOCIAlerter()
		{
			FListenConnection = new TOCIConnection();
			FWaitCommand = FListenConnection.CreateCommand();
			FResponseEvent = new TEvent(IntPtr.Zero, true, false, "", false);
			FIntervalEvent = new TEvent(IntPtr.Zero, true, false, "", false);
			FTimeOut = -1;
			FInterval = 0;
			FEventType = _TEventType._etAlert;
			FSelfMessage = "__ODAC_Blank_Message__";
			FAutoCommit = true;
			FSelfEvents = true;
		}
		/// <summary>
		/// Stop runs first so the listen thread has ended before the command, connection and events
		/// it uses are freed. Disposed_ makes a second call do nothing.
		/// </summary>
		public override void Destroy()
		{
			if (!Disposed_)
			{
				Stop();
				FWaitCommand.Free();
				FListenConnection.Free();
				FResponseEvent.Free();
				FIntervalEvent.Free();
				if (FGCHandle != IntPtr.Zero)
					MemUtils.FreeGCHandle(FGCHandle);
				base.Destroy();
				Disposed_ = true;
			}
		}
		/// <summary>
		/// Numeric property ids map to fields. An id not handled here goes to the base class, whose
		/// result is returned. Settings read in Start only take effect at the next Start.
		/// </summary>
		public override bool SetProp(int Prop, [In][Variant]object Value)
		{
			bool result = true;
			switch (Prop)
			{
				case 5:
					FAutoCommit = Convert.ToBoolean(Value);
					break;
				case 1061:
					FTimeOut = Convert.ToInt32(Value);
					break;
				case 1062:
					FInterval = Convert.ToInt32(Value);
					break;
				case 1063:
					FEventType = (_TEventType)Value;
					break;
				case 1064:
					FSelfEvents = Convert.ToBoolean(Value);
					break;
				default:
					result = base.SetProp(Prop, Value);
					break;
			}
			return result;
		}
		public override bool GetProp(int Prop, [Variant] ref object Value)
		{
			bool result = true;
			switch (Prop)
			{
				case 5:
					Value = FAutoCommit;
					break;
				case 1061:
					Value = FTimeOut;
					break;
				case 1062:
					Value = FInterval;
					break;
				case 1063:
					Value = FEventType;
					break;
				case 1064:
					Value = FSelfEvents;
					break;
				default:
					result = base.GetProp(Prop, ref Value);
					break;
			}
			return result;
		}
		/// <summary>
		/// For pipes the message is packed into the session buffer of the main connection before
		/// Send_Message ships it.
		/// </summary>
		public override void SendEvent([In]string EventName, [In]string Message)
		{
			switch (FEventType)
			{
				case _TEventType._etAlert:
					SendAlertMessage(EventName, Message);
					break;
				case _TEventType._etPipe:
					PackMessage(Message);
					SendPipeMessage(EventName);
					break;
			}
		}
		/// <summary>
		/// Does nothing while active. The listen connection copies the settings of the main
		/// connection and connects before the wait command is built, because the parameters take
		/// their string sizes from the main connection.
		/// </summary>
		public override void Start()
		{
			if (!FActive)
			{
				Debug.Assert(FEventNames.Count > 0);
				OraClassesUni.AllocODACWnd();
				FListenConnection.Assign(FConnection);
				FListenConnection.Connect("");
				if ((FEventType == _TEventType._etAlert) && (!FRegistered))
					RegisterEvents();
				switch (FEventType)
				{
					case _TEventType._etAlert:
						{
							string EventNames = "";
							// Integer division: an OCIVersion of 8050 through 8059 gives 805, and
							// in that case the Register calls are placed again inside the wait
							// block itself.
							if (OraCallUni.OCIVersion / 10 == 805)
							{
								for (int I = 0; I < FEventNames.Count; I++)
									EventNames += "  DBMS_ALERT.Register('" + (SysUtils.Trim(FEventNames.get_Strings(I)) ?? "").Replace("'", "''") + "');" + "\r\n";
							}
							FWaitCommand.SetSQL($"begin {EventNames}DBMS_ALERT.WaitAny(:Name, :Message, :Status, :TimeOut); end;");
							TParamDesc NameParam = FWaitCommand.Params.get_Items(0);
							NameParam.SetParamType(TParamDirection.pdOutput);
							NameParam.SetSize(((TOCIConnection)FConnection).GetMaxStringSize());
							if (((TOCIConnection)FConnection).FUseUnicode)
							{
								NameParam.SetDataType(25);
							}
							else
							{
								NameParam.SetDataType(1);
							}
							TParamDesc MsgParam = FWaitCommand.Params.get_Items(1);
							MsgParam.SetParamType(TParamDirection.pdOutput);
							MsgParam.SetSize(((TOCIConnection)FConnection).GetMaxStringSize());
							if (((TOCIConnection)FConnection).FUseUnicode)
							{
								MsgParam.SetDataType(25);
							}
							else
							{
								MsgParam.SetDataType(1);
							}
							TParamDesc StatusParam = FWaitCommand.Params.get_Items(2);
							StatusParam.SetParamType(TParamDirection.pdOutput);
							StatusParam.SetDataType(4);
							TParamDesc TOParam = FWaitCommand.Params.get_Items(3);
							TOParam.SetParamType(TParamDirection.pdInput);
							TOParam.SetDataType(4);
							// A negative FTimeOut is replaced with the large default, so the wait
							// runs with that value in place of a user timeout.
							if (FTimeOut >= 0)
								TOParam.Value = FTimeOut;
							else
								TOParam.Value = 86400000;
							break;
						}
					case _TEventType._etPipe:
						{
							FWaitCommand.SetSQL("begin :Status := DBMS_PIPE.Receive_Message(:Name, :TimeOut); end;");
							TParamDesc StatusParam = FWaitCommand.Params.get_Items(0);
							StatusParam.SetParamType(TParamDirection.pdOutput);
							StatusParam.SetDataType(4);
							string Name = FEventNames.get_Strings(0);
							TParamDesc NameParam = FWaitCommand.Params.get_Items(1);
							NameParam.SetParamType(TParamDirection.pdInput);
							if (((TOCIConnection)FConnection).FUseUnicode)
							{
								NameParam.SetDataType(25);
								NameParam.SetSize((Name != null) ? Name.Length : 0);
							}
							else
							{
								NameParam.SetDataType(1);
								NameParam.SetSize((Name != null) ? Encoding.Default.GetByteCount(Name) : 0);
							}
							NameParam.Value = Name;
							TParamDesc TOParam = FWaitCommand.Params.get_Items(2);
							TOParam.SetParamType(TParamDirection.pdInput);
							TOParam.SetDataType(4);
							if (FTimeOut >= 0)
								TOParam.Value = FTimeOut;
							else
								TOParam.Value = 86400000;
							break;
						}
				}
				// Set before Prepare and thread creation; if either throws, it is reset so a later
				// Start can try again.
				FActive = true;
				try
				{
					FWaitCommand.Prepare();
					FListenThread = new TOCIAlerterListenThread(this);
				}
				catch (Exception)
				{
					FActive = false;
					throw;
				}
			}
		}
		/// <summary>
		/// Terminate wakes the thread, which is blocked in the server wait, and WaitFor joins it
		/// before the command is unprepared. Cleanup errors are ignored, so FActive is always false
		/// afterwards.
		/// </summary>
		public override void Stop()
		{
			if (FActive)
			{
				FListenThread.Terminate();
				FListenThread.WaitFor();
				object ListenThread = FListenThread;
				SysUtils.FreeAndNil(ref ListenThread);
				FListenThread = ListenThread as TOCIAlerterListenThread;
				FActive = false;
				try
				{
					FWaitCommand.Unprepare();
					if (FEventType == _TEventType._etAlert)
						RemoveEvents();
					FListenConnection.Disconnect();
				}
				catch (Exception)
				{
				}
			}
		}
		/// <summary>
		/// Reads the next item from the pipe buffer of the listen session, so it only makes sense
		/// after a receive on that session. Only strings get a size (the maximum string size);
		/// other types use 0. An empty buffer gives Null without a second server call.
		/// </summary>
		public void UnpackMessage([Variant] ref object Item)
		{
			TOCICommand Cmd;
			TParamDesc Param;
			int MSize = 0;
			ushort MType;
			switch (NextItemType())
			{
				case TMessageType.mtNone:
					Item = Variants.Null();
					return;

				case TMessageType.mtNumber:
					MType = 5;
					break;

				case TMessageType.mtString:
					if (FListenConnection.FUseUnicode)
						MType = 25;
					else
						MType = 1;
					MSize = FListenConnection.GetMaxStringSize();
					break;

				case TMessageType.mtDate:
					MType = 8;
					break;

				default:
					MType = 1;
					break;
			}
			Cmd = FListenConnection.GetCommand();
			Cmd.SetSQL("begin DBMS_PIPE.Unpack_Message(:Item); end;");
			Param = Cmd.Params.get_Items(0);
			Param.SetParamType(TParamDirection.pdOutput);
			Param.SetDataType(MType);
			Param.SetSize(MSize);
			Cmd.Execute(1);
			Item = Cmd.Params.get_Items(0).GetValue();
		}
		/// <summary>
		/// Costs one server round trip per call. Type codes other than the three mapped here are
		/// reported as mtNone.
		/// </summary>
		public TMessageType NextItemType()
		{
			TOCICommand Cmd = FListenConnection.GetCommand();
			Cmd.SetSQL("begin :Result := DBMS_PIPE.Next_Item_Type; end;");
			TParamDesc ResultParam = Cmd.Params.get_Items(0);
			ResultParam.SetParamType(TParamDirection.pdOutput);
			ResultParam.SetDataType(4);
			Cmd.Execute(1);
			switch (Convert.ToInt32(Cmd.Params.get_Items(0).GetValue()))
			{
				case 0:
					return TMessageType.mtNone;

				case 6:
					return TMessageType.mtNumber;

				case 9:
					return TMessageType.mtString;

				case 12:
					return TMessageType.mtDate;

				default:
					return TMessageType.mtNone;
			}
		}
		/// <summary>
		/// An empty or null name falls back to the first configured name. A nonzero result from
		/// Send_Message throws SAlerterSendFailed.
		/// </summary>
		public void SendPipeMessage([In]string Name)
		{
			Debug.Assert(FEventNames.Count > 0);
			TOCICommand Cmd;
			TParamDesc NameParam, ResultParam;
			int Stat;
			string N = Name;
			if (string.IsNullOrEmpty(N))
				N = FEventNames.get_Strings(0);
			Cmd = ((TOCIConnection)FConnection).GetCommand();
			Cmd.SetSQL("begin :Result := DBMS_PIPE.Send_Message(:Name); end;");
			ResultParam = Cmd.Params.get_Items(0);
			ResultParam.SetParamType(TParamDirection.pdOutput);
			ResultParam.SetDataType(4);
			NameParam = Cmd.Params.get_Items(1);
			NameParam.SetParamType(TParamDirection.pdInput);
			if (((TOCIConnection)FConnection).FUseUnicode)
			{
				NameParam.SetDataType(25);
				NameParam.SetSize((N != null) ? N.Length : 0);
			}
			else
			{
				NameParam.SetDataType(1);
				NameParam.SetSize((N != null) ? Encoding.Default.GetByteCount(N) : 0);
			}
			NameParam.Value = N;
			Cmd.Execute(1);
			Stat = Convert.ToInt32(Cmd.Params.get_Items(0).GetValue());
			if (Stat != 0)
				throw new Exception(OraConstsUni.SAlerterSendFailed);
		}
		/// <summary>
		/// Empties the pipe named by the first configured name, through the main connection; the
		/// result is fetched but not checked.
		/// </summary>
		public void PurgePipe()
		{
			Debug.Assert(FEventNames.Count > 0);
			TParamDesc NameParam, ResultParam;
			TOCICommand Cmd;
			string Name = FEventNames.get_Strings(0);
			Cmd = ((TOCIConnection)FConnection).GetCommand();
			Cmd.SetSQL("begin :Result := DBMS_PIPE.Purge(:Name); end;");
			ResultParam = Cmd.Params.get_Items(0);
			ResultParam.SetParamType(TParamDirection.pdOutput);
			ResultParam.SetDataType(4);
			NameParam = Cmd.Params.get_Items(1);
			NameParam.SetParamType(TParamDirection.pdInput);
			if (((TOCIConnection)FConnection).FUseUnicode)
			{
				NameParam.SetDataType(25);
				NameParam.SetSize((Name != null) ? Name.Length : 0);
			}
			else
			{
				NameParam.SetDataType(1);
				NameParam.SetSize((Name != null) ? Encoding.Default.GetByteCount(Name) : 0);
			}
			NameParam.Value = Name;
			Cmd.Execute(1);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TOCIAlerterTimeoutCallback get_OnTimeOut()
		{
			return FOnTimeOut;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnTimeOut(TOCIAlerterTimeoutCallback Value)
		{
			FOnTimeOut = Value;
		}
		/// <summary>
		/// Holds a single handler: add replaces any earlier one, and remove clears it only when the
		/// same delegate is passed. The accessors lock the alerter, because the listen thread reads
		/// the handler.
		/// </summary>
		[Browsable(false)]
		public event TOCIAlerterTimeoutCallback OnTimeOut{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				set_OnTimeOut(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				if (get_OnTimeOut() == value)
					set_OnTimeOut(null);
			}
		}
	}

	[TUnitName("Devart.Odac.OraClassesUni")]
	public class TOCIAlerterListenThread : TThread
	{
		internal TOCIAlerter FAlerter;
		/// <summary>
		/// The wait blocks on the server, so Terminate wakes it with a terminate message. A wake-up
		/// result is dropped once Terminated is seen.
		/// </summary>
		protected internal override void Execute()
		{
			try
			{
				bool GoLoop;
				do
				{
					FAlerter.FWaitCommand.Execute(1);
					if (!Terminated)
					{
						GoLoop = FAlerter.ProcessWaitResult();
						if (!GoLoop && (!Terminated))
						{
							// A timeout the handler did not continue pauses for FInterval seconds
							// (for example, 5 gives 5000 ms) and then waits again. Terminate sets
							// the event to cut the pause short.
							if (FAlerter.FInterval > 0)
							{
								FAlerter.FIntervalEvent.ResetEvent();
								FAlerter.FIntervalEvent.WaitFor((uint)(FAlerter.FInterval * 1000));
								GoLoop = !Terminated;
							}
							else
								Borland.Vcl.Units.Windows.PostMessage(OraClassesUni.hODACWindow, 1032u, (int)FAlerter.GCHandle, 0);
						}
					}
					else
						GoLoop = false;
				} while (GoLoop);
			}
			catch (Exception E)
			{
				// A failure while stopping is dropped. Otherwise the exception goes to the window
				// in its own GC handle, next to the alerter's handle.
				if (!Terminated)
					Borland.Vcl.Units.Windows.PostMessage(OraClassesUni.hODACWindow, 1032u, (int)FAlerter.GCHandle, (int)MemUtils.AllocGCHandle(E, false));
			}
		}
		/// <summary>
		/// Created suspended and resumed only after FAlerter is set, so Execute never sees it null.
		/// </summary>
		public TOCIAlerterListenThread(TOCIAlerter Alerter) : base(true)
		{
			FAlerter = Alerter;
			Resume();
		}
		/// <summary>
		/// Sets both events so no pause or response wait holds the thread. It then sends the
		/// terminate marker to the first name to release the blocked server wait.
		/// </summary>
		public new void Terminate()
		{
			base.Terminate();
			FAlerter.FResponseEvent.SetEvent();
			FAlerter.FIntervalEvent.SetEvent();
			string EventName = FAlerter.EventNames.get_Strings(0);
			FAlerter.SendEvent(EventName, "__ODAC_Terminate_Event__");
			if (FAlerter.FEventType == _TEventType._etAlert)
			{
				// An alert signal is only delivered on commit. Whenever SendAlertMessage skipped
				// its own commit, one is done here so the listener wakes.
				if (!FAlerter.FAutoCommit || (!((TOCIConnection)FAlerter.Connection).AutoCommit))
					FAlerter.Connection.GetInternalTransaction().Commit();
			}
		}
	}

	[TUnitName("Devart.Odac.OraConnectionPoolUni")]
	public partial class TOraConnectionPoolManager : TCRConnectionPoolManager
	{
		/// <summary>
		/// Picks the pool class from the pooling type. An unknown type gives null and fails the
		/// debug assertion.
		/// </summary>
		protected internal override TCRConnectionPool CreateCRConnectionPool(TCRConnectionParameters ConnectionParameters)
		{
			TCRConnectionPool result;
			switch (((TOraConnectionParameters)ConnectionParameters).PoolingType)
			{
				case TOraPoolingType.optLocal:
					result = new TOraLocalConnectionPool(this, ConnectionParameters);
					break;
				case TOraPoolingType.optOCI:
					result = new TOraOCIConnectionPool(this, ConnectionParameters);
					break;
				case TOraPoolingType.optMTS:
					result = new TOraMTSConnectionPool(this, ConnectionParameters);
					break;
				default:
					result = null;
					Debug.Assert(false);
					break;
			}
			return result;
		}
		/// <summary>
		/// Runs under FLockGet. When a proxy user name or password is set, the pooled connection
		/// becomes the ProxyConnection of a new session that shares its pool and logs on with the
		/// proxy credentials.
		/// </summary>
		protected internal override TCRConnection InternalGetConnection(TCRConnectionParameters ConnectionParameters)
		{
			FLockGet.Enter();
			TCRConnection result;
			try
			{
				result = base.InternalGetConnection(ConnectionParameters);
				if (!string.IsNullOrEmpty(((TOraConnectionParameters)ConnectionParameters).ProxyUserName)
				 || !string.IsNullOrEmpty(((TOraConnectionParameters)ConnectionParameters).ProxyPassword))
				{
					TCRConnection TmpResult = result;
					result = new TOCIConnection();
					result.SetUsername(((TOraConnectionParameters)ConnectionParameters).ProxyUserName);
					result.SetPassword(((TOraConnectionParameters)ConnectionParameters).ProxyPassword);
					OraConnectionPoolUni.SetParameters((TOCIConnection)result, (TOraConnectionParameters)ConnectionParameters);
					((TOCIConnection)result).ProxyConnection = (TOCIConnection)TmpResult;
					result.Pool = TmpResult.Pool;
					result.Connect("");
				}
			}
			finally
			{
				FLockGet.Leave();
			}
			return result;
		}
		/// <summary>
		/// Undoes the proxy wrapping from InternalGetConnection: the wrapper is freed and its
		/// pooled connection is returned to the caller in its place. Connections without a proxy go
		/// to the base check.
		/// </summary>
		protected internal override TCRConnection InternalCheckConnection(TCRConnection Connection)
		{
			TCRConnection result;
			if (((TOCIConnection)Connection).ProxyConnection != null)
			{
				result = ((TOCIConnection)Connection).ProxyConnection;
				Connection.Free();
			}
			else
				result = base.InternalCheckConnection(Connection);
			return result;
		}
		/// <summary>
		/// Both helpers do nothing when no pool manager exists yet.
		/// </summary>
		public static void Clear()
		{
			if (OraConnectionPoolUni.ConnectionPoolManager != null)
				OraConnectionPoolUni.ConnectionPoolManager.InternalClear();
		}
		public static void AsyncClear()
		{
			if (OraConnectionPoolUni.ConnectionPoolManager != null)
				OraConnectionPoolUni.ConnectionPoolManager.InternalAsyncClear();
		}
	}
}
