// The steps of the InterBase dump: the character set and SQL dialect the script is read with,
// one INSERT for each row of the tables (or of the query), and the COMMIT that ends the script.
namespace Devart.IbDac
{
    using System;
    using System.Globalization;
    using System.Text;
    using Borland.Vcl;
    using Devart.Dac;

    public partial class TCustomIBCDumpProcessor
    {
        private TGDSConnection IConnection()
        {
            // Returns null when the connection's internal object is not a TGDSConnection, and
            // AddSettings checks for that null.
            return TDBAccessUtils.GetIConnection(GetConnection()) as TGDSConnection;
        }

        protected override void AddSettings()
        {
            TGDSConnection conn = IConnection();
            if (conn == null)
                return;
            // A Unicode connection always declares UNICODE_FSS, whatever FCharset holds; an empty
            // charset writes no SET NAMES line.
            string charset = conn.FUseUnicode ? "UNICODE_FSS" : conn.FCharset;
            if (!string.IsNullOrEmpty(charset))
                Add("SET NAMES " + charset + ";");
            // Invariant culture keeps the dialect as plain digits, such as "SET SQL DIALECT 3;".
            Add("SET SQL DIALECT " + conn.FSQLDialect.ToString(CultureInfo.InvariantCulture) + ";");
            // The blank line separates the header from the INSERT lines.
            Add("");
        }

        /// <summary>The inserted rows are committed at the end of the script.</summary>
        protected override void RestoreSettings()
        {
            Add("COMMIT WORK;");
        }

        protected override void BackupObjects(string Query)
        {
            // A non-empty Query is dumped as the only object (0 of 1), and BackupRows works out
            // its table name.
            if (Query != "")
            {
                BackupRows("", Query, 0, 1);
                return;
            }
            TStringList tables = new TStringList();
            try
            {
                // When no tables were chosen, every table name the connection lists is dumped.
                if (GetTables().Count == 0)
                    GetConnection().GetTableNames(tables, false);
                else
                    tables.Assign(GetTables());
                for (int i = 0; i < tables.Count; i++)
                {
                    // The same normalized, optionally quoted name is used both as the SELECT
                    // source and as the INSERT target.
                    string name = SQLInfo().NormalizeName(tables.get_Strings(i), FOwner.Options.QuoteNames, false);
                    BackupRows(name, "SELECT * FROM " + name, i, tables.Count);
                }
            }
            finally
            {
                // The list is freed even when backing up a table throws.
                tables.Free();
            }
        }

        /// <summary>Writes an INSERT for each row the SELECT gives (into the table named, or the
        /// query's own table when none is named).</summary>
        private void BackupRows(string TableName, string Select, int ObjectNum, int ObjectCount)
        {
            TCustomDADataSet q = CheckQuery();
            // The shared query is closed first so its SQL can be replaced.
            q.Close();
            q.SQL.Text = Select;
            q.Open();
            try
            {
                if (TableName == "")
                {
                    TCRTablesInfo info = TDBAccessUtils.GetTablesInfo(TDBAccessUtils.IMySQLServices, q);
                    // The first table the query reads from is used; when there is none, the name
                    // stays empty.
                    TableName = info != null && info.Count > 0 ? info[0].TableName : "";
                }
                // Progress is reported at 0 before the rows and at 100 after them.
                DoBackupProgress(TableName, ObjectNum, ObjectCount, 0);
                StringBuilder columns = new StringBuilder();
                for (int i = 0; i < q.Fields.Count; i++)
                {
                    if (i > 0)
                        columns.Append(", ");
                    // The column list is built once, and every INSERT reuses it through head; for
                    // fields ID and NAME of table T, head is "INSERT INTO T (ID, NAME) VALUES (".
                    columns.Append(SQLInfo().QuoteIfNeed(q.Fields.get_Items(i).FieldName, FOwner.Options.QuoteNames));
                }
                string head = "INSERT INTO " + TableName + " (" + columns + ") VALUES (";
                while (!q.Eof)
                {
                    StringBuilder values = new StringBuilder(head);
                    for (int i = 0; i < q.Fields.Count; i++)
                    {
                        if (i > 0)
                            values.Append(", ");
                        values.Append(ValueToSQL(q.Fields.get_Items(i).Value));
                    }
                    // Each row becomes one line ending in ");", with values in field order.
                    Add(values.Append(");").ToString());
                    q.Next();
                }
                DoBackupProgress(TableName, ObjectNum, ObjectCount, 100);
            }
            finally
            {
                // Closing in finally leaves the query closed for the next table, even after an
                // error.
                q.Close();
            }
        }

        /// <summary>A value as an InterBase literal: text quoted (quotes doubled), bytes as X'..',
        /// numbers with a point, dates as quoted timestamps.</summary>
        public static string ValueToSQL(object Value)
        {
            // Both null and DBNull are written as the literal NULL.
            if (Value == null || Value is DBNull)
                return "NULL";
            if (Value is string)
                return "'" + ((string)Value).Replace("'", "''") + "'";
            if (Value is byte[])
            {
                StringBuilder sb = new StringBuilder("X'");
                foreach (byte b in (byte[])Value)
                    sb.Append(b.ToString("X2", CultureInfo.InvariantCulture));
                return sb.Append('\'').ToString();
            }
            if (Value is bool)
                return (bool)Value ? "1" : "0";
            if (Value is DateTime || Value is Borland.Delphi.TDateTime)
                return "'" + Convert.ToDateTime(Value).ToString("yyyy-MM-dd HH:mm:ss.ffff", CultureInfo.InvariantCulture) + "'";
            // Invariant culture keeps a point as the decimal separator, so 1.5 is written as 1.5
            // in every locale.
            return Convert.ToString(Value, CultureInfo.InvariantCulture);
        }
    }
}
