// Stand-in for the Borland RTL of Delphi for .NET (see Meta.cs): the forms the InterBase
// provider's files call that the other providers did not.
namespace Borland.Delphi.Units
{
    public sealed partial class System
    {
        /// <summary>Assert with its condition: raises the assertion error when it fails.</summary>
        public static void Assert(bool condition, string message, string fileName, int lineNumber)
        {
            if (!condition)
                AssertError(message, fileName, lineNumber);
        }
    }
}

namespace Borland.Vcl.Units
{
    public sealed partial class SysUtils
    {
        /// <summary>StrToBool with the value a text that is no boolean gives.</summary>
        public static bool StrToBool(string s, bool Default)
        {
            try { return StrToBool(s); }
            catch (global::Borland.Vcl.EConvertError) { return Default; }
        }
    }
}

namespace Borland.Delphi
{
    /// <summary>The string routines the compiler routed Delphi's AnsiString conversions to.</summary>
    public static partial class StringUtils
    {
        public static AnsiString StrToAnsiChar(string S) { return new AnsiString(S); }
        public static string op_Implicit(AnsiString S) { return S.Data == null ? "" : AnsiString.Ansi.GetString(S.Data); }
    }
}

namespace Borland.Vcl
{
    public partial class TField
    {
        /// <summary>The value being written to the record (the field's value while the data set edits or inserts).</summary>
        public object NewValue { get { return Value; } set { Value = value; } }
    }
}
