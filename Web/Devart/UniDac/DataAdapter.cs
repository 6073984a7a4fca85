// Devart.UniDac, unit DataAdapter (and Devart.Dac's): UniDataAdapter fills an ADO.NET DataSet from a
// Delphi data set (a TUniQuery) and writes the DataSet's changed rows back through it: each added,
// changed or deleted row becomes an Append, Edit or Delete of the matching record, whose Post the
// data set's service turns into INSERT, UPDATE or DELETE on the server.
namespace Devart.Dac
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using Borland.Vcl;

    public partial class TDADataAdapter : Component
    {
        private TDataSet FDataSet;
        public string Name = "";
        public object Tag;

        public TDADataAdapter()
        {
        }

        public TDataSet DataSet { get { return FDataSet; } set { FDataSet = value; } }

        /// <summary>The .NET type of a field's values.</summary>
        public static Type ColumnType(TField Field)
        {
            switch (Field.DataType)
            {
                case TFieldType.ftSmallint: return typeof(short);
                case TFieldType.ftInteger: case TFieldType.ftAutoInc: return typeof(int);
                case TFieldType.ftWord: return typeof(int);
                case TFieldType.ftLargeint: return typeof(long);
                case TFieldType.ftBoolean: return typeof(bool);
                case TFieldType.ftFloat: return typeof(double);
                case TFieldType.ftCurrency: case TFieldType.ftBCD: case TFieldType.ftFMTBcd: return typeof(decimal);
                case TFieldType.ftDate: case TFieldType.ftTime: case TFieldType.ftDateTime: case TFieldType.ftTimeStamp: return typeof(DateTime);
                case TFieldType.ftBytes: case TFieldType.ftVarBytes: case TFieldType.ftBlob: return typeof(byte[]);
                default: return typeof(string);
            }
        }

        private void OpenDataSet()
        {
            if (FDataSet == null)
                throw new EDAError(0, "DataSet is not defined");
            if (!FDataSet.Active)
                FDataSet.Open();
        }

        /// <summary>Adds the data set's rows to the table SrcTable (created with one column per field
        /// when missing); returns the count of rows added.</summary>
        public int Fill(DataSet DataSet, string SrcTable)
        {
            // the query runs again for each fill, so the rows are the server's current ones
            if (FDataSet != null && FDataSet.Active)
                FDataSet.Close();
            OpenDataSet();
            DataTable table = DataSet.Tables[SrcTable];
            if (table == null)
                table = DataSet.Tables.Add(SrcTable);
            for (int i = 0; i < FDataSet.Fields.Count; i++)
            {
                TField f = FDataSet.Fields.get_Items(i);
                if (!table.Columns.Contains(f.FieldName))
                {
                    DataColumn c = table.Columns.Add(f.FieldName, ColumnType(f));
                    c.AllowDBNull = true;
                    c.ReadOnly = false;
                }
            }
            int count = 0;
            table.BeginLoadData();
            try
            {
                FDataSet.First();
                while (!FDataSet.Eof)
                {
                    DataRow row = table.NewRow();
                    for (int i = 0; i < FDataSet.Fields.Count; i++)
                    {
                        TField f = FDataSet.Fields.get_Items(i);
                        object v = f.Value;
                        row[f.FieldName] = v == null || v is DBNull ? DBNull.Value : Convert.ChangeType(v, table.Columns[f.FieldName].DataType);
                    }
                    table.Rows.Add(row);
                    count++;
                    FDataSet.Next();
                }
            }
            finally
            {
                table.EndLoadData();
            }
            table.AcceptChanges();
            return count;
        }

        /// <summary>True when the current record holds the row's original values in every column
        /// that is not a long value.</summary>
        private bool Matches(DataRow Row)
        {
            foreach (DataColumn c in Row.Table.Columns)
            {
                TField f = FDataSet.FindField(c.ColumnName);
                if (f == null || c.DataType == typeof(byte[]) || f is TBlobField)
                    continue;
                object original = Row[c, DataRowVersion.Original];
                object current = f.Value;
                bool nullA = original == null || original is DBNull, nullB = current == null || current is DBNull;
                if (nullA || nullB)
                {
                    if (nullA != nullB)
                        return false;
                    continue;
                }
                if (!Equals(Convert.ChangeType(current, c.DataType), original))
                    return false;
            }
            return true;
        }

        private bool Locate(DataRow Row)
        {
            FDataSet.First();
            while (!FDataSet.Eof)
            {
                if (Matches(Row))
                    return true;
                FDataSet.Next();
            }
            return false;
        }

        private void SetFields(DataRow Row)
        {
            foreach (DataColumn c in Row.Table.Columns)
            {
                TField f = FDataSet.FindField(c.ColumnName);
                if (f == null || f.ReadOnly)
                    continue;
                object v = Row[c];
                if (FDataSet.State == TDataSetState.dsEdit && Equals(v, Row[c, DataRowVersion.Original]))
                    continue;
                if (FDataSet.State == TDataSetState.dsInsert && v is DBNull)
                    continue;
                f.Value = v;
            }
        }

        /// <summary>Writes the changed rows of table SrcTable through the data set; returns the count
        /// of rows written.</summary>
        public int Update(DataSet DataSet, string SrcTable)
        {
            DataTable table = DataSet.Tables[SrcTable];
            if (table == null)
                throw new EDAError(0, string.Format("Table '{0}' not found in the DataSet", SrcTable));
            OpenDataSet();
            int count = 0;
            foreach (DataRow row in table.Select(null, null, DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent | DataViewRowState.Added))
            {
                switch (row.RowState)
                {
                    case DataRowState.Added:
                        FDataSet.Append();
                        SetFields(row);
                        FDataSet.Post();
                        foreach (DataColumn c in table.Columns)
                        {
                            TField f = FDataSet.FindField(c.ColumnName);
                            if (f != null && row[c] is DBNull && !f.IsNull)
                                row[c] = Convert.ChangeType(f.Value, c.DataType);
                        }
                        break;
                    case DataRowState.Modified:
                        if (!Locate(row))
                            throw new DBConcurrencyException("The record to update was not found", null, new[] { row });
                        FDataSet.Edit();
                        SetFields(row);
                        FDataSet.Post();
                        break;
                    case DataRowState.Deleted:
                        if (!Locate(row))
                            throw new DBConcurrencyException("The record to delete was not found", null, new[] { row });
                        FDataSet.Delete();
                        break;
                }
                row.AcceptChanges();
                count++;
            }
            return count;
        }
    }
}

namespace Devart.UniDac
{
    /// <summary>The data adapter of UniDAC data sets.</summary>
    public partial class UniDataAdapter : Devart.Dac.TDADataAdapter
    {
        public UniDataAdapter()
        {
        }
    }
}

namespace Devart.Dac.Units
{
    /// <summary>Unit DataAdapter of Devart.Dac (TDADataAdapter).</summary>
    public sealed partial class DataAdapter
    {
        public static System.Type ColumnType(Borland.Vcl.TField Field)
        {
            return Devart.Dac.TDADataAdapter.ColumnType(Field);
        }
    }
}

namespace Devart.UniDac.Units
{
    /// <summary>Unit DataAdapter of UniDAC (UniDataAdapter); it uses Devart.Dac's.</summary>
    public sealed partial class DataAdapter
    {
        static DataAdapter()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.DataAdapter).TypeHandle);
        }
    }
}
