/*
 * Holds one NLS session parameter as a name, a value and a flag.
 */
namespace Devart.Odac
{
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using System;

    [StructLayout(LayoutKind.Auto)]
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public struct TNlsSessionParam
    {
        public string Name;
        public string Value;
        public bool IsUserDefined;
        /// <summary>
        /// Forces the OraClassesUni unit's class constructor to run whenever this type's own static
        /// initialization runs.
        /// </summary>
        static TNlsSessionParam()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Odac.Units.OraClassesUni).TypeHandle);
        }
    }

}
