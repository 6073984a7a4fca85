/*
 * Supplies the class-reference object for TMethodThread. Each instance records TMethodThread's
 * type handle and its parent's class reference, and a virtual factory method builds a
 * TMethodThread from a method descriptor and a suspended flag.
 */
namespace Devart.Odac
{
	using System;
	using Borland.Delphi;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using Borland.Vcl;
	internal partial class TMethodThread : TThread
	{
		[ComVisible(false)] [CLSCompliant(false)]
		public class TMethodThreadClass : TThread.__n91075248e8f09c5a3bfe1d5a
		{
			public TMethodThreadClass()
			{
				FInstanceTypeHandle = typeof(TMethodThread).TypeHandle;
				FClassParent = TThread.__n91075248e8f09c5a3bfe1d5a.__nb235c1e93c71e7796b98d39c;
			}
			/// <summary>
			/// Stores one shared instance in aaf, then makes sure TMethodThread's own static
			/// constructor has run.
			/// </summary>
			static TMethodThreadClass()
			{
				aaf = new TMethodThreadClass();
				RuntimeHelpers.RunClassConstructor(typeof(TMethodThread).TypeHandle);
			}
			public virtual object __n44d8890f883820620ec58307(TMethodDesc MethodDesc, bool CreateSuspended)
			{
				return new TMethodThread(MethodDesc, CreateSuspended);
			}
		}
	}
}
