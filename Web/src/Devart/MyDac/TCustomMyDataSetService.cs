/*
 * Adapts the generic data-set service to MySQL: it creates a MySQL-specific updater and SQL
 * generator, marks auto-increment and timestamp fields when a cursor opens, picks the key and data
 * field lists used for generated statements, loads column defaults from server metadata, sets
 * numeric ranges from MySQL column types, counts records by rewriting the final SQL into a count
 * query, and moves to the next result set. FUpdater is kept in step with the base updater by
 * SetDataSetUpdater, and FGetRecCount later runs its query. FTimestampField is filled by
 * InitCursor and cleared by CloseCursor, so it only has meaning while a cursor is open. SetProp
 * ids 101 to 103 store three settings in fields.
 */
namespace Devart.MyDac
{
	using Borland.Delphi;
	using Borland.Vcl;
	using Borland.Vcl.Units;
	using Devart.Dac;
	using Devart.Dac.Units;
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using System.Xml;

	[TUnitName("Devart.MyDac.MyServicesUni")]
	public partial class TCustomMyDataSetService : TDADataSetService
	{
		/// <summary>
		/// Typed view of the base updater, set in SetDataSetUpdater; null if the updater given
		/// there is not a TCustomMyDataSetUpdater.
		/// </summary>
		protected internal TCustomMyDataSetUpdater FUpdater;
		
		/// <summary>
		/// Written by SetProp id 101.
		/// </summary>
		protected internal bool FCheckRowVersion;
		
		/// <summary>
		/// Written by SetProp id 102 through a direct cast, so the value passed must already be a
		/// TLockRecordTypeI.
		/// </summary>
		protected internal TLockRecordTypeI FLockType;
		
		/// <summary>
		/// Lowest-indexed data field of MySQL TIMESTAMP type found by InitCursor, or null when
		/// there is none or no cursor is open.
		/// </summary>
		protected internal TMySQLFieldDesc FTimestampField;
		
		/// <summary>
		/// Defaults to true in the constructor and is written by SetProp id 103; InitCursor makes
		/// auto-increment fields read-only only when this and Options.SetFieldsReadOnly are both
		/// true.
		/// </summary>
		protected internal bool FAutoIncrementReadOnly;
		
		/// <summary>
		/// Read-only access to FTimestampField, hidden from the property browser.
		/// </summary>
		[BrowsableAttribute(false)]
		public TMySQLFieldDesc TimestampField
		{
			get
			{
				TMySQLFieldDesc Result = default(TMySQLFieldDesc);
				
				Result = FTimestampField;
				return Result;
			}
		}
		
		/// <summary>
		/// Goes through SetDataSetUpdater rather than the base setter alone, so FUpdater gets its
		/// typed reference.
		/// </summary>
		protected internal override void CreateDataSetUpdater()
		{
			SetDataSetUpdater(new TCustomMyDataSetUpdater(this));
		}
		
		protected internal override void SetDataSetUpdater(TDataSetUpdater Value)
		{
			base.SetDataSetUpdater(Value);
			// The "as" cast leaves FUpdater null for any other updater class, and FGetRecCount
			// would then fail on it.
			FUpdater = Value as TCustomMyDataSetUpdater;
		}
		
		protected internal override void CreateSQLGenerator()
		{
			SetSQLGenerator(new TCustomMySQLGenerator(this));
		}
		
		/// <summary>
		/// Casts the connection of UsedConnection to TMySQLConnection and asserts when the cast
		/// gives null.
		/// </summary>
		protected internal TMySQLConnection GetIConnection()
		{
			TMySQLConnection Result = default(TMySQLConnection);
			Result = TDBAccessUtils.GetIConnection(TDBAccessUtils.MetaClass.Instance, UsedConnection()) as TMySQLConnection;
			if (Result == null)
				Borland.Delphi.Units.System._Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyServices.pas", 1303);
			return Result;
		}
		
		/// <summary>
		/// Returns null when the base recordset is not a TMySQLRecordset.
		/// </summary>
		protected internal TMySQLRecordset GetIRecordSet()
		{
			TMySQLRecordset Result = default(TMySQLRecordset);
			Result = base.GetIRecordSet() as TMySQLRecordset;
			return Result;
		}
		
		/// <summary>
		/// Hides the base method without adding anything, so it gives the same answer as the base
		/// call.
		/// </summary>
		protected internal bool IsFullRefresh()
		{
			bool Result = false;
			Result = base.IsFullRefresh();
			return Result;
		}
		
		/// <summary>
		/// Editable when the base says so, or when the data set is neither read-only nor
		/// unidirectional and either some field can be modified or at least one of the custom
		/// insert, update or delete SQL lists has text.
		/// </summary>
		protected internal override bool DetectCanModify()
		{
			if (GetIRecordSet() == null)
				Borland.Delphi.Units.System._Assert("FIRecordSet must be setted to this time", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyServices.pas", 660);
			if (
			    base.DetectCanModify() ||
			    !FDataSet.ReadOnly && !FDataSet.UniDirectional &&
			    (FIsAnyFieldCanBeModified || (FDataSet.SQLInsert.Count > 0) || (FDataSet.SQLUpdate.Count > 0) || (FDataSet.SQLDelete.Count > 0)))
				return true;
			return false;
		}
		
		/// <summary>
		/// Returns the first auto-increment data field (in recordset order) whose table name
		/// matches the updating table by ordinal comparison, or null when there is no updating
		/// table (index -1) or no field matches.
		/// </summary>
		protected internal override TCRFieldDesc DetectIdentityField()
		{
			TCRFieldDesc Result = default(TCRFieldDesc);
			Result = null;
			
			TMySQLFieldDesc FieldDesc = default(TMySQLFieldDesc);
			int i = 0;
			TMySQLRecordset LIRecordSet = default(TMySQLRecordset);
			
			LIRecordSet = GetIRecordSet();
			{
				int stop921 = LIRecordSet.FieldCount - 1;
				i = 0;
				if (stop921 >= 0)
				for (;; ++i)
				{
					FieldDesc = LIRecordSet.Fields[i] as TMySQLFieldDesc;
					if ((FieldDesc.FieldDescKind == TFieldDescKind.fdkField))
						if ((FieldDesc.IsAutoIncrement))
						{
							// The index must be -1 (no updating table) or a valid position in the
							// tables list.
							if (FUpdatingTableInfoIdx < -1 || FUpdatingTableInfoIdx >= GetTablesInfo().Count)
								Borland.Delphi.Units.System._Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyServices.pas", 787);
							if ((FUpdatingTableInfoIdx >= 0 && FieldDesc.TableInfo != null && string.CompareOrdinal(FieldDesc.TableInfo.TableName, GetTablesInfo()[FUpdatingTableInfoIdx].TableName) == 0))
							{
								Result = FieldDesc;
								break;
							}
						}
					if (i == stop921) break;
				}
			}
			return Result;
		}
		
		protected internal override void CloseCursor()
		{
			base.CloseCursor();
			FTimestampField = null;
		}
		
		/// <summary>
		/// When an updating table is known and the refresh is not full, the key fields cannot all
		/// be used, so this returns false; in every other case it returns true.
		/// </summary>
		protected internal override bool CanUseAllKeyFields()
		{
			bool Result = false;
			
			bool WasFormattedPKWithoutAlias = false;
			
			WasFormattedPKWithoutAlias = (UpdatingTableInfoIdx >= 0) && (!IsFullRefresh());
			Result = !WasFormattedPKWithoutAlias;
			
			return Result;
		}
		
		/// <summary>
		/// Collects descriptors of the dataset's data fields in field order; FieldDescs stays null
		/// when either field list is empty or no field passes the filters.
		/// </summary>
		protected internal void FillFieldDescs(out TCRFieldDesc[] FieldDescs, bool FillKeyFieldDescs, bool ForceUseAllFields)
		{
			bool SpecifiedInFormattedSQL = false;
			
			FieldDescs = null;
			
			if ((FDataSet.Fields.Count != 0) && (GetIRecordSet().Fields.Count != 0))
			{
				TMySQLFieldDesc FieldDesc = default(TMySQLFieldDesc);
				TField Field = default(TField);
				int i = 0;
				
				{
					int stop923 = FDataSet.Fields.Count - 1;
					i = 0;
					if (stop923 >= 0)
					for (;; ++i)
					{
						Field = FDataSet.Fields[i];
						if ((Field.FieldKind == TFieldKind.fkData))
						{
							FieldDesc = (TMySQLFieldDesc)FDataSet.GetFieldDesc(Field);
							
							// A field takes part when it belongs to the updating table, or when it
							// has no table info and SetFieldsReadOnly is off; ForceUseAllFields
							// skips this test but not the key or read-only filter applied by
							// AddFieldDescToFieldDescs.
							SpecifiedInFormattedSQL =
							object.Equals(FieldDesc.TableInfo, UpdatingTableInfo) || (FieldDesc.TableInfo == null && !FDataSet.Options.SetFieldsReadOnly);
							
							if (ForceUseAllFields || SpecifiedInFormattedSQL)
								TCustomMyDataSetService.AddFieldDescToFieldDescs(ref FieldDescs, FillKeyFieldDescs, FieldDesc);
						}
						if (i == stop923) break;
					}
				}
				
				// In key mode the IsKey candidates are cut down to primary-key fields when at
				// least one primary-key field is among them.
				if (FillKeyFieldDescs)
					TCustomMyDataSetService.DeleteNonePKFieldDesc(ref FieldDescs);
			}
		}
		
		/// <summary>
		/// An explicit key-field list goes to the base logic; otherwise keys are derived from the
		/// field descriptors.
		/// </summary>
		protected internal override void FillKeyFieldDescs(out TCRFieldDesc[] KeyFieldDescs, bool ForceUseAllKeyFields)
		{
			if (!string.IsNullOrEmpty(GetKeyFields()))
			{
				base.FillKeyFieldDescs(out KeyFieldDescs, ForceUseAllKeyFields);
			}
			else
				FillFieldDescs(out KeyFieldDescs, true, ForceUseAllKeyFields);
		}
		
		/// <summary>
		/// Data mode keeps only fields whose descriptors are not read-only; the flag passed on also
		/// forces all fields past the table test.
		/// </summary>
		protected internal override void FillDataFieldDescs(out TCRFieldDesc[] DataFieldDescs, bool ForceUseAllKeyFields)
		{
			FillFieldDescs(out DataFieldDescs, false, ForceUseAllKeyFields);
		}
		
		/// <summary>
		/// Runs after the base cursor set-up so that field objects and descriptors exist before
		/// their flags are changed here.
		/// </summary>
		protected internal override void InitCursor()
		{
			base.InitCursor();
			FTimestampField = null;
			
			TMySQLFieldDesc FieldDesc = default(TMySQLFieldDesc);
			int i = 0;
			TField Field = default(TField);
			
			{
				// Walks the fields from last to first, so when several TIMESTAMP fields exist the
				// lowest-indexed one is the last assigned and stays in FTimestampField.
				i = FDataSet.Fields.Count - 1;
				if (i >= 0)
				for (;; --i)
				{
					Field = FDataSet.Fields[i];
					if ((Field.FieldKind == TFieldKind.fkData))
					{
						FieldDesc = FDataSet.GetFieldDesc(Field) as TMySQLFieldDesc;
						
						if ((FieldDesc.IsAutoIncrement))
						{
							// Read-only is forced only when both options allow it;
							// AutoGenerateValue is set to arAutoInc regardless.
							if (FDataSet.Options.SetFieldsReadOnly && FAutoIncrementReadOnly)
								Field.ReadOnly = true;
							Field.AutoGenerateValue = TAutoRefreshFlag.arAutoInc;
						}
						
						if (FieldDesc.MySQLType == TMySqlFieldType.FIELD_TYPE_TIMESTAMP)
							FTimestampField = FieldDesc;
					}
					if (i == 0) break;
				}
			}
		}
		
		/// <summary>
		/// Copies column defaults reported by server metadata into DefaultExpression of matching
		/// dataset fields; runs only when DefaultValues is on, fields exist and an updating table
		/// is known.
		/// </summary>
		protected internal override void FillFieldsDefaultValues()
		{
			TDateTime d = default(TDateTime);
			object Value = default(object);
			
			if (FDataSet.Options.DefaultValues && FDataSet.Fields.Count != 0 && (FUpdatingTableInfoIdx != -1))
			{
				TDAMetaData FMetaData = default(TDAMetaData);
				TField Field = default(TField);
				TField FColumnName,
				FDefaultValue = default(TField);
				string s1 = GetTablesInfo()[FUpdatingTableInfoIdx].TableNameFull,
				 s2;
				// A qualified name is split at its first dot: for "db.tbl" Pos gives 3, s2 becomes
				// "db" and s1 becomes "tbl"; s2 must be taken before s1 is overwritten.
				int i = Borland.Delphi.Units.System.Pos(".", s1);
				if (i > 0)
				{
					s2 = TCustomMyDataSetService.CopyString(s1, 1, i - 1);
					s1 = TCustomMyDataSetService.CopyString(s1, i + 1, (s1 == null) ? 0 : s1.Length);
				}
				else
				{
					// With no schema part, the schema is read from connection property 38 and
					// converted to a string.
					GetIConnection().GetProp(38, ref Value);
					s2 = Convert.ToString(Value);
				}
				
				FMetaData = UsedConnection().CreateMetaData();
				try
				{
					FMetaData.MetaDataKind = "Columns";
					// The restrictions are two name=value lines, the schema and then the table.
					FMetaData.Restrictions.Text =
					"table_schema=" + s2 + "\r\ntable_name=" + s1;
					FMetaData.Open();
					FColumnName = FMetaData.FieldByName("COLUMN_NAME");
					FDefaultValue = FMetaData.FieldByName("DEFAULT_VALUE");
					// Each metadata row is matched to a dataset field by column name; rows with no
					// matching field or with a null default are skipped.
					while (!((FMetaData.Eof)))
					{
						Field = FDataSet.FindField(FColumnName.AsString);
						if (Field != null && !((FDefaultValue.IsNull)))
						{
							TMySQLFieldDesc FieldDesc = default(TMySQLFieldDesc);
							string Def = FDefaultValue.AsString;
							// The older behaviour converts defaults into locale-formatted literals
							// by field type; the newer one quotes the raw text.
							if (MemDS.DefaultExpressionOldBehavior)
							{
								FieldDesc = (TMySQLFieldDesc)FDataSet.GetFieldDesc(Field);
								switch (Field.DataType)
								{
									case TFieldType.ftBoolean:
										// Any value other than exactly "0" becomes True.
										Field.DefaultExpression = SysUtils.BoolToStr(string.CompareOrdinal(Def, "0") != 0, true);
									break;
									case TFieldType.ftFloat:
									case TFieldType.ftBCD:
									case TFieldType.ftFMTBcd:
										// Server defaults use a dot, so it is replaced by the
										// locale decimal separator; for example "1.5" becomes
										// "1,5" where the separator is a comma.
										Field.DefaultExpression = SysUtils.StringReplace(Def, ".", SysUtils.DecimalSeparator, TReplaceFlags.rfReplaceAll);
									break;
									case TFieldType.ftDateTime:
										// An empty or unparseable date leaves DefaultExpression
										// unchanged instead of writing a wrong literal.
										if (string.IsNullOrEmpty(Def) || !TCustomMyDataSetService.TryMySQLStrToDateTime(Def, FieldDesc, ref d))
											break;
										Field.DefaultExpression = SysUtils.DateTimeToStr(d);
									break;
									case TFieldType.ftDate:
										if (string.IsNullOrEmpty(Def) || !TCustomMyDataSetService.TryMySQLStrToDateTime(Def, FieldDesc, ref d))
											break;
										Field.DefaultExpression = SysUtils.DateToStr(d);
									break;
									case TFieldType.ftTime:
										if (string.IsNullOrEmpty(Def) || !TCustomMyDataSetService.TryMySQLStrToDateTime(Def, FieldDesc, ref d))
											break;
										Field.DefaultExpression = SysUtils.TimeToStr(d);
									break;
									default:
										Field.DefaultExpression = Def;
										break;
								}
							}
							else
							{
								// CURRENT_TIMESTAMP is passed through unquoted; any other default
								// is quoted or, for an unparseable date or time, cleared.
								if (string.CompareOrdinal(Def, "CURRENT_TIMESTAMP") != 0)
								{
									bool IsInvalidDate = false;
									switch (Field.DataType)
									{
										case TFieldType.ftDateTime:
										case TFieldType.ftDate:
										case TFieldType.ftTime:
											// The parse serves only as a validity check here; the
											// parsed value in d is not used in this branch.
											IsInvalidDate = string.IsNullOrEmpty(Def) || !TCustomMyDataSetService.TryMySQLStrToDateTime(Def, (TMySQLFieldDesc)FDataSet.GetFieldDesc(Field), ref d);
										break;
									}
									// AnsiQuotedStr wraps the text in single quotes and doubles
									// any single quote inside it.
									if (IsInvalidDate)
										Def = "";
									else
										Def = SysUtils.AnsiQuotedStr(Def, '\'');
								}
								Field.DefaultExpression = Def;
							}
						}
						FMetaData.Next();
					}
				}
				finally
				{
					FMetaData.Free();
				}
			}
		}
		
		/// <summary>
		/// Origin becomes "table.column", with the alias preferred over the table name and
		/// normalized by MySQLInfo.NormalizeName, or just the column name when the field has no
		/// table info.
		/// </summary>
		protected internal override void SetFieldOrigin(TField Field, TCRFieldDesc FieldDesc)
		{
			string TableAlias = null;
			
			if (FieldDesc.TableInfo != null)
			{
				TableAlias = FieldDesc.TableInfo.TableAlias;
				if (string.IsNullOrEmpty(TableAlias))
					TableAlias = FieldDesc.TableInfo.TableName;
				TableAlias = Devart.MyDac.Units.MyClassesUni.MySQLInfo.NormalizeName(TableAlias, false, true);
				Field.Origin = TableAlias + "." + FieldDesc.ActualName;
			}
			else
				Field.Origin = FieldDesc.ActualName;
		}
		
		/// <summary>
		/// Counts records with a separate count query when not fetching all and QueryRecCount is
		/// on; stays 0 when the parser does not find the lexems it looks for, and otherwise uses
		/// the base count.
		/// </summary>
		protected internal override int GetRecCount()
		{
			int Result = 0;
			
			Result = 0;
			if ((!IsFetchAll()) && FDataSet.Options.QueryRecCount)
			{
				// A first parameter of type ptResult sends the count to the base logic instead.
				if ((FDataSet.Params.Count <= 0) || (FDataSet.Params[0].ParamType != TParamType.ptResult))
				{
					int SelectStart = 0;
					int SelectEnd = 0;
					int FromStart = 0;
					int FromToken = 0;
					string SQL = null;
					TMyParser Parser = default(TMyParser);
					
					SQL = FDataSet.FinalSQL;
					// The final SQL is first passed through _SetOrderBy with an empty string, and
					// that result is what gets parsed and rewritten.
					SQL = DBAccess._SetOrderBy(SQL, "", TMyParser.MetaClass.Instance);
					
					Parser = new TMyParser(SQL);
					Parser.OmitBlank = true;
					Parser.OmitComment = true;
					try
					{
						// ToLexem returning non-zero is taken as found; each search continues from
						// the parser's current position, so the searches that follow run in order
						// through the text.
						if (Parser.ToLexem(136) != 0)
						{
							SelectStart = Parser.CurrPos();
							FromToken = Parser.GetNextCode();
							// The code of the lexem right after the first one decides the shape
							// used when no lexem 122 follows.
							bool UnionFirst = ((FromToken == 107) || (FromToken == 1022));
							if (Parser.ToLexem(111) != 0)
							{
								FromStart = Parser.CurrPos();
								// FromStart is the parser position after lexem 111; the rewrites
								// below cut the text four characters before it.
								if (Parser.ToLexem(122) != 0)
								{
									if (Parser.ToLexem(7) != 0)
										SelectEnd = Parser.CurrPos();
									else
										SelectEnd = int.MaxValue;
									// The whole text from SelectStart up to SelectEnd is wrapped
									// as a derived table aliased q and counted with COUNT(*); with
									// no lexem 7, SelectEnd is int.MaxValue and CopyString clamps
									// the body to the end of the text.
									SQL =
									TCustomMyDataSetService.CopyString(SQL, 1, SelectStart) + " COUNT(*) FROM (SELECT " + TCustomMyDataSetService.CopyString(SQL, SelectStart + 1, SelectEnd - 1 - SelectStart) + ") q" + TCustomMyDataSetService.CopyString(SQL, SelectEnd, int.MaxValue);
								}
								else
								{
									// Here the select-list text itself becomes the COUNT argument;
									// with SelectStart 6 and FromStart 15 it is the 5 characters
									// starting at the 7th.
									if (UnionFirst)
									{
										SQL =
										TCustomMyDataSetService.CopyString(SQL, 1, SelectStart) + " COUNT(" +
										TCustomMyDataSetService.CopyString(SQL, SelectStart + 1, FromStart - 4 - SelectStart) + ")" + TCustomMyDataSetService.CopyString(SQL, FromStart - 4, int.MaxValue);
									}
									else
									{
										// Otherwise the select list is replaced by COUNT(*) and
										// the rest of the statement is kept unchanged.
										SQL =
										TCustomMyDataSetService.CopyString(SQL, 1, SelectStart) + " COUNT(*)" + TCustomMyDataSetService.CopyString(SQL, FromStart - 4, int.MaxValue);
									}
								}
								// Runs the rewritten text with the data set's macros and
								// parameters.
								Result = FGetRecCount(this, SQL);
							}
						}
					}
					finally
					{
						Parser.Free();
					}
				}
				else
					Result = base.GetRecCount();
			}
			else
				Result = base.GetRecCount();
			return Result;
		}
		
		/// <summary>
		/// Sets MinValue and MaxValue (and Precision for FLOAT and DOUBLE) on numeric fields from
		/// the MySQL column type; fields not found or not numeric are left alone.
		/// </summary>
		protected internal override void SetNumberRange(TFieldDef FieldDef)
		{
			double f = 0;
			TMySQLFieldDesc FieldDesc = default(TMySQLFieldDesc);
			
			TField Field = FDataSet.FindField(FieldDef.Name);
			if (Field != null && Field is TNumericField)
			{
				FieldDesc = FDataSet.GetFieldDesc(Field) as TMySQLFieldDesc;
				switch (FieldDesc.MySQLType)
				{
					case TMySqlFieldType.FIELD_TYPE_DECIMAL:
					case TMySqlFieldType.FIELD_TYPE_NEWDECIMAL:
						// The largest value with Length digits of which Scale are decimals: Length
						// 5 and Scale 2 give 10^3 - 10^-2 = 999.99, and the minimum is its
						// negative.
						if (Field is TFloatField)
						{
							(Field as TFloatField).MaxValue = Borland.Vcl.Units.Math.IntPower(10d, FieldDesc.Length - FieldDesc.Scale) - Borland.Vcl.Units.Math.IntPower(10d, -FieldDesc.Scale);
							(Field as TFloatField).MinValue = -(Field as TFloatField).MaxValue;
						}
						else
							if (Field is TBCDField)
							{
								(Field as TBCDField).MaxValue = (Currency)(Borland.Vcl.Units.Math.IntPower(10d, FieldDesc.Length - FieldDesc.Scale) - Borland.Vcl.Units.Math.IntPower(10d, -FieldDesc.Scale));
								(Field as TBCDField).MinValue = -(Field as TBCDField).MaxValue;
							}
							else
								if (Field is TFMTBCDField)
								{
									// FMTBCD limits are stored as strings, so the same bound is
									// formatted with FloatToStr.
									f = Borland.Vcl.Units.Math.IntPower(10d, FieldDesc.Length - FieldDesc.Scale) - Borland.Vcl.Units.Math.IntPower(10d, -FieldDesc.Scale);
									(Field as TFMTBCDField).MaxValue = SysUtils.FloatToStr(f);
									(Field as TFMTBCDField).MinValue = SysUtils.FloatToStr(-f);
								}
								else
									Borland.Delphi.Units.System._Assert(Field.GetType().Name, "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyServices.pas", 1134);
						break;
					// TINY and SHORT cast straight to TIntegerField without checking the class.
					case TMySqlFieldType.FIELD_TYPE_TINY:
						if (FieldDesc.IsUnsigned)
						{
							(Field as TIntegerField).MinValue = 0;
							(Field as TIntegerField).MaxValue = 255;
						}
						else
						{
							(Field as TIntegerField).MinValue = -128;
							(Field as TIntegerField).MaxValue = 127;
						}
						break;
					case TMySqlFieldType.FIELD_TYPE_SHORT:
						if (FieldDesc.IsUnsigned)
						{
							(Field as TIntegerField).MinValue = 0;
							(Field as TIntegerField).MaxValue = 65535;
						}
						else
						{
							(Field as TIntegerField).MinValue = -32768;
							(Field as TIntegerField).MaxValue = 32767;
						}
						break;
					case TMySqlFieldType.FIELD_TYPE_LONG:
					case TMySqlFieldType.FIELD_TYPE_LONGLONG:
						// Only a TIntegerField gets a range here; other field classes for these
						// types are left unchanged.
						if (Field is TIntegerField)
						{
							if (FieldDesc.IsUnsigned)
							{
								(Field as TIntegerField).MinValue = 0;
								(Field as TIntegerField).MaxValue = 0;
							}
							else
							{
								(Field as TIntegerField).MinValue = -2147483647;
								(Field as TIntegerField).MaxValue = int.MaxValue;
							}
						}
						break;
					// Precision comes from the column length; the range is the single-precision
					// float limit.
					case TMySqlFieldType.FIELD_TYPE_FLOAT:
						(Field as TFloatField).Precision = FieldDesc.Length;
						(Field as TFloatField).MinValue = -3.402823466E+38;
						(Field as TFloatField).MaxValue = 3.402823466E+38;
						break;
					case TMySqlFieldType.FIELD_TYPE_DOUBLE:
						(Field as TFloatField).Precision = FieldDesc.Length;
						(Field as TFloatField).MinValue = double.MinValue;
						(Field as TFloatField).MaxValue = double.MaxValue;
						break;
					case TMySqlFieldType.FIELD_TYPE_INT24:
						if (!((Field is TIntegerField)))
							Borland.Delphi.Units.System._Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyServices.pas", 1179);
						if (FieldDesc.IsUnsigned)
						{
							(Field as TIntegerField).MinValue = 0;
							(Field as TIntegerField).MaxValue = 16777215;
						}
						else
						{
							(Field as TIntegerField).MinValue = -8388608;
							(Field as TIntegerField).MaxValue = 8388607;
						}
						break;
					case TMySqlFieldType.FIELD_TYPE_YEAR:
						if (!((Field is TIntegerField)))
							Borland.Delphi.Units.System._Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyServices.pas", 1208);
						// Only YEAR lengths 2 and 4 are accepted. The 4-digit length is given
						// 0..2155 here, and any other length asserts.
						switch (FieldDesc.Length)
						{
							case 2:
								(Field as TIntegerField).MinValue = 0;
								(Field as TIntegerField).MaxValue = 99;
								break;
							case 4:
								(Field as TIntegerField).MinValue = 0;
								(Field as TIntegerField).MaxValue = 2155;
								break;
							default:
								Borland.Delphi.Units.System._Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyServices.pas", 1219);
								break;
						}
						break;
				}
			}
		}
		
		/// <summary>
		/// After the base writes the data type, an auto-increment field that is not Required, or is
		/// read-only, also gets rs:maybenull set to false.
		/// </summary>
		protected internal override void WriteFieldXMLDataType(TField Field, TFieldDesc FieldDesc, string FieldAlias, XmlTextWriter XMLWriter)
		{
			base.WriteFieldXMLDataType(Field, FieldDesc, FieldAlias, XMLWriter);
			if ((FieldDesc is TMySQLFieldDesc) && (FieldDesc as TMySQLFieldDesc).IsAutoIncrement)
			{
				if ((!Field.Required) || Field.ReadOnly)
					XMLWriter.WriteAttributeString("rs:maybenull", "false");
			}
		}
		
		/// <summary>
		/// TIMESTAMP columns are marked with rs:rowver in the XML attribute output.
		/// </summary>
		protected internal override void WriteFieldXMLAttributeType(TField Field, TFieldDesc FieldDesc, string FieldAlias, XmlTextWriter XMLWriter)
		{
			base.WriteFieldXMLAttributeType(Field, FieldDesc, FieldAlias, XMLWriter);
			if ((FieldDesc is TMySQLFieldDesc) && (FieldDesc as TMySQLFieldDesc).MySQLType == TMySqlFieldType.FIELD_TYPE_TIMESTAMP)
				XMLWriter.WriteAttributeString("rs:rowver", "true");
		}
		
		public TCustomMyDataSetService(TMemDataSet AOwner) : base(AOwner)
		{
			FAutoIncrementReadOnly = true;
		}
		
		/// <summary>
		/// Appends one descriptor, growing the array by one slot; key mode keeps only IsKey
		/// descriptors and data mode keeps only those not read-only.
		/// </summary>
		private static void AddFieldDescToFieldDescs(ref TCRFieldDesc[] FieldDescs, bool FillKeyFieldDescs, TMySQLFieldDesc FieldDesc)
		{
			if ((FillKeyFieldDescs))
			{
				if ((FieldDesc.IsKey))
				{
					Array.Resize(ref FieldDescs, ((FieldDescs != null) ? FieldDescs.Length : 0) + 1);
					FieldDescs[FieldDescs.Length - 1] = FieldDesc;
				}
			}
			else
			{
				if (!FieldDesc.ReadOnly)
				{
					Array.Resize(ref FieldDescs, ((FieldDescs != null) ? FieldDescs.Length : 0) + 1);
					FieldDescs[FieldDescs.Length - 1] = FieldDesc;
				}
			}
		}
		
		/// <summary>
		/// When any primary-key descriptor is present, compacts the array in place so only primary
		/// keys remain in their original order; for [A pk, B, C pk] the result is [A, C]. With no
		/// primary key the array is left as it is.
		/// </summary>
		private static void DeleteNonePKFieldDesc(ref TCRFieldDesc[] FieldDescs)
		{
			int PKFieldDescNum = 0;
			int i = 0;
			int Count = (FieldDescs != null) ? FieldDescs.Length : 0;
			
			bool AnyPKFields = false;
			// This backward pass only checks whether at least one primary key exists.
			for (i = Count - 1; i >= 0; --i)
			{
				AnyPKFields = ((TMySQLFieldDesc)FieldDescs[i]).IsPrimaryKey;
				if (AnyPKFields)
					break;
			}
			
			if (AnyPKFields)
			{
				PKFieldDescNum = 0;
				for (i = 0; i < Count; ++i)
				{
					if (((TMySQLFieldDesc)FieldDescs[i]).IsPrimaryKey)
					{
						if (i != PKFieldDescNum)
							FieldDescs[PKFieldDescNum] = FieldDescs[i];
						PKFieldDescNum++;
					}
				}
				if (Count != PKFieldDescNum)
					Array.Resize(ref FieldDescs, PKFieldDescNum);
			}
		}
		
		/// <summary>
		/// Parses a server default string into Res according to the column's MySQL type and returns
		/// false when the encode routines reject the parts; types not handled here return true with
		/// Res as passed in.
		/// </summary>
		private static bool TryMySQLStrToDateTime(string Def, TMySQLFieldDesc FieldDesc, ref TDateTime Res)
		{
			int Offset;
			TDateTime t2;
			
			bool Result;
			Result = true;
			switch (FieldDesc.MySQLType)
			{
				case TMySqlFieldType.FIELD_TYPE_TIMESTAMP:
					// TIMESTAMP length picks a fixed-width digit layout; lengths 2, 4, 6, 10 and
					// 12 start with a two-digit year expanded by ConvertYear, while 8 and 14 start
					// with a four-digit year.
					switch (FieldDesc.Length)
					{
						case 2:
							Result = SysUtils.TryEncodeDate((ushort)(TCustomMyDataSetService.ConvertYear(Def)), 1, 1, out Res);
						break;
						case 4:
							Result = SysUtils.TryEncodeDate((ushort)(TCustomMyDataSetService.ConvertYear(Def)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 2, 2)), 1, out Res);
						break;
						case 6:
							Result = SysUtils.TryEncodeDate((ushort)(TCustomMyDataSetService.ConvertYear(Def)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 2, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 4, 2)), out Res);
						break;
						// Eight digits are read at offsets 0 (4 digits), 4 and 6 (2 digits each).
						case 8:
							Result = SysUtils.TryEncodeDate((ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 0, 4)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 4, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 6, 2)), out Res);
						break;
						case 10:
							Result = DateUtils.TryEncodeDateTime((ushort)(TCustomMyDataSetService.ConvertYear(Def)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 2, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 4, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 6, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 8, 2)), 0, 0, out Res);
						break;
						case 12:
							Result = DateUtils.TryEncodeDateTime((ushort)(TCustomMyDataSetService.ConvertYear(Def)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 2, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 4, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 6, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 8, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 10, 2)), 0, out Res);
						break;
						case 14:
							Result = DateUtils.TryEncodeDateTime((ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 0, 4)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 4, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 6, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 8, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 10, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 12, 2)), 0, out Res);
						break;
						// Length 19 is the separated form: the parts sit at offsets 0, 5, 8, 11,
						// 14 and 17, so the separator characters are skipped.
						case 19:
							Result = DateUtils.TryEncodeDateTime((ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 0, 4)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 5, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 8, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 11, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 14, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 17, 2)), 0, out Res);
						break;
						default:
							Borland.Delphi.Units.System._Assert("Invalid FIELD_TYPE_TIMESTAMP FieldDesc.Length (" + SysUtils.IntToStr(FieldDesc.Length) + ")", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyServices.pas", 892);
						break;
					}
				break;
				case TMySqlFieldType.FIELD_TYPE_DATE:
				case TMySqlFieldType.FIELD_TYPE_NEWDATE:
					// Date parts at offsets 0, 5 and 8 skip the two separators.
					Result = SysUtils.TryEncodeDate((ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 0, 4)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 5, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 8, 2)), out Res);
				break;
				case TMySqlFieldType.FIELD_TYPE_TIME:
					// Finds the first ':'; the hours part may be up to four characters with a
					// sign, and anything longer reports a time-format error.
					for (Offset = 0; Def[Offset + 1 - 1] != ':'; Offset++)
					{
						if (Offset >= 4)
							Db.DatabaseErrorFmt("Wrong time format. FieldDesc %s, value %s", new object[]{FieldDesc.Name, Def}, null);
					}
					// Minutes and seconds become a fraction of a day: for "12:34:56" Offset is 2,
					// giving (34*60+56)/86400, and 12/24 is added below.
					Res = (TDateTime)(((TCustomMyDataSetService.GetMySQLPartAsInt(Def, Offset + 1, 2) * 60 + TCustomMyDataSetService.GetMySQLPartAsInt(Def, Offset + 4, 2)) / 86400d));
					// For a leading '-' the hours skip the sign and the minutes and seconds are
					// subtracted as well, so "-5:00:00" gives -5/24.
					if (Def[0] == '-')
						Res = (TDateTime)(-TCustomMyDataSetService.GetMySQLPartAsInt(Def, 1, Offset - 1) / 24d) - Res;
					else
						Res = (TDateTime)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 0, Offset) / 24d) + Res;
				break;
				case TMySqlFieldType.FIELD_TYPE_YEAR:
					break;
				case TMySqlFieldType.FIELD_TYPE_DATETIME:
					Result =
					  SysUtils.TryEncodeDate((ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 0, 4)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 5, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 8, 2)), out Res);
					if (Result)
					{
						Result = SysUtils.TryEncodeTime((ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 11, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 14, 2)), (ushort)(TCustomMyDataSetService.GetMySQLPartAsInt(Def, 17, 2)), 0, out t2);
						// The time is subtracted when the date value is negative, so the time part
						// keeps the same sign as the date part.
						if (Res >= (TDateTime)0)
							Res = Res + t2;
						else
							Res = Res - t2;
					}
				break;
			}
			return Result;
		}
		
		/// <summary>
		/// Reads Len characters starting at zero-based Off as decimal digits; ("1234567", 2, 3)
		/// gives 345. Characters are not checked, and a range past the end of the string throws
		/// IndexOutOfRangeException.
		/// </summary>
		private static int GetMySQLPartAsInt(string Def, int Off, int Len)
		{
			int i = 0;
			
			int Result;
			Result = 0;
			int stop1225 = Off + Len;
			for (i = 1 + Off; i <= stop1225; ++i)
			{
				Result = Result * 10 + (Def[i - 1] - '0');
			}
			return Result;
		}
		
		
		/// <summary>
		/// Expands the first two digits into a full year: 70 to 99 get 1900 added and 0 to 69 get
		/// 2000 added, so "69" gives 2069.
		/// </summary>
		private static int ConvertYear(string Def)
		{
			int Result;
			Result = TCustomMyDataSetService.GetMySQLPartAsInt(Def, 0, 2);
			if (Result >= 70)
				Result = Result + 1900;
			else
				Result = Result + 2000;
			return Result;
		}
		
		/// <summary>
		/// One-based substring that clamps instead of throwing: Index below 1 becomes 1, a null
		/// string, Count &lt;= 0 or Index past the end gives "", and ("abcdef", 3, 10) gives
		/// "cdef".
		/// </summary>
		private static string CopyString(string S, int Index, int Count)
		{
			int Len = (S == null) ? 0 : S.Length;
			if (Index < 1)
				Index = 1;
			if (Count <= 0 || Index > Len)
				return "";
			if (Count > Len - Index + 1)
				Count = Len - Index + 1;
			return S.Substring(Index - 1, Count);
		}
		
		/// <summary>
		/// Runs the count SQL through the updater's UpdateQuery and returns the integer in its
		/// first column.
		/// </summary>
		private static int FGetRecCount(TCustomMyDataSetService Self, string s)
		{
			// Must come first so that UpdateQuery exists before it is read.
			Self.FUpdater.CheckUpdateQuery(TStatementType.stCustom);
			int i = 0;
			int Result;
			TCustomDADataSet UpdateQuery = default(TCustomDADataSet);
			
			UpdateQuery = (TCustomDADataSet)Self.FUpdater.UpdateQuery;
			UpdateQuery.SQL.Text = s;
			// Macros and parameters are copied so the count query sees the same substitutions and
			// values as the data set; parameters are matched by position.
			UpdateQuery.Macros.Assign(Self.FDataSet.Macros);
			{
				int stop1259 = Self.FDataSet.Params.Count - 1;
				i = 0;
				if (stop1259 >= 0)
				for (;; ++i)
				{
					UpdateQuery.Params[i].Assign(Self.FDataSet.Params[i]);
					if (i == stop1259) break;
				}
			}
			// startTime is shared by reference between the before and after monitor calls, which
			// are told apart by the true and false flags.
			uint startTime = default(uint);
			TCustomDASQLMonitor.MetaClass IMonitor = TDBAccessUtils.SQLMonitorClass(TDBAccessUtils.MetaClass.Instance, Self.UsedConnection()) as TCustomDASQLMonitor.MetaClass;
			if (!(TDBAccessUtils.GetLockDebug(TDBAccessUtils.MetaClass.Instance, Self.FDataSet)))
				if ((TCustomDASQLMonitor.HasMonitor(IMonitor) || Self.FDataSet.Debug))
					TCustomDASQLMonitor.SQLExecute(IMonitor, Self.FDataSet, s, UpdateQuery.Params, "Get RecCount", ref startTime, true);
			UpdateQuery.Execute();
			Result = UpdateQuery.Fields[0].AsInteger;
			if (!(TDBAccessUtils.GetLockDebug(TDBAccessUtils.MetaClass.Instance, Self.FDataSet)))
				if ((TCustomDASQLMonitor.HasMonitor(IMonitor) || Self.FDataSet.Debug))
					TCustomDASQLMonitor.SQLExecute(IMonitor, Self.FDataSet, s, UpdateQuery.Params, "Get RecCount", ref startTime, false);
			return Result;
		}
		
		/// <summary>
		/// Handles ids 101 to 103 here and returns true for them; any other id goes to the base,
		/// whose result is returned.
		/// </summary>
		public override bool SetProp(int Prop, [In][Variant] object Value)
		{
			bool Result;
			Result = true;
			switch (Prop)
			{
				case 101:
					FCheckRowVersion = Convert.ToBoolean(Value);
				break;
				case 102:
					FLockType = (TLockRecordTypeI)Value;
				break;
				case 103:
					FAutoIncrementReadOnly = Convert.ToBoolean(Value);
				break;
				default:
					Result = base.SetProp(Prop, Value);
				break;
			}
			return Result;
		}
		
		/// <summary>
		/// Returns true when a result set is opened: an inactive data set is just opened; an active
		/// one is closed and reopened on the next result only when recordset property 1025 says so.
		/// </summary>
		public override bool OpenNext()
		{
			bool Result = false;
			
			if (!FDataSet.Active)
			{
				FDataSet.Open();
				Result = true;
			}
			else
			{
				BeginConnection();
				try
				{
					// Prepared statements and fetch-all mode both report an error before anything
					// is closed.
					if ((FDataSet.Prepared))
						Db.DatabaseError(Borland.Delphi.Units.System.LoadResString(typeof(Devart.MyDac.Units.MyConstsUni), "Devart.MyDac.MyConstsUni:SOpenNextPreparedSQL"), null);
					if ((IsFetchAll()))
						Db.DatabaseError(Borland.Delphi.Units.System.LoadResString(typeof(Devart.MyDac.Units.MyConstsUni), "Devart.MyDac.MyConstsUni:SOpenNextVsFetchAll"), null);
					// Close and UnPrepare come before the recordset is asked for property 1025.
					FDataSet.Close();
					FDataSet.UnPrepare();
					object _ref_ptr_ = default(object);
					
					GetIRecordSet().GetProp(1025, ref _ref_ptr_);
					Result = Convert.ToBoolean(_ref_ptr_);
					if (Result)
					{
						try
						{
							GetIRecordSet().SetProp(1017, true);
							// Marking FieldDefs as not updated makes Open build the field
							// definitions again for the next result's columns.
							FDataSet.FieldDefs.Updated = false;
							FDataSet.Open();
						}
						finally
						{
							// Property 1017 is switched back off even when Open throws.
							GetIRecordSet().SetProp(1017, false);
						}
					}
				}
				finally
				{
					EndConnection();
				}
			}
			return Result;
		}
	}
}
