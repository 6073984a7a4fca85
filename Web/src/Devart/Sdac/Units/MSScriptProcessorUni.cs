/*
 * Runs the static initializers of the Borland and Devart classes this one depends on, in a fixed
 * order, the first time this class is touched, and then calls its own initialization step, which
 * has an empty body. A private nested class holds only a null field of type TMSScriptProcessor.
 */
using ms = System;
using Borland.Vcl.Units;
using Borland.Delphi.Units;
using Devart.Dac.Units;
using Devart.Sdac.Units;

namespace Devart.Sdac.Units
{
	public sealed class MSScriptProcessorUni
	{
		/// <summary>
		/// RunClassConstructor runs a type's static constructor at most once, so a dependency
		/// already initialized elsewhere is not run again; the listed order decides which one
		/// starts first.
		/// </summary>
		static MSScriptProcessorUni()
		{
			ms::Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
			ms::Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Classes).TypeHandle);
			ms::Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.SysUtils).TypeHandle);
			ms::Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Db).TypeHandle);
			ms::Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Devart.Dac.Units.DBAccess).TypeHandle);
			ms::Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Devart.Dac.Units.DAScript).TypeHandle);
			ms::Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Devart.Dac.Units.CRParser).TypeHandle);
			ms::Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Devart.Dac.Units.CRAccess).TypeHandle);
			ms::Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Devart.Dac.Units.MemUtils).TypeHandle);
			ms::Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Devart.Dac.Units.DAConsts).TypeHandle);
			ms::Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MSParserUni).TypeHandle);
			ms::Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MSConstsUni).TypeHandle);
			ms::Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(OLEDBAccessUni).TypeHandle);
			// Called last, after every dependency above has been initialized.
			initialization();
		}

		public static void initialization()
		{
		}

		/// <summary>
		/// Its one field only names the TMSScriptProcessor type and is set to null.
		/// </summary>
		private sealed class __ControlClasses__
		{
			TMSScriptProcessor TMSScriptProcessor = null;
		}
	}
}
