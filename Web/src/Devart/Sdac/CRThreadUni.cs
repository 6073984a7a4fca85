/*
 * Declares a thread wrapper's callback signatures for events, exceptions and termination, and a
 * byte-sized state enum that runs from suspended through executing and terminating to finished.
 */
namespace Devart.Sdac
{
	using Borland.Delphi;
	using Borland.Vcl;
	using System;

	[TUnitName("Devart.Sdac.CRThreadUni")]
	public delegate void TCRThreadEvent(object Sender, object Event);

	[TUnitName("Devart.Sdac.CRThreadUni")]
	public delegate void TCRThreadExceptionEvent(object Sender, Exception E, ref bool Fail);

	[TUnitName("Devart.Sdac.CRThreadUni")]
	public enum TCRThreadState : byte
	{
		tsSuspended,
		tsExecuting,
		tsTerminating,
		tsFinished
	}

	[TUnitName("Devart.Sdac.CRThreadUni")]
	public delegate void TCRThreadTerminateEvent(object Sender);
}
