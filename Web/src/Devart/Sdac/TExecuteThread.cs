/*
 * Gives TExecuteThread a class-reference object, ib, whose parent is TCRThread's reference ht.adz
 * and whose factory builds an execute thread for a TCRThreadWrapper owner.
 */
namespace Devart.Sdac
{
	using Borland.Vcl;
	using System;
	using Borland.Delphi.Helpers;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBAccessUni")]
	public partial class TExecuteThread : TCRThread
	{
		#region Overridden Methods
		#region Nested Classes
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class ib : TCRThread.ht
		{
			public ib()
			{
				FInstanceTypeHandle = typeof(Devart.Sdac.TExecuteThread).TypeHandle;
				FClassParent = TCRThread.ht.adz;
			}

			static ib()
			{
				// An ib is stored in TExecuteThread.aeh before TExecuteThread's own static
				// constructor is forced to run.
				Devart.Sdac.TExecuteThread.aeh = new Devart.Sdac.TExecuteThread.ib();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.TExecuteThread).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307(TCRThreadWrapper Owner)
			{
				return new Devart.Sdac.TExecuteThread(Owner);
			}


		}
#endregion
		#endregion
	}
}
