/*
 * Class objects for TCRThreadWrapper and TCRThread, which refer to each other. A wrapper is
 * created from a TCRThreadClass and a CreateSuspended flag, and a thread is created from the
 * TCRThreadWrapper that owns it. Each class object has a shared Instance built by its static
 * constructor.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;

namespace Devart.Sdac
{
    [TUnitName("Devart.Sdac.CRThreadUni")]
    public partial class TCRThreadWrapper : IDisposable
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TCRThreadWrapperClass : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            public static TCRThreadWrapperClass Instance;

            public TCRThreadWrapperClass() : base()
            {
                // Only the type handle is set here; FClassParent is left as the base constructor
                // leaves it.
                FInstanceTypeHandle = typeof(TCRThreadWrapper).TypeHandle;
            }

            static TCRThreadWrapperClass()
            {
                Instance = new TCRThreadWrapper.TCRThreadWrapperClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCRThreadWrapper).TypeHandle);
            }

            /// <summary>
            /// The wrapper receives a thread class object rather than a thread. Both it and the
            /// CreateSuspended flag are forwarded unchanged to the wrapper constructor.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(TCRThread.TCRThreadClass ThreadClass, bool CreateSuspended)
            {
                return new TCRThreadWrapper(ThreadClass, CreateSuspended);
            }
        }
    }

    [TUnitName("Devart.Sdac.CRThreadUni")]
    public partial class TCRThread : TThread
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TCRThreadClass : TThread.__n91075248e8f09c5a3bfe1d5a
        {
            public static TCRThreadClass Instance;

            public TCRThreadClass() : base()
            {
                FInstanceTypeHandle = typeof(TCRThread).TypeHandle;
                FClassParent = TThread.__n91075248e8f09c5a3bfe1d5a.__nb235c1e93c71e7796b98d39c;
            }

            static TCRThreadClass()
            {
                Instance = new TCRThread.TCRThreadClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCRThread).TypeHandle);
            }

            /// <summary>
            /// The new thread is tied to the wrapper given as Owner.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(TCRThreadWrapper Owner)
            {
                return new TCRThread(Owner);
            }
        }
    }
}
