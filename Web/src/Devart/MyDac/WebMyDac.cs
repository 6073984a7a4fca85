/*
 * Adapts the generic data-access update, SQL generation and script layers to MySQL.
 * TCustomMyDataSetUpdater runs identity, refresh and lock steps for a dataset. For each parameter
 * it asks the service's TCustomMySQLGenerator where that parameter sits in the generated
 * statement, and passes the answer to the command. The generator records, for each parameter it
 * adds, which string builder holds it and at what index, which GetParamOffset needs. It also
 * builds plain SELECT or HANDLER table statements from its Limit, Offset, UseHandler and
 * HandlerIndex settings. TMyScriptProcessor tracks the last two lexem codes while a script is
 * split, to mark delimiter changes and some statement types.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac;
using Devart.Dac.Units;
using Devart.MyDac.Units;
namespace Devart.MyDac
{
	[TUnitName("Devart.MyDac.MyServicesUni")]
	public class TCustomMyDataSetUpdater : TDADataSetUpdater
	{
		/// <summary>
		/// Variant type code that LockCompare requires of both values before its minute-level
		/// comparison.
		/// </summary>
		private const int varDate = 7;

		/// <summary>
		/// Owner cast to the MySQL service type in the constructor; null when the owner is of
		/// another type.
		/// </summary>
		protected internal TCustomMyDataSetService FDataSetService;

		/// <summary>
		/// Reads a connection property between BeginConnection and EndConnection and converts it to
		/// a 64-bit integer. A non-zero value is written to Value and gives true; zero leaves Value
		/// untouched and gives false. The finally block runs EndConnection even when the read or
		/// conversion throws.
		/// </summary>
		protected internal override bool GetIdentityFieldValue(ref object Value)
		{
			long vLastInsertId;
			bool vResult = false;
			BeginConnection();
			try
			{
				object vValue = default(object);
				FDataSetService.GetIConnection().GetProp(49, ref vValue);
				vLastInsertId = Convert.ToInt64(vValue);
				if (vLastInsertId != 0L)
				{
					Value = vLastInsertId;
					vResult = true;
				}
			}
			finally
			{
				EndConnection();
			}
			return vResult;
		}

		protected internal override void CheckUpdateQuery(TStatementType StatementType)
		{
			base.CheckUpdateQuery(StatementType);
			if (FUpdateQuery is TCustomDADataSet)
			{
				TDBAccessUtils.SetFetchAll(FUpdateQuery as TCustomDADataSet, true);
			}
		}

		protected internal override void SetUpdateQueryOptions(TStatementType StatementType)
		{
			// Gives the update query's record set the same value of one record-set property as
			// this dataset's record set; the cast requires FUpdateQuery to be a TCustomDADataSet.
			CopyRecordSetProp(GetIRecordSet(), TDBAccessUtils.GetIRecordSet((TCustomDADataSet)FUpdateQuery), 1014);
		}

		protected internal override void CheckUpdateSQL(string SQL, TStatementTypes StatementTypes, out TDAParamsInfo ParamsInfo, [DefaultParameterValue(true)] bool UseGenerator)
		{
			base.CheckUpdateSQL(SQL, StatementTypes, out ParamsInfo, UseGenerator);
			if (ParamsInfo != null)
			{
				// Offsets are sent unless the statements include a refresh and the dataset has
				// parameters or does a full refresh; quick and check-deleted refreshes skip them
				// as well.
				if (this.FDataSet.Params.Count <= 0
					&& !FDataSetService.IsFullRefresh()
					|| ((int)StatementTypes & (1 << (int)TStatementType.stRefresh)) == 0)
				{
					if (((int)StatementTypes & (1 << (int)TStatementType.stRefreshQuick)) == 0 && ((int)StatementTypes & (1 << (int)TStatementType.stRefreshCheckDeleted)) == 0)
					{
						TMySQLCommand vCommand;
						if(MemUtils.IsClass(FUpdateQuery, typeof(TCustomDADataSet)))
							vCommand = TDBAccessUtils.GetICommand(FUpdateQuery as TCustomDADataSet) as TMySQLCommand;
						else if(MemUtils.IsClass(FUpdateQuery, typeof(TCustomDASQL)))
							vCommand = TDBAccessUtils.GetICommand(FUpdateQuery as TCustomDASQL) as TMySQLCommand;
						else
						{
							vCommand = null;
							Borland.Delphi.Units.System._Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyServices.pas", 569);
						}
						int i = 0;
						var to_1 = ParamsInfo.Count - 1;
						// With an empty ParamsInfo, to_1 is -1 and the loop is skipped. Otherwise
						// to_1 becomes Count and the do-while runs i = 0..Count-1 (0, 1, 2 for
						// three entries), sending each parameter's offset from GetParamOffset to
						// the command.
						if (i <= to_1)
						{
							to_1++;
							do
							{
								int vOffset = (FDataSetService.SQLGenerator as TCustomMySQLGenerator).GetParamOffset(i);
								vCommand.SetProp(1027, vOffset);
								i++;
							}
							while (i != to_1);
						}
					}
				}
			}
		}

		protected internal override bool IsRefreshQuickField(TFieldDesc FieldDesc)
		{
			// Only timestamp columns are quick-refresh fields; the cast requires every FieldDesc
			// passed in to be a TMySQLFieldDesc.
			return ((TMySQLFieldDesc)FieldDesc).MySQLType == TMySqlFieldType.mstTimestamp;
		}

		/// <summary>
		/// Keeps the largest timestamp seen for the field's table in TMyTableInfo.MaxTimestamp,
		/// which AddTimestampCondition later writes as a lower bound. An empty or null Value
		/// becomes the default TDateTime, which is stored only if it exceeds the current maximum.
		/// </summary>
		protected internal override void SaveMaxRefreshQuickValue(TFieldDesc FieldDesc, [In] object Value)
		{
			TMySQLFieldDesc vField;
			TDateTime vTimestamp = default(TDateTime);
			if (!Variants.VarIsEmpty(Value) && !Variants.VarIsNull(Value))
				vTimestamp = Variants.VarToDateTime(Value);
			vField = GetIRecordSet().FindField(FieldDesc.Name) as TMySQLFieldDesc;
			if (vField != null && vField.MySQLType == TMySqlFieldType.mstTimestamp && vField.TableInfo != null && ((TMyTableInfo)vField.TableInfo).MaxTimestamp < vTimestamp)
				((TMyTableInfo)vField.TableInfo).MaxTimestamp = vTimestamp;
		}

		protected internal override void PrepareUpdate()
		{
			// With roBeforeEdit in the refresh options, the record is refreshed before
			// base.PrepareUpdate runs.
			if ((this.FDataSet.RefreshOptions & (1 << (int)TRefreshOption.roBeforeEdit)) != 0)
				PerformRefreshRecord();
			base.PrepareUpdate();
		}

		protected internal override bool PerformLock()
		{
			// Locking raises a database error unless the dataset fetches all rows.
			if (!TDBAccessUtils.GetFetchAll(FDataSet))
				Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.LoadResString(typeof(MyConstsUni), "Devart.MyDac.MyConstsUni:SLockVsFetchAll"), null);
			var vResult = base.PerformLock();
			return vResult;
		}

		/// <summary>
		/// When the base comparison fails and both values are varDate, each is cut to whole
		/// minutes. They then match only if their minutes are equal and their
		/// seconds-plus-milliseconds differ by less than 1000. Example: 10:15:30.200 and
		/// 10:15:30.900 give |30200-30900| = 700 and match. 10:15:30.200 and 10:15:31.500 give 1300
		/// and do not match. 10:15:59.900 and 10:16:00.100 fall in different minutes and never
		/// match.
		/// </summary>
		protected internal override bool LockCompare([In] object Value1, [In] object Value2)
		{
			var vResult = base.LockCompare(Value1, Value2);
			if (!vResult && Variants.VarType(Value1) == varDate && Variants.VarType(Value2) == varDate)
			{
				TDateTime vDateTime1 = Variants.VarToDateTime(Value1);
				ushort vHour = 0, vMinute = 0, vSecond = 0, vMilliSecond = 0;
				SysUtils.DecodeTime(vDateTime1, ref vHour, ref vMinute, ref vSecond, ref vMilliSecond);
				SysUtils.ReplaceTime(ref vDateTime1, SysUtils.EncodeTime(vHour, vMinute, 0, 0));
				TDateTime vDateTime2 = Variants.VarToDateTime(Value2);
				ushort vSecond2 = 0, vMilliSecond2 = 0;
				SysUtils.DecodeTime(vDateTime2, ref vHour, ref vMinute, ref vSecond2, ref vMilliSecond2);
				SysUtils.ReplaceTime(ref vDateTime2, SysUtils.EncodeTime(vHour, vMinute, 0, 0));
				vResult = vDateTime1 == vDateTime2
					&& System.Math.Abs(vSecond * 1000 + vMilliSecond - (vSecond2 * 1000 + vMilliSecond2)) < 1000;
			}
			return vResult;
		}

		public TCustomMyDataSetUpdater(TDataSetService AOwner)
			: base(AOwner)
		{
			FDataSetService = AOwner as TCustomMyDataSetService;
		}

		static TCustomMyDataSetUpdater()
		{
			// Forces the unit's class constructor to run before this type is used.
			RuntimeHelpers.RunClassConstructor(typeof(MyServicesUni).TypeHandle);
		}

		private static void CopyRecordSetProp([In] TCRRecordSet SourceRecordSet, [In] TCRRecordSet DestRecordSet, int Prop)
		{
			object vValue = default(object);
			SourceRecordSet.GetProp(Prop, ref vValue);
			DestRecordSet.SetProp(Prop, vValue);
		}
	}

	[TUnitName("Devart.MyDac.MyServicesUni")]
	public class TCustomMySQLGenerator : TDASQLGenerator
	{
		protected internal TCustomMyDataSetService FDataSetService;
		/// <summary>
		/// -1 means no limit; the constructor sets it.
		/// </summary>
		protected internal int FLimit;
		/// <summary>
		/// Rows to skip; 0 with no limit writes no LIMIT in the plain SELECT form.
		/// </summary>
		protected internal int FOffset;
		protected internal bool FUseHandler;
		protected internal string FHandlerIndex;

		/// <summary>
		/// Makes the base create TMyParamInfo entries, which AddParam then fills with a builder and
		/// an index.
		/// </summary>
		protected internal override TDAParamInfo.MetaTDAParamInfo GetParamInfoClass()
		{
			return TMyParamInfo.MetaTMyParamInfo.Instance;
		}

		/// <summary>
		/// For a refresh of modified fields only, a null timestamp field is matched against the
		/// literal '00000000' instead of a parameter. Other fields go to the base method, and
		/// fields with no TableInfo add nothing.
		/// </summary>
		protected internal override void AddFieldToCondition(
			StringBuilder SB,
			TCRFieldDesc FieldDesc,
			[In] TStatementType StatementType,
			[In] bool ModifiedFieldsOnly,
			[In] [DefaultParameterValue(-1)] int Index
			)
		{
			if (!(FieldDesc is TMySQLFieldDesc))
				Borland.Delphi.Units.System._Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyServices.pas", 245);
			if (FieldDesc.TableInfo != null)
			{
				if (ModifiedFieldsOnly && StatementType == TStatementType.stRefresh
					&& FieldIsNull(FieldDesc, true) && ((TMySQLFieldDesc)FieldDesc).MySQLType == TMySqlFieldType.mstTimestamp)
				{
					string vFieldName = GetActualFieldName(FieldDesc, StatementType == TStatementType.stRefresh);
					if (SB.Length > 0)
						SB.Append(" AND ");
					SB.Append(vFieldName);
					SB.Append(" = '00000000'");
				}
				else
					base.AddFieldToCondition(SB, FieldDesc, StatementType, ModifiedFieldsOnly, Index);
			}
		}

		protected internal override void AddParam(
			StringBuilder SB,
			TFieldDesc FieldDesc,
			[In] TStatementType StatementType,
			[In] TParamType ParamType,
			[DefaultParameterValue(-1)] int Index,
			[DefaultParameterValue(false)] bool Old
			)
		{
			// After the base appends a parameter, the newest FParamsInfo entry gets the builder it
			// went into and the index of that builder's last character.
			base.AddParam(SB, FieldDesc, StatementType, ParamType, Index, Old);
			if (FParams != null)
			{
				TMyParamInfo vParamInfo = FParamsInfo.get_Items(FParamsInfo.Count - 1) as TMyParamInfo;
				vParamInfo.Offset = SB.Length - 1;
				vParamInfo.SB = SB;
			}
		}

		/// <summary>
		/// Fills the header, middle, condition and footer builders for a SELECT * of the table with
		/// a WHERE condition. It ends with FOR UPDATE for an immediate lock and LOCK IN SHARE MODE
		/// for a delayed lock; any other lock type adds no clause.
		/// </summary>
		protected internal override void GenerateLockSQL([In] TKeyAndDataFields KeyAndDataFields, [In] [DefaultParameterValue(-1)] int Index)
		{
			FHeaderSB.Append("SELECT * FROM ");
			FHeaderSB.Append(FTableInfo.TableName);
			FMiddleSB.Append("\r\n");
			FMiddleSB.Append("WHERE");
			FMiddleSB.Append("\r\n");
			FMiddleSB.Append("  ");
			GenerateConditions(FCondSB, TStatementType.stLock, false, KeyAndDataFields, Index);
			FFooterSB.Append("\r\n");
			switch (FDataSetService.FLockType)
			{
				case TLockRecordTypeI.ilrImmediately:
					FFooterSB.Append("FOR UPDATE");
					break;
				case TLockRecordTypeI.ilrDelayed:
					FFooterSB.Append("LOCK IN SHARE MODE");
					break;
			}
		}

		public TCustomMySQLGenerator(TDADataSetService AOwner)
			: base(AOwner)
		{
			FDataSetService = AOwner as TCustomMyDataSetService;
			FLimit = -1;
		}

		/// <summary>
		/// The statement is read as header, field list, middle, field-parameter list and condition,
		/// in that order. A parameter's position is therefore the lengths of the builders before
		/// its own, plus its stored index, plus one. Example: a condition parameter at index 4,
		/// with header 20, field list 0, middle 9 and field-parameter list 0, gives 20+0+9+0+4+1 =
		/// 34.
		/// </summary>
		public int GetParamOffset([In] int Index)
		{
			int vOffset;
			TMyParamInfo vParamInfo = ParamsInfo.get_Items(Index) as TMyParamInfo;
			vOffset = 0;
			if (Object.Equals(vParamInfo.SB, FFldSB))
				vOffset = FHeaderSB.Length;
			else if (Object.Equals(vParamInfo.SB, FFldParamSB))
				vOffset = FHeaderSB.Length + FFldSB.Length + FMiddleSB.Length;
			else if (Object.Equals(vParamInfo.SB, FCondSB))
				vOffset = FHeaderSB.Length + FFldSB.Length + FMiddleSB.Length + FFldParamSB.Length;
			else
				Borland.Delphi.Units.System._Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyServices.pas", 372);
			vOffset = vOffset + vParamInfo.Offset + 1;
			return vOffset;
		}

		public override string GenerateTableSQL([In] string TableName, [In] string OrderFields)
		{
			TMyParser vParser;
			bool vHandlerWrap;
			int vLimit;
			string vToken;
			string vTableName = MyClassesUni.MySQLInfo.NormalizeName(TableName, FDataSet.Options.QuoteNames, false);
			string vResult;
			if (!FUseHandler)
			{
				vResult = "SELECT * FROM " + vTableName;
				if (!string.IsNullOrEmpty(OrderFields))
					vResult = vResult + " ORDER BY " + OrderFields;
				// The limit is written only if a limit or offset is set. With only an offset, the
				// "no limit" value (-1) is written as int.MaxValue.
				if (FLimit != -1 || FOffset != 0)
					vResult = vResult + " LIMIT " + SysUtils.IntToStr(FOffset) + ", " + SysUtils.IntToStr(FLimit == -1 ? int.MaxValue : FLimit);
			}
			else
			{
				// OPEN and CLOSE wrapping is added only when the connection reports both
				// IsClient41 and IsServer41.
				vHandlerWrap = FDataSetService.GetIConnection().IsClient41
					&& FDataSetService.GetIConnection().IsServer41;
				vResult = "";
				if (vHandlerWrap)
					vResult = "HANDLER " + vTableName + " OPEN; ";
				vResult = vResult + "HANDLER " + vTableName + " READ";
				// The index text is trimmed and stored back. The parser reads past its first token
				// and checks the next one. If that token is =, < or >, FIRST is not added;
				// otherwise, or when there is no index, FIRST follows. Example: 'PRIMARY = (5)'
				// gives READ PRIMARY = (5), while 'PRIMARY' gives READ PRIMARY FIRST.
				FHandlerIndex = SysUtils.Trim(FHandlerIndex);
				if (!string.IsNullOrEmpty(FHandlerIndex))
				{
					vResult = vResult + " " + FHandlerIndex;
					vParser = new TMyParser(FHandlerIndex);
					try
					{
						vParser.OmitBlank = true;
						vParser.OmitComment = true;
						vParser.GetNextCode();
						vParser.GetNext(out vToken);
						if (vToken != "=" && vToken != "<" && vToken != ">")
							vResult += " FIRST";
					}
					finally
					{
						vParser.Free();
					}
				}
				else
					vResult += " FIRST";
				if (!string.IsNullOrEmpty(FDataSet.FilterSQL))
					vResult = vResult + " WHERE " + FDataSet.FilterSQL;
				// Unlike the plain SELECT, the HANDLER form always gets a LIMIT, with -1 written
				// as int.MaxValue. Example: Offset 10 and no limit give LIMIT 10, 2147483647.
				if (FLimit == -1)
					vLimit = int.MaxValue;
				else
					vLimit = FLimit;
				vResult = vResult + " LIMIT " + SysUtils.IntToStr(FOffset) + ", " + SysUtils.IntToStr(vLimit);
				// The READ is ended with a semicolon, and the handler is closed in the same text.
				if (vHandlerWrap)
				{
					vResult = vResult + ";";
					vResult = vResult + " HANDLER " + vTableName + " CLOSE";
				}
			}
			return vResult;
		}

		[Browsable(false)]
		public int Limit
		{
			get { return FLimit; }
			set { FLimit = value; }
		}

		[Browsable(false)]
		public int Offset
		{
			get { return FOffset; }
			set { FOffset = value; }
		}

		[Browsable(false)]
		public bool UseHandler
		{
			get { return FUseHandler; }
			set { FUseHandler = value; }
		}

		[Browsable(false)]
		public string HandlerIndex
		{
			get { return FHandlerIndex; }
			set { FHandlerIndex = value; }
		}

		static TCustomMySQLGenerator()
		{
			RuntimeHelpers.RunClassConstructor(typeof(MyServicesUni).TypeHandle);
		}

		/// <summary>
		/// Returns the first data field of timestamp type, or null when there is none or
		/// DataFieldDescs is null; every entry must be a TMySQLFieldDesc.
		/// </summary>
		private static TCRFieldDesc FindTimestampField([In] TKeyAndDataFields KeyAndDataFields)
		{
			TCRFieldDesc vResult = null;
			TCRFieldDesc[] vFieldDescs = KeyAndDataFields.DataFieldDescs;
			int vCount = vFieldDescs != null ? vFieldDescs.Length : 0;
			for (int i = 0; i < vCount; i++)
			{
				if ((KeyAndDataFields.DataFieldDescs[i] as TMySQLFieldDesc).MySQLType == TMySqlFieldType.mstTimestamp)
				{
					vResult = KeyAndDataFields.DataFieldDescs[i];
					break;
				}
			}
			return vResult;
		}

		/// <summary>
		/// Appends 'field &gt;= value' to the condition builder. The value is the table's
		/// MaxTimestamp kept by SaveMaxRefreshQuickValue, turned into SQL text using Major. A null
		/// description, or one with no dataset field, raises a database error.
		/// </summary>
		private void AddTimestampCondition(TFieldDesc TimestampFieldDesc, [In] int Major)
		{
			if (TimestampFieldDesc == null)
				Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.LoadResString(typeof(MyConstsUni), "Devart.MyDac.MyConstsUni:STimestampFieldRequired"), null);
			TField vField = FDataSet.GetField(TimestampFieldDesc);
			if (vField == null)
				Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.LoadResString(typeof(MyConstsUni), "Devart.MyDac.MyConstsUni:STimestampFieldRequired"), null);
			string vFieldName = GetActualFieldName((TCRFieldDesc)(FDataSet).GetFieldDesc(vField), true);
			AnsiString vValue = MyClassesUni.ValueToSQL(8, Variants.VarFromDateTime(((TMyTableInfo)(TimestampFieldDesc as TMySQLFieldDesc).TableInfo).MaxTimestamp), false, false, Major);
			FCondSB.Append(vFieldName + " >= " + vValue.ToString());
		}
	}

	[TUnitName("Devart.MyDac.MyScriptProcessorUni")]
	public partial class TMyScriptProcessor : TDAScriptProcessor
	{
		/// <summary>
		/// Codes of the previous and current lexems; codes -107 and -108 are never recorded.
		/// </summary>
		internal int FPrevCode;
		internal int FCurrCode;

		protected internal override TSQLParser.MetaTSQLParser GetParserClass()
		{
			return TMyParser.MetaTMyParser.Instance;
		}

		protected internal override void CheckLexem(int Code, ref int StatementType, ref bool Omit)
		{
			// Skipping -107 and -108 keeps them from shifting the pair, so the check on a previous
			// 1002 looks past them. Code 1004 switches to delimiter state and sets StatementType
			// to 1. With ';' as delimiter, a 1002 followed by 1013, 1009 or 1019 sets
			// StatementType to 32768.
			if (Code != -107 && Code != -108)
			{
				FPrevCode = FCurrCode;
				FCurrCode = Code;
				if (FCurrCode == 1004)
				{
					FDelimiterState = TDelimiterState.dsDelimiter;
					StatementType = 1;
				}
				if (FCurrDelimiter == ";" && FPrevCode == 1002)
				{
					if (FCurrCode == 1013 || FCurrCode == 1009 || FCurrCode == 1019)
						StatementType = 32768;
				}
			}
		}

		protected internal override bool ExecuteNext()
		{
			// Resetting the current code means the next statement's first lexem sees a previous
			// code of 0, so a 1002 from the last statement cannot pair with it.
			FCurrCode = 0;
			return base.ExecuteNext();
		}

		/// <summary>
		/// Optimization needs both IsClient41 and IsServer41 on the connection as well as the
		/// base's approval; the cast requires the used connection to be a TMySQLConnection.
		/// </summary>
		protected internal override bool CanOptimize([In] string SQL, [In] int StatementType)
		{
			TMySQLConnection vConnection = (TMySQLConnection)TDBAccessUtils.GetIConnection(UsedConnection());
			bool vResult = vConnection.IsClient41 && vConnection.IsServer41
				&& base.CanOptimize(SQL, StatementType);
			return vResult;
		}

		protected internal override bool IsBlankEndsDelimeter()
		{
			return true;
		}

		static TMyScriptProcessor()
		{
			RuntimeHelpers.RunClassConstructor(typeof(MyScriptProcessorUni).TypeHandle);
		}

		public TMyScriptProcessor(TDAScript Owner)
			: base(Owner)
		{ }
	}
}
