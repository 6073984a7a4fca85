/*
 * Lets a failed Oracle client setup be raised and caught as an ordinary .NET exception while also
 * answering the class-reference and object calls that ExceptionHelper and TObjectHelper implement.
 * The three constructors pass straight to Exception. Every other member only forwards its
 * arguments to one of those helpers and returns what it gives back, so the type keeps no state of
 * its own beyond what Exception holds.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using ep = Borland.Delphi.__na21253d601aa31a4612b438b;

namespace Devart.Odac
{
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public partial class EOCIInitError : Exception
	{
		/// <summary>
		/// This is the exception type for a failed Oracle client setup.
		/// </summary>
		public EOCIInitError()
			: base()
		{
		}
		public EOCIInitError(string message) : base(message)
		{
		}
		  
		public EOCIInitError(string message, Exception innerException) : base(message, innerException)
		{
		}
		
		/// <summary>
		/// The static members taking ep forward to ExceptionHelper and TObjectHelper, so this
		/// exception can be used through the Delphi object API.
		/// </summary>
		[Borland.Delphi.TMethod(4)]
		public static Exception CreateFmt(ep Self, [param: In] string Msg, [param: In] params object[] Args)
		{
			// CreateFmt returns whatever exception ExceptionHelper builds from Msg and Args;
			// nothing is thrown here, and nothing checks that Args matches the placeholders in
			// Msg.
			return ExceptionHelper.CreateFmt(Self, Msg, Args);
		}
		
		[Borland.Delphi.TMethod(4)]
		public static Exception CreateHelp(ep Self, [param: In] string Msg, int AHelpContext)
		{
			return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
		}
		
		[Borland.Delphi.TMethod(4)]
		public static Exception CreateFmtHelp(ep Self, [param: In] string Msg, [param: In] object[] Args, int AHelpContext)
		{
			return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
		}

		/// <summary>
		/// Free and Dispatch forward the instance to TObjectHelper.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		
		/// <summary>
		/// ClassType, Free, FieldAddress and Dispatch act on this instance, while the static
		/// members take the class reference as their Self argument, so those can be called without
		/// any instance existing.
		/// </summary>
		public ep ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		
		[Borland.Delphi.TMethod(4)]
		public static string ClassName(ep Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		
		[Borland.Delphi.TMethod(4)]
		public static bool ClassNameIs(ep Self, [param: In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[Borland.Delphi.TMethod(4)]
		public static ep ClassParent(ep Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		
		[Borland.Delphi.TMethod(4)]
		public static Type ClassInfo(ep Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		
		[Borland.Delphi.TMethod(4)]
		public static bool InheritsFrom(ep Self, ep AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		[Borland.Delphi.TMethod(4)]
		public static System.Reflection.MemberInfo MethodAddress(ep Self, [param: In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		
		[Borland.Delphi.TMethod(4)]
		public static string MethodName(ep Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}
		
		public object FieldAddress([param: In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref object Message)
		{
			// Message is passed by reference, so whatever TObjectHelper.Dispatch writes back into
			// it reaches the caller.
			TObjectHelper.Dispatch(this, ref Message);
		}
	}
}
