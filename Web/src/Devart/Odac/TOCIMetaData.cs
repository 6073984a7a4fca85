/*
 * Answers metadata requests for an Oracle connection by writing SQL against the SYS.ALL_*
 * dictionary views and running it on the shared FRecordSet. InternalGetMetaData sends the
 * "sequences" kind to GetSequences and every other kind to the base class.
 * InternalGetMetaDataKindsList and InternalGetRestrictionsList report the kinds and restriction
 * names this class adds. Most Get methods read restriction values by name, trim them and build a
 * filter string through repeated AddWhere calls. They format that string into a SQL template, call
 * SetSQL and then Open, and return FRecordSet itself. Type-list restrictions go through
 * ParseTypes, either directly or via GetTypesForSQL, to become quoted IN lists.
 */
#pragma warning disable 108
#pragma warning disable 162
namespace Devart.Odac {
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel.Design;
    using System.Collections.Generic;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac;

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraClassesUni")]
    public partial class TOCIMetaData : Devart.Dac.TCRMetaData {
        
        /// <summary>
        /// Turns a type filter into a quoted SQL list. With ObjectTypes "TABLE" and types TABLE,
        /// VIEW, SYNONYM, the result is 'TABLE'; the selection comes from the ParseTypes flags.
        /// </summary>
        protected internal string GetTypesForSQL([System.Runtime.InteropServices.InAttribute()] string ObjectTypes, params string[] AllTypes) {
            // The params array is copied before use so the caller's array is never touched.
            AllTypes = ((string[])(AllTypes.Clone()));
            {
                int I;
                int _0;
                string Result;
                bool[] IgnoreType;
                IgnoreType = base.ParseTypes(ObjectTypes, AllTypes);
                Result = "";
                // _0 is the last valid index of AllTypes, so the loop visits each type once, in
                // the order the caller passed them.
                _0 = ((AllTypes != null)?(AllTypes.Length):(0)) - 1;
                for (I = 0; I <= _0; I++) {
                    if (IgnoreType[I]) {
                        // Separators go only between items. For example, flags true, false, true
                        // over TABLE, VIEW, SYNONYM give 'TABLE', 'SYNONYM'.
                        if (Result != "") {
                            Result = (Result + ", ");
                        }
                        Result = (((Result + "'") + AllTypes[I]) + "'");
                    }
                }
                // An empty list becomes '' so that "IN ('')" stays valid SQL and matches no object
                // type.
                if (Result == "") {
                    Result = "''";
                }
                return Result;
            }
        }
        
        /// <summary>
        /// The Get methods cast FRecordSet to TOCIRecordSet to reach FConnection. That cast holds
        /// only when FRecordSet is an instance of that type, such as the one built here, so
        /// changing the created type affects GetTables, GetProcedures, GetIndexColumns and
        /// GetSequences.
        /// </summary>
        protected internal override Devart.Dac.TCRRecordSet CreateRecordSet() {
            Devart.Dac.TCRRecordSet Result;
            Result = new Devart.Odac.TOCIRecordSet();
            // Sets two command properties on every catalog record set before any query runs; the
            // codes are used as they stand.
            Result.GetCommand().SetProp(1024, ((sbyte)(38)));
            Result.GetCommand().SetProp(1056, true);
            return Result;
        }
        
        /// <summary>
        /// The comparison is exact and case-sensitive, so only the lowercase string "sequences"
        /// reaches GetSequences. Every other spelling goes to the base class.
        /// </summary>
        protected internal override Devart.Dac.TData InternalGetMetaData([System.Runtime.InteropServices.InAttribute()] string MetaDataKind, Borland.Vcl.TStrings Restrictions) {
            Devart.Dac.TData Result;
            // Only "sequences" is handled here; every other kind goes to the base class.
            if (MetaDataKind == "sequences") {
                Result = this.GetSequences(Restrictions);
            }
            else {
                Result = base.InternalGetMetaData(MetaDataKind, Restrictions);
            }
            return Result;
        }
        
        /// <summary>
        /// The base kinds are added first and this class appends five Oracle kinds. Because Sort
        /// reorders the whole list, callers should not rely on the position of any entry.
        /// </summary>
        protected internal override void InternalGetMetaDataKindsList(Borland.Vcl.TStringList List) {
            base.InternalGetMetaDataKindsList(List);
            List.Add("DataTypes");
            List.Add("Users");
            List.Add("UserDefinedTypes");
            List.Add("Packages");
            List.Add("Sequences");
            // Sorted after the additions so the Oracle-only kinds merge in order with the base
            // list.
            List.Sort();
        }
        
        /// <summary>
        /// Each recognised kind yields a fixed, ordered set of names, and the Get methods below
        /// read values under the same names with get_Values. The *_CATALOG names are listed, but no
        /// Get method here reads them. SCOPE, read by GetTables, GetProcedures and GetSequences, is
        /// not in these lists.
        /// </summary>
        protected internal override void InternalGetRestrictionsList(Borland.Vcl.TStringList List, [System.Runtime.InteropServices.InAttribute()] string MetaDataKind) {
            // The list is cleared first, so the result holds only the names for the requested
            // kind.
            List.Clear();
            if (MetaDataKind == "procedures") {
                List.Add("PROCEDURE_CATALOG");
                List.Add("PROCEDURE_SCHEMA");
                List.Add("PROCEDURE_PACKAGE");
                List.Add("PROCEDURE_NAME");
                List.Add("PROCEDURE_TYPE");
            }
            else {
                // The parameter list shares the first four names with "procedures" but ends in
                // PARAMETER_NAME, which GetProcedureParameters reads for ARGUMENT_NAME.
                if (MetaDataKind == "procedureparameters") {
                    List.Add("PROCEDURE_CATALOG");
                    List.Add("PROCEDURE_SCHEMA");
                    List.Add("PROCEDURE_PACKAGE");
                    List.Add("PROCEDURE_NAME");
                    List.Add("PARAMETER_NAME");
                }
                else {
                    if (MetaDataKind == "packages") {
                        List.Add("PACKAGE_CATALOG");
                        List.Add("PACKAGE_SCHEMA");
                        List.Add("PACKAGE_NAME");
                    }
                    else {
                        // Users have a single restriction, which GetUsers matches against the
                        // USERNAME column of ALL_USERS.
                        if (MetaDataKind == "users") {
                            List.Add("USER_NAME");
                        }
                        else {
                            if (MetaDataKind == "userdefinedtypes") {
                                List.Add("TYPE_CATALOG");
                                List.Add("TYPE_SCHEMA");
                                List.Add("TYPE_NAME");
                            }
                            else {
                                if (MetaDataKind == "sequences") {
                                    List.Add("SEQUENCE_CATALOG");
                                    List.Add("SEQUENCE_SCHEMA");
                                    List.Add("SEQUENCE_NAME");
                                }
                                else {
                                    // Kinds such as tables, columns, indexes and constraints are
                                    // not handled above. They fall through here and the base class
                                    // fills the list after the Clear.
                                    base.InternalGetRestrictionsList(List, MetaDataKind);
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Lists tables, views and synonyms from ALL_OBJECTS.
        /// </summary>
        protected internal override Devart.Dac.TData GetTables(Borland.Vcl.TStrings Restrictions) {
            Devart.Dac.TData Result;
            string S;
            // get_Values returns the value part of a NAME=VALUE line in Restrictions, and an empty
            // string when the name is absent. Trimming makes a value of only spaces behave like an
            // absent one.
            string QSchema = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_SCHEMA"));
            string QName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_NAME"));
            string QType = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_TYPE"));
            string SQLQType;
            string QScope = Devart.Dac.Units.MemUtils._UpperCase(Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("SCOPE")));
            S = "";
            // With SCOPE=LOCAL the owner filter is the connection's cached schema and TABLE_SCHEMA
            // is ignored; the scope check is case-insensitive.
            if (QScope != "LOCAL") {
                this.AddWhere(ref S, "OWNER", QSchema, false);
            }
            else {
                // The connection's cached schema is passed to AddWhere like any other owner value,
                // so LOCAL scope narrows the listing to that one owner.
                this.AddWhere(ref S, "OWNER", ((Devart.Odac.TOCIRecordSet)(this.FRecordSet)).FConnection.GetCachedSchema(), false);
            }
            this.AddWhere(ref S, "OBJECT_NAME", QName, false);
            // Non-empty filters need a trailing AND because the template puts them straight before
            // the OBJECT_TYPE condition.
            if (S != "") {
                S = (S + " AND ");
            }
            // The three types match ALL_OBJECTS OBJECT_TYPE values as stored. If ParseTypes marks
            // none of them, GetTypesForSQL returns '' and the query yields no rows.
            SQLQType = this.GetTypesForSQL(QType, "TABLE", "VIEW", "SYNONYM");
            // With no name filters the text becomes "WHERE  OBJECT_TYPE IN (...)", which is why S
            // carries its own trailing AND instead of the template. TABLE_CATALOG is the literal
            // '', which Oracle treats as NULL.
            this.FRecordSet.SetSQL(Devart.Dac.Units.MemUtils._Format("SELECT \'\' TABLE_CATALOG, OWNER TABLE_SCHEMA, OBJECT_NAME TABLE_NAME, OBJECT_TYPE" +
                        " TABLE_TYPE, CREATED, LAST_DDL_TIME FROM SYS.ALL_OBJECTS WHERE %s OBJECT_TYPE I" +
                        "N (%s) ORDER BY OWNER, OBJECT_NAME ", new object[] {
                        S,
                        SQLQType}));
            // SetSQL must come before Open. The returned TData is FRecordSet itself, not a copy,
            // so the next metadata call on this object replaces its SQL and reopens the same
            // record set.
            this.FRecordSet.Open();
            Result = this.FRecordSet;
            return Result;
        }
        
        /// <summary>
        /// Column rows come from ALL_TAB_COLUMNS, with NULLABLE turned into 1 for 'Y' and 0
        /// otherwise. The ORDER BY on COLUMN_ID lists each table's columns in their column order.
        /// </summary>
        protected internal override Devart.Dac.TData GetColumns(Borland.Vcl.TStrings Restrictions) {
            Devart.Dac.TData Result;
            string S;
            string QSchema = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_SCHEMA"));
            string QName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_NAME"));
            string QCol = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("COLUMN_NAME"));
            S = "";
            this.AddWhere(ref S, "OWNER", QSchema, false);
            this.AddWhere(ref S, "TABLE_NAME", QName, false);
            this.AddWhere(ref S, "COLUMN_NAME", QCol, false);
            // ALL_TAB_COLUMNS has no fixed condition, so WHERE is added only when there are
            // filters.
            if (S != "") {
                S = ("WHERE " + S);
            }
            this.FRecordSet.SetSQL(Devart.Dac.Units.MemUtils._Format("SELECT \'\' TABLE_CATALOG, OWNER TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, COLUMN_ID" +
                        " POSITION, DATA_TYPE, DATA_LENGTH, DATA_PRECISION, DATA_SCALE, DECODE(NULLABLE" +
                        ", \'Y\', 1, 0) NULLABLE, DATA_TYPE_MOD, DATA_TYPE_OWNER FROM SYS.ALL_TAB_COLUMN" +
                        "S %s ORDER BY OWNER, TABLE_NAME, COLUMN_ID ", new object[] {
                        S}));
            this.FRecordSet.Open();
            Result = this.FRecordSet;
            return Result;
        }
        
        /// <summary>
        /// Returns standalone procedures and functions from ALL_OBJECTS and packaged ones from
        /// ALL_ARGUMENTS, joined by UNION ALL.
        /// </summary>
        protected internal override Devart.Dac.TData GetProcedures(Borland.Vcl.TStrings Restrictions) {
            Devart.Dac.TData Result;
            // S holds the shared owner and name filters. S2 is first the standalone-branch filter
            // and is later reused as the outer POSITION filter. SQL collects one or two SELECT
            // branches.
            string S = "";
            string S2 = "";
            string SType = "";
            string SQL = "";
            bool[] IgnoreType = default(bool[]);
            // Trimming matters for QPackage because the branch choice below tests it against ""
            // directly; a value of spaces counts as no package.
            string QSchema = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("PROCEDURE_SCHEMA"));
            string QPackage = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("PROCEDURE_PACKAGE"));
            string QName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("PROCEDURE_NAME"));
            string QType = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("PROCEDURE_TYPE"));
            string QScope = Devart.Dac.Units.MemUtils._UpperCase(Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("SCOPE")));
            S = "";
            // SCOPE works as in GetTables: LOCAL replaces PROCEDURE_SCHEMA with the connection's
            // cached schema.
            if (QScope != "LOCAL") {
                this.AddWhere(ref S, "OWNER", QSchema, false);
            }
            else {
                this.AddWhere(ref S, "OWNER", ((Devart.Odac.TOCIRecordSet)(this.FRecordSet)).FConnection.GetCachedSchema(), false);
            }
            this.AddWhere(ref S, "OBJECT_NAME", QName, false);
            // An empty package filter, or the literal "" (two double quotes), selects standalone
            // routines.
            if (((QPackage == "") || (QPackage == "\"\""))) {
                // S2 takes a copy so the AND added for this branch does not leak into S, which the
                // packaged branch extends with its own conditions.
                S2 = S;
                if (S2 != "") {
                    S2 = (S2 + " AND ");
                }
                SType = this.GetTypesForSQL(QType, "PROCEDURE", "FUNCTION");
                SQL = Devart.Dac.Units.MemUtils._Format("SELECT \'\' PROCEDURE_CATALOG, OWNER PROCEDURE_SCHEMA, OBJECT_NAME PROCEDURE_NAME, O" +
                                    "BJECT_TYPE PROCEDURE_TYPE, \'\' PROCEDURE_PACKAGE, CREATED, LAST_DDL_TIME, STATUS " +
                                    "FROM SYS.ALL_OBJECTS WHERE %s OBJECT_TYPE IN (%s) ", new object[] {
                            S2,
                            SType});
            }
            // An empty package filter also selects packaged routines; "" skips this branch, and a
            // real name gives packaged routines only.
            if (((QPackage == "") || (QPackage != "\"\""))) {
                // Example: with PROCEDURE_PACKAGE set to a package name, the first branch is
                // skipped and SQL is still empty here. Only the ALL_ARGUMENTS query runs, filtered
                // on that PACKAGE_NAME.
                if (QPackage != "") {
                    this.AddWhere(ref S, "PACKAGE_NAME", QPackage, false);
                }
                else {
                    if (S != "") {
                        S = (S + " AND ");
                    }
                    // With no package given, the packaged branch keeps only rows with a package
                    // name so standalone routines are not listed twice.
                    S = (S + "PACKAGE_NAME is not NULL");
                }
                // This AND links the filters to the fixed DATA_LEVEL = 0 condition inside the
                // subquery. With no filters at all, the subquery reads "WHERE  DATA_LEVEL = 0".
                if (S != "") {
                    S = (S + " AND ");
                }
                // ParseTypes gets the same two types as the standalone branch, so index 0 is
                // PROCEDURE and index 1 is FUNCTION.
                IgnoreType = this.ParseTypes(QType, "PROCEDURE", "FUNCTION");
                // In ALL_ARGUMENTS a row at POSITION 0 is a function's return value, so
                // MIN(POSITION) = 0 means a function and 1 means a procedure. Both types selected
                // gives no filter; none gives "1 = 0".
                if ((IgnoreType[0] || IgnoreType[1])) {
                    if ((IgnoreType[0] && IgnoreType[1])) {
                        S2 = "";
                    }
                    else {
                        // Example: a PROCEDURE_TYPE that selects only PROCEDURE gives flags true,
                        // false, so S2 becomes "WHERE POSITION = 1" on the grouped rows. Selecting
                        // only FUNCTION gives "WHERE POSITION = 0".
                        if (IgnoreType[0]) {
                            S2 = "1";
                        }
                        else {
                            S2 = "0";
                        }
                        S2 = ("WHERE POSITION = " + S2);
                    }
                }
                else {
                    S2 = "WHERE 1 = 0";
                }
                // SQL is non-empty only when the standalone branch ran, so UNION ALL appears just
                // for an empty package filter. The packaged SELECT casts NULL to DATE and returns
                // '' STATUS so its columns line up with the ALL_OBJECTS branch.
                if (SQL != "") {
                    SQL = (SQL + "\r\n" + "UNION ALL" + "\r\n");
                }
                // Overloads get names like "NAME:2"; grouping by OVERLOAD gives one row per
                // overload, and only DATA_LEVEL 0 rows are read.
                SQL = (SQL + Devart.Dac.Units.MemUtils._Format(@"SELECT '' PROCEDURE_CATALOG, OWNER PROCEDURE_SCHEMA, DECODE(OVERLOAD, NULL, OBJECT_NAME, OBJECT_NAME || ':' || OVERLOAD) PROCEDURE_NAME, DECODE(POSITION, 0, 'FUNCTION', 'PROCEDURE') PROCEDURE_TYPE, PACKAGE_NAME PROCEDURE_PACKAGE, CAST(NULL AS DATE) CREATED, CAST(NULL AS DATE) LAST_DDL_TIME, '' STATUS FROM ( SELECT OWNER, PACKAGE_NAME, OBJECT_NAME, OVERLOAD, MIN(POSITION) POSITION FROM SYS.ALL_ARGUMENTS WHERE %s DATA_LEVEL = 0 GROUP BY OWNER, PACKAGE_NAME, OBJECT_NAME, OVERLOAD ) %s", new object[] {
                                S,
                                S2}));
            }
            // The ORDER BY is added last so it sorts the whole UNION, not just one branch.
            SQL = (SQL + "\r\n" + "ORDER BY PROCEDURE_SCHEMA, PROCEDURE_PACKAGE, PROCEDURE_NAME");
            // For an empty package filter the statement is the ALL_OBJECTS branch, UNION ALL, the
            // ALL_ARGUMENTS branch, then the ORDER BY. For "" only the first branch runs, and for
            // a package name only the second.
            this.FRecordSet.SetSQL(SQL);
            this.FRecordSet.Open();
            Result = this.FRecordSet;
            return Result;
        }
        
        /// <summary>
        /// Passing true for PACKAGE_NAME makes the base AddWhere handle that filter differently
        /// from the others.
        /// </summary>
        protected internal override Devart.Dac.TData GetProcedureParameters(Borland.Vcl.TStrings Restrictions) {
            Devart.Dac.TData Result;
            string S;
            string QSchema = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("PROCEDURE_SCHEMA"));
            string QPackage = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("PROCEDURE_PACKAGE"));
            string QName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("PROCEDURE_NAME"));
            string QParam = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("PARAMETER_NAME"));
            S = "";
            // The true argument is passed only for PACKAGE_NAME. Owner, routine name and argument
            // name go to AddWhere in the same way as in the other methods.
            this.AddWhere(ref S, "OWNER", QSchema, false);
            this.AddWhere(ref S, "PACKAGE_NAME", QPackage, true);
            this.AddWhere(ref S, "OBJECT_NAME", QName, false);
            this.AddWhere(ref S, "ARGUMENT_NAME", QParam, false);
            // The template writes "WHERE %s AND", so S must not be empty at this point. POSITION 0
            // rows are kept so function return values show up even though they have no name.
            this.FRecordSet.SetSQL(Devart.Dac.Units.MemUtils._Format("SELECT \'\' PROCEDURE_CATALOG, OWNER PROCEDURE_SCHEMA, OBJECT_NAME PROCEDURE_NAME, " +
                        "ARGUMENT_NAME PARAMETER_NAME, POSITION, IN_OUT DIRECTION, DATA_TYPE, DATA_LENGTH" +
                        ", DATA_PRECISION, DATA_SCALE, TYPE_OWNER, TYPE_NAME, TYPE_SUBNAME, TYPE_LINK FR" +
                        "OM SYS.ALL_ARGUMENTS WHERE %s AND DATA_LEVEL = 0 AND (ARGUMENT_NAME IS NOT NULL " +
                        "OR POSITION = 0) ORDER BY OWNER, OBJECT_NAME, OVERLOAD, POSITION", new object[] {
                        S}));
            // Rows are ordered by OVERLOAD and then POSITION, so each overload's arguments stay
            // together and its POSITION 0 return row comes first. PROCEDURE_NAME here is the plain
            // OBJECT_NAME, without the ":overload" suffix that GetProcedures adds.
            this.FRecordSet.Open();
            Result = this.FRecordSet;
            return Result;
        }
        
        /// <summary>
        /// Index rows join ALL_INDEXES with ALL_OBJECTS on owner and index name to get CREATED and
        /// LAST_DDL_TIME. The OBJECT_TYPE = 'INDEX' condition keeps same-named objects of other
        /// types out of the join.
        /// </summary>
        protected internal override Devart.Dac.TData GetIndexes(Borland.Vcl.TStrings Restrictions) {
            Devart.Dac.TData Result;
            string S;
            // QTable holds the table's schema and QIndOwner the index's schema. They filter
            // TABLE_OWNER and OWNER separately because in Oracle an index can be owned by a schema
            // other than its table's.
            string QTable = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_SCHEMA"));
            string QName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_NAME"));
            string QIndName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("INDEX_NAME"));
            string QIndOwner = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("INDEX_SCHEMA"));
            S = "";
            this.AddWhere(ref S, "I.OWNER", QIndOwner, false);
            this.AddWhere(ref S, "I.TABLE_OWNER", QTable, false);
            this.AddWhere(ref S, "I.TABLE_NAME", QName, false);
            this.AddWhere(ref S, "I.INDEX_NAME", QIndName, false);
            // Trailing AND because the template follows the filters with the join conditions.
            if (S != "") {
                S = (S + " AND ");
            }
            // The alias "UNIQUE" is double-quoted because UNIQUE is an Oracle reserved word; the
            // DECODE maps UNIQUENESS 'UNIQUE' to 1 and anything else to 0.
            this.FRecordSet.SetSQL(Devart.Dac.Units.MemUtils._Format("SELECT \'\' TABLE_CATALOG, I.TABLE_OWNER TABLE_SCHEMA, I.TABLE_NAME, \'\' INDEX_" +
                        "CATALOG, I.OWNER INDEX_SCHEMA, I.INDEX_NAME, DECODE(I.UNIQUENESS, \'UNIQUE\', 1," +
                        " 0) \"UNIQUE\", I.INDEX_TYPE, O.CREATED, O.LAST_DDL_TIME, I.STATUS FROM SYS.ALL_OBJ" +
                        "ECTS O, SYS.ALL_INDEXES I WHERE %s O.OBJECT_TYPE = \'INDEX\' AND I.OWNER = O.OWNE" +
                        "R AND I.INDEX_NAME = O.OBJECT_NAME ORDER BY I.OWNER, I.TABLE_OWNER, I.TABLE_NAME" +
                        ", I.INDEX_NAME ", new object[] {
                        S}));
            this.FRecordSet.Open();
            Result = this.FRecordSet;
            return Result;
        }
        
        protected internal override Devart.Dac.TData GetIndexColumns(Borland.Vcl.TStrings Restrictions) {
            Devart.Dac.TData Result;
            string S;
            string T;
            string QTable = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_SCHEMA"));
            string QName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_NAME"));
            string QIndName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("INDEX_NAME"));
            string QIndOwner = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("INDEX_SCHEMA"));
            string QUnique = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("UNIQUE"));
            S = "";
            // All filters use the IC. prefix, so they resolve in both SQL forms below, each of
            // which aliases ALL_IND_COLUMNS as IC.
            this.AddWhere(ref S, "IC.INDEX_OWNER", QIndOwner, false);
            this.AddWhere(ref S, "IC.TABLE_OWNER", QTable, false);
            this.AddWhere(ref S, "IC.TABLE_NAME", QName, false);
            this.AddWhere(ref S, "IC.INDEX_NAME", QIndName, false);
            // Before version 8100 every column reports DESCENDING as 0; from then on it comes from
            // ALL_IND_COLUMNS.DESCEND.
            if (((Devart.Odac.TOCIRecordSet)(this.FRecordSet)).FConnection.GetOracleVersion() < 8100) {
                T = "0";
            }
            else {
                T = "DECODE(IC.DESCEND, \'ASC\', 0, 1)";
            }
            // UNIQUE is used only as "0" or "1", mapped to the ALL_INDEXES.UNIQUENESS values; any
            // other value leaves out the join with ALL_INDEXES.
            if (((QUnique == "0") || (QUnique == "1"))) {
                // Example: UNIQUE=1 filters I.UNIQUENESS on 'UNIQUE' and UNIQUE=0 on 'NONUNIQUE'.
                // In both cases ALL_INDEXES is joined so that column is available.
                if (QUnique == "0") {
                    QUnique = "NONUNIQUE";
                }
                else {
                    QUnique = "UNIQUE";
                }
                this.AddWhere(ref S, "I.UNIQUENESS", QUnique, false);
                // The uniqueness filter is appended after the column filters. This trailing AND
                // then joins everything to the owner and index-name join conditions in the
                // template.
                if (S != "") {
                    S = (S + " AND ");
                }
                // S is reused to hold the complete statement. T goes into the DESCENDING column
                // and the filter string into the WHERE clause, in that order of the Format
                // arguments.
                S = Devart.Dac.Units.MemUtils._Format("SELECT \'\' TABLE_CATALOG, IC.TABLE_OWNER TABLE_SCHEMA, IC.TABLE_NAME, \'\' INDEX_CATAL" +
                            "OG, IC.INDEX_OWNER INDEX_SCHEMA, IC.INDEX_NAME, IC.COLUMN_NAME, IC.COLUMN_POSI" +
                            "TION, %s DESCENDING FROM SYS.ALL_IND_COLUMNS IC, SYS.ALL_INDEXES I WHERE %s I.O" +
                            "WNER = IC.INDEX_OWNER AND I.INDEX_NAME = IC.INDEX_NAME ORDER BY IC.INDEX_OWNER," +
                            " IC.TABLE_OWNER, IC.TABLE_NAME, IC.INDEX_NAME, IC.COLUMN_POSITION", new object[] {
                            T,
                            S});
            }
            else {
                // Without a uniqueness filter only ALL_IND_COLUMNS is read, so WHERE is added only
                // when there are filters.
                if (S != "") {
                    S = ("WHERE " + S);
                }
                // Here the select list uses unprefixed column names, but the IC alias is still
                // declared. That alias lets the IC.-prefixed filters and the IC.DESCEND expression
                // in T resolve.
                S = Devart.Dac.Units.MemUtils._Format("SELECT \'\' TABLE_CATALOG, TABLE_OWNER TABLE_SCHEMA, TABLE_NAME, \'\' INDEX_CATALOG, " +
                            "INDEX_OWNER INDEX_SCHEMA, INDEX_NAME, COLUMN_NAME, COLUMN_POSITION, %s DESCEND" +
                            "ING FROM SYS.ALL_IND_COLUMNS IC %s ORDER BY INDEX_OWNER, TABLE_OWNER, TABLE_NAM" +
                            "E, INDEX_NAME, COLUMN_POSITION", new object[] {
                            T,
                            S});
            }
            // S now holds SQL, not a filter, whichever branch ran.
            this.FRecordSet.SetSQL(S);
            this.FRecordSet.Open();
            Result = this.FRecordSet;
            return Result;
        }
        
        protected internal override Devart.Dac.TData GetConstraints(Borland.Vcl.TStrings Restrictions) {
            int I;
            int _0;
            Devart.Dac.TData Result;
            string S;
            string SType;
            string QTable = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_SCHEMA"));
            string QName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_NAME"));
            string QConstraint = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("CONSTRAINT_NAME"));
            string QConstrType = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("CONSTRAINT_TYPE"));
            S = "";
            this.AddWhere(ref S, "OWNER", QTable, false);
            this.AddWhere(ref S, "TABLE_NAME", QName, false);
            this.AddWhere(ref S, "CONSTRAINT_NAME", QConstraint, false);
            // IgnoreTypes stays null when CONSTRAINT_TYPE is empty, and then no type condition is
            // added.
            bool[] IgnoreTypes = null;
            if (QConstrType != "") {
                // The flags are in the order C, P, U, R and then UNKNOWN. Any cleared flag means a
                // real filter is needed.
                IgnoreTypes = this.ParseTypes(QConstrType, "CHECK", "PRIMARY KEY", "UNIQUE", "FOREIGN KEY", "UNKNOWN");
                // When all five flags are set every type is wanted, so no type condition is added
                // and only the name filters apply.
                if ((((((!IgnoreTypes[0]) || (!IgnoreTypes[1])) 
                            || (!IgnoreTypes[2])) 
                            || (!IgnoreTypes[3])) 
                            || (!IgnoreTypes[4]))) {
                    SType = "";
                    // The loop covers only the first four flags; UNKNOWN is not a code and instead
                    // flips the meaning through the XOR.
                    _0 = ((IgnoreTypes != null)?(IgnoreTypes.Length):(0)) - 2;
                    for (I = 0; I <= _0; I++) {
                        // When UNKNOWN is set, the list is built from the types left out and then
                        // negated with NOT. For example, UNKNOWN plus CHECK gives NOT
                        // CONSTRAINT_TYPE IN ('P', 'U', 'R').
                        if ((IgnoreTypes[I] ^ IgnoreTypes[4])) {
                            if (SType != "") {
                                SType = (SType + ", ");
                            }
                            switch (I) {
                                case 0:
                                    SType = (SType + "\'C\'");
                                    break;
                                case 1:
                                    SType = (SType + "\'P\'");
                                    break;
                                case 2:
                                    SType = (SType + "\'U\'");
                                    break;
                                case 3:
                                    SType = (SType + "\'R\'");
                                    break;
                            }
                        }
                    }
                    if (SType == "") {
                        // An empty list gives a condition that is always false instead of an
                        // invalid "IN ()".
                        SType = "0 = 1";
                    }
                    else {
                        SType = (("CONSTRAINT_TYPE IN (" + SType) + ")");
                        // Example with only UNKNOWN set: each of the four flags XORs to true,
                        // giving NOT CONSTRAINT_TYPE IN ('C', 'P', 'U', 'R'). That keeps only rows
                        // the DECODE below labels UNKNOWN. With only PRIMARY KEY set, the
                        // condition is CONSTRAINT_TYPE IN ('P').
                        if (IgnoreTypes[4]) {
                            SType = ("NOT " + SType);
                        }
                    }
                    if (S != "") {
                        S = (S + " AND ");
                    }
                    // The type condition goes after the owner, table and constraint-name filters.
                    S = (S + SType);
                }
            }
            if (S != "") {
                S = ("WHERE " + S);
            }
            // The DECODE turns the one-letter codes back into the names ParseTypes was given, so a
            // caller can feed a returned CONSTRAINT_TYPE value back in as a restriction. STATUS
            // 'ENABLED' becomes 1 and anything else 0.
            this.FRecordSet.SetSQL(Devart.Dac.Units.MemUtils._Format("SELECT \'\' TABLE_CATALOG, OWNER TABLE_SCHEMA, TABLE_NAME, CONSTRAINT_NAME, DE" +
                        "CODE(CONSTRAINT_TYPE, \'C\', \'CHECK\', \'P\', \'PRIMARY KEY\', \'U\', \'UNIQUE\', \'R\', \'FORE" +
                        "IGN KEY\', \'UNKNOWN\') CONSTRAINT_TYPE, \'\' INDEX_CATALOG, INDEX_OWNER INDEX_SCH" +
                        "EMA, INDEX_NAME, R_OWNER REFERRED_TABLE_OWNER, R_CONSTRAINT_NAME REFERRED_CONST" +
                        "RAINT_NAME, DECODE(STATUS, \'ENABLED\', 1, 0) ENABLED FROM SYS.ALL_CONSTRAINTS %s O" +
                        "RDER BY OWNER, TABLE_NAME, CONSTRAINT_NAME", new object[] {
                        S}));
            this.FRecordSet.Open();
            Result = this.FRecordSet;
            return Result;
        }
        
        protected internal override Devart.Dac.TData GetDataTypes(Borland.Vcl.TStrings Restrictions) {
            // Rows with a null OWNER are the built-in types, so user-defined types are left out.
            // Restrictions are ignored.
            this.FRecordSet.SetSQL("SELECT TYPE_NAME FROM SYS.ALL_TYPES WHERE OWNER IS NULL ORDER BY TYPE_NAME");
            this.FRecordSet.Open();
            return this.FRecordSet;
        }
        
        /// <summary>
        /// ALL_USERS has no fixed condition in this template, so WHERE is added only when USER_NAME
        /// produced a filter.
        /// </summary>
        protected internal override Devart.Dac.TData GetUsers(Borland.Vcl.TStrings Restrictions) {
            Devart.Dac.TData Result;
            string S;
            string QUser = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("USER_NAME"));
            S = "";
            this.AddWhere(ref S, "USERNAME", QUser, false);
            if (S != "") {
                S = ("WHERE " + S);
            }
            this.FRecordSet.SetSQL(Devart.Dac.Units.MemUtils._Format(@"SELECT USERNAME USER_NAME, CREATED FROM SYS.ALL_USERS %s ORDER BY USERNAME", new object[] {
                        S}));
            this.FRecordSet.Open();
            Result = this.FRecordSet;
            return Result;
        }
        
        /// <summary>
        /// Types are read from ALL_OBJECTS with OBJECT_TYPE = 'TYPE', so each row carries the
        /// object's timestamps and STATUS, not type attributes. Unlike GetTables, there is no SCOPE
        /// handling.
        /// </summary>
        protected internal override Devart.Dac.TData GetUDTs(Borland.Vcl.TStrings Restrictions) {
            Devart.Dac.TData Result;
            string S;
            string QSchema = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TYPE_SCHEMA"));
            string QName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TYPE_NAME"));
            S = "";
            this.AddWhere(ref S, "OWNER", QSchema, false);
            this.AddWhere(ref S, "OBJECT_NAME", QName, false);
            // The trailing AND is needed because the template puts the filters directly before the
            // fixed OBJECT_TYPE condition.
            if (S != "") {
                S = (S + " AND ");
            }
            this.FRecordSet.SetSQL(Devart.Dac.Units.MemUtils._Format("SELECT \'\' TYPE_CATALOG, OWNER TYPE_SCHEMA, OBJECT_NAME TYPE_NAME, CREATE" +
                        "D, LAST_DDL_TIME, STATUS FROM SYS.ALL_OBJECTS WHERE %s OBJECT_TYPE = \'TYPE\' ORDE" +
                        "R BY OWNER, OBJECT_NAME", new object[] {
                        S}));
            this.FRecordSet.Open();
            Result = this.FRecordSet;
            return Result;
        }
        
        /// <summary>
        /// Only package specifications match, because the template fixes OBJECT_TYPE = 'PACKAGE'.
        /// Oracle lists package bodies in ALL_OBJECTS under the separate type 'PACKAGE BODY'.
        /// </summary>
        protected internal override Devart.Dac.TData GetPackages(Borland.Vcl.TStrings Restrictions) {
            Devart.Dac.TData Result;
            string S;
            string QSchema = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("PACKAGE_SCHEMA"));
            string QName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("PACKAGE_NAME"));
            S = "";
            this.AddWhere(ref S, "OWNER", QSchema, false);
            this.AddWhere(ref S, "OBJECT_NAME", QName, false);
            if (S != "") {
                S = (S + " AND ");
            }
            this.FRecordSet.SetSQL(Devart.Dac.Units.MemUtils._Format("SELECT \'\' PACKAGE_CATALOG, OWNER PACKAGE_SCHEMA, OBJECT_NAME PACKAGE_NAME, " +
                        "CREATED, LAST_DDL_TIME, STATUS FROM SYS.ALL_OBJECTS WHERE %s OBJECT_TYPE = \'PACK" +
                        "AGE\' ORDER BY OWNER, OBJECT_NAME", new object[] {
                        S}));
            this.FRecordSet.Open();
            Result = this.FRecordSet;
            return Result;
        }
        
        /// <summary>
        /// Sequence listing is reached only through InternalGetMetaData's "sequences" branch. Its
        /// SCOPE handling matches GetTables.
        /// </summary>
        protected internal Devart.Dac.TData GetSequences(Borland.Vcl.TStrings Restrictions) {
            Devart.Dac.TData Result;
            string S;
            string QSchema = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("SEQUENCE_SCHEMA"));
            string QName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("SEQUENCE_NAME"));
            string QScope = Devart.Dac.Units.MemUtils._UpperCase(Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("SCOPE")));
            S = "";
            if (QScope != "LOCAL") {
                this.AddWhere(ref S, "OWNER", QSchema, false);
            }
            else {
                this.AddWhere(ref S, "OWNER", ((Devart.Odac.TOCIRecordSet)(this.FRecordSet)).FConnection.GetCachedSchema(), false);
            }
            this.AddWhere(ref S, "OBJECT_NAME", QName, false);
            if (S != "") {
                S = (S + " AND ");
            }
            // Sequences are read from ALL_OBJECTS rather than ALL_SEQUENCES, so rows give the
            // object's timestamps, not sequence settings. The IN list has a single fixed entry,
            // with no type restriction to parse.
            this.FRecordSet.SetSQL(Devart.Dac.Units.MemUtils._Format("SELECT \'\' SEQUENCE_CATALOG, OWNER SEQUENCE_SCHEMA, OBJECT_NAME SEQUENCE_NAM" +
                        "E, CREATED, LAST_DDL_TIME FROM SYS.ALL_OBJECTS WHERE %s OBJECT_TYPE IN (\'SEQUENCE" +
                        "\') ORDER BY OWNER, OBJECT_NAME ", new object[] {
                        S}));
            this.FRecordSet.Open();
            Result = this.FRecordSet;
            return Result;
        }
        
        /// <summary>
        /// Runs the OraClassesUni unit initializer before the metadata class is first used.
        /// </summary>
        static TOCIMetaData() {
            // Forcing the class constructor of that unit's type means its static setup has already
            // run by the time any TOCIMetaData member is used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Odac.Units.OraClassesUni).TypeHandle);
        }
        
        public TOCIMetaData() {
        }
    }
}
