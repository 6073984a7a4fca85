// Members the MySQL provider's classes call and their files lack: the command's read-params hook,
// the result set's Free, the dump processor's field writer and name quoting, the metadata reader's
// index rows (from SHOW INDEX on servers before 5.0), and MyClassesUni's finalizers and decimal
// separator change.
namespace Devart.MyDac
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac;
    using Devart.Dac.Units;
    using Devart.MyDac.Units;

    /// <summary>The property codes the dump processor reads from the connection.</summary>
    public enum ConnProps
    {
        prDatabase = 38, prCharset = 1009, prNeedsBackslashesInSQL = 1036, prStored_Charset_Is_UTF8 = 1042
    }

    public partial class TMySQLCommand
    {
        /// <summary>Called after a stored procedure's output parameters were read.</summary>
        public TReadParamsProc ReadParams;
    }

    public partial class TMySqlResultSet
    {
        public void Free()
        {
            Dispose();
        }
    }

    public partial class TCustomMyDumpProcessor
    {
        /// <summary>A name in backquotes (the quotes inside doubled).</summary>
        protected string QuoteName(string Name)
        {
            return "`" + (Name ?? "").Replace("`", "``") + "`";
        }

        /// <summary>Appends a field's value to the current row of the INSERT being written.</summary>
        protected void ProcessField(TField Field)
        {
            if (CurrentRowSB.Length > OldCurrentRowSBLen)
                CurrentRowSB.Append(", ");
            if (Field.IsNull)
            {
                CurrentRowSB.Append("NULL");
                return;
            }
            object v = Field.Value;
            if (FHexBlob && v is byte[])
            {
                byte[] b = (byte[])v;
                if (b.Length == 0)
                    CurrentRowSB.Append("''");
                else
                {
                    CurrentRowSB.Append("0x");
                    foreach (byte x in b)
                        CurrentRowSB.Append(x.ToString("X2"));
                }
                return;
            }
            TFieldDesc fd = FQuery.GetFieldDesc(Field);
            ushort dt = fd != null ? fd.DataType : DBAccessValues.DataTypeOf(v, Field.DataType);
            MyClassesUni.AppendValueToSQL(CurrentRowSB, dt, DBAccessValues.ValueFor(dt, v), false, false, NeedBackslashes,
                IConnection != null ? IConnection.ServerPrimaryVer : 5);
        }
    }

    public partial class TMySQLMetaData
    {
        /// <summary>One row per index of the SHOW INDEX output (Table, Non_unique, Key_name, ...).</summary>
        protected internal void CopyIndexesData(TStrings Restrictions)
        {
            string schema = IndexSchema(Restrictions);
            HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            FMemDataHelper.AllocBuffer();
            FRecordSetHelper.AllocBuffer();
            while (FRecordSetHelper.NextRecord())
            {
                string key = Convert.ToString(FRecordSetHelper.get_FieldValues(3));
                if (!seen.Add(key))
                    continue;
                FMemDataHelper.InitRecord();
                FMemDataHelper.set_FieldValues(2, schema);
                FMemDataHelper.set_FieldValues(3, FRecordSetHelper.get_FieldValues(1));
                FMemDataHelper.set_FieldValues(5, schema);
                FMemDataHelper.set_FieldValues(6, key);
                FMemDataHelper.set_FieldValues(7, Convert.ToInt32(FRecordSetHelper.get_FieldValues(2), CultureInfo.InvariantCulture) == 0 ? 1 : 0);
                FMemDataHelper.AppendRecord();
            }
        }

        private string IndexSchema(TStrings Restrictions)
        {
            string schema = Restrictions.get_Values("TABLE_SCHEMA").Trim();
            return schema != "" ? FRecordSet.FCommand.SQLInfo.NormalizeName(schema, false, true) : FRecordSet.FCommand.FConnection.FDatabase;
        }
    }
}

namespace Devart.MyDac.Units
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Borland.Delphi;

    public sealed partial class MyClassesUni
    {
        /// <summary>The unit's finalization routines (run at exit).</summary>
        internal static readonly List<_FinalizeHandler> _Finalization = new List<_FinalizeHandler>();

        /// <summary>The text of a number with '.' as its decimal separator, as SQL needs it.</summary>
        internal static AnsiString ChangeDecimalSeparator(object Value)
        {
            string s = Value is string ? (string)Value : Convert.ToString(Value, CultureInfo.InvariantCulture);
            if (Value is string)
            {
                string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                if (sep != ".")
                    s = s.Replace(sep, ".");
            }
            return new AnsiString(s);
        }
    }
}

namespace Devart.MyDac
{
    using System.IO;
    using System.IO.Pipes;
    using System.Runtime.InteropServices;

    /// <summary>A date or time value as the client library's prepared fetch writes it.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MYSQL_TIME
    {
        public uint year, month, day, hour, minute, second;
        public uint second_part;
        public byte neg;
        public int time_type;
    }

    public partial class TSHA1Managed { public partial class ks { public static ks agv; } }

    /// <summary>The transport over a named pipe (the server's pipe, on the named host).</summary>
    public partial class TMySqlVioPipe
    {
        private readonly string FHostName;
        private readonly string FPipeName;

        public TMySqlVioPipe(string hostname, int port, string unix_socket)
        {
            FHostName = string.IsNullOrEmpty(hostname) || hostname == "localhost" ? "." : hostname;
            FPipeName = string.IsNullOrEmpty(unix_socket) ? "MySQL" : unix_socket;
        }

        /// <summary>Opens the pipe; the stream carries the protocol's packets.</summary>
        public Stream Connect(int TimeoutMSec)
        {
            NamedPipeClientStream pipe = new NamedPipeClientStream(FHostName, FPipeName, PipeDirection.InOut);
            pipe.Connect(TimeoutMSec);
            return pipe;
        }
    }
}
