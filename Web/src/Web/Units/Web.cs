/*
 * Forces the class constructors of the System, Global and WebForm units, in that order, on first
 * use of this class; InitializeUnit does nothing.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Global.Units;
using WebForm.Units;

namespace Web.Units
{
	public sealed class Web
	{
		static Web()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Global.Units.Global).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(WebForm.Units.WebForm).TypeHandle);
	
			InitializeUnit();
		}
		
		public static void InitializeUnit()
		{
		}
	}
}
