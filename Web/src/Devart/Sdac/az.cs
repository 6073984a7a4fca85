/*
 * Gives az a class-reference object, ia, that records az's type handle, stores an ia in az.aeg
 * when first used, and creates an az with its parameterless constructor.
 */
namespace Devart.Sdac
{
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	internal partial class az
	{
		#region Отсутствующие члены az
		#region Nested Classes
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class ia : Borland.Delphi.__na21253d601aa31a4612b438b
		{
			public ia()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.az).TypeHandle;
			}

			/// <summary>
			/// The ia instance is stored before az's static constructor is forced to run.
			/// </summary>
			static ia()
			{
				Devart.Sdac.az.aeg = new Devart.Sdac.az.ia();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.az).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307()
			{
				return new Devart.Sdac.az();
			}


		}
#endregion
		#endregion
	}
}
