/*
 * Describes TOCICommand through the nested class-reference type eb, whose single shared instance
 * aak creates TOCICommand objects and supplies the SQL-info and parser class references paired
 * with them.
 */
namespace Devart.Odac
{
    using System;
    using Borland.Delphi;

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public partial class TOCICommand : Devart.Dac.TCRCommand
    {
        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class eb : Devart.Dac.TCRCommand.__ne24cc889a3b1db99dd7c14a1
        {
            public static Devart.Odac.TOCICommand.eb aak;
            public eb()
            {
                // Binds this descriptor to TOCICommand and records the base command's descriptor
                // as its parent.
                FInstanceTypeHandle = typeof(Devart.Odac.TOCICommand).TypeHandle;
                FClassParent = Devart.Dac.TCRCommand.__ne24cc889a3b1db99dd7c14a1.__nb235c1e93c71e7796b98d39c;
            }

            static eb()
            {
                // Builds the shared instance, then runs TOCICommand's type initializer, so that
                // type is initialized once eb is.
                aak = new Devart.Odac.TOCICommand.eb();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Odac.TOCICommand).TypeHandle);
            }

            public override System.Object __n44d8890f883820620ec58307()
            {
                // Creates a new TOCICommand on every call.
                return new Devart.Odac.TOCICommand();
            }

            [return: TAliasType(typeof(Devart.Dac.TSQLInfo.__n04f7c510531a3525211ca975))]
            public override Devart.Dac.TSQLInfo.__n04f7c510531a3525211ca975 GetSQLInfoClass()
            {
                // Hands back the existing TOCISQLInfo.ec instance, not a new one.
                return TOCISQLInfo.ec.aal;
            }

            [return: TAliasType(typeof(Devart.Dac.TSQLParser.__n38cd6fa4204e93bd06eda00f))]
            public override Devart.Dac.TSQLParser.__n38cd6fa4204e93bd06eda00f GetParserClass()
            {
                return TOraParser.ed.aam;
            }
        }
    }
}
