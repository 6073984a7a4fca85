/*
 * Builds metadata result sets for MySQL. For tables, columns, routines and constraints, servers
 * with primary version 5 or later are queried through information_schema with a WHERE clause built
 * from the restrictions, and the open FRecordSet is returned. Older servers either get a SHOW
 * statement whose rows the Copy*Data methods move into FMemData, or get FMemData back with only
 * its fields. Index metadata and database lists always go through SHOW, whatever the server
 * version. Each SHOW path runs the same way: run the SHOW query on FRecordSet, create FMemData's
 * fields, open FMemData, copy the rows, close FRecordSet, then rewind FMemData.
 */
namespace Devart.MyDac
{
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac;
using Devart.Dac.Units;

/// <summary>
/// Metadata naming conventions
/// MySQL           ANSI
/// ----------------------------
/// table           table
/// column          column
/// database        schema
/// view            view
/// procedure       procedure
/// function        function
/// index           index
/// trigger         trigger
/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Devart.MyDac.MyClassesUni")]
	public partial class TMySQLMetaData : TCRMetaData
	{
		/// <summary>
		/// Typed recordset that CreateRecordSet builds. The other methods reach the command and
		/// connection through it, and every query closes and reuses it, so a result returned as
		/// FRecordSet is closed again by the next Get call that runs SQL.
		/// </summary>
		protected internal TMySQLRecordset FRecordSet = null;

		/// <summary>
		/// Also stores the new recordset in FRecordSet, because every other method works through
		/// that typed field, not through the base class's reference.
		/// </summary>
		protected internal override TCRRecordSet CreateRecordSet()
		{
			FRecordSet = new TMySQLRecordset();
			return FRecordSet;
		}

		/// <summary>
		/// Turns the entries ParseTypes extracts into a quoted SQL list. For entries BASE TABLE and
		/// VIEW the result is 'BASE TABLE', 'VIEW'. Empty entries are skipped, so a blank list
		/// gives "" and callers then add no IN condition.
		/// </summary>
		protected internal string GetTypesForSQL([global::System.Runtime.InteropServices.In] string ObjectTypes)
		{
			int i = 0;
			string Result = null;
			TStringList _Types = new TStringList();
			try
			{
				ParseTypes(ObjectTypes, _Types);
				Result = "";
				for (i = 0; i <= _Types.Count - 1; i++)
					if (_Types.get_Strings(i) != "")
					{
						if (Result != "")
							Result = Result + ", ";
						Result = Result + MemUtils._QuotedStr(_Types.get_Strings(i), '\'');
					}
			}
			finally
			{
				// The temporary list is freed even when ParseTypes throws.
				_Types.Free();
			}
			return Result;
		}

		/// <summary>
		/// Reads the TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE and SCOPE restrictions. On servers older
		/// than version 5 only TABLE_SCHEMA has any effect, because TABLE_NAME and TABLE_TYPE are
		/// applied only in the information_schema query.
		/// </summary>
		protected internal override TData GetTables(Borland.Vcl.TStrings Restrictions)
		{
			TData Result = null;
			string SQL = null, Where = null;
			string _Schema = SysUtils.Trim(Restrictions.get_Values("TABLE_SCHEMA"));
			string _Name = SysUtils.Trim(Restrictions.get_Values("TABLE_NAME"));
			string _Type = SysUtils.Trim(Restrictions.get_Values("TABLE_TYPE"));
			string Types;
			string Scope = MemUtils._UpperCase(SysUtils.Trim(Restrictions.get_Values("SCOPE")));

			// Servers older than version 5 are served through SHOW TABLES, not information_schema.
			if (FRecordSet.FCommand.FConnection.ServerPrimaryVer < 5)
			{
				// Without a current database, no SHOW is run. The caller gets an opened FMemData
				// that has its table fields but no rows.
				if (FRecordSet.FCommand.FConnection.FDatabase == "")
				{
					CreateTablesFields();
					FMemData.Open();
				}
				else
				{
					SQL = "SHOW TABLES";
					if (_Schema != "")
						SQL = SQL + " FROM " + FRecordSet.FCommand.SQLInfo.NormalizeName(_Schema, false, false);

					// FRecordSet must already hold the SHOW result, and FMemData must be created
					// and open, before CopyTablesData reads one and appends to the other. After
					// the copy, closing FRecordSet is enough, because the rows now live in
					// FMemData.
					FRecordSet.Close();
					FRecordSet.SetSQL(SQL);
					FRecordSet.Open();
					CreateTablesFields();
					FMemData.Open();
					CopyTablesData(Restrictions);
					FRecordSet.Close();

					// Rewinds so the caller starts reading at the first copied row.
					FMemData.SetToBegin();
				}
				Result = FMemData;
			}
			else
			{
				Where = "";
				// SCOPE is upper-cased first, so "local" counts too. LOCAL replaces any schema
				// filter with the connection's current database through DATABASE() and ignores
				// TABLE_SCHEMA. Every other scope passes TABLE_SCHEMA to AddWhere.
				if (Scope != "LOCAL")
					AddWhere(ref Where, "TABLE_SCHEMA", _Schema, false);
				else
					Where = "TABLE_SCHEMA = DATABASE()";
				AddWhere(ref Where, "TABLE_NAME", _Name, false);

				// Example: TABLE_TYPE entries BASE TABLE and VIEW append TABLE_TYPE IN ('BASE
				// TABLE', 'VIEW'), joined with AND after any earlier condition.
				Types = GetTypesForSQL(_Type);
				if (Types != "")
				{
					if (Where != "")
						Where = Where + " AND ";
					Where = Where + "TABLE_TYPE IN (" + Types + ")";
				}

				// The WHERE keyword is added only when some condition exists. With no conditions,
				// the query lists every row of information_schema.TABLES.
				if (Where != "")
					Where = "WHERE " + Where;

				FRecordSet.Close();
				// TABLE_CATALOG is filled with an empty string, since databases are treated as
				// schemas. Rows are sorted by schema, then table name.
				FRecordSet.SetSQL(MemUtils._Format("SELECT cast('' as char(1)) TABLE_CATALOG, " +
					"TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE FROM information_schema.TABLES %s ORDER BY " +
					"TABLE_SCHEMA, TABLE_NAME ", new object[] { Where }));
				FRecordSet.Open();
				Result = FRecordSet;
			}
			return Result;
		}

		/// <summary>
		/// Copies source field 1 of each SHOW TABLES row into target field 3. Target field 2 gets
		/// the normalized TABLE_SCHEMA restriction or, when that is blank, the connection's current
		/// database.
		/// </summary>
		protected internal virtual void CopyTablesData(Borland.Vcl.TStrings Restrictions)
		{
			string _Schema = SysUtils.Trim(Restrictions.get_Values("TABLE_SCHEMA"));
			if (_Schema != "")
				_Schema = FRecordSet.FCommand.SQLInfo.NormalizeName(_Schema, false, true);
			else
				_Schema = FRecordSet.FCommand.FConnection.FDatabase;

			// Both helpers get record buffers before the loop starts reading and appending
			// records.
			FMemDataHelper.AllocBuffer();
			FRecordSetHelper.AllocBuffer();
			while (FRecordSetHelper.NextRecord())
			{
				FMemDataHelper.InitRecord();
				CopyRecord(new int[] { 1 }, new int[] { 3 });
				FMemDataHelper.set_FieldValues(2, _Schema);
				FMemDataHelper.AppendRecord();
			}
		}

		/// <summary>
		/// On servers older than version 5, TABLE_NAME is required and a blank one raises the
		/// SRestrictionMustBeSet message. COLUMN_NAME is applied only in the information_schema
		/// query.
		/// </summary>
		protected internal override TData GetColumns(Borland.Vcl.TStrings Restrictions)
		{
			TData Result = null;
			string SQL = null, Where = null;
			string _Schema = SysUtils.Trim(Restrictions.get_Values("TABLE_SCHEMA"));
			string _Name = SysUtils.Trim(Restrictions.get_Values("TABLE_NAME"));
			string _Column = SysUtils.Trim(Restrictions.get_Values("COLUMN_NAME"));

			if (FRecordSet.FCommand.FConnection.ServerPrimaryVer < 5)
			{
				if (_Name == "")
				{
					throw new global::System.Exception(MemUtils._Format(Borland.Delphi.Units.System.LoadResString(typeof(Devart.Dac.Units.DAConsts),
						"Devart.Dac.DAConsts:SRestrictionMustBeSet"), new object[] { "TABLE_NAME" }));
				}

				// Produces SHOW COLUMNS FROM <table>, plus FROM <schema> when a schema is given.
				SQL = "SHOW COLUMNS FROM " + FRecordSet.FCommand.SQLInfo.NormalizeName(_Name, false, false);
				if (_Schema != "")
					SQL = SQL + " FROM " + FRecordSet.FCommand.SQLInfo.NormalizeName(_Schema, false, false);

				FRecordSet.Close();
				FRecordSet.SetSQL(SQL);
				FRecordSet.Open();
				CreateColumnsFields();
				FMemData.Open();
				CopyColumnsData(Restrictions);
				FRecordSet.Close();

				FMemData.SetToBegin();
				Result = FMemData;
			}
			else
			{
				// Each restriction becomes an AddWhere condition. Ordering by ORDINAL_POSITION
				// returns each table's columns in their defined order.
				Where = "";
				AddWhere(ref Where, "TABLE_SCHEMA", _Schema, false);
				AddWhere(ref Where, "TABLE_NAME", _Name, false);
				AddWhere(ref Where, "COLUMN_NAME", _Column, false);
				if (Where != "")
					Where = "WHERE " + Where;

				FRecordSet.Close();
				// IS_NULLABLE 'YES' becomes 1 and anything else 0, so NULLABLE is numeric on this
				// path as well as on the copied one.
				FRecordSet.SetSQL(MemUtils._Format("SELECT cast('' as char(1)) TABLE_CATALOG, " +
					"TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION POSITION, DATA_TYPE, " +
					"CHARACTER_MAXIMUM_LENGTH DATA_LENGTH, NUMERIC_PRECISION DATA_PRECISION, " +
					"NUMERIC_SCALE DATA_SCALE, (case IS_NULLABLE when 'YES' then 1 else 0 end) NULLABLE, " +
					"COLUMN_DEFAULT DEFAULT_VALUE FROM information_schema.COLUMNS %s ORDER BY " +
					"TABLE_SCHEMA, TABLE_NAME, ORDINAL_POSITION ", new object[] { Where }));
				FRecordSet.Open();
				Result = FRecordSet;
			}
			return Result;
		}

		/// <summary>
		/// Maps source fields 1, 2 and 5 to target fields 4, 6 and 11. It then writes the schema
		/// into field 2, the table name into field 3, a running position into field 5 and a 0/1
		/// nullable flag into field 10.
		/// </summary>
		protected internal virtual void CopyColumnsData(Borland.Vcl.TStrings Restrictions)
		{
			int I = 0, N = 0;
			string _Schema = SysUtils.Trim(Restrictions.get_Values("TABLE_SCHEMA"));
			string _Name = SysUtils.Trim(Restrictions.get_Values("TABLE_NAME"));
			if (_Schema != "")
				_Schema = FRecordSet.FCommand.SQLInfo.NormalizeName(_Schema, false, true);
			else
				_Schema = FRecordSet.FCommand.FConnection.FDatabase;
			// Normalized without a blank check, because GetColumns has already rejected an empty
			// TABLE_NAME before it calls this.
			_Name = FRecordSet.FCommand.SQLInfo.NormalizeName(_Name, false, true);

			FMemDataHelper.AllocBuffer();
			FRecordSetHelper.AllocBuffer();
			// Positions count rows in the order the server returns them, starting at 1, so the
			// third row gets position 3.
			I = 1;
			while (FRecordSetHelper.NextRecord())
			{
				FMemDataHelper.InitRecord();
				CopyRecord(new int[] { 1, 2, 5 }, new int[] { 4, 6, 11 });
				FMemDataHelper.set_FieldValues(2, _Schema);
				FMemDataHelper.set_FieldValues(3, _Name);
				FMemDataHelper.set_FieldValues(5, I);
				// Source field 3 equal to "Y" or "YES" gives 1. Any other value, such as "NO" or
				// "", gives 0.
				if (Variants.VarToStr(FRecordSetHelper.get_FieldValues(3)) == "Y" ||
					Variants.VarToStr(FRecordSetHelper.get_FieldValues(3)) == "YES")
					N = 1;
				else
					N = 0;
				FMemDataHelper.set_FieldValues(10, N);
				FMemDataHelper.AppendRecord();

				I = I + 1;
			}
		}

		/// <summary>
		/// Servers older than version 5 get an opened, field-only FMemData with no rows. Newer
		/// servers use the same SCOPE and type-list rules as GetTables, applied to
		/// information_schema.ROUTINES.
		/// </summary>
		protected internal override TData GetProcedures(Borland.Vcl.TStrings Restrictions)
		{
			TData Result = null;
			string Where = null;

			if (FRecordSet.FCommand.FConnection.ServerPrimaryVer < 5)
			{
				CreateProceduresFields();
				FMemData.Open();
				Result = FMemData;
			}
			else
			{
				string _Schema = SysUtils.Trim(Restrictions.get_Values("PROCEDURE_SCHEMA"));
				string _Name = SysUtils.Trim(Restrictions.get_Values("PROCEDURE_NAME"));
				string _Type = SysUtils.Trim(Restrictions.get_Values("PROCEDURE_TYPE"));
				string Types;
				string Scope = MemUtils._UpperCase(SysUtils.Trim(Restrictions.get_Values("SCOPE")));

				Where = "";
				if (Scope != "LOCAL")
					AddWhere(ref Where, "ROUTINE_SCHEMA", _Schema, false);
				else
					Where = "ROUTINE_SCHEMA = DATABASE()";
				AddWhere(ref Where, "ROUTINE_NAME", _Name, false);

				// Example: PROCEDURE_TYPE entries PROCEDURE and FUNCTION append ROUTINE_TYPE IN
				// ('PROCEDURE', 'FUNCTION').
				Types = GetTypesForSQL(_Type);
				if (Types != "")
				{
					if (Where != "")
						Where = Where + " AND ";
					Where = Where + "ROUTINE_TYPE IN (" + Types + ")";
				}

				if (Where != "")
					Where = "WHERE " + Where;

				FRecordSet.Close();
				FRecordSet.SetSQL(MemUtils._Format("SELECT cast('' as char(1)) PROCEDURE_CATALOG, " +
					"ROUTINE_SCHEMA PROCEDURE_SCHEMA, ROUTINE_NAME PROCEDURE_NAME, ROUTINE_TYPE " +
					"PROCEDURE_TYPE FROM information_schema.ROUTINES %s ORDER BY ROUTINE_SCHEMA, " +
					"ROUTINE_NAME ", new object[] { Where }));
				FRecordSet.Open();
				Result = FRecordSet;
			}
			return Result;
		}

		/// <summary>
		/// On version 5 and later, rows come from the command describing the routine's signature,
		/// not from an information_schema query. PROCEDURE_NAME is required.
		/// </summary>
		protected internal override TData GetProcedureParameters(Borland.Vcl.TStrings Restrictions)
		{
			TData Result = null;
			int I = 0, N = 0;
			TParamInfo[] ParamsInfo = null;
			string Params;
			string Returns;
			bool Func;
			string Direction = null;
			string _Schema2 = null, _Name2 = null;

			if (FRecordSet.FCommand.FConnection.ServerPrimaryVer < 5)
			{
				CreateProcedureParametersFields();
				FMemData.Open();
				Result = FMemData;
			}
			else
			{
				string _Schema = SysUtils.Trim(Restrictions.get_Values("PROCEDURE_SCHEMA"));
				string _Name = SysUtils.Trim(Restrictions.get_Values("PROCEDURE_NAME"));

				if (_Name == "")
				{
					throw new global::System.Exception(MemUtils._Format(Borland.Delphi.Units.System.LoadResString(typeof(Devart.Dac.Units.DAConsts),
						"Devart.Dac.DAConsts:SRestrictionMustBeSet"), new object[] { "PROCEDURE_NAME" }));
				}

				// Only the name is passed to GetSPParams. The schema restriction, or the current
				// database, only fills the schema column of the output.
				FRecordSet.FCommand.GetSPParams(_Name, out Func, out Params, out Returns);
				// ParamsInfo starts empty. For a function, DescribeParams first receives the
				// return text, then receives the parameter text with the same array by reference.
				ParamsInfo = null;
				if (Func)
					FRecordSet.FCommand.DescribeParams(Returns, true, ref ParamsInfo, null);
				FRecordSet.FCommand.DescribeParams(Params, false, ref ParamsInfo, null);

				CreateProcedureParametersFields();
				FMemData.Open();

				if (_Schema != "")
					_Schema2 = FRecordSet.FCommand.SQLInfo.NormalizeName(_Schema, false, true);
				else
					_Schema2 = FRecordSet.FCommand.FConnection.FDatabase;
				_Name2 = FRecordSet.FCommand.SQLInfo.NormalizeName(_Name, false, true);

				FMemDataHelper.AllocBuffer();
				// A null or empty ParamsInfo gives _forEnd_ = -1, so no rows are added and an
				// opened, empty FMemData is returned.
				int _forEnd_ = ((ParamsInfo == null) ? 0 : ParamsInfo.Length) - 1;
				I = 0;
				if (_forEnd_ >= I)
					do
					{
						FMemDataHelper.InitRecord();
						FMemDataHelper.set_FieldValues(2, _Schema2);
						FMemDataHelper.set_FieldValues(3, _Name2);
						FMemDataHelper.set_FieldValues(4, ParamsInfo[I].Name);
						// Functions number entries from 0 and procedures from 1. Entry 0 gets
						// position 0 in a function and position 1 in a procedure.
						N = I;
						if (!Func)
							N = N + 1;
						FMemDataHelper.set_FieldValues(5, N);
						// Output and result directions are both reported as OUT.
						switch (ParamsInfo[I].Direction)
						{
							case TParamDirection.pdInput:
								Direction = "IN";
								break;
							case TParamDirection.pdOutput:
							case TParamDirection.pdResult:
								Direction = "OUT";
								break;
							case TParamDirection.pdInputOutput:
								Direction = "IN/OUT";
								break;
            }
            FMemDataHelper.set_FieldValues(6, Direction);
						FMemDataHelper.set_FieldValues(7, ParamsInfo[I].ParamType);
						// Field 8 is written only for a non-negative size. Otherwise it keeps
						// whatever value InitRecord gave it.
						if (ParamsInfo[I].Size >= 0)
							FMemDataHelper.set_FieldValues(8, ParamsInfo[I].Size);

						FMemDataHelper.AppendRecord();

						I = I + 1;
					}
					while (I <= _forEnd_);

				FMemData.SetToBegin();
				Result = FMemData;
			}
			return Result;
		}

		/// <summary>
		/// Shared by GetIndexes and GetIndexColumns. It uses SHOW INDEX on every server version and
		/// needs TABLE_NAME. Columns picks both the field layout and the copy routine, so the two
		/// always match.
		/// </summary>
		protected internal TData GetIndex(Borland.Vcl.TStrings Restrictions, bool Columns)
		{
			TData Result = null;
			string SQL = null;
			string _Schema = SysUtils.Trim(Restrictions.get_Values("TABLE_SCHEMA"));
			string _Table = SysUtils.Trim(Restrictions.get_Values("TABLE_NAME"));
			if (_Table == "")
			{
				throw new global::System.Exception(MemUtils._Format(Borland.Delphi.Units.System.LoadResString(typeof(Devart.Dac.Units.DAConsts),
					"Devart.Dac.DAConsts:SRestrictionMustBeSet"), new object[] { "TABLE_NAME" }));
			}

			SQL = "SHOW INDEX FROM " + FRecordSet.FCommand.SQLInfo.NormalizeName(_Table, false, false);
			if (_Schema != "")
				SQL = SQL + " FROM " + FRecordSet.FCommand.SQLInfo.NormalizeName(_Schema, false, false);

			FRecordSet.Close();
			FRecordSet.SetSQL(SQL);
			FRecordSet.Open();
			if (Columns)
				CreateIndexColumnsFields();
			else
				CreateIndexesFields();
			// The fields are created and FMemData is opened before the copy, because the copy
			// appends straight into it.
			FMemData.Open();
			if (Columns)
				CopyIndexColumnsData(Restrictions);
			else
				CopyIndexesData(Restrictions);
			FRecordSet.Close();

			FMemData.SetToBegin();
			Result = FMemData;
			return Result;
		}

		protected internal override TData GetIndexes(Borland.Vcl.TStrings Restrictions)
		{
			return GetIndex(Restrictions, false);
		}

		protected internal override TData GetIndexColumns(Borland.Vcl.TStrings Restrictions)
		{
			return GetIndex(Restrictions, true);
		}

		/// <summary>
		/// Maps source fields 1, 3, 5 and 4 to target fields 3, 6, 7 and 8, and writes the schema
		/// into both field 2 and field 5. Source field 6 "A" becomes ASC and "D" becomes DESC. Any
		/// other value, empty included, is passed through unchanged.
		/// </summary>
		protected internal virtual void CopyIndexColumnsData(Borland.Vcl.TStrings Restrictions)
		{
			string Dir = null;
			string _Schema = SysUtils.Trim(Restrictions.get_Values("TABLE_SCHEMA"));
			if (_Schema != "")
				_Schema = FRecordSet.FCommand.SQLInfo.NormalizeName(_Schema, false, true);
			else
				_Schema = FRecordSet.FCommand.FConnection.FDatabase;

			FMemDataHelper.AllocBuffer();
			FRecordSetHelper.AllocBuffer();
			while (FRecordSetHelper.NextRecord())
			{
				FMemDataHelper.InitRecord();
				CopyRecord(new int[] { 1, 3, 5, 4 }, new int[] { 3, 6, 7, 8 });
				FMemDataHelper.set_FieldValues(2, _Schema);
				FMemDataHelper.set_FieldValues(5, _Schema);
				Dir = Variants.VarToStr(FRecordSetHelper.get_FieldValues(6));
				if (Dir == "A")
					Dir = "ASC";
				else if (Dir == "D")
					Dir = "DESC";
				FMemDataHelper.set_FieldValues(9, Dir);
				FMemDataHelper.AppendRecord();
			}
		}

		/// <summary>
		/// Servers older than version 5 get a field-only FMemData. Newer servers query
		/// information_schema.table_constraints, and the index catalog, owner and name columns are
		/// always empty strings.
		/// </summary>
		protected internal override TData GetConstraints(Borland.Vcl.TStrings Restrictions)
		{
			TData Result = null;
			string Where = null, Types = null;

			if (FRecordSet.FCommand.FConnection.ServerPrimaryVer < 5)
			{
				CreateConstraintsFields();
				FMemData.Open();
				Result = FMemData;
			}
			else
			{
				string _Schema = SysUtils.Trim(Restrictions.get_Values("TABLE_SCHEMA"));
				string _Name = SysUtils.Trim(Restrictions.get_Values("TABLE_NAME"));
				string _Name2 = SysUtils.Trim(Restrictions.get_Values("CONSTRAINT_NAME"));
				string _Type = SysUtils.Trim(Restrictions.get_Values("CONSTRAINT_TYPE"));

				Where = "";
				AddWhere(ref Where, "TABLE_SCHEMA", _Schema, false);
				AddWhere(ref Where, "TABLE_NAME", _Name, false);
				AddWhere(ref Where, "CONSTRAINT_NAME", _Name2, false);

				// Example: CONSTRAINT_TYPE entries PRIMARY KEY and UNIQUE append CONSTRAINT_TYPE
				// IN ('PRIMARY KEY', 'UNIQUE').
				Types = GetTypesForSQL(_Type);
				if (Types != "")
				{
					if (Where != "")
						Where = Where + " AND ";
					Where = Where + "CONSTRAINT_TYPE IN (" + Types + ")";
				}

				if (Where != "")
					Where = "WHERE " + Where;

				FRecordSet.Close();
				FRecordSet.SetSQL(MemUtils._Format("SELECT cast('' as char(1)) TABLE_CATALOG, " +
					"TABLE_SCHEMA, TABLE_NAME, CONSTRAINT_NAME, CONSTRAINT_TYPE, " +
					"cast('' as char(1)) INDEX_CATALOG, cast('' as char(1)) INDEX_OWNER, " +
					"cast('' as char(1)) INDEX_NAME FROM information_schema.table_constraints %s ORDER BY " +
					"TABLE_SCHEMA, TABLE_NAME, CONSTRAINT_NAME", new object[] { Where }));
				FRecordSet.Open();
				Result = FRecordSet;
			}
			return Result;
		}

		/// <summary>
		/// Runs SHOW DATABASES on every server version. The copy step does not read Restrictions,
		/// so no filter is applied.
		/// </summary>
		protected internal override TData GetDatabases(Borland.Vcl.TStrings Restrictions)
		{
			TData Result = null;

			FRecordSet.Close();
			FRecordSet.SetSQL("SHOW DATABASES");
			FRecordSet.Open();

			CreateDatabasesFields();
			FMemData.Open();
			CopyDatabasesData(Restrictions);
			FRecordSet.Close();

			FMemData.SetToBegin();
			Result = FMemData;
			return Result;
		}

		protected internal void CopyDatabasesData(Borland.Vcl.TStrings Restrictions)
		{
			FMemDataHelper.AllocBuffer();
			FRecordSetHelper.AllocBuffer();
			while (FRecordSetHelper.NextRecord())
			{
				FMemDataHelper.InitRecord();
				// The single source field becomes target field 1.
				CopyRecord(new int[] { 1 }, new int[] { 1 });
				FMemDataHelper.AppendRecord();
			}
		}

		/// <summary>
		/// Makes the MyClassesUni unit's class constructor run before this type is first used.
		/// </summary>
		static TMySQLMetaData()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.Units.MyClassesUni).TypeHandle);
		}
	}
}
