/*
 * Nested class lb stands for TMySQLCommand at run time. Through its getters it supplies the static
 * fields reached through TMyTableInfo, TMySQLInfo and TMyParser in place of the base results. Each
 * getter reads a static field of another nested class, so the first call also runs that class's
 * static constructor.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Data.Common;
using Borland.Vcl;
using Devart.Dac;

namespace Devart.MyDac
{
    [Borland.Delphi.TUnitName("Devart.MyDac.MyClassesUni")]
    public partial class TMySQLCommand : Devart.Dac.TCRCommand
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class lb : Devart.Dac.TCRCommand.__ne24cc889a3b1db99dd7c14a1
        {
            public lb() :
                base()
            {
                // Records TMySQLCommand as the described type, with the base command's class
                // object as parent.
                FInstanceTypeHandle = typeof(Devart.MyDac.TMySQLCommand).TypeHandle;
                FClassParent = Devart.Dac.TCRCommand.__ne24cc889a3b1db99dd7c14a1.__nb235c1e93c71e7796b98d39c;
            }
            
            static lb()
            {
                ahe = new Devart.MyDac.TMySQLCommand.lb();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TMySQLCommand).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307()
            {
                // Overrides the base factory, so creation through a base-typed class object yields
                // a TMySQLCommand.
                return new Devart.MyDac.TMySQLCommand();
            }

            [return: Borland.Delphi.TAliasType(typeof(Devart.Dac.TCRTableInfo.__n70839da1c91b10f6441df297))]
            public override Devart.Dac.TCRTableInfo.__n70839da1c91b10f6441df297
                GetTableInfoClass()
            {
                // Returns TMyTableInfo.ld.ahf in place of the base result.
                Devart.Dac.TCRTableInfo.__n70839da1c91b10f6441df297 Result = Devart.MyDac.TMyTableInfo.ld.ahf;
                return Result;
            }

            [return: Borland.Delphi.TAliasType(typeof(Devart.Dac.TSQLInfo.__n04f7c510531a3525211ca975))]
            public override Devart.Dac.TSQLInfo.__n04f7c510531a3525211ca975 GetSQLInfoClass()
            {
                // Returns TMySQLInfo.kx.aha in place of the base result.
                return Devart.MyDac.TMySQLInfo.kx.aha;
            }

            [return: Borland.Delphi.TAliasType(typeof(Devart.Dac.TSQLParser.__n38cd6fa4204e93bd06eda00f))]
            public override Devart.Dac.TSQLParser.__n38cd6fa4204e93bd06eda00f GetParserClass()
            {
                // le.ahg is TMyParser's shared class object, whose factory methods accept SQL text
                // or a stream.
                return Devart.MyDac.TMyParser.le.ahg;
            }
        }
    }
}
