/*
 * Manages an Oracle change-notification subscription through OCI. Settings are stored first,
 * mostly through SetProp, and Register copies them onto a new subscription handle that it
 * registers on a connection's service context. Unregister and the deregistration callback each
 * take that handle with an atomic swap and free it. OCI calls CallbackChangeNotify on its own
 * thread, and each change is forwarded by PostMessage to a hidden window as a pair of GC handles:
 * one for this object and one for the change data. The GC handle for this object is created on
 * first use and freed in Dispose.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Threading;
using Borland.Delphi;
using Borland.Vcl;
using Devart.Dac.Units;
using Devart.Odac.Units;

namespace Devart.Odac
{
  [TUnitName("Devart.Odac.OraClassesUni")]
  public partial class TOCIChangeNotification : System.IDisposable
  {
    /// <summary>
    /// Appends the file name and line to the message and always throws EAssertionFailed, so callers
    /// never get past this call.
    /// </summary>
    private static void AssertFailed(String Message, String FileName, Int32 LineNumber)
    {
      throw new EAssertionFailed(Message + " (" + FileName + ", line " + Borland.Vcl.Units.SysUtils.IntToStr(LineNumber) + ")");
    }

    /// <summary>
    /// Creates the GC handle lazily and keeps it until Dispose. The handle is passed to OCI as the
    /// callback context and in posted messages, so the object stays reachable while registered.
    /// </summary>
    internal IntPtr GetGCHandle()
    {
      if (FGCHandle == IntPtr.Zero)
        FGCHandle = MemUtils.AllocGCHandle(this, false);

      return FGCHandle;
    }

    /// <summary>
    /// OCI is called only on a real state change with an existing subscription. Without a
    /// subscription the flag is just stored.
    /// </summary>
    internal void SetEnabled(Boolean Value)
    {
      if (hOCISubscription != IntPtr.Zero)
      {
        if (FEnabled && !Value)
          OraCallUni.Check(OraCallUni.OCISubscriptionDisable.Invoke(hOCISubscription, OraCallUni.hOCIError, 0), IntPtr.Zero);

        // An OCI failure raises through Check before FEnabled is assigned, so the flag keeps its
        // old value when the server call fails.
        if (!FEnabled && Value)
          OraCallUni.Check(OraCallUni.OCISubscriptionEnable.Invoke(hOCISubscription, OraCallUni.hOCIError, 0), IntPtr.Zero);
      }

      FEnabled = Value;
    }

    /// <summary>
    /// Runs on an OCI callback thread. On deregistration the subscription handle is freed here and
    /// cleared. The event is posted to the window thread, and a new GC handle for the change data
    /// travels with the message for the receiver to release.
    /// </summary>
    internal Int32 CallbackChangeNotify(IntPtr pCtx, IntPtr pSubscrHp, IntPtr pPayload, UInt32 iPayloadLen, IntPtr pDescriptor, UInt32 iMode)
    {
      Int32 result;
      // NotifyChange wraps the descriptor pointer, and its NotifyType alone decides whether the
      // subscription is torn down.
      TNotifyChange NotifyChange = new TNotifyChange(pDescriptor);
      if (NotifyChange.NotifyType == TChangeNotifyEventType.cneDereg)
      {
        // The swap means only one side frees the handle: if Unregister runs at the same moment,
        // whichever side takes the non-zero value frees it and the other sees zero.
        IntPtr subscr = Interlocked.Exchange(ref hOCISubscription, IntPtr.Zero);
        if (subscr != IntPtr.Zero)
          OraCallUni.OCIHandleFree.Invoke(subscr, 13);
      }

      // With no handler set, nothing is posted and no GC handle is made for the change data. Both
      // handles are cast to int to fit the message parameters.
      if (FOnChange != null)
        Borland.Vcl.Units.Windows.PostMessage(OraClassesUni.hODACWindow, 1029, (int)GCHandle, (int)MemUtils.AllocGCHandle(NotifyChange, false));

      // The callback returns 0 in every case, including deregistration.
      result = 0;
      return result;
    }

    protected internal IntPtr GCHandle
    {
      get {
        return GetGCHandle();
      }
    }

    public TOCIChangeNotification()
    {
      // Defaults are enabled and all three DML operations. Persistent and a timeout of 0 come from
      // the field defaults.
      FEnabled = true;
      FOperations = TChangeNotifyDMLOperations.cnoInsert | TChangeNotifyDMLOperations.cnoUpdate | TChangeNotifyDMLOperations.cnoDelete;
    }

    public virtual void Dispose()
    {
      // Disposed_ turns a second Dispose into a no-op, so the GC handle is freed at most once.
      if (!Disposed_)
      {
        if (FGCHandle != IntPtr.Zero)
          MemUtils.FreeGCHandle(FGCHandle);

        Disposed_ = true;
      }
    }

    public Boolean SetProp(Int32 Prop, [In] [Variant] Object Value)
    {
      Boolean result = true;
      // Codes map as follows: 1035 goes to SetEnabled and may call OCI at once, 1036 sets the
      // timeout, 1037 sets persistence, and 1038 takes a byte cast to the operations flags. An
      // unknown code raises EAssertionFailed.
      switch (Prop)
      {
        case 1035:
          SetEnabled(Convert.ToBoolean(Value));

          break;

        case 1036:
          FTimeOut = Convert.ToInt32(Value);

          break;

        case 1037:
          FPersistent = Convert.ToBoolean(Value);

          break;

        case 1038:
          // The timeout, persistence and operations take effect only at the next Register, because
          // they are applied to the handle there.
          FOperations = (TChangeNotifyDMLOperations) Convert.ToByte(Value);
          
          break;

        default:
          AssertFailed(Borland.Vcl.Units.SysUtils.IntToStr(Prop), "D:\\Projects\\Delphi\\Dac\\Oracle\\Source\\OraClasses.pas", 5994);
          result = false;
          
          break;
      }

      return result;
    }

    public Boolean GetProp(Int32 Prop, [Variant] ref Object Value)
    {
      // Every code is refused here, because AssertFailed raises before the return.
      AssertFailed(Borland.Vcl.Units.SysUtils.IntToStr(Prop), "D:\\Projects\\Delphi\\Dac\\Oracle\\Source\\OraClasses.pas", 6001);
      return false;
    }

    public IntPtr GetSubscriptionHandle(TOCIConnection Connection)
    {
      // The first call registers. Later calls return the stored handle and do not use Connection.
      if (hOCISubscription == IntPtr.Zero)
        Register(Connection);

      return hOCISubscription;
    }

    /// <summary>
    /// Requires OCI and a server at version 10200 or higher, and a non-direct call style. If any
    /// setting or the registration fails, the new handle is freed and the error is rethrown,
    /// leaving hOCISubscription unchanged.
    /// </summary>
    public void Register(TOCIConnection Connection)
    {
      // These version checks raise before any handle is allocated, so a refusal leaves nothing to
      // free.
      if (OraCallUni.PossibleOCICallStyles == TOCICallStyleSet.OCI80)
        OraErrorUni.RaiseError(((String) (typeof(OraConstsUni).GetField("SChangeNotifyNotSupportedWithDirect").GetValue(null))));

      if (OraCallUni.OCIVersion < 10200)
        OraErrorUni.RaiseError(((String) (typeof(OraConstsUni).GetField("SChangeNotifyOCIVersion").GetValue(null))));

      if (Connection.GetOracleVersion() < 10200)
        OraErrorUni.RaiseError(((String) (typeof(OraConstsUni).GetField("SChangeNotifyServerVersion").GetValue(null))));

      IntPtr subscr = new IntPtr();
      // From here until registration succeeds, the catch block is what frees subscr.
      OraCallUni.Check(OraCallUni.OCIHandleAlloc.Invoke(OraCallUni.hOCIEnv, ref subscr, 13, 0, IntPtr.Zero), IntPtr.Zero);
      try
      {
        Int32 IntValue = 2;
        OraCallUni.Check(OraCallUni.OCIAttrSet2.Invoke(subscr, 13, ref IntValue, 4, 98, OraCallUni.hOCIError), IntPtr.Zero);
        OraCallUni.Check(OraCallUni.OCIAttrSet1.Invoke(subscr, 13, OraClassesUni.OCICallbackChangeNotifyPtr, 0, 95, OraCallUni.hOCIError), IntPtr.Zero);
        IntValue = 1;
        OraCallUni.Check(OraCallUni.OCIAttrSet2.Invoke(subscr, 13, ref IntValue, 4, 402, OraCallUni.hOCIError), IntPtr.Zero);
        // This throw is inside the try, so an empty operations set also frees the new handle.
        if (FOperations == 0)
          throw new System.Exception(((String) (typeof(OraConstsUni).GetField("SChangeNotifyOperationsCannotBeEmpty").GetValue(null))));

        IntValue = 0;
        // All three operations (value 7) leave the flag 0. Otherwise each chosen operation adds
        // its own bit, e.g. insert plus delete gives 2 | 8 = 10.
        if (((byte) FOperations) != 7)
        {
          if ((((FOperations & TChangeNotifyDMLOperations.cnoInsert)) != 0))
            IntValue = 2;

          if ((((FOperations & TChangeNotifyDMLOperations.cnoUpdate)) != 0))
            IntValue |= 4;

          if ((((FOperations & TChangeNotifyDMLOperations.cnoDelete)) != 0))
            IntValue |= 8;
        }

        OraCallUni.Check(OraCallUni.OCIAttrSet2.Invoke(subscr, 13, ref IntValue, 0, 403, OraCallUni.hOCIError), IntPtr.Zero);
        // Passing GCHandle here creates this object's GC handle if it does not exist yet. It is
        // the context OCI hands back to the callback.
        OraCallUni.Check(OraCallUni.OCIAttrSet1.Invoke(subscr, 13, GCHandle, 0, 96, OraCallUni.hOCIError), IntPtr.Zero);
        // FTimeOut is passed by reference straight from the field, so its current value at
        // Register time is what the subscription gets.
        OraCallUni.Check(OraCallUni.OCIAttrSet2.Invoke(subscr, 13, ref FTimeOut, 0, 227, OraCallUni.hOCIError), IntPtr.Zero);
        IntValue = 0;
        if (FPersistent)
          IntValue = 1;

        OraCallUni.Check(OraCallUni.OCIAttrSet2.Invoke(subscr, 13, ref IntValue, 0, 225, OraCallUni.hOCIError), IntPtr.Zero);
        // The hidden window must exist before registration, because callbacks post messages to it.
        if (OraClassesUni.hODACWindow == 0)
          OraClassesUni.AllocODACWnd();

        OraCallUni.Check(OraCallUni.OCISubscriptionRegister.Invoke(Connection.GetSvcCtx(), ref subscr, 1, OraCallUni.hOCIError, 0), IntPtr.Zero);
      }
      catch (System.Exception)
      {
        OraCallUni.OCIHandleFree.Invoke(subscr, 13);
        throw;
      }

      // The handle is stored only after a fully successful registration, and from then on IsActive
      // returns true.
      hOCISubscription = subscr;
    }

    public void Unregister(TOCIConnection Connection)
    {
      // Swapping to zero first stops the callback or a second Unregister from freeing the same
      // handle. The unregister result is not passed to Check, so the handle is freed even if that
      // call reports an error.
      IntPtr subscr = Interlocked.Exchange(ref hOCISubscription, IntPtr.Zero);
      if (subscr != IntPtr.Zero)
      {
        OraCallUni.OCISubscriptionUnRegister.Invoke(Connection.GetSvcCtx(), subscr, OraCallUni.hOCIError, 0);
        OraCallUni.OCIHandleFree.Invoke(subscr, 13);
      }
    }

    public Boolean IsActive()
    {
      return !(hOCISubscription == IntPtr.Zero);
    }

    /// <summary>
    /// The accessors lock on the instance, as the event accessors do, so add and remove see a
    /// consistent FOnChange.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)] public TChangeNotifyCallback get_OnChange()
    {
      return FOnChange;
    }

    [MethodImpl(MethodImplOptions.Synchronized)] public void set_OnChange(TChangeNotifyCallback Value)
    {
      FOnChange = Value;
    }

    /// <summary>
    /// Holds a single handler. Adding replaces the current one, and removing clears it only when
    /// the same delegate is passed.
    /// </summary>
    [Browsable(false)]
    public event TChangeNotifyCallback OnChange
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        set_OnChange(value);
      }

      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {
        // The cast makes this a reference comparison, so an equal but separate delegate instance
        // leaves the handler in place.
        if (get_OnChange() == (object) value)
          set_OnChange(null);
      }
    }

    /// <summary>
    /// This member and the ones below forward to TObjectHelper, giving the class the TObject-style
    /// API without inheriting from it.
    /// </summary>
    public void Free()
    {
      Borland.Delphi.TObjectHelper.Free(this);
    }

    [return: TAliasTypeAttribute(typeof(TMetaClass))]
    public TMetaClass ClassType()
    {
      return Borland.Delphi.TObjectHelper.ClassType(this);
    }

    [TMethodAttribute(4)]
    public static String ClassName(TMeta Self)
    {
      return Borland.Delphi.TObjectHelper.ClassName(Self);
    }

    [TMethodAttribute(4)]
    public static Boolean ClassNameIs(TMeta Self, [In]String Name)
    {
      return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
    }

    [TMethodAttribute(4)]
    [return: TAliasTypeAttribute(typeof(TMetaClass))]
    public static TMetaClass ClassParent(TMeta Self)
    {
      return Borland.Delphi.TObjectHelper.ClassParent(Self);
    }

    [TMethodAttribute(4)]
    public static Type ClassInfo(TMeta Self)
    {
      return Borland.Delphi.TObjectHelper.ClassInfo(Self);
    }

    [TMethodAttribute(4)]
    public static Boolean InheritsFrom(TMeta Self, TMetaClass AClass)
    {
      return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
    }

    [TMethodAttribute(4)]
    public static System.Reflection.MemberInfo MethodAddress(TMeta Self, [In]String AName)
    {
      return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
    }

    [TMethodAttribute(4)]
    public static String MethodName(TMeta Self, System.Reflection.MemberInfo ACode)
    {
      return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
    }

    public Object FieldAddress([In]String AName)
    {
      return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
    }

    public void Dispatch(ref Object Message)
    {
      Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
    }

    /// <summary>
    /// Zero means no GC handle has been allocated yet.
    /// </summary>
    internal IntPtr FGCHandle;
    internal Boolean FEnabled;
    internal Boolean FPersistent;
    internal Int32 FTimeOut;
    internal TChangeNotifyDMLOperations FOperations;
    internal TChangeNotifyCallback FOnChange;
    /// <summary>
    /// Non-zero means registered. Register writes it, and Unregister and the deregistration
    /// callback swap it back to zero.
    /// </summary>
    internal IntPtr hOCISubscription;
    protected internal Boolean Disposed_;
  }
}
