/*
 * Class objects for two provider helpers, TOraConnectDialogService and TOraSqlFormatter. Each
 * keeps a shared Instance created in its static constructor and records both the outer type's
 * handle and its base's class object. Each also overrides the parameterless factory to return a
 * new outer object.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Devart.Dac;

namespace Devart.UniDac.Oracle
{
    [TUnitName("Devart.UniDac.Oracle.OracleUniProvider")]
    public partial class TOraConnectDialogService : TConnectDialogService
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TOraConnectDialogServiceClass : TConnectDialogService.__n011865f4e060b485209eeffc
        {
            public static TOraConnectDialogServiceClass Instance;

            public TOraConnectDialogServiceClass() : base()
            {
                // FInstanceTypeHandle names the type this class object builds, and FClassParent is
                // read from the base service's class-object type.
                FInstanceTypeHandle = typeof(TOraConnectDialogService).TypeHandle;
                FClassParent = TConnectDialogService.__n011865f4e060b485209eeffc.__nb235c1e93c71e7796b98d39c;
            }

            static TOraConnectDialogServiceClass()
            {
                Instance = new TOraConnectDialogService.TOraConnectDialogServiceClass();
                // Instance exists before TOraConnectDialogService's static constructor runs.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TOraConnectDialogService).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307()
            {
                return new TOraConnectDialogService();
            }
        }
    }

    [TUnitName("Devart.UniDac.Oracle.OracleUniProvider")]
    public partial class TOraSqlFormatter : TUniSqlFormatter
    {
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class TOraSqlFormatterClass : TUniSqlFormatter.__n2afd33a463d392b22db95699
        {
            public static TOraSqlFormatterClass Instance;

            public TOraSqlFormatterClass() : base()
            {
                FInstanceTypeHandle = typeof(TOraSqlFormatter).TypeHandle;
                FClassParent = TUniSqlFormatter.__n2afd33a463d392b22db95699.__nb235c1e93c71e7796b98d39c;
            }

            static TOraSqlFormatterClass()
            {
                Instance = new TOraSqlFormatter.TOraSqlFormatterClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TOraSqlFormatter).TypeHandle);
            }

            /// <summary>
            /// Each call returns a fresh TOraSqlFormatter; only the class object itself is shared.
            /// </summary>
            public override object __n44d8890f883820620ec58307()
            {
                return new TOraSqlFormatter();
            }
        }
    }
}
