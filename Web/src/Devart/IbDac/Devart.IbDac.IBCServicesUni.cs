/*
 * Extends a generic data set service with behaviour for an InterBase-style server: which updater
 * and SQL generator are created, value ranges for numeric fields, identity and hidden fields,
 * default values, whether the data set can be modified, and the record count. Most overrides read
 * the record set's field descriptors or the owning data set (FDataSet). Queries for default values
 * and for the record count both run through the updater's shared UpdateQuery, and each is wrapped
 * in before and after SQL monitor calls. Three fields are filled through SetProp and read later:
 * FKeyGenerator decides whether a key generator field is detected.
 */
namespace Devart.IbDac
{
	using System;
	
	[Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCServicesUni")]
	public partial class TCustomIBCDataSetService : Devart.Dac.TDADataSetService
	{
		/// <summary>
		/// Typed copy of the updater that SetDataSetUpdater installs. FillFieldsDefaultValues and
		/// ExecuteRecCountQuery use its UpdateQuery.
		/// </summary>
		protected internal TCustomIBCDataSetUpdater FUpdater;
		protected internal string FKeyGenerator;
		protected internal _TGeneratorMode FGeneratorMode;
		protected internal int FGeneratorStep;
		
		protected internal override void CreateDataSetUpdater()
		{
			SetDataSetUpdater(new TCustomIBCDataSetUpdater(this));
		}
		
		/// <summary>
		/// Keeps the base reference and the typed FUpdater in step. FUpdater becomes null when
		/// Value is not a TCustomIBCDataSetUpdater.
		/// </summary>
		protected internal override void SetDataSetUpdater(Devart.Dac.TDataSetUpdater Value)
		{
			base.SetDataSetUpdater(Value);
			FUpdater = Value as TCustomIBCDataSetUpdater;
		}
		
		protected internal override void CreateSQLGenerator()
		{
			SetSQLGenerator(new TCustomIBCSQLGenerator(this));
		}
		
		/// <summary>
		/// The wrappers below reach base members under the same names, and static helpers call them
		/// through Self.
		/// </summary>
		protected internal Devart.Dac.TCustomDAConnection UsedConnection()
		{
			Devart.Dac.TCustomDAConnection result = default(Devart.Dac.TCustomDAConnection);
			result = base.UsedConnection();
			return result;
		}
		
		protected internal bool IsDMLRefresh()
		{
			bool result = false;
			result = base.IsDMLRefresh();
			return result;
		}
		
		protected internal bool IsAutoCommit()
		{
			bool result = false;
			result = base.IsAutoCommit();
			return result;
		}
		
		protected internal void SetAutoCommit(bool Value)
		{
			base.SetAutoCommit(Value);
		}
		
		/// <summary>
		/// Sets MinValue and MaxValue on the numeric TField whose name matches FieldDef.
		/// Non-numeric and missing fields are left alone.
		/// </summary>
		protected internal override void SetNumberRange(Borland.Vcl.TFieldDef FieldDef)
		{
			double denormval;
			double denormval1;
			double denormval2;
			
			Borland.Vcl.TField Field = FDataSet.FindField(FieldDef.Name);
			if ((Field != null) && (Field is Borland.Vcl.TNumericField))
			{
				Devart.Dac.TFieldDesc FieldDesc = default(Devart.Dac.TFieldDesc);
				FieldDesc = FDataSet.GetFieldDesc(Field);
				switch (Field.DataType)
				{
					case Borland.Vcl.TFieldType.ftSmallint: 
						(Field as Borland.Vcl.TSmallintField).MinValue = -32768;
						(Field as Borland.Vcl.TSmallintField).MaxValue = 32767;
						break;
					case Borland.Vcl.TFieldType.ftInteger: 
						(Field as Borland.Vcl.TIntegerField).MinValue = Int32.MinValue;
						(Field as Borland.Vcl.TIntegerField).MaxValue = Int32.MaxValue;
						break;
					case Borland.Vcl.TFieldType.ftFloat: 
						(Field as Borland.Vcl.TFloatField).MaxValue = 1.7E+308;
						(Field as Borland.Vcl.TFloatField).MinValue = -1.7E+308;
						break;
					// Precision is the digits before the point, capped at 14. Example: Length 10,
					// Scale 2 gives prec 8, so MaxValue = 10^8 - 10^-2 = 99999999.99 and MinValue
					// = -99999999.99.
					case Borland.Vcl.TFieldType.ftBCD: 
						{
							int prec = FieldDesc.Length - FieldDesc.Scale;
							
							if (prec > 14)
								prec = 14;
							// An infinite or NaN bound raises OverflowException before any field
							// is changed.
							denormval = Borland.Vcl.Units.Math.IntPower(10.0, prec) - Borland.Vcl.Units.Math.IntPower(10.0, -FieldDesc.Scale); if (Double.IsInfinity(denormval) || Double.IsNaN(denormval)) throw new OverflowException();
							(Field as Borland.Vcl.TBCDField).MaxValue = (Borland.Delphi.Currency)denormval;
							(Field as Borland.Vcl.TBCDField).MinValue = -(Field as Borland.Vcl.TBCDField).MaxValue;
							break;
						}
					case Borland.Vcl.TFieldType.ftLargeint: 
						(Field as Borland.Vcl.TLargeintField).MinValue = Int64.MinValue;
						(Field as Borland.Vcl.TLargeintField).MaxValue = Int64.MaxValue;
						break;
					case Borland.Vcl.TFieldType.ftFMTBcd: 
						{
							// Unlike ftBCD, precision is not capped here, and the bounds are
							// stored as text produced by FloatToStr.
							double maxVal = denormval1 = Borland.Vcl.Units.Math.IntPower(10.0, FieldDesc.Length - FieldDesc.Scale) - Borland.Vcl.Units.Math.IntPower(10.0, -FieldDesc.Scale); if (Double.IsInfinity(denormval1) || Double.IsNaN(denormval1)) throw new OverflowException();
							(Field as Borland.Vcl.TFMTBCDField).MaxValue = Borland.Vcl.Units.SysUtils.FloatToStr(maxVal);
							denormval2 = -maxVal; if (Double.IsInfinity(denormval2) || Double.IsNaN(denormval2)) throw new OverflowException();
							(Field as Borland.Vcl.TFMTBCDField).MinValue = Borland.Vcl.Units.SysUtils.FloatToStr(denormval2);
							break;
						}
				}
			}
		}
		
		/// <summary>
		/// Returns the first record set field whose SubDataType is 101 and whose TableInfo is the
		/// updating table. Returns null when there is no updating table or no such field.
		/// </summary>
		protected internal override Devart.Dac.TCRFieldDesc DetectIdentityField()
		{
			Devart.Dac.TCRFieldDesc result = default(Devart.Dac.TCRFieldDesc);
			
			TGDSRecordSet RecordSet = default(TGDSRecordSet);
			Devart.Dac.TCRTableInfo updTable = default(Devart.Dac.TCRTableInfo);
			Devart.Dac.TCRFieldDesc Field = default(Devart.Dac.TCRFieldDesc);
			result = null;
			updTable = base.UpdatingTableInfo;
			if (updTable != null)
			{
				RecordSet = base.GetIRecordSet() as TGDSRecordSet;
				for (int i = 0; i <= RecordSet.FieldCount - 1; i++)
				{
					Field = RecordSet.Fields[i] as Devart.Dac.TCRFieldDesc;
					if ((Field.SubDataType == 101) && System.Object.Equals(Field.TableInfo, updTable))
					{
						result = Field;
						break;
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Only the first name in the key field list is used, with ExtractFieldName starting at
		/// position 1. Returns null if FKeyGenerator is blank or there are no key fields.
		/// </summary>
		protected internal override Borland.Vcl.TField DetectKeyGeneratorField()
		{
			Borland.Vcl.TField result = default(Borland.Vcl.TField);
			string FieldName;
			
			if ((Borland.Vcl.Units.SysUtils.Trim(FKeyGenerator) != "") && (base.GetKeyFields() != ""))
			{
				int pos = 1;
				FieldName = Borland.Vcl.Units.Db.ExtractFieldName(base.GetKeyFields(), ref pos);
				result = FDataSet.FindField(FieldName);
			}
			else
				result = null;
			return result;
		}
		
		/// <summary>
		/// Collects the data set fields for every descriptor with SubDataType 101. The array grows
		/// by one per match and stays null when nothing matches.
		/// </summary>
		protected internal override Borland.Vcl.TField[] DetectHiddenFields()
		{
			Borland.Vcl.TField[] result = default(Borland.Vcl.TField[]);
			
			TGDSRecordSet RecordSet = default(TGDSRecordSet);
			Borland.Vcl.TField Field = default(Borland.Vcl.TField);
			Devart.Dac.TCRFieldDesc crField = default(Devart.Dac.TCRFieldDesc);
			Borland.Vcl.TField[] res = default(Borland.Vcl.TField[]);
			result = null;
			RecordSet = base.GetIRecordSet() as TGDSRecordSet;
			for (int i = 0; i <= RecordSet.FieldCount - 1; i++)
			{
				crField = RecordSet.Fields[i] as Devart.Dac.TCRFieldDesc;
				if (crField.SubDataType == 101)
				{
					Field = FDataSet.GetField(crField);
					if (Field != null)
					{
						res = new Borland.Vcl.TField[((result != null) ? result.Length : 0) + 1];
						if (((result != null) ? result.Length : 0) > 0)
							Array.Copy(result, res, result.Length);
						result = res;
						result[result.Length - 1] = Field;
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Reads, for the updating table, each column that has a computed expression, a column
		/// default or a domain default.
		/// </summary>
		protected internal override void FillFieldsDefaultValues()
		{
			Devart.Dac.TCustomDADataSet query = default(Devart.Dac.TCustomDADataSet);
			Devart.Dac.TCustomDASQLMonitor.__n9dce901959942ea2cc607288 Monitor = default(Devart.Dac.TCustomDASQLMonitor.__n9dce901959942ea2cc607288);
			
			uint Qry = 0;
			
			FUpdater.CheckUpdateQuery(Devart.Dac.TStatementType.stCustom);
			query = FUpdater.UpdateQuery as Devart.Dac.TCustomDADataSet;
			string tableName = base.GetTablesInfo()[base.UpdatingTableInfoIdx].TableName;
			if (tableName != null)
				tableName = tableName.Replace("'", "''");
			query.SQL.Text = ("SELECT Rel.RDB$FIELD_NAME, Fld.RDB$COMPUTED_BLR, Rel.RDB$DEFAULT_SOURCE, Fld.RDB$DEFAULT_SOURCE FROM RDB$RELATION_FIELDS Rel JOIN RDB$FIELDS Fld ON (Rel.RDB$FIELD_SOURCE = Fld.RDB$FIELD_NAME) WHERE (Rel.RDB$RELATION_NAME = '" + tableName + "' ) AND (  " + "(NOT Fld.RDB$COMPUTED_BLR IS NULL)  OR " + "(NOT Rel.RDB$DEFAULT_SOURCE IS NULL) OR " + "(NOT Fld.RDB$DEFAULT_SOURCE IS NULL))");
			
			Borland.Vcl.TField F = default(Borland.Vcl.TField);
			Monitor = Devart.Dac.TDBAccessUtils.SQLMonitorClass(Devart.Dac.TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, UsedConnection()) as Devart.Dac.TCustomDASQLMonitor.__n9dce901959942ea2cc607288;
			// The monitor gets a start call (true) before execution and an end call (false) after
			// it, both sharing Qry.
			if ((Devart.Dac.TCustomDASQLMonitor.HasMonitor(Monitor)) || FDataSet.Debug)
				Devart.Dac.TCustomDASQLMonitor.SQLExecute(Monitor, FDataSet, query.SQL.Text, query.Params, "Get Default Values", ref Qry, true);
			
			query.Execute();
			while (!query.Eof)
			{
				F = FDataSet.FindField(Devart.Dac.Units.MemUtils._VarToStr(query.Fields[0].Value));
				if (F != null)
				{
					// A computed column becomes read-only. Otherwise the column-level default is
					// used before the domain-level one.
					if (!query.Fields[1].IsNull)
						F.ReadOnly = true;
					else if (!query.Fields[2].IsNull)
						SetFieldDefaultExpression(GetFieldValueAsString(query.Fields[2]), F);
					else if (!query.Fields[3].IsNull)
						SetFieldDefaultExpression(GetFieldValueAsString(query.Fields[3]), F);
				}
				query.Next();
			}
			if ((Devart.Dac.TCustomDASQLMonitor.HasMonitor(Monitor)) || FDataSet.Debug)
				Devart.Dac.TCustomDASQLMonitor.SQLExecute(Monitor, FDataSet, query.SQL.Text, query.Params, "Get Default Values", ref Qry, false);
		}
		
		/// <summary>
		/// True if the base allows modification. Otherwise true only if the data set is neither
		/// read-only nor unidirectional and either some insert, update or delete SQL exists or
		/// FIsAnyFieldCanBeModified is set.
		/// </summary>
		protected internal override bool DetectCanModify()
		{
			bool result = false;
			if (base.DetectCanModify() || !(FDataSet.ReadOnly || FDataSet.UniDirectional || ((FDataSet.SQLInsert.Count <= 0) && (FDataSet.SQLUpdate.Count <= 0) && (FDataSet.SQLDelete.Count <= 0) && !FIsAnyFieldCanBeModified)))
				result = true;
			else
				result = false;
			return result;
		}
		
		/// <summary>
		/// Builds a count query from FinalSQL with its ORDER BY removed. Returns 0 if lexem 136 is
		/// not found or the tokens run out.
		/// </summary>
		protected internal override int GetRecCount()
		{
			int RecCount = 0;
			TIBCParser parser = default(TIBCParser);
			int Pos = 0;
			int fp = 0;
			int lp = 0;
			string Token;
			
			string SQL = FDataSet.FinalSQL;
			SQL = Devart.Dac.Units.DBAccess._SetOrderBy(SQL, "", TIBCParser.jc.aff);
			TGDSConnection IConnection = Devart.Dac.TDBAccessUtils.GetIConnection(Devart.Dac.TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, UsedConnection()) as TGDSConnection;
			
			parser = new TIBCParser(SQL);
			parser.OmitBlank = false;
			parser.OmitComment = true;
			try
			{
				if (parser.ToLexem(136) != 0)
				{
					Pos = parser.CurrPos();
					fp = 0;
					lp = -1;
					// fp counts parenthesis depth, so a type 111 token only ends the scan at the
					// outer level, not inside a subquery.
					while (true)
					{
						int TokenType = parser.GetNext(out Token);
						if (TokenType == 0)
							return RecCount;
						if (Token == "(")
							fp = fp + 1;
						else if (Token == ")")
							fp = fp - 1;
						else if (fp == 0 && TokenType == 111)
							break;
					}
					lp = parser.CurrPos();
					if (lp >= 0)
					{
						// Pos is the position after lexem 136. Copying from lp - 4 restarts four
						// characters before the position reached after the matched token. When
						// IsFBServer is true and the major version is at least 2, the select list
						// becomes 1 AS C inside a derived table. Otherwise COUNT(*) replaces the
						// select list.
						if (IConnection.IsFBServer() && IConnection.GetMajorServerVersion() >= 2)
							SQL = "SELECT COUNT(*) FROM (\r\n" + Copy(SQL, 1, Pos) + " 1 AS C " + Copy(SQL, lp - 4, Int32.MaxValue) + "\r\n" + ")";
						else
							SQL = Devart.Dac.Units.MemUtils._Format("%s COUNT(*)%s", new System.Object[] {Copy(SQL, 1, Pos), Copy(SQL, lp - 4, Int32.MaxValue)});
						RecCount = ExecuteRecCountQuery(this, SQL);
					}
				}
			}
			finally
			{
				// Runs on the early returns too, so the parser is always freed.
				parser.Free();
			}
			return RecCount;
		}
		
		/// <summary>
		/// Returns true only while the data set is inactive. PSKeyFields is not changed.
		/// </summary>
		protected internal override bool PreventPSKeyFields(ref string PSKeyFields)
		{
			bool result = false;
			result = !FDataSet.Active;
			return result;
		}
		
		protected internal override bool NeedPreparePSExecuteCommand()
		{
			bool result = false;
			result = true;
			return result;
		}
		/// <summary>
		/// Defaults: generator step 1 and mode _gmPost until SetProp overrides them.
		/// </summary>
		public TCustomIBCDataSetService(Devart.Dac.TMemDataSet AOwner) : base(AOwner)
		{
			FGeneratorStep = 1;
			FGeneratorMode = _TGeneratorMode._gmPost;
		}
		
		/// <summary>
		/// Properties 101, 102 and 103 set FKeyGenerator, FGeneratorMode and FGeneratorStep and
		/// return true. Other numbers go to the base.
		/// </summary>
		public override bool SetProp(int Prop, [System.Runtime.InteropServices.In] [Borland.Vcl.Variant] object Value)
		{
			bool result = false;
			result = true;
			switch (Prop)
			{	
				case 101: 
					FKeyGenerator = Convert.ToString(Value);
					break;
				case 102: 
					FGeneratorMode = (_TGeneratorMode)(Value);
					break;
				case 103: 
					FGeneratorStep = Convert.ToInt32(Value);
					break;
				default: result = base.SetProp(Prop, Value);
					break;
			}
			return result;
		}

		/// <summary>
		/// Forces the IBCServicesUni unit's class constructor to run before this type is used.
		/// </summary>
		static TCustomIBCDataSetService()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.Units.IBCServicesUni).TypeHandle);
		}
		
		/// <summary>
		/// Drops the first seven characters of the trimmed source text and trims again. For
		/// example, a trimmed 12-character value keeps characters 8 to 12.
		/// </summary>
		private static void SetFieldDefaultExpression([System.Runtime.InteropServices.In] string Value, Borland.Vcl.TField Field)
		{
			string defaultExpression = Borland.Vcl.Units.SysUtils.Trim(Copy(Borland.Vcl.Units.SysUtils.Trim(Value), 8, Int32.MaxValue));
			if (Devart.Dac.Units.MemDS.DefaultExpressionOldBehavior)
			{
				// Under the old behaviour, surrounding quotes are stripped: 'abc' gives abc. A
				// lone ' also yields an empty string.
				if ((((defaultExpression != null) ? defaultExpression.Length : 0) > 0) && (defaultExpression[0] == '\''))
				{
					if (defaultExpression[((defaultExpression != null) ? defaultExpression.Length : 0) - 1] == '\'')
						defaultExpression = Copy(defaultExpression, 2, ((defaultExpression != null) ? defaultExpression.Length : 0) - 2);
				}
				string decimalSeparator = Borland.Vcl.Units.SysUtils.DecimalSeparator;
				// Only the first '.' is replaced, so 1.5 becomes 1,5 when the separator is a
				// comma.
				if ((Field is Borland.Vcl.TNumericField) && (decimalSeparator != ".") && (defaultExpression.IndexOf('.') >= 0))
				{
					char[] chars = defaultExpression.ToCharArray();
					chars[defaultExpression.IndexOf('.')] = decimalSeparator[0];
					defaultExpression = new string(chars);
				}
				// An empty result is replaced by the marker text IBDAC_EMPTY_STRING.
				if (defaultExpression == "")
					defaultExpression = "IBDAC_EMPTY_STRING";
			}
			Field.DefaultExpression = defaultExpression;
		}
		
		private static string GetFieldValueAsString(Borland.Vcl.TField Field)
		{
			return Devart.Dac.Units.MemUtils._VarToStr(Field.Value);
		}
		
		/// <summary>
		/// Runs SQL on the shared UpdateQuery and returns the first column of the first row as an
		/// integer.
		/// </summary>
		private static int ExecuteRecCountQuery([System.Runtime.InteropServices.In] TCustomIBCDataSetService Self, [System.Runtime.InteropServices.In] string SQL)
		{
			Self.FUpdater.CheckUpdateQuery(Devart.Dac.TStatementType.stQuery);
			Devart.Dac.TCustomDADataSet query = Self.FUpdater.UpdateQuery as Devart.Dac.TCustomDADataSet;
			query.SQL.Text = SQL;
			// Parameters are copied by index, so the data set needs at least as many parameters as
			// the count query has.
			for (int i = 0; i <= query.Params.Count - 1; i++)
				query.Params[i].Assign(Self.FDataSet.Params[i]);
			
			Devart.Dac.TCustomDASQLMonitor.__n9dce901959942ea2cc607288 Monitor = Devart.Dac.TDBAccessUtils.SQLMonitorClass(Devart.Dac.TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, Self.UsedConnection()) as Devart.Dac.TCustomDASQLMonitor.__n9dce901959942ea2cc607288;
			int result;
			uint Qry = 0;
			if ((Devart.Dac.TCustomDASQLMonitor.HasMonitor(Monitor)) || Self.FDataSet.Debug)
				Devart.Dac.TCustomDASQLMonitor.SQLExecute(Monitor, Self.FDataSet, SQL, query.Params, "Get RecordCount", ref Qry, true);
			query.Execute();
			result = query.Fields[0].AsInteger;
			if ((Devart.Dac.TCustomDASQLMonitor.HasMonitor(Monitor)) || Self.FDataSet.Debug)
				Devart.Dac.TCustomDASQLMonitor.SQLExecute(Monitor, Self.FDataSet, SQL, query.Params, "Get RecordCount", ref Qry, false);
			return result;
		}
		
		/// <summary>
		/// Pascal-style 1-based substring. Index below 1 is treated as 1, Count is clipped to the
		/// end, and an empty string is returned for Count ≤ 0 or Index past the end. Example:
		/// Copy("abcdef", 2, 3) gives "bcd", and Copy("abc", 2, 99) gives "bc".
		/// </summary>
		private static string Copy(string S, int Index, int Count)
		{
			int length = (S != null) ? S.Length : 0;
			if (Index < 1)
				Index = 1;
			if (Count <= 0 || Index > length)
				return "";
			if (Count > length - Index + 1)
				Count = length - Index + 1;
			return S.Substring(Index - 1, Count);
		}
	}
}
