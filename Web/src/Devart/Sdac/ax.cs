/*
 * Gives ax a class-reference object, hz, that records ax's type handle, stores an hz in ax.aef
 * when first used, and creates an ax from a pointer and a flag.
 */
namespace Devart.Sdac
{
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	internal partial class ax : IDisposable
	{
		#region Отсутствующие члены ax
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class hz : Borland.Delphi.__na21253d601aa31a4612b438b
		{
			public hz()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.ax).TypeHandle;
			}

			static hz()
			{
				Devart.Sdac.ax.aef = new Devart.Sdac.ax.hz();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.ax).TypeHandle);
			}

			/// <summary>
			/// Both arguments go unchanged to ax's constructor.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(nint BigIntegerPtr, bool Allocate)
			{
				return new Devart.Sdac.ax(BigIntegerPtr, Allocate);
			}


		}
#endregion
		#endregion
	}
}
