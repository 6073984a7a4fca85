// Devart.Odac: the Oracle dump (TCustomOraDumpProcessor): the rows of tables (or of a query) as
// INSERT statements in Oracle's literal forms, framed by the SQL*Plus settings they need.
namespace Devart.Odac
{
    using System;
    using System.Globalization;
    using System.Text;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac;

    public partial class TCustomOraDumpProcessor
    {
        /// <summary>Substitution variables are turned off, so an '&amp;' in the data is kept as it is.</summary>
        protected override void AddSettings()
        {
            if (FOwner.Options.GenerateHeader)
                AddLineToSQL("-- Dump of " + GetConnection().Username + "@" + GetConnection().Server + ", " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            AddLineToSQL("SET DEFINE OFF;");
        }

        protected override void RestoreSettings()
        {
            AddLineToSQL("SET DEFINE ON;");
        }

        /// <summary>
        /// Writes the rows of each table named (all tables of the user when none is), each table's
        /// old rows deleted first when AddDrop; with a Query, the rows of that query as rows of its
        /// first table.
        /// </summary>
        protected override void BackupObjects(string Query)
        {
            TCustomDADataSet q = CheckQuery();
            if (!string.IsNullOrEmpty(Query))
            {
                TCRTablesInfo tables = new TCRTablesInfo(TCRTableInfo.__n70839da1c91b10f6441df297.__nb235c1e93c71e7796b98d39c);
                SQLInfo().ParseTablesInfo(Query, tables);
                string table = tables.Count > 0 ? tables[0].TableName : "";
                DumpRows(q, Query, table, 1, 1);
                return;
            }
            TStringList names = new TStringList();
            if (GetTables().Count > 0)
                names.Assign(GetTables());
            else
            {
                q.SQL.Text = "SELECT TABLE_NAME FROM USER_TABLES ORDER BY TABLE_NAME";
                q.Open();
                while (!q.Eof)
                {
                    names.Add(SQLInfo().QuoteIfNeed(q.Fields[0].AsString));
                    q.Next();
                }
                q.Close();
            }
            for (int i = 0; i < names.Count; i++)
            {
                string table = SQLInfo().NormalizeName(names.get_Strings(i), FOwner.Options.QuoteNames, false);
                if (FOwner.Options.AddDrop)
                    AddLineToSQL("DELETE FROM " + table + ";");
                DumpRows(q, "SELECT * FROM " + table, table, i + 1, names.Count);
            }
        }

        private void DumpRows(TCustomDADataSet Q, string SQL, string Table, int Num, int Count)
        {
            DoBackupProgress(Table, Num, Count, 0);
            Q.SQL.Text = SQL;
            Q.Open();
            try
            {
                StringBuilder columns = new StringBuilder();
                if (FOwner.Options.CompleteInsert)
                {
                    columns.Append(" (");
                    for (int i = 0; i < Q.FieldCount; i++)
                        columns.Append(i > 0 ? ", " : "").Append(SQLInfo().QuoteIfNeed(Q.Fields[i].FieldName, FOwner.Options.QuoteNames));
                    columns.Append(")");
                }
                while (!Q.Eof)
                {
                    StringBuilder values = new StringBuilder();
                    for (int i = 0; i < Q.FieldCount; i++)
                        values.Append(i > 0 ? ", " : "").Append(OraLiteral(Q.Fields[i].Value));
                    AddLineToSQL("INSERT INTO " + Table + columns + " VALUES (" + values + ");");
                    Q.Next();
                }
            }
            finally
            {
                Q.Close();
            }
            DoBackupProgress(Table, Num, Count, 100);
        }

        /// <summary>A value as an Oracle SQL literal: NULL, a number in invariant form, a date
        /// through TO_DATE, bytes through HEXTORAW, text quoted with its quotes doubled.</summary>
        public static string OraLiteral(object Value)
        {
            if (Value == null || Value is DBNull)
                return "NULL";
            if (Value is bool)
                return (bool)Value ? "1" : "0";
            if (Value is DateTime || Value is TDateTime)
            {
                DateTime d = Value is TDateTime ? ((TDateTime)Value).ToDateTime() : (DateTime)Value;
                return "TO_DATE('" + d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "', 'YYYY-MM-DD HH24:MI:SS')";
            }
            if (Value is byte[])
            {
                byte[] b = (byte[])Value;
                return b.Length == 0 ? "NULL" : "HEXTORAW('" + BitConverter.ToString(b).Replace("-", "") + "')";
            }
            if (Value is sbyte || Value is byte || Value is short || Value is ushort || Value is int || Value is uint
                || Value is long || Value is ulong || Value is float || Value is double || Value is decimal)
                return Convert.ToString(Value, CultureInfo.InvariantCulture);
            return "'" + Convert.ToString(Value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
        }
    }
}
