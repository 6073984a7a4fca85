// TGDSMetaData: the InterBase metadata reader. Each kind of metadata is one SELECT over the
// server's system tables (RDB$RELATIONS, RDB$RELATION_FIELDS, RDB$FIELDS, RDB$PROCEDURES,
// RDB$PROCEDURE_PARAMETERS, RDB$INDICES, RDB$INDEX_SEGMENTS, RDB$RELATION_CONSTRAINTS) giving the
// base's standard columns; the restrictions are passed as parameters.
namespace Devart.IbDac
{
    using System.Collections.Generic;
    using System.Text;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using Devart.Dac;

    public partial class TGDSMetaData : TCRMetaData
    {
        /// <summary>
        /// Set by CreateRecordSet and reused by Select for every query. Each Get method closes the
        /// previous result and returns this same object, so rows from an earlier call are gone once
        /// another runs.
        /// </summary>
        protected internal TGDSRecordSet FRecordSet;

        public class kg : TCRMetaData.__n7db3de2d99b57bcf7c9630dc
        {
            /// <summary>
            /// Records TGDSMetaData as the type this reference creates, and links the reference to
            /// the base class reference as its parent.
            /// </summary>
            public kg() { FInstanceTypeHandle = typeof(TGDSMetaData).TypeHandle; FClassParent = TCRMetaData.__n7db3de2d99b57bcf7c9630dc.__nb235c1e93c71e7796b98d39c; }
            public static readonly kg agj = new kg();
            /// <summary>
            /// Creates the metadata object for this class reference; each call returns a new
            /// TGDSMetaData.
            /// </summary>
            public override object __n44d8890f883820620ec58307() { return new TGDSMetaData(); }
        }

        /// <summary>
        /// Select works on FRecordSet, so this must have run before any Get method. A second call
        /// replaces the field with a new record set.
        /// </summary>
        protected internal override TCRRecordSet CreateRecordSet()
        {
            FRecordSet = new TGDSRecordSet();
            return FRecordSet;
        }

        /// <summary>The conditions of the restrictions given (column = ?), and their values in order.</summary>
        private static string Where(TStrings Restrictions, List<string> Values, params string[] NameColumn)
        {
            StringBuilder sb = new StringBuilder();
            // NameColumn holds pairs: the restriction name at an even index and the SQL expression
            // to compare at the next one. Its length must therefore be even.
            for (int i = 0; i < NameColumn.Length; i += 2)
            {
                // A restriction that is absent or only blanks gives an empty string, and it adds
                // no condition and no value.
                string v = SysUtils.Trim(Restrictions.get_Values(NameColumn[i]));
                if (v == "")
                    continue;
                // Example: TABLE_NAME=emp and COLUMN_NAME="Id" give WHERE
                // TRIM(RF.RDB$RELATION_NAME) = ? AND TRIM(RF.RDB$FIELD_NAME) = ? with the values
                // EMP and Id.
                sb.Append(sb.Length == 0 ? "WHERE " : " AND ");
                // The value never enters the SQL text. Conditions and Values are appended in the
                // same order, so the nth ? gets the nth value.
                sb.Append(NameColumn[i + 1]).Append(" = ?");
                // Names are stored upper case unless they were quoted.
                Values.Add(IsQuoted(v) ? v.Substring(1, v.Length - 2) : v.ToUpperInvariant());
            }
            // Empty when no restriction has a value, so the query has no WHERE clause and returns
            // every row.
            return sb.ToString();
        }

        private static bool IsQuoted(string v)
        {
            // Needs at least two characters so that a lone quote is not taken as an opening and
            // closing pair.
            return v.Length >= 2 && v[0] == '"' && v[v.Length - 1] == '"';
        }

        /// <summary>Runs the SELECT with the values of its ? placeholders and returns its rows.</summary>
        private TData Select(string SQL, List<string> Values)
        {
            // Closing first releases the previous query's rows before the SQL text is replaced.
            FRecordSet.Close();
            FRecordSet.SetSQL(SQL);
            TCRCommand cmd = FRecordSet.GetCommand();
            // Parameters from the previous query are removed; otherwise they would stay ahead of
            // this query's values.
            cmd.Params.Clear();
            foreach (string v in Values)
            {
                TParamDesc p = cmd.AddParam();
                p.SetDataType(Devart.Dac.Units.MemData.dtString);
                p.SetParamType(TParamDirection.pdInput);
                // Each value is bound as an input string sized to its own length.
                p.SetSize(v.Length);
                p.SetValue(v);
                p.SetIsBound(true);
            }
            // Returns the record set itself as the TData, not a copy of its rows.
            FRecordSet.Open();
            return FRecordSet;
        }

        // The system tables keep names in CHAR columns; TRIM gives them without the padding.
        private const string TypeName =
            "CASE F.RDB$FIELD_TYPE WHEN 7 THEN 'SMALLINT' WHEN 8 THEN 'INTEGER' WHEN 10 THEN 'FLOAT' " +
            "WHEN 12 THEN 'DATE' WHEN 13 THEN 'TIME' WHEN 14 THEN 'CHAR' WHEN 16 THEN 'BIGINT' " +
            "WHEN 23 THEN 'BOOLEAN' WHEN 27 THEN 'DOUBLE PRECISION' WHEN 35 THEN 'TIMESTAMP' " +
            "WHEN 37 THEN 'VARCHAR' WHEN 261 THEN 'BLOB' ELSE 'UNKNOWN' END";

        /// <summary>
        /// Catalog and schema are always empty. TABLE_TYPE is SYSTEM TABLE when RDB$SYSTEM_FLAG is
        /// 1, otherwise TABLE when there is no view BLR, otherwise VIEW. Rows are sorted by the
        /// stored name.
        /// </summary>
        protected internal override TData GetTables(TStrings Restrictions)
        {
            List<string> values = new List<string>();
            // Compared with the trimmed name so that the CHAR padding does not stop a match.
            string where = Where(Restrictions, values, "TABLE_NAME", "TRIM(R.RDB$RELATION_NAME)");
            return Select(
                "SELECT CAST('' AS VARCHAR(1)) TABLE_CATALOG, CAST('' AS VARCHAR(1)) TABLE_SCHEMA, " +
                "TRIM(R.RDB$RELATION_NAME) TABLE_NAME, " +
                "CAST(CASE WHEN R.RDB$SYSTEM_FLAG = 1 THEN 'SYSTEM TABLE' WHEN R.RDB$VIEW_BLR IS NULL THEN 'TABLE' ELSE 'VIEW' END AS VARCHAR(20)) TABLE_TYPE " +
                "FROM RDB$RELATIONS R " + where + " ORDER BY R.RDB$RELATION_NAME", values);
        }

        /// <summary>
        /// Positions are stored from 0 and reported from 1, so RDB$FIELD_POSITION 0 gives POSITION
        /// 1. DATA_TYPE comes from TypeName's CASE, and codes not listed there give UNKNOWN. Length
        /// prefers the character length over the byte length, and scale is negated (a stored -2
        /// gives 2). The null flag and default of the column win over those of its domain; a null
        /// flag of 1 gives NULLABLE 0, anything else gives 1.
        /// </summary>
        protected internal override TData GetColumns(TStrings Restrictions)
        {
            List<string> values = new List<string>();
            string where = Where(Restrictions, values, "TABLE_NAME", "TRIM(RF.RDB$RELATION_NAME)", "COLUMN_NAME", "TRIM(RF.RDB$FIELD_NAME)");
            return Select(
                "SELECT CAST('' AS VARCHAR(1)) TABLE_CATALOG, CAST('' AS VARCHAR(1)) TABLE_SCHEMA, " +
                "TRIM(RF.RDB$RELATION_NAME) TABLE_NAME, TRIM(RF.RDB$FIELD_NAME) COLUMN_NAME, " +
                "RF.RDB$FIELD_POSITION + 1 POSITION, " + TypeName + " DATA_TYPE, " +
                "COALESCE(F.RDB$CHARACTER_LENGTH, F.RDB$FIELD_LENGTH) DATA_LENGTH, F.RDB$FIELD_PRECISION DATA_PRECISION, " +
                "-F.RDB$FIELD_SCALE DATA_SCALE, CASE WHEN COALESCE(RF.RDB$NULL_FLAG, F.RDB$NULL_FLAG, 0) = 1 THEN 0 ELSE 1 END NULLABLE, " +
                "COALESCE(RF.RDB$DEFAULT_SOURCE, F.RDB$DEFAULT_SOURCE) DEFAULT_VALUE " +
                "FROM RDB$RELATION_FIELDS RF JOIN RDB$FIELDS F ON F.RDB$FIELD_NAME = RF.RDB$FIELD_SOURCE " +
                where + " ORDER BY RF.RDB$RELATION_NAME, RF.RDB$FIELD_POSITION", values);
        }

        /// <summary>
        /// Every row has PROCEDURE_TYPE PROCEDURE; only the name can be restricted.
        /// </summary>
        protected internal override TData GetProcedures(TStrings Restrictions)
        {
            List<string> values = new List<string>();
            string where = Where(Restrictions, values, "PROCEDURE_NAME", "TRIM(P.RDB$PROCEDURE_NAME)");
            return Select(
                "SELECT CAST('' AS VARCHAR(1)) PROCEDURE_CATALOG, CAST('' AS VARCHAR(1)) PROCEDURE_SCHEMA, " +
                "TRIM(P.RDB$PROCEDURE_NAME) PROCEDURE_NAME, CAST('PROCEDURE' AS VARCHAR(20)) PROCEDURE_TYPE " +
                "FROM RDB$PROCEDURES P " + where + " ORDER BY P.RDB$PROCEDURE_NAME", values);
        }

        /// <summary>
        /// RDB$PARAMETER_TYPE 0 gives IN and any other value gives OUT. Ordering by type before
        /// number puts a procedure's type 0 parameters first, and each group is numbered from 1 in
        /// POSITION.
        /// </summary>
        protected internal override TData GetProcedureParameters(TStrings Restrictions)
        {
            List<string> values = new List<string>();
            string where = Where(Restrictions, values, "PROCEDURE_NAME", "TRIM(PP.RDB$PROCEDURE_NAME)", "PARAMETER_NAME", "TRIM(PP.RDB$PARAMETER_NAME)");
            return Select(
                "SELECT CAST('' AS VARCHAR(1)) PROCEDURE_CATALOG, CAST('' AS VARCHAR(1)) PROCEDURE_SCHEMA, " +
                "TRIM(PP.RDB$PROCEDURE_NAME) PROCEDURE_NAME, TRIM(PP.RDB$PARAMETER_NAME) PARAMETER_NAME, " +
                "PP.RDB$PARAMETER_NUMBER + 1 POSITION, " +
                "CAST(CASE PP.RDB$PARAMETER_TYPE WHEN 0 THEN 'IN' ELSE 'OUT' END AS VARCHAR(10)) DIRECTION, " +
                TypeName + " DATA_TYPE, COALESCE(F.RDB$CHARACTER_LENGTH, F.RDB$FIELD_LENGTH) DATA_LENGTH, " +
                "F.RDB$FIELD_PRECISION DATA_PRECISION, -F.RDB$FIELD_SCALE DATA_SCALE " +
                "FROM RDB$PROCEDURE_PARAMETERS PP JOIN RDB$FIELDS F ON F.RDB$FIELD_NAME = PP.RDB$FIELD_SOURCE " +
                where + " ORDER BY PP.RDB$PROCEDURE_NAME, PP.RDB$PARAMETER_TYPE, PP.RDB$PARAMETER_NUMBER", values);
        }

        /// <summary>
        /// UNIQUE is quoted as a column alias because it is an SQL reserved word. A null unique
        /// flag is reported as 0.
        /// </summary>
        protected internal override TData GetIndexes(TStrings Restrictions)
        {
            List<string> values = new List<string>();
            string where = Where(Restrictions, values, "TABLE_NAME", "TRIM(I.RDB$RELATION_NAME)", "INDEX_NAME", "TRIM(I.RDB$INDEX_NAME)");
            return Select(
                "SELECT CAST('' AS VARCHAR(1)) TABLE_CATALOG, CAST('' AS VARCHAR(1)) TABLE_SCHEMA, " +
                "TRIM(I.RDB$RELATION_NAME) TABLE_NAME, CAST('' AS VARCHAR(1)) INDEX_CATALOG, " +
                "CAST('' AS VARCHAR(1)) INDEX_SCHEMA, TRIM(I.RDB$INDEX_NAME) INDEX_NAME, " +
                "COALESCE(I.RDB$UNIQUE_FLAG, 0) \"UNIQUE\" FROM RDB$INDICES I " +
                where + " ORDER BY I.RDB$RELATION_NAME, I.RDB$INDEX_NAME", values);
        }

        /// <summary>
        /// One row per index segment. SORT_ORDER comes from the index, not the segment, so every
        /// column of an index with RDB$INDEX_TYPE 1 reads DESC.
        /// </summary>
        protected internal override TData GetIndexColumns(TStrings Restrictions)
        {
            List<string> values = new List<string>();
            string where = Where(Restrictions, values, "TABLE_NAME", "TRIM(I.RDB$RELATION_NAME)", "INDEX_NAME", "TRIM(I.RDB$INDEX_NAME)");
            return Select(
                "SELECT CAST('' AS VARCHAR(1)) TABLE_CATALOG, CAST('' AS VARCHAR(1)) TABLE_SCHEMA, " +
                "TRIM(I.RDB$RELATION_NAME) TABLE_NAME, CAST('' AS VARCHAR(1)) INDEX_CATALOG, " +
                "CAST('' AS VARCHAR(1)) INDEX_SCHEMA, TRIM(I.RDB$INDEX_NAME) INDEX_NAME, " +
                "TRIM(S.RDB$FIELD_NAME) COLUMN_NAME, S.RDB$FIELD_POSITION + 1 COLUMN_POSITION, " +
                "CAST(CASE WHEN I.RDB$INDEX_TYPE = 1 THEN 'DESC' ELSE 'ASC' END AS VARCHAR(4)) SORT_ORDER " +
                "FROM RDB$INDICES I JOIN RDB$INDEX_SEGMENTS S ON S.RDB$INDEX_NAME = I.RDB$INDEX_NAME " +
                where + " ORDER BY I.RDB$RELATION_NAME, I.RDB$INDEX_NAME, S.RDB$FIELD_POSITION", values);
        }

        /// <summary>
        /// One row per constraint in RDB$RELATION_CONSTRAINTS, with its type and the name of the
        /// index it uses trimmed of padding.
        /// </summary>
        protected internal override TData GetConstraints(TStrings Restrictions)
        {
            List<string> values = new List<string>();
            string where = Where(Restrictions, values, "TABLE_NAME", "TRIM(C.RDB$RELATION_NAME)", "CONSTRAINT_NAME", "TRIM(C.RDB$CONSTRAINT_NAME)");
            return Select(
                "SELECT CAST('' AS VARCHAR(1)) TABLE_CATALOG, CAST('' AS VARCHAR(1)) TABLE_SCHEMA, " +
                "TRIM(C.RDB$RELATION_NAME) TABLE_NAME, TRIM(C.RDB$CONSTRAINT_NAME) CONSTRAINT_NAME, " +
                "TRIM(C.RDB$CONSTRAINT_TYPE) CONSTRAINT_TYPE, CAST('' AS VARCHAR(1)) INDEX_CATALOG, " +
                "CAST('' AS VARCHAR(1)) INDEX_SCHEMA, TRIM(C.RDB$INDEX_NAME) INDEX_NAME " +
                "FROM RDB$RELATION_CONSTRAINTS C " + where + " ORDER BY C.RDB$RELATION_NAME, C.RDB$CONSTRAINT_NAME", values);
        }
    }
}
