/*
 * Specializes the generic data set service for an Oracle connection, adding behaviour for ROWID
 * fields, key sequences, record counting, LOB field classes, XML type attributes, extra properties
 * and moving to the next cursor. The private static helpers describe columns and resolve synonyms
 * and database links by running dictionary queries (all_tab_columns, all_synonyms, all_db_links)
 * through b.Query. They keep per-table progress in bit flags on b.Tables[].Flag. Each helper
 * starts by clearing fbChecked and then repeats one pass per database link until no used table on
 * another link is left. rk ends by calling rj, so synonym targets that live behind a link get
 * their schema filled in.
 */
namespace Devart.Odac
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Vcl;
	using Devart.Dac;


	public partial class TCustomOraDataSetService : TDADataSetService
	{
		/// <summary>
		/// Bit flags combined in b.Tables[].Flag. fbUsed marks a table still taking part, fbChecked
		/// marks a table already covered in the current describe loop, and fbSynonym marks a table
		/// whose name was replaced by its synonym target. Assigning Flag = 0 clears all three bits
		/// at once, so that table drops out of every later pass.
		/// </summary>
		private const byte fbUsed = 1;

		private const byte fbChecked = 2;

		private const byte fbSynonym = 8;

		/// <summary>
		/// Holds the same object as the base updater, typed for Oracle. It is set only through
		/// SetDataSetUpdater, and the `as` cast leaves it null if the updater is of another class.
		/// GetRecCount depends on it.
		/// </summary>
		protected internal TCustomOraDataSetUpdater FUpdater;

		/// <summary>
		/// Set through SetProp 101. DetectKeyGeneratorField looks for a key field only when this
		/// value, after trimming, and the key field list both compare unequal to the empty string.
		/// </summary>
		protected internal string FKeySequence;

		protected internal _TSequenceMode FSequenceMode;

		/// <summary>
		/// Set through SetProp 1013. While it is true, DetectCanModify returns false no matter what
		/// the other conditions are.
		/// </summary>
		protected internal bool FScrollableCursor;

		/// <summary>
		/// Reads command property 1026 into a variant and converts it to bool. A null variant fails
		/// or yields false, depending on Convert.ToBoolean.
		/// </summary>
		protected internal bool GetTemporaryLobUpdate()
		{
			bool Result;
			object V = null;
			GetIRecordSet().GetCommand().GetProp(1026, ref V);
			Result = Convert.ToBoolean(V);
			return Result;
		}

		protected internal override void CreateDataSetUpdater()
		{
			SetDataSetUpdater(new TCustomOraDataSetUpdater(this));
		}

		/// <summary>
		/// The base call comes first so the generic updater is registered. The typed copy is then
		/// kept for Oracle-only calls such as CheckUpdateQuery.
		/// </summary>
		protected internal override void SetDataSetUpdater(TDataSetUpdater Value)
		{
			base.SetDataSetUpdater(Value);
			FUpdater = Value as TCustomOraDataSetUpdater;
		}

		protected internal override void CreateSQLGenerator()
		{
			SetSQLGenerator(new TCustomOraSQLGenerator(this));
		}

		/// <summary>
		/// Returns the first field whose actual name is ROWID, compared case-insensitively, and
		/// which belongs to the updating table. It returns null when no such field exists, so ROWID
		/// columns of joined tables are ignored.
		/// </summary>
		protected internal override TCRFieldDesc DetectIdentityField()
		{
			TCRFieldDesc Result = null;
			int I;
			TOCIRecordSet RecordSet;
			TCRFieldDesc Fld;
			RecordSet = GetIRecordSet() as TOCIRecordSet;
			for (I = 0; I < RecordSet.FieldCount; I++)
			{
				Fld = RecordSet.Fields[I] as TCRFieldDesc;
				if (Borland.Vcl.Units.SysUtils.CompareText(Fld.ActualName, "ROWID") == 0 && Equals(Fld.TableInfo, UpdatingTableInfo))
				{
					Result = Fld;
					break;
				}
			}
			return Result;
		}

		/// <summary>
		/// ExtractFieldName starting at Pos 1 takes only the first name from the key field list.
		/// For key fields "ID;CODE", field ID is looked up. FindField returns null when the data
		/// set has no such field.
		/// </summary>
		protected internal override TField DetectKeyGeneratorField()
		{
			TField Result;
			int Pos = 1;
			string FieldName;
			if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(Borland.Vcl.Units.SysUtils.Trim(FKeySequence), "") != 0 && Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(GetKeyFields(), "") != 0)
			{
				FieldName = Borland.Vcl.Units.Db.ExtractFieldName(GetKeyFields(), ref Pos);
				Result = FDataSet.FindField(FieldName);
			}
			else
				Result = null;
			return Result;
		}

		/// <summary>
		/// Unlike DetectIdentityField, this collects ROWID columns from every table. The array
		/// grows by one for each ROWID that has a TField. The result stays null, not an empty
		/// array, when none is found.
		/// </summary>
		protected internal override TField[] DetectHiddenFields()
		{
			TField[] Result;
			int I;
			TOCIRecordSet RecordSet;
			TCRFieldDesc Fld;
			TField AField;
			Result = null;
			RecordSet = GetIRecordSet() as TOCIRecordSet;
			for (I = 0; I < RecordSet.FieldCount; I++)
			{
				Fld = RecordSet.Fields[I] as TCRFieldDesc;
				if (Borland.Vcl.Units.SysUtils.CompareText(Fld.ActualName, "ROWID") == 0)
				{
					AField = FDataSet.GetField(Fld);
					if (AField != null)
					{
						Array.Resize(ref Result, ((Result != null) ? Result.Length : 0) + 1);
						Result[Result.Length - 1] = AField;
					}
				}
			}
			return Result;
		}

		protected internal override bool DetectCanModify()
		{
			bool Result;
			// Expanded, the result is true only when FScrollableCursor is false and either the
			// base says the data set can be modified, or all of the following hold: ReadOnly is
			// off, at least one field can be modified, and compatibility mode is off or at least
			// one of SQLInsert, SQLUpdate or SQLDelete has lines.
			Result = (!base.DetectCanModify() && (FDataSet.ReadOnly || CompatibilityMode() && FDataSet.SQLInsert.Count <= 0 && FDataSet.SQLUpdate.Count <= 0 && FDataSet.SQLDelete.Count <= 0 || !FIsAnyFieldCanBeModified) || FScrollableCursor) == false;
			return Result;
		}

		protected internal override bool ExtFieldsInfoIsInternal()
		{
			return false;
		}

		/// <summary>
		/// Counts rows on the server instead of fetching them. It removes the ordering from the
		/// final SQL, may cut the text at the position where the parser finds lexem 110, and wraps
		/// the rest as a subquery. For example, "SELECT * FROM emp" becomes "SELECT Count(*) FROM
		/// (\r\nSELECT * FROM emp\r\n)". The update query is reused with the data set's parameters.
		/// </summary>
		protected internal override int GetRecCount()
		{
			int Result;
			TCustomDADataSet Q;
			TOraParser P;
			int Count = 0;
			string sSQL;
			TCustomDASQLMonitor.__n9dce901959942ea2cc607288 sm;
			sSQL = FDataSet.FinalSQL;
			sSQL = Devart.Dac.Units.DBAccess._SetOrderBy(sSQL, "", TOraParser.ed.aam);
			P = new TOraParser(sSQL);
			try
			{
				// CurrPos() - 3 is passed as the length to the helper, so the cut ends before the
				// found lexem rather than including it.
				if (P.ToLexem(110) != 0)
				{
					sSQL = Borland.Delphi.Units.System.__n96faef23f3f411bd0cf79c45(sSQL, 1, P.CurrPos() - 3);
				}
			}
			finally
			{
				P.Free();
			}
			sSQL = "SELECT Count(*) FROM (\r\n" + sSQL + "\r\n" + ")";
			FUpdater.CheckUpdateQuery(TStatementType.stCustom);
			Q = FUpdater.UpdateQuery as TCustomDADataSet;
			Q.SQL.Text = sSQL;
			Q.Params.Assign(FDataSet.Params);
			Q.Prepare();
			uint execTime = 0;
			// The count query is opened only when the prepared command reports SQL type 4.
			// Otherwise Count stays 0, and the result is also 0 when the query returns no row.
			if ((TDBAccessUtils.GetICommand(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, Q) as TOCICommand).GetSQLType() == 4)
			{
				sm = TDBAccessUtils.SQLMonitorClass(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, UsedConnection()) as TCustomDASQLMonitor.__n9dce901959942ea2cc607288;
				// The monitor is notified both before Open (true) and after the fetch (false),
				// sharing execTime, but only when a monitor exists or Debug is on.
				if (TCustomDASQLMonitor.HasMonitor(sm) || FDataSet.Debug)
					TCustomDASQLMonitor.SQLExecute(sm, FDataSet, sSQL, Q.Params, "Get RecordCount", ref execTime, true);
				Q.Open();
				if (!Q.Eof)
					Count = Q.Fields[0].AsInteger;
				if (TCustomDASQLMonitor.HasMonitor(sm) || FDataSet.Debug)
					TCustomDASQLMonitor.SQLExecute(sm, FDataSet, sSQL, Q.Params, "Get RecordCount", ref execTime, false);
			}
			Result = Count;
			return Result;
		}

		/// <summary>
		/// These wrappers call the base members directly. They are declared new rather than
		/// override, so a call through a TDADataSetService reference still reaches the base member,
		/// not these.
		/// </summary>
		protected internal new TCRCommand GetICommand()
		{
			return base.GetICommand();
		}

		protected internal new void CheckIRecordSet()
		{
			base.CheckIRecordSet();
		}

		protected internal new TCustomDAConnection UsedConnection()
		{
			return base.UsedConnection();
		}

		protected internal new bool IsFullRefresh()
		{
			return base.IsFullRefresh();
		}

		protected internal new bool IsDMLRefresh()
		{
			return base.IsDMLRefresh();
		}

		protected internal new bool IsInCacheProcessing()
		{
			return base.IsInCacheProcessing();
		}

		protected internal new string GetKeyFields()
		{
			return base.GetKeyFields();
		}

		protected internal new bool IsAutoCommit()
		{
			return base.IsAutoCommit();
		}

		protected internal virtual bool CompatibilityMode()
		{
			return false;
		}

		/// <summary>
		/// For ftOraClob, connection property 1023 chooses between the wide memo field class (true)
		/// and the plain memo class (false). Every other field type keeps the base mapping.
		/// </summary>
		protected internal override TField.__n0a334d9a714ffb93c2afa89e GetFieldClass(Borland.Vcl.TFieldType FieldType)
		{
			TField.__n0a334d9a714ffb93c2afa89e Result;
			object V = null;
			if (FieldType == Borland.Vcl.TFieldType.ftOraClob)
			{
				TDBAccessUtils.GetIConnection(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, UsedConnection()).GetProp(1023, ref V);
				if (Convert.ToBoolean(V))
					Result = Borland.Vcl.TWideMemoField.__n92a347e7bb703bf0cf6d26f6.__nb235c1e93c71e7796b98d39c;
				else
					Result = Borland.Vcl.TMemoField.__n98fe996df95c37a4d461cf89.__nb235c1e93c71e7796b98d39c;
			}
			else
				Result = base.GetFieldClass(FieldType);
			return Result;
		}

		protected internal override bool PreventPSKeyFields(ref string PSKeyFields)
		{
			return true;
		}

		/// <summary>
		/// The cached schema is wrapped in double quotes, so SCOTT becomes "SCOTT". The quotes
		/// preserve the exact case of the name when it is used in SQL.
		/// </summary>
		protected internal override string GetCurrentSchema()
		{
			string Result;
			Result = (TDBAccessUtils.GetIConnection(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, UsedConnection()) as TOCIConnection).GetCachedSchema();
			Result = "\"" + Result + "\"";
			return Result;
		}

		protected internal override void WriteFieldXMLDataType(TField Field, TFieldDesc FieldDesc, [In] string FieldAlias, System.Xml.XmlTextWriter XMLWriter)
		{
			// The first switch only computes Len for the string-typed branch below. Types 109 to
			// 113 get 50. Type 115 gets its Length plus one when Scale is nonzero, so Length 10
			// with Scale 2 gives 11. All other types get 0, which no branch writes out.
			int Len;
			switch (FieldDesc.DataType)
			{
				case 109:
				case 110:
				case 111:
				case 112:
				case 113:
				{
					Len = 50;
					break;
				}

				case 115:
				{
					Len = FieldDesc.Length;
					if (FieldDesc.Scale != 0)
						Len++;
					break;
				}

				default:
				{
					Len = 0;
					break;
				}

			}

			switch (FieldDesc.DataType)
			{
				case 109:
				case 110:
				case 111:
				case 112:
				case 113:
				case 115:
				{
					XMLWriter.WriteAttributeString("dt:type", "string");
					XMLWriter.WriteAttributeString("dt:maxLength", Borland.Vcl.Units.SysUtils.IntToStr(Len));
					XMLWriter.WriteAttributeString("rs:dbtype", "str");
					break;
				}

				case 102:
				case 104:
				{
					// 2147483647 is Int32.MaxValue, the largest length the attribute can carry for
					// these long binary types.
					XMLWriter.WriteAttributeString("dt:type", "bin.hex");
					XMLWriter.WriteAttributeString("dt:maxLength", "2147483647");
					XMLWriter.WriteAttributeString("rs:long", "true");
					break;
				}

				case 103:
				case 105:
				case 123:
				case 116:
				{
					XMLWriter.WriteAttributeString("dt:type", "string");
					XMLWriter.WriteAttributeString("dt:maxLength", "2147483647");
					// Type 123 shares the long string attributes but is written without rs:dbtype.
					if (FieldDesc.DataType != 123)
						XMLWriter.WriteAttributeString("rs:dbtype", "str");
					XMLWriter.WriteAttributeString("rs:long", "true");
					break;
				}

				default:
				{
					// The early return hands the whole field to the base writer, so rs:maybenull
					// below is written only for the types handled here.
					base.WriteFieldXMLDataType(Field, FieldDesc, FieldAlias, XMLWriter);
					return;
				}

			}

			// maybenull="false" is emitted only for fields that are required and also writable.
			if (Field.Required && !Field.ReadOnly)
			{
				XMLWriter.WriteAttributeString("rs:maybenull", "false");
			}
		}

		protected internal TField KeyGeneratorField
		{
			get
			{
				return FKeyGeneratorField;
			}
		}

		/// <summary>
		/// Handles Oracle properties 101 (key sequence), 102 (sequence mode) and 1013 (scrollable
		/// cursor), then returns true. Any other property goes to the base, and the base's result
		/// is returned.
		/// </summary>
		public override bool SetProp(int Prop, [In] [Borland.Vcl.Variant] object Value)
		{
			bool Result;
			bool _Result = true;
			switch (Prop)
			{
				case 101:
				{
					FKeySequence = Convert.ToString(Value);
					break;
				}

				case 102:
				{
					FSequenceMode = (_TSequenceMode)Value;
					break;
				}

				case 1013:
				{
					FScrollableCursor = Convert.ToBoolean(Value);
					break;
				}

				default:
				{
					_Result = base.SetProp(Prop, Value);
					break;
				}

			}

			Result = _Result;
			return Result;
		}

		/// <summary>
		/// When the data set is closed, it opens and returns true. Otherwise it asks the command
		/// for its next cursor; if there is one, it closes the data set, attaches that cursor and
		/// reopens. With no next cursor it returns false and the current result stays open.
		/// </summary>
		public override bool OpenNext()
		{
			bool Result;
			TCRCursor Cursor;
			if (!FDataSet.Active)
			{
				FDataSet.Open();
				return true;
			}
			else
			{
				Cursor = (GetIRecordSet().GetCommand() as TOCICommand).GetNextCursor();
				if (Cursor != null)
				{
					FDataSet.Close();
					TDBAccessUtils.SetCursor(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, FDataSet, Cursor);
					FDataSet.Open();
					return true;
				}
				else
					Result = false;
			}
			return Result;
		}

		public override bool NeedParamValuesOnPrepare()
		{
			return true;
		}

		static TCustomOraDataSetService()
		{
			{
				// Forces the class constructor of the OraServicesUni unit type to run before this
				// class is used.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.Odac.Units.OraServicesUni).TypeHandle);
			}
		}

		public TCustomOraDataSetService(TMemDataSet AOwner) : base(AOwner)
		{
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a SQL string literal: O'Brien becomes
		/// O''Brien. Null is returned unchanged.
		/// </summary>
		private static string EscapeQuotes(string Value)
		{
			return Value == null ? Value : Value.Replace("'", "''");
		}

		private static string rf(string DBLink)
		{
			string Result = null;

			if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(DBLink, "") != 0)
				Result = "@" + DBLink;
			return Result;

		}

		/// <summary>
		/// Only when the old default-expression behaviour is on does it trim the right side and
		/// drop one pair of surrounding single quotes. It keeps the dequoted text only when quoting
		/// it again reproduces the original exactly. For NUMBER columns, when the local decimal
		/// separator is not '.', it hands the first '.' position and the local separator to a
		/// helper. With the flag off, the text is returned as is.
		/// </summary>
		private static string rg(string Value, string DataType)
		{
			int n;
			string Result;
			string DS;
			if (Devart.Dac.Units.MemDS.DefaultExpressionOldBehavior)
			{
				Result = Borland.Vcl.Units.SysUtils.TrimRight(Value);
				DS = Devart.Dac.Units.MemUtils._DequotedStr(Result, '\'');
				if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(Result, DS) != 0 && Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(Devart.Dac.Units.MemUtils._QuotedStr(DS, '\''), Result) == 0)
					Result = DS;
				if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(DataType, "NUMBER") == 0 && Borland.Vcl.Units.SysUtils.DecimalSeparator[0] != '.')
				{
					n = Borland.Delphi.Units.System.Pos(".", Result);
					if (n > 0)
						Borland.Delphi.Units.System.__ncafe2d68e7e29d260da0ace1(ref Result, n - 1, Borland.Vcl.Units.SysUtils.DecimalSeparator[0]);
				}
			}
			else
				Result = Value;
			return Result;
		}

		/// <summary>
		/// Returns the cached schema without the quotes that GetCurrentSchema adds, because it is
		/// compared with owner values stored in the dictionary.
		/// </summary>
		private static string rh([In] TCustomOraDataSetService Self)
		{
			return (Devart.Dac.TDBAccessUtils.GetIConnection(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, Self.UsedConnection()) as TOCIConnection).GetCachedSchema();
		}

		/// <summary>
		/// Describes columns through all_tab_columns, one pass per database link.
		/// NeedDescribeSynonyms ends up true only if some used table was not found and at least one
		/// column is still undescribed.
		/// </summary>
		private static void ri([In] TCustomOraDataSetService Self, [In] ref ap b, ref bool NeedDescribeSynonyms)
		{
int i;
TColumnInfo C;
TColumnInfo ColInfo = null;
int I;
string qu;
string Table = null;
string Schema = null;
string DBLink = null;
string sSQL;
bool found;
bool all_dblinks;
string OW;
NeedDescribeSynonyms = false;
// fbChecked is cleared first so that tables from an earlier describe are considered again.
for (i = 0; i < (b.Tables == null ? 0 : b.Tables.Length); i++)
b.Tables[i].Flag = (byte)(b.Tables[i].Flag & ~fbChecked);
do
{
sSQL = "";
all_dblinks = false;
for (I = 0; I < (b.Tables == null ? 0 : b.Tables.Length); I++)
if (((b.Tables[I].Flag & fbUsed) != 0) && ((b.Tables[I].Flag & fbChecked) == 0))
{
// The first unchecked table fixes the link for this pass and is marked checked like the other
// tables on that link, so all_dblinks can only repeat while some other link is still
// waiting.
if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(sSQL, "") == 0)
{
DBLink = b.Tables[I].DBLink;
b.Tables[I].Flag = (byte)(b.Tables[I].Flag | fbChecked);
}
else if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(b.Tables[I].DBLink, DBLink) != 0)
{
// Tables on another link are skipped in this pass, and the flag set here repeats the loop for
// them.
all_dblinks = true;
continue;
}
else
{

b.Tables[I].Flag = (byte)(b.Tables[I].Flag | fbChecked);

sSQL = sSQL + " OR";
}
sSQL = sSQL + " (table_name = '" + EscapeQuotes(b.Tables[I].Table) + "'" + " and owner = '" + EscapeQuotes(b.Tables[I].Schema) + "')";
}
if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(sSQL, "") == 0)
return;
qu = "SELECT owner, table_name, column_name";
// data_default and data_type are selected only with DefaultValues. That is why Fields[3] and
// Fields[4] are read below only under the same option.
if (Self.FDataSet.Options.DefaultValues)
qu = qu + ", data_default, data_type";
qu = qu + " FROM all_tab_columns" + rf(DBLink) + " WHERE " + sSQL + " ORDER BY owner, table_name, column_id";
b.Query.SQL.Text = qu;
try
{
b.Query.Open();
}
catch (Exception)
{
}
// Walks every column of b. A column may be marked described without a lookup when it lies outside
// the scope being described.
for (i = 0; i < b.Columns.Count; i++)
{
C = b.Columns[i];
// A column is skipped when it has a table name but no table index while the updating table is not
// artificial. It is also skipped when FieldsOrigin is off and the column belongs to a table other
// than the updating table.
if ((C.TableIndex == -1) && (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(C.Table, "") != 0) && !Self.FUpdTableIsArtificial || (!Self.FDataSet.Options.FieldsOrigin && (C.TableIndex != -1) && (C.TableIndex != Self.FUpdatingTableInfoIdx)))
C.Described = true;
if (C.Described)
continue;
// A "*" column is expanded: one described TColumnInfo is inserted after it for each matching
// dictionary row, in column_id order.
if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(C.Name, "*") == 0)
{
if ((C.TableIndex != -1))
{

Table = b.Tables[C.TableIndex].Table;

Schema = b.Tables[C.TableIndex].Schema;
}

ColInfo = null;
b.Query.First();
while (!b.Query.Eof)
{
OW = b.Query.Fields[0].AsString;
qu = b.Query.Fields[1].AsString;
if ((C.TableIndex == -1) || (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(OW, Schema) == 0 && Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(qu, Table) == 0))
{
// i is advanced before each insert so the new entry goes after the star or the previous insert,
// and the outer loop does not visit inserted columns again.
i = i + 1;
ColInfo = new TColumnInfo();

b.Columns.Insert(i, ColInfo);

ColInfo.Used = false;
ColInfo.Described = true;
ColInfo.Table = C.Table;
ColInfo.TableIndex = C.TableIndex;
ColInfo.Name = b.Query.Fields[2].AsString;
ColInfo.Alias = ColInfo.Name;
if ((ColInfo.TableIndex == -1))
{
// For an unqualified star, the owning table is found by matching the row's owner and table_name
// against b.Tables.
for (I = 0; I < (b.Tables == null ? 0 : b.Tables.Length); I++)
if ((Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(b.Tables[I].Schema, OW) == 0 && Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(b.Tables[I].Table, qu) == 0))
{

ColInfo.TableIndex = I;
break;
}
}
// Finding a column of a table sets its Flag to 0, which takes the table out of later passes and
// out of the synonym check below.
if (ColInfo.TableIndex != -1)

b.Tables[ColInfo.TableIndex].Flag = 0;
if ((Self.FDataSet.Options.DefaultValues) && (ColInfo.TableIndex == Self.FUpdatingTableInfoIdx))

ColInfo.Expr = rg(b.Query.Fields[3].AsString, b.Query.Fields[4].AsString);
}
else if ((ColInfo != null) && (C.TableIndex != -1))
break;
b.Query.Next();
}
if ((ColInfo != null) && (C.TableIndex != -1))
C.Described = true;
}
else if ((Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(C.Name, "") != 0 && Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(C.Name, "ROWID") != 0))
{
if ((C.TableIndex != -1))
{

// A qualified named column is looked up only to fetch defaults for the updating table. Otherwise
// it is marked described with no lookup.
if ((Self.FDataSet.Options.DefaultValues) && (C.TableIndex == Self.FUpdatingTableInfoIdx))

found = b.Query.Locate("owner;table_name;column_name", Borland.Vcl.Units.Variants.VarArrayOf(new object[] { b.Tables[C.TableIndex].Schema, b.Tables[C.TableIndex].Table, C.Name }), 0);
else
{
C.Described = true;
found = false;
}
}
else
found = b.Query.Locate("column_name", C.Name, 0);

if (found)
{
C.Described = true;
if (Self.FDataSet.Options.DefaultValues)

C.Expr = rg(b.Query.Fields[3].AsString, b.Query.Fields[4].AsString);
if ((C.TableIndex == -1))
{
OW = b.Query.Fields[0].AsString;
qu = b.Query.Fields[1].AsString;
for (I = 0; I < (b.Tables == null ? 0 : b.Tables.Length); I++)
if ((Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(b.Tables[I].Schema, OW) == 0 && Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(b.Tables[I].Table, qu) == 0))
{
C.TableIndex = I;
break;
}
}

if ((C.TableIndex != -1))
b.Tables[C.TableIndex].Flag = 0;
}
}
else
C.Described = true;
}

// A used table on this pass's link that has no rows in the result likely names a synonym, so
// synonym resolution is requested.
for (i = 0; i < (b.Tables == null ? 0 : b.Tables.Length); i++)
if (((b.Tables[i].Flag & fbUsed) != 0))
{
if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(b.Tables[i].DBLink, DBLink) == 0)
{
if (b.Query.Locate("owner;table_name", Borland.Vcl.Units.Variants.VarArrayOf(new object[] { b.Tables[i].Schema, b.Tables[i].Table }), 0))

b.Tables[i].Flag = 0;
else
NeedDescribeSynonyms = true;
}
}
}
while(all_dblinks);
// The request is kept only if some column is still undescribed, because otherwise resolving
// synonyms would add nothing.
if (NeedDescribeSynonyms)
{
NeedDescribeSynonyms = false;
for (i = 0; i < b.Columns.Count; i++)
{
if (!b.Columns[i].Described)
{
NeedDescribeSynonyms = true;

break;
}
}
}

		}

		/// <summary>
		/// Fills in the remote username for used tables that are reached through a link and have no
		/// schema. It queries all_db_links for links owned by the current schema or PUBLIC.
		/// </summary>
		private static void rj([In] TCustomOraDataSetService Self, [In] ref ap b)
		{
			int I;
			string qu = null;
			for (I = 0; I < (b.Tables == null ? 0 : b.Tables.Length); I++)
				if (((b.Tables[I].Flag & fbUsed) != 0) && Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(b.Tables[I].DBLink, "") != 0)
					if ((Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(b.Tables[I].Schema, "") == 0))
						qu = (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(qu, "") == 0 ? " AND (" : qu + " OR") + " db_link = '" + EscapeQuotes(b.Tables[I].DBLink) + "'";
			if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(qu, "") != 0)
			{
				// The decode ordering puts private links before PUBLIC ones, so Locate, which
				// takes the first match, prefers a private link's username.
				qu = "SELECT username, db_link FROM all_db_links WHERE owner IN ('" + EscapeQuotes(rh(Self)) + "', 'PUBLIC') " + qu + ") ORDER BY decode(owner, 'PUBLIC', 1, 0) ";
				b.Query.SQL.Text = qu;
				b.Query.Open();
				for (I = 0; I < (b.Tables == null ? 0 : b.Tables.Length); I++)
					if (((b.Tables[I].Flag & fbUsed) != 0) && Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(b.Tables[I].DBLink, "") != 0)
						if ((Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(b.Tables[I].Schema, "") == 0))
							if (b.Query.Locate("db_link", b.Tables[I].DBLink, 0))
								b.Tables[I].Schema = Devart.Dac.Units.MemUtils._VarToStr(b.Query.Fields[0].Value);
				b.Query.Close();
				// Linked tables whose schema is still empty or CURRENT_USER fall back to the
				// session user name.
				for (I = 0; I < (b.Tables == null ? 0 : b.Tables.Length); I++)
					if (((b.Tables[I].Flag & fbUsed) != 0) && Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(b.Tables[I].DBLink, "") != 0)
						if (((Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(b.Tables[I].Schema, "") == 0) || (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(b.Tables[I].Schema, "CURRENT_USER") == 0)))
						{
							// The name is kept in b.UserName, so it is worked out at most once per
							// call. The connection's Username is normalized first, and
							// SESSION_USER is queried from dual only if that yields nothing.
							if ((Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(b.UserName, "") == 0))
							{
								b.UserName = Self.UsedConnection().Username;
								b.UserName = Devart.Odac.Units.OraClassesUni.OCISQLInfo.NormalizeName(b.UserName, false, true);
								if ((Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(b.UserName, "") == 0))
								{

									b.Query.SQL.Text = "SELECT sys_context('USERENV', 'SESSION_USER') FROM dual";

									b.Query.Open();
									b.UserName = Devart.Dac.Units.MemUtils._VarToStr(b.Query.Fields[0].Value);

									b.Query.Close();
								}
							}
							b.Tables[I].Schema = b.UserName;
						}
			}

		}

		/// <summary>
		/// Resolves used tables through all_synonyms in per-link passes and rewrites each match to
		/// the object it points to. At the end it calls rj so that targets reached through a link
		/// get a schema.
		/// </summary>
		private static void rk([In] TCustomOraDataSetService Self, [In] ref ap b)
		{
int i;
int I;
string DBLink = null;
string sSQL;
string qu;
bool all_dblinks;
for (i = 0; i < (b.Tables == null ? 0 : b.Tables.Length); i++)
b.Tables[i].Flag = (byte)(b.Tables[i].Flag & ~fbChecked);
do
{
sSQL = "";
all_dblinks = false;
for (I = 0; I < (b.Tables == null ? 0 : b.Tables.Length); I++)
if (((b.Tables[I].Flag & fbUsed) != 0) && ((b.Tables[I].Flag & fbChecked) == 0))
{
if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(sSQL, "") == 0)
DBLink = b.Tables[I].DBLink;
else if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(b.Tables[I].DBLink, DBLink) != 0)
{
all_dblinks = true;
continue;
}
else
{

b.Tables[I].Flag = (byte)(b.Tables[I].Flag | fbChecked);

sSQL = sSQL + " OR";
}
sSQL = sSQL + " (synonym_name = '" + EscapeQuotes(b.Tables[I].Table) + "'";
// A table not yet resolved as a synonym may match a private or a PUBLIC synonym. One already
// resolved must match its exact owner.
if ((b.Tables[I].Flag & fbSynonym) == 0)
sSQL = sSQL + " AND owner IN ('" + EscapeQuotes(b.Tables[I].Schema) + "','PUBLIC') )";
else
sSQL = sSQL + " AND owner = '" + EscapeQuotes(b.Tables[I].Schema) + "')";
}
if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(sSQL, "") == 0)
return;
// Private synonyms sort before PUBLIC ones, so the Locate below takes the private one when both
// exist.
qu = "SELECT synonym_name, table_owner, table_name, db_link FROM all_synonyms" + rf(DBLink) + " WHERE " + sSQL + " ORDER BY decode(owner, 'PUBLIC', 1, 0)";
b.Query.SQL.Text = qu;
b.Query.Open();
for (I = 0; I < (b.Tables == null ? 0 : b.Tables.Length); I++)
if (((b.Tables[I].Flag & fbUsed) != 0) && Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(b.Tables[I].DBLink, DBLink) == 0)
if (b.Query.Locate("synonym_name", b.Tables[I].Table, 0))
if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(DBLink, "") != 0 && Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(Devart.Dac.Units.MemUtils._VarToStr(b.Query.Fields[3].Value), "") != 0)
b.Tables[I].Flag = 0;
else
{
// The original name is kept in Synonym, and Table, DBLink and Schema are set to the target.
// fbSynonym is set so a later pass matches only the exact owner.
b.Tables[I].Synonym = b.Tables[I].Table;

b.Tables[I].Table = Devart.Dac.Units.MemUtils._VarToStr(b.Query.Fields[2].Value);

b.Tables[I].DBLink = Devart.Dac.Units.MemUtils._VarToStr(b.Query.Fields[3].Value);

b.Tables[I].Schema = Devart.Dac.Units.MemUtils._VarToStr(b.Query.Fields[1].Value);

b.Tables[I].Flag = (byte)(b.Tables[I].Flag | fbSynonym);
}
else
b.Tables[I].Flag = 0;
}while(all_dblinks);
// Run after every pass so schemas are filled in for targets moved behind a link.
rj(Self, ref b);
}

	}
}
