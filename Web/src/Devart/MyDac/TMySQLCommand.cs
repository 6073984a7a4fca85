/*
 * Runs SQL against a MySQL server through the connection's client API, either as a text query with
 * parameter values written into the SQL or as a server-side prepared statement. For text queries,
 * values go in at placeholder positions recorded while the SQL was parsed (ParseSQLParam stores
 * them through SetProp 1027), or else the SQL is split into fragments at '?' markers and cached in
 * FCachedSQL. Stored routine calls are built by CreateProcCall, which reads the routine's
 * declaration from server metadata (GetSPParams), parses it with DescribeParams, and produces CALL
 * or SELECT text that passes output values through session variables. Execute moves the cursor
 * state, runs the text or prepared path, records affected rows, and then keeps the first result
 * set or drains every result, depending on FRequestResultset. BreakExec may be called from another
 * thread; it opens a second connection and sends KILL, and it coordinates with Execute through
 * FBreakExecCS and FWaitForBreak.
 */
using System;

using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.MyDac;
using Devart.MyDac.Units;
using Devart.Dac;
using Devart.Dac.Units;
namespace Devart.MyDac {
    /// <summary>
    /// <para>The TMySQLCommand component allows you to execute SQL queries to a MySQL database.</para>
    /// </summary>
	[TUnitName("Devart.MyDac.MyClassesUni")]
	public partial class TMySQLCommand : TCRCommand {
		/// <summary>
		/// Typed view of the base connection, assigned in SetConnection; each Check overload
		/// asserts that it is set before using it.
		/// </summary>
		protected internal TMySQLConnection FConnection;

		protected internal int FCommandTimeout;

		/// <summary>
		/// Moved by Execute and CalcRowsAffected between inactive, executing and executed; Execute
		/// only acts when it is inactive or prepared.
		/// </summary>
		protected internal TCursorState FCursorState;

		/// <summary>
		/// Starts at -1 in the constructor; GetProp 13 reports -1 as 0.
		/// </summary>
		protected internal int FRowsAffected;

		/// <summary>
		/// Holds the affected-row count of the statement before the current one; GetProp 13 returns
		/// it instead of FRowsAffected while FIsSelectParams is set.
		/// </summary>
		protected internal int FRowsAffectedPrev;

		/// <summary>
		/// Set through SetProp 45; it changes how LbGetParamInfoExt maps placeholders to parameters
		/// and sets SkipPacket on direct sessions in Execute.
		/// </summary>
		protected internal bool FStoredProc;

		protected internal bool FCanReadParams;

		protected internal bool FIsSelectParams;

		/// <summary>
		/// When false, MySQLCommandExecute frees every pending result so the connection is left
		/// with nothing to read.
		/// </summary>
		protected internal bool FRequestResultset;

		/// <summary>
		/// Pieces of FSQL split at each '?' outside quoted strings, built lazily by
		/// LbGetCachedSqlStatements; SetSQL empties it so it is rebuilt for new text.
		/// </summary>
		protected internal TStringList FCachedSQL;

		/// <summary>
		/// 1-based positions in FSQL of each one-character placeholder, in order; when empty,
		/// LbParseSQLOfParams falls back to FCachedSQL.
		/// </summary>
		protected internal int[] FParamPositions;

		/// <summary>
		/// While true, SetSQL keeps FParamPositions, so positions recorded during parsing survive
		/// the SQL being assigned.
		/// </summary>
		protected internal bool FFillParamPosition;

		protected internal bool FPrepared;

		/// <summary>
		/// Statement handle from mysql_stmt_init; Prepare and Unprepare keep it non-null only while
		/// FPrepared is true.
		/// </summary>
		protected internal object Fstmt;

		/// <summary>
		/// When set, MySQLCommandExecute sends nothing and only reads the next pending result.
		/// </summary>
		protected internal bool FOpenNext;

		protected internal TExecuteProc FOnExecute;

		/// <summary>
		/// Result handle kept for the caller; if it is still null when execution ends, Execute sets
		/// the cursor back to inactive.
		/// </summary>
		protected internal object FSQLResult;

		/// <summary>
		/// Guards FExecuting between Execute and BreakExec, so a KILL cannot be sent once Execute
		/// has marked itself finished.
		/// </summary>
		protected internal TCriticalSection FBreakExecCS;

		/// <summary>
		/// Set by BreakExec; on failure, Execute then calls Abort instead of rethrowing the server
		/// error.
		/// </summary>
		protected internal bool FWaitForBreak;

		/// <summary>
		/// A null handle from an API call is treated as failure, and the connection raises its last
		/// client error for this component.
		/// </summary>
		protected internal virtual void Check(object Status) {
			if (FConnection == null) {
				Borland.Delphi.Units.System.Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 2206);
			}
			if (Status == null) {
				FConnection.MySQLError(base.Component);
			}
		}

		/// <summary>
		/// Non-zero status from a client call is treated as failure and raised through the
		/// connection.
		/// </summary>
		protected internal virtual void Check(int Status) {
			if (FConnection == null) {
				Borland.Delphi.Units.System.Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 2213);
			}
			if (Status != 0) {
				FConnection.MySQLError(base.Component);
			}
		}

		/// <summary>
		/// Takes no status and lets the connection inspect its own last error, for calls such as
		/// mysql_use_result whose null return is not in itself an error.
		/// </summary>
		protected internal virtual void Check() {
			if (FConnection == null) {
				Borland.Delphi.Units.System.Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 2220);
			}
			FConnection.Check(base.Component);
		}

		/// <summary>
		/// Like Check(int), but the error is read from the statement handle, because
		/// prepared-statement calls report errors there.
		/// </summary>
		protected internal virtual void CheckStmt(int Status) {
			if (FConnection == null) {
				Borland.Delphi.Units.System.Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 2226);
			}
			if (Status != 0) {
				FConnection.MySQLStmtError(Fstmt, base.Component);
			}
		}

		/// <summary>
		/// Reads the count from the statement handle when prepared, otherwise from the connection.
		/// A field count of zero means the statement produced no result set, so the cursor goes
		/// inactive; otherwise it is marked executed and a result is waiting.
		/// </summary>
		protected internal int CalcRowsAffected() {
			int Result = 0;
			if (!GetPrepared()) {
				Result = (int)FConnection.FMySQLAPI.mysql_affected_rows(FConnection.FMySQL);
				if (FConnection.FMySQLAPI.mysql_field_count(FConnection.FMySQL) == 0) {
					FCursorState = TCursorState.csInactive;
				} else {
					FCursorState = TCursorState.csExecuted;
				}
			} else {
				Result = (int)FConnection.FMySQLAPI.mysql_stmt_affected_rows(Fstmt);
				if (FConnection.FMySQLAPI.mysql_stmt_field_count(Fstmt) == 0) {
					FCursorState = TCursorState.csInactive;
				} else {
					FCursorState = TCursorState.csExecuted;
				}
			}
			return Result;
		}

		/// <summary>
		/// After the base parser runs, a parameter count that grew by exactly one means one
		/// placeholder was written; it must be a single character, and its 1-based position is
		/// stored. Example: ParsedSQL held 20 characters, so the placeholder is at 21 and 21 is
		/// appended to FParamPositions.
		/// </summary>
		protected internal override void ParseSQLParam(System.Text.StringBuilder ParsedSQL, TSQLParser Parser, TParamDescs Params, char LeftQuote, char RightQuote, string RenamePrefix) {
			if (Params == null) {
				base.ParseSQLParam(ParsedSQL, Parser, Params, LeftQuote, RightQuote, RenamePrefix);
			} else {
				int OldParsedLen = 0;
				int ParamsCnt = Params.Count;
				OldParsedLen = ParsedSQL.Length;
				base.ParseSQLParam(ParsedSQL, Parser, Params, LeftQuote, RightQuote, RenamePrefix);
				if (Params.Count == (ParamsCnt + 1)) {
					if (ParsedSQL.Length != (OldParsedLen + 1)) {
						Borland.Delphi.Units.System.Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 2360);
					}
					SetProp(1027, OldParsedLen + 1);
				}
			}
		}

		/// <summary>
		/// Returns the routine's kind, its raw parameter list text and its RETURNS type text.
		/// </summary>
		protected internal void GetSPParams(string Name, out bool IsFunc, out string ParamList, out string ReturnParam) {
			ProcNameFrame NameFrame = default(ProcNameFrame);
			NameFrame.Name = Name;
			// Server 5.0.0 to 5.0.3 reads the mysql.proc table directly; any other version, such
			// as 5.0.4 or 5.1, finds the routine type in INFORMATION_SCHEMA and then parses the
			// SHOW CREATE text.
			if ((FConnection.FServerPrimaryVer == 5) && (FConnection.FServerMinorVer == 0) && (FConnection.FServerReleaseVer < 4)) {
				LbEndGetSPParams(ref NameFrame, this, out IsFunc, out ParamList, out ReturnParam);
			} else {
				IsFunc = false;
				SPParamsInfo Tmp1 = LbGetSPParams2(LbGetSPParams1(ref IsFunc, ref NameFrame, this));
				ParamList = Tmp1.Params;
				ReturnParam = Tmp1.Returns;
			}
		}

		/// <summary>
		/// Parses a comma-separated parameter declaration list and appends one TParamInfo per
		/// parameter to ParamsInfo. When ParamDescs is given, it also creates a matching TParamDesc
		/// with name, direction and mapped data type. Called first for the RETURNS text with
		/// IsResult true, and then for the parameter list.
		/// </summary>
		protected internal void DescribeParams(string ParamList, bool IsResult, ref TParamInfo[] ParamsInfo, TParamDescs ParamDescs) {
			int Token = 0;
			int ParamIndex = 0;
			TParamDesc ParamDesc;
			TMyParser ParamParser = new TMyParser(ParamList);
			string Lexem;
			string SavedLexem = default(string), UpLexem;
			TParamDirection PDir = TParamDirection.pdUnknown;
			int Size;
			try {
				ParamParser.OmitBlank = true;
				ParamParser.OmitComment = true;
				// Each pass of this loop consumes one declaration, up to and including its
				// trailing comma.
				while ((Token = ParamParser.GetNext(out Lexem)) != 0) {
					// The array grows by one and the entry goes at the end, so a result entry
					// described first stays at index 0 and ParamsInfo indexes line up with
					// ParamDescs.
					ParamIndex = (ParamsInfo != null ? ParamsInfo.Length : 0);
					System.Array.Resize(ref ParamsInfo, ParamIndex + 1);
					if (ParamDescs != null) {
						ParamDesc = new TParamDesc();
						ParamDescs.Add(ParamDesc);
					} else {
						ParamDesc = null;
					}
					// The IN, OUT or INOUT keyword is optional; without it the first lexeme is
					// already the name and the direction defaults to input.
					if (!IsResult) {
						UpLexem = SysUtils.UpperCase(Lexem);
						PDir = TParamDirection.pdUnknown;
						if (string.CompareOrdinal(UpLexem, "IN") == 0) {
							PDir = TParamDirection.pdInput;
						} else if (string.CompareOrdinal(UpLexem, "OUT") == 0) {
							PDir = TParamDirection.pdOutput;
						} else if (string.CompareOrdinal(UpLexem, "INOUT") == 0) {
							PDir = TParamDirection.pdInputOutput;
						}
						if (PDir == TParamDirection.pdUnknown) {
							PDir = TParamDirection.pdInput;
						} else {
							Token = ParamParser.GetNext(out Lexem);
						}
						// Anything other than these token kinds where a name is expected trips the
						// assertion, whose message includes the lexeme and the whole list.
						if ((Token != -103) && (Token != 137) && (Token != 1017)) {
							Borland.Delphi.Units.System.Assert(Lexem + " in " + ParamList + ", Name = " + SavedLexem, "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 2677);
						}
						SavedLexem = Lexem;
						Token = ParamParser.GetNext(out Lexem);
					} else {
						PDir = TParamDirection.pdResult;
						SavedLexem = "Result";
					}
					// The result entry's ParamsInfo name is left at its default; only the
					// TParamDesc gets "Result".
					if (!IsResult) {
						ParamsInfo[ParamIndex].Name = SavedLexem;
					}
					if (ParamDesc != null) {
						ParamDesc.SetName(SavedLexem);
					}
					ParamsInfo[ParamIndex].Direction = PDir;
					if (ParamDesc != null) {
						ParamDesc.SetParamType(PDir);
					}
					if ((Token != -103) && (Token != 137)) {
						Borland.Delphi.Units.System.Assert(Lexem + " in " + ParamList + ", Name = " + SavedLexem, "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 2700);
					}
					// ParamType keeps the uppercased type keyword; for DECIMAL and NUMERIC the
					// precision is appended below, which the CAST built in
					// LbTMySQLCommand_CreateProcCall1 depends on.
					UpLexem = SysUtils.UpperCase(Lexem);
					ParamsInfo[ParamIndex].ParamType = UpLexem;
					ParamsInfo[ParamIndex].Unsigned = false;
					// The type mapping runs only when descriptors are requested, so an unknown
					// type raises an exception only in that case.
					if (ParamDesc != null) {
						if (string.CompareOrdinal(UpLexem, "BIT") == 0) {
							ParamDesc.SetDataType(MemData.dtBoolean);
						} else if (string.CompareOrdinal(UpLexem, "TINYINT") == 0) {
							ParamDesc.SetDataType(MemData.dtInt8);
						} else if (string.CompareOrdinal(UpLexem, "SMALLINT") == 0) {
							ParamDesc.SetDataType(MemData.dtSmallint);
						} else if (string.CompareOrdinal(UpLexem, "MEDIUMINT") == 0) {
							ParamDesc.SetDataType(MemData.dtInteger);
						} else if ((string.CompareOrdinal(UpLexem, "INT") == 0) || (string.CompareOrdinal(UpLexem, "INTEGER") == 0)) {
							ParamDesc.SetDataType(MemData.dtInteger);
						} else if (string.CompareOrdinal(UpLexem, "BIGINT") == 0) {
							ParamDesc.SetDataType(MemData.dtInt64);
						} else if (string.CompareOrdinal(UpLexem, "DOUBLE") == 0) {
							ParamDesc.SetDataType(MemData.dtFloat);
						} else if (string.CompareOrdinal(UpLexem, "FLOAT") == 0) {
							ParamDesc.SetDataType(MemData.dtFloat);
						} else if ((string.CompareOrdinal(UpLexem, "DECIMAL") == 0) || (string.CompareOrdinal(UpLexem, "NUMERIC") == 0)) {
							ParamDesc.SetDataType(MemData.dtFloat);
						} else if (string.CompareOrdinal(UpLexem, "CHAR") == 0) {
							ParamDesc.SetDataType(MemData.dtString);
						} else if (string.CompareOrdinal(UpLexem, "VARCHAR") == 0) {
							ParamDesc.SetDataType(MemData.dtString);
						} else if (string.CompareOrdinal(UpLexem, "DATE") == 0) {
							ParamDesc.SetDataType(MemData.dtDate);
						} else if (string.CompareOrdinal(UpLexem, "TIME") == 0) {
							ParamDesc.SetDataType(MemData.dtTime);
						} else if (string.CompareOrdinal(UpLexem, "TIMESTAMP") == 0) {
							ParamDesc.SetDataType(MemData.dtDateTime);
						} else if (string.CompareOrdinal(UpLexem, "DATETIME") == 0) {
							ParamDesc.SetDataType(MemData.dtDateTime);
						} else if (string.CompareOrdinal(UpLexem, "YEAR") == 0) {
							ParamDesc.SetDataType(MemData.dtWord);
						} else if ((string.CompareOrdinal(UpLexem, "BOOL") == 0) || (string.CompareOrdinal(UpLexem, "BOOLEAN") == 0)) {
							ParamDesc.SetDataType(MemData.dtInt8);
						} else if (string.CompareOrdinal(UpLexem, "TINYBLOB") == 0) {
							ParamDesc.SetDataType(MemData.dtBlob);
						} else if (string.CompareOrdinal(UpLexem, "BLOB") == 0) {
							ParamDesc.SetDataType(MemData.dtBlob);
						} else if (string.CompareOrdinal(UpLexem, "MEDIUMBLOB") == 0) {
							ParamDesc.SetDataType(MemData.dtBlob);
						} else if (string.CompareOrdinal(UpLexem, "LONGBLOB") == 0) {
							ParamDesc.SetDataType(MemData.dtBlob);
						} else if (string.CompareOrdinal(UpLexem, "TINYTEXT") == 0) {
							ParamDesc.SetDataType(MemData.dtMemo);
						} else if (string.CompareOrdinal(UpLexem, "TEXT") == 0) {
							ParamDesc.SetDataType(MemData.dtMemo);
						} else if (string.CompareOrdinal(UpLexem, "MEDIUMTEXT") == 0) {
							ParamDesc.SetDataType(MemData.dtMemo);
						} else if (string.CompareOrdinal(UpLexem, "LONGTEXT") == 0) {
							ParamDesc.SetDataType(MemData.dtMemo);
						} else if (string.CompareOrdinal(UpLexem, "ENUM") == 0) {
							ParamDesc.SetDataType(MemData.dtString);
						} else if (string.CompareOrdinal(UpLexem, "SET") == 0) {
							ParamDesc.SetDataType(MemData.dtString);
						} else if (string.CompareOrdinal(UpLexem, "GEOMETRY") == 0) {
							ParamDesc.SetDataType(MemData.dtBlob);
						} else if (string.CompareOrdinal(UpLexem, "POINT") == 0) {
							ParamDesc.SetDataType(MemData.dtBlob);
						} else if (string.CompareOrdinal(UpLexem, "LINESTRING") == 0) {
							ParamDesc.SetDataType(MemData.dtBlob);
						} else if (string.CompareOrdinal(UpLexem, "POLYGON") == 0) {
							ParamDesc.SetDataType(MemData.dtBlob);
						} else if (string.CompareOrdinal(UpLexem, "GEOMETRYCOLLECTION") == 0) {
							ParamDesc.SetDataType(MemData.dtBlob);
						} else if (string.CompareOrdinal(UpLexem, "MULTIPOINT") == 0) {
							ParamDesc.SetDataType(MemData.dtBlob);
						} else if (string.CompareOrdinal(UpLexem, "MULTILINESTRING") == 0) {
							ParamDesc.SetDataType(MemData.dtBlob);
						} else if (string.CompareOrdinal(UpLexem, "MULTIPOLYGON") == 0) {
							ParamDesc.SetDataType(MemData.dtBlob);
						} else {
							throw new System.Exception("Unknown column type \"" + UpLexem + "\" in \"" + ParamList + "\"");
						}
					}
					// -1 means no size was given in parentheses.
					ParamsInfo[ParamIndex].Size = -1;
					// Reads the rest of the declaration up to the next comma or the end of input,
					// picking up any size list and UNSIGNED.
					do {
						Token = ParamParser.GetNext(out Lexem);
						if (string.CompareOrdinal(Lexem, "(") == 0) {
							// Each integer inside the parentheses overwrites Size, so the last one
							// wins. Example: DECIMAL(10,2) leaves Size 2, and ParamType is built
							// as "DECIMAL" + "(" + "10" + "," + "2" + ")" = "DECIMAL(10,2)".
							do {
								Token = ParamParser.GetNext(out Lexem);
								if (int.TryParse(Lexem, out Size)) {
									ParamsInfo[ParamIndex].Size = Size;
								}
								if ((ParamDesc != null) && (ParamsInfo[ParamIndex].Size != -1)) {
									// A string type takes its declared length only when the
									// current token is of kind -105.
									if ((ParamDesc.GetDataType() == MemData.dtString) && (Token == -105)) {
										ParamDesc.SetSize(ParamsInfo[ParamIndex].Size);
									}
									// A type that maps to dtInt8 but has a size in
									// parentheses is switched to dtBoolean.
									if ((ParamDesc.GetDataType() == MemData.dtInt8) && (Token == -105)) {
										ParamDesc.SetDataType(MemData.dtBoolean);
									}
								}
								if ((string.CompareOrdinal(UpLexem, "DECIMAL") == 0) || (string.CompareOrdinal(UpLexem, "NUMERIC") == 0)) {
									if (ParamsInfo[ParamIndex].ParamType.IndexOf('(') < 0) {
										ParamsInfo[ParamIndex].ParamType += "(";
									}
									ParamsInfo[ParamIndex].ParamType += Lexem;
								}
							} while (!((Token == 0) || (string.CompareOrdinal(Lexem, ")") == 0)));
						}
						// The last entry is the one added in this pass, so this marks the current
						// parameter.
						if (string.CompareOrdinal(SysUtils.UpperCase(Lexem), "UNSIGNED") == 0) {
							ParamsInfo[(ParamsInfo != null ? ParamsInfo.Length : 0) - 1].Unsigned = true;
						}
					} while (!((Token == 0) || (string.CompareOrdinal(Lexem, ",") == 0)));
					// On a Unicode connection, string and memo parameters are widened to their
					// wide variants; other types keep their mapping.
					if (ParamDesc != null) {
						if (FConnection.FUseUnicode) {
							switch (ParamDesc.GetDataType()) {
								case MemData.dtString:
									ParamDesc.SetDataType(MemData.dtWideString);
									break;
								case MemData.dtMemo:
									ParamDesc.SetDataType(MemData.dtWideMemo);
									break;
							}
						}
					}
				}
			} finally {
				ParamParser.Free();
			}
		}

        /// <summary>
        /// Params, Executing, EnableBCD and EnableFMTBCD pass straight through to the base class
        /// and expose it to this class's helpers.
        /// </summary>
        protected internal Devart.Dac.TParamDescs Params
        {
            get
            {
                Devart.Dac.TParamDescs result = default(Devart.Dac.TParamDescs);
                result = base.Params;
                return result;
            }
            set
            {
                base.Params = value;
            }
        }

        protected internal bool Executing
        {
            get
            {
                bool result = default(bool);
                result = base.Executing;
                return result;
            }
            set
            {
                base.Executing = value;
            }
        }

        protected internal bool EnableBCD
        {
            get
            {
                bool result = default(bool);
                result = base.EnableBCD;
                return result;
            }
            set
            {
                base.EnableBCD = value;
            }
        }

        protected internal bool EnableFMTBCD
        {
            get
            {
                bool result = default(bool);
                result = base.EnableFMTBCD;
                return result;
            }
            set
            {
                base.EnableFMTBCD = value;
            }
        }

        /// <summary>
        /// Rows affected starts at -1 and the cursor at inactive, so GetProp 13 reports 0 before
        /// the first execution.
        /// </summary>
        public TMySQLCommand() {
			FCommandTimeout = 0;
			FRequestResultset = false;
			FRowsAffected = -1;
			FCursorState = TCursorState.csInactive;
			FCachedSQL = new TStringList();
			FBreakExecCS = new TCriticalSection();
		}

		/// <summary>
		/// Disposed_ makes a second Destroy call do nothing, so the owned list and lock are freed
		/// once.
		/// </summary>
		public override void Destroy() 
		{
			if (!Disposed_) {
				FCachedSQL.Free();
				FBreakExecCS.Free();
				base.Destroy();
				Disposed_ = true;
			}
		}

		public override TCursorState GetCursorState() {
			TCursorState Result = default(TCursorState);
			Result = FCursorState;
			return Result;
		}

		public override void SetCursorState(TCursorState Value) {
			FCursorState = Value;
		}

		/// <summary>
		/// Needs client and server 4.1 or later and raises a database error otherwise. The read and
		/// write timeouts are set on the connection before the text is prepared. If any step fails,
		/// the handle is closed and cleared and the exception rethrown, so FPrepared is set only
		/// after the statement was prepared.
		/// </summary>
		public override void Prepare() {
			if (!GetPrepared()) {
				if (!FConnection.IsClient41) {
					Db.DatabaseError(Borland.Delphi.Units.System.LoadResString(typeof(Devart.MyDac.Units.MyConstsUni), "Devart.MyDac.MyConstsUni:SPrepareNotSupportedC"), null);
				}
				if (!FConnection.IsServer41) {
					Db.DatabaseError(Borland.Delphi.Units.System.LoadResString(typeof(Devart.MyDac.Units.MyConstsUni), "Devart.MyDac.MyConstsUni:SPrepareNotSupportedS"), null);
				}
				Fstmt = FConnection.FMySQLAPI.mysql_stmt_init(FConnection.FMySQL);
				Check(Fstmt);
				try {
					if ((FConnection.FMySQLAPI.ClientStructVer == 0) || FConnection.IsClient41) {
						Check(FConnection.FMySQLAPI.mysql_options(FConnection.FMySQL, TMySqlOption.MYSQL_OPT_READ_TIMEOUT, ref FCommandTimeout));
						Check(FConnection.FMySQLAPI.mysql_options(FConnection.FMySQL, TMySqlOption.MYSQL_OPT_WRITE_TIMEOUT, ref FCommandTimeout));
					}
					Borland.Delphi.AnsiString TmpSQL;
					// The byte count passed to mysql_stmt_prepare is the length of the encoded
					// bytes, which on a Unicode connection is the UTF-8 length rather than the
					// character count.
					if (FConnection.FUseUnicode) {
						TmpSQL = Borland.Delphi.Units.System.UTF8Encode(FSQL);
					} else {
						TmpSQL.Data = Borland.Delphi.Units.System.StringToBytes(FSQL);
					}
					CheckStmt(FConnection.FMySQLAPI.mysql_stmt_prepare(Fstmt, Borland.Delphi.Units.System.BytesToString(TmpSQL.Data), (uint)((TmpSQL.Data != null) ? TmpSQL.Data.Length : 0)));
				} catch (System.Exception) {
					if (Fstmt != null) {
						FConnection.FMySQLAPI.mysql_stmt_close(Fstmt);
						Fstmt = null;
					}
					throw;
				}
				FPrepared = true;
				base.Prepare();
			}
		}

		/// <summary>
		/// Acts only when both the flag and the handle are set; closing the handle and clearing
		/// Fstmt comes before base.Unprepare.
		/// </summary>
		public override void Unprepare() {
			if (GetPrepared() & (Fstmt != null)) {
				FConnection.FMySQLAPI.mysql_stmt_close(Fstmt);
				Fstmt = null;
				base.Unprepare();
				FPrepared = false;
			}
		}

		public override bool GetPrepared() {
			bool Result = default(bool);
			Result = FPrepared;
			return Result;
		}

		/// <summary>
		/// Text with no ':' cannot hold named parameters, so the parameter list is cleared and the
		/// SQL returned unchanged, e.g. "SELECT 1".
		/// </summary>
		public override string ParseSQL(string SQL, TParamDescs Params, bool ReplaceAll = true, string RenamePrefix = "") {
			string Result = null;
			if (Borland.Delphi.Units.System.Pos(":", SQL) == 0) {
				if (Params != null) {
					Params.Clear();
				}
				Result = SQL;
			} else {
				Result = base.ParseSQL(SQL, Params, ReplaceAll, RenamePrefix);
			}
			return Result;
		}

		public override string CreateProcCall(string Name, bool NeedDescribe, bool IsQuery) {
			string TmpSource = default(string), TmpSource1 = default(string);
			TParamDesc TmpPDesc;
			int I = 0, FirstParam = 0;
			string ParamList = null, ParamListOut = null, Rets = "", RetsOut = "", ResSL, SQLOut;
			string ParamName, InOutParams, InOutParamsOut;
			bool IsFunc;
			TParamInfo[] Params1 = null;
			TParamDescs TmpLocalParams;
			// Server metadata is read only when a description is requested or parameters already
			// exist; otherwise the routine is treated as a procedure with no arguments.
			if (NeedDescribe | (Params.Count > 0)) {
				GetSPParams(Name, out IsFunc, out TmpSource, out TmpSource1);
			} else {
				IsFunc = false;
			}
			// When describing, the existing parameters are replaced by ones built from the
			// declaration; otherwise only ParamsInfo is filled, to look up types for the output
			// casts.
			if (NeedDescribe) {
				Params.Clear();
				TmpLocalParams = Params;
			} else {
				TmpLocalParams = null;
			}
			if (NeedDescribe | (Params.Count > 0)) {
				if (IsFunc) {
					DescribeParams(TmpSource1, true, ref Params1, TmpLocalParams);
				}
				DescribeParams(TmpSource, false, ref Params1, TmpLocalParams);
				// Params1 is indexed by parameter position in the loop below, so it must have at
				// least as many entries as Params.
				if (Params.Count > ((Params1 != null) ? Params1.Length : 0)) {
					Borland.Delphi.Units.System.Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 2919);
				}
			}
			// For a function, Params1[0] and Params[0] are the return value and are left out of
			// the argument list by starting at index 1.
			if (IsFunc) {
				ResSL = "SELECT " + SQLInfo.NormalizeName(Name, FQuoteNames, false) + "(";
				FirstParam = 1;
			} else {
				FirstParam = 0;
				ResSL = "CALL " + SQLInfo.NormalizeName(Name, FQuoteNames, false) + "(";
			}
			ParamList = "";
			ParamListOut = "";
			InOutParams = "";
			InOutParamsOut = "";
			for (I = FirstParam; I <= Params.Count - 1; I++) {
				TmpPDesc = Params.get_Items(I);
				if (I > FirstParam) {
					ParamList += ", ";
					ParamListOut += ", ";
				}
				ParamName = TmpPDesc.GetName();
				switch (TmpPDesc.GetParamType()) {
					case TParamDirection.pdUnknown:
					case TParamDirection.pdInput:
						ParamList += "?";
						ParamListOut += ":" + ParamName;
						break;
					// Output and in-out arguments are passed as session variables named after the
					// parameter with an '@' prefix; their values are read back by the trailing
					// SELECT.
					case TParamDirection.pdInputOutput:
					case TParamDirection.pdOutput:
						ParamName = "@" + ParamName;
						TmpSource = "@" + SQLInfo.NormalizeName(TmpPDesc.GetName(), FQuoteNames, false);
						// An in-out value is copied into its variable by a SET run before the
						// call, e.g. "SET @x = ?; CALL p(@x); SELECT ...".
						if (TmpPDesc.GetParamType() == TParamDirection.pdInputOutput) {
							if (!string.IsNullOrEmpty(InOutParams)) {
								InOutParams += ", ";
								InOutParamsOut += ", ";
							}
							InOutParams += TmpSource + " = ?";
							InOutParamsOut += TmpSource + " = :" + TmpPDesc.GetName();
						}
						if (string.IsNullOrEmpty(Rets)) {
							Rets = TmpSource;
						} else {
							Rets += ", " + TmpSource;
						}
						if (string.IsNullOrEmpty(RetsOut)) {
							RetsOut = LbTMySQLCommand_CreateProcCall1(ParamName, TmpSource, Params1[I]);
						} else {
							RetsOut += ", " + LbTMySQLCommand_CreateProcCall1(ParamName, TmpSource, Params1[I]);
						}
						ParamList += TmpSource;
						ParamListOut += TmpSource;
						break;
				}
			}
			SQLOut = ResSL + ParamListOut + ")";
			ResSL += ParamList + ")";
			if (!string.IsNullOrEmpty(InOutParams)) {
				ResSL = "SET " + InOutParams + "; " + ResSL;
				SQLOut = "SET " + InOutParamsOut + "; " + SQLOut;
			}
			if (!string.IsNullOrEmpty(Rets)) {
				ResSL += "; SELECT " + RetsOut;
				SQLOut += "; SELECT " + RetsOut;
			}
			FSQL = ResSL;
			FUserSQL = SQLOut;
			return SQLOut;
		}

		/// <summary>
		/// Runs only when the cursor is inactive or prepared; in any other state the call does
		/// nothing. The text or prepared path is chosen by GetPrepared.
		/// </summary>
		public override void Execute(int Iters = 1) {
			TCursorState OldCursorState;
			if ((FCursorState == TCursorState.csInactive) | (FCursorState == TCursorState.csPrepared)) {
				if (FConnection == null) {
					Borland.Delphi.Units.System.Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 3292);
				}
				FCanReadParams = false;
				FIsSelectParams = false;
				OldCursorState = GetCursorState();
				try {
					// The command timeout is applied to the connection on every execution, not
					// only in Prepare.
					FConnection.FMySQLAPI.SetTimeout(FConnection.FMySQL, FCommandTimeout);
					if (FConnection.FMySQLAPI is TMySQLAPIDirect) {
						(FConnection.FMySQL as TMySqlSession).SkipPacket = FStoredProc;
					}
					FExecuting = true;
					FWaitForBreak = false;
					SetCursorState(TCursorState.csExecuting);
					try {
						if (!GetPrepared()) {
							MySQLCommandExecute(this);
						} else {
							MySQLCommandExecutePrep(this);
						}
					} finally {
						// Runs whether or not execution failed: no result handle means nothing is
						// left to fetch. FExecuting is cleared under the lock that BreakExec
						// holds.
						if (FSQLResult == null) {
							SetCursorState(TCursorState.csInactive);
						}
						FBreakExecCS.Acquire();
						FExecuting = false;
						FBreakExecCS.Release();
					}
				} catch (System.Exception) {
					// A failure restores the state from before the call unless the cursor already
					// went inactive, and AfterExecute is told execution failed.
					if (GetCursorState() != TCursorState.csInactive) {
						SetCursorState(OldCursorState);
					}
					if (FAfterExecute != null) {
						FAfterExecute(false);
					}
					// When BreakExec asked for the cancel, the server error is replaced by a
					// silent Abort.
					if (FWaitForBreak) {
						SysUtils.Abort();
					} else {
						throw;
					}
				}
				if (FAfterExecute != null) {
					FAfterExecute(true);
				}
			}
		}

		/// <summary>
		/// Setting the same connection again does nothing; a connection of another type leaves
		/// FConnection null.
		/// </summary>
		public override void SetConnection(TCRConnection Value) {
			if (!object.Equals(Value, FConnection)) {
				base.SetConnection(Value);
				FConnection = Value as TMySQLConnection;
			}
		}

		/// <summary>
		/// New text makes the cached fragments and recorded positions stale; the positions are kept
		/// only while they are being filled.
		/// </summary>
		public override void SetSQL(string Value) {
			base.SetSQL(Value);
			if (!FFillParamPosition) {
				FParamPositions = new int[0];
			}
			FCachedSQL.Clear();
		}

		/// <summary>
		/// Code 13 gives rows affected, with -1 reported as 0; 43 and 46 read the two parameter
		/// flags; other codes go to the base class.
		/// </summary>
		public override bool GetProp(int Prop, ref object Value) {
			bool Result = true;
			switch (Prop) {
				case 13:
				{
					int RowsAffected = 0;
					if (FIsSelectParams) {
						if (!FStoredProc) {
							Borland.Delphi.Units.System.Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 3377);
						}
						RowsAffected = FRowsAffectedPrev;
					} else {
						RowsAffected = FRowsAffected;
					}
					if (RowsAffected == -1) {
						Value = 0;
					} else {
						Value = RowsAffected;
					}
					break;
				}
				case 43:
				{
					Value = FCanReadParams;
					break;
				}
				case 46:
				{
					Value = FIsSelectParams;
					break;
				}
				default: 
				{
					Result = base.GetProp(Prop, ref Value);
					break;
				}
			}
			return Result;
		}

		/// <summary>
		/// Code 1027 appends a placeholder position; 1028 turns position filling on or off and
		/// empties the list when turned on; other codes go to the base class.
		/// </summary>
		public override bool SetProp(int Prop, object Value) {
			bool Result = true;
			switch (Prop) {
				case 43:
				{
					FCanReadParams = System.Convert.ToBoolean(Value);
					break;
				}
				case 45:
				{
					FStoredProc = System.Convert.ToBoolean(Value);
					break;
				}
				case 1016:
				{
					FCommandTimeout = System.Convert.ToInt32(Value);
					break;
				}
				case 1027:
				{
					int i = 0;
					i = ((FParamPositions != null) ? FParamPositions.Length : 0);
					System.Array.Resize(ref FParamPositions, i + 1);
					FParamPositions[i] = System.Convert.ToInt32(Value);
					break;
				}
				case 1028:
				{
					FFillParamPosition = System.Convert.ToBoolean(Value);
					if (FFillParamPosition) {
						FParamPositions = new int[0];
					}
					break;
				}
				default: 
				{
					Result = base.SetProp(Prop, Value);
					break;
				}
			}
			return Result;
		}

		/// <summary>
		/// Holds FBreakExecCS for the whole call, so Execute cannot clear FExecuting while the KILL
		/// is being sent. Does nothing if no execution is running. A separate connection with the
		/// same settings sends KILL with this connection's server thread id, because this
		/// connection is blocked in its own query.
		/// </summary>
		public void BreakExec() {
			TMySQLConnection Conn = null;
			FBreakExecCS.Acquire();
			try {
				if (!FExecuting) {
					return;
				}
				FWaitForBreak = true;
				Conn = new TMySQLConnection();
				Conn.Assign(FConnection);
				Conn.Connect("");
				try {
					Borland.Delphi.AnsiString Temp;
					Temp.Data = Borland.Delphi.Units.System.StringToBytes("KILL " + SysUtils.IntToStr(FConnection.FMySQLAPI.mysql_thread_id(FConnection.MySQL)));
					Conn.FMySQLAPI.mysql_real_query(Conn.FMySQL, Temp, (uint)((Temp.Data != null) ? Temp.Data.Length : 0));
				} catch (System.Exception) {
				}
			} finally {
				if (Conn != null) {
					Conn.Free();
				}
				FBreakExecCS.Release();
			}
		}

		/// <summary>
		/// Holds a single handler: add replaces any existing one, and remove clears it only when
		/// the given handler is the stored one.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public new event TExecuteProc OnExecute {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				set_OnExecute(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				if (get_OnExecute() == value) {
					set_OnExecute(null);
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TExecuteProc get_OnExecute() {
			TExecuteProc Result = default(TExecuteProc);
			Result = FOnExecute;
			return Result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnExecute(TExecuteProc Value) {
			FOnExecute = Value;
		}

		/// <summary>
		/// Runs the static initializer of the MyClassesUni unit type before this class is first
		/// used.
		/// </summary>
		static TMySQLCommand() {
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.Units.MyClassesUni).TypeHandle);
		}

		/// <summary>
		/// Doubles backslashes and single quotes for use inside a single-quoted literal, e.g. O'B\x
		/// becomes O''B\\x; null and empty strings are returned as they are.
		/// </summary>
		private static string EscapeSQLString(string Value) {
			if (string.IsNullOrEmpty(Value)) {
				return Value;
			}
			return Value.Replace("\\", "\\\\").Replace("'", "''");
		}

		/// <summary>
		/// Reads type, returns and param_list from the mysql.proc row that matches the routine name
		/// and the lowercased database. A name without a database part uses the connection's
		/// current database. If no row matches, all outputs stay empty and IsFunc false. Field
		/// numbers 1 to 3 follow the column order of the SELECT.
		/// </summary>
		private static void LbEndGetSPParams(ref ProcNameFrame Is0, TMySQLCommand Self, out bool IsFunc, out string ParamList, out string ReturnParam) {
			object FieldValue = default(object);
			IsFunc = false;
			ParamList = "";
			ReturnParam = "";
			if (Self.FConnection.FServerPrimaryVer >= 5) {
				TMySQLRecordset RecordSet = new TMySQLRecordset();
				try {
					RecordSet.FCommand.FConnection = Self.FConnection;
					TBlob Blob;
					System.IntPtr RecBuf;
					string DBName, ObjName;
					MyClassesUni.MySQLInfo.SplitObjectName(Is0.Name, out DBName, out ObjName);
					if (!string.IsNullOrEmpty(DBName)) {
						DBName = Self.SQLInfo.NormalizeName(DBName, false, true);
					} else {
						DBName = Self.FConnection.FDatabase;
					}
					ObjName = Self.SQLInfo.NormalizeName(ObjName, false, true);
					RecordSet.FCommand.SQL = "SELECT type, returns, param_list FROM mysql.proc WHERE (name = '" + EscapeSQLString(ObjName) + "') AND (LOWER(db) = '" + EscapeSQLString(SysUtils.AnsiLowerCase(DBName)) + "')";
					RecordSet.SetProp(27, false);
					RecordSet.SetProp(25, true);
					RecordSet.SetProp(22, true);
					RecordSet.Open();
					if (RecordSet.RecordCount == 0) {
						return;
					}
					RecBuf = System.IntPtr.Zero;
					RecordSet.AllocRecBuf(ref RecBuf);
					try {
						RecordSet.GetNextRecord(RecBuf);
						if (!(RecordSet.Eof)) {
							RecordSet.GetFieldAsVariant(1, RecBuf, ref FieldValue);
							IsFunc = string.CompareOrdinal(SysUtils.UpperCase(System.Convert.ToString(FieldValue)), "FUNCTION") == 0;
							RecordSet.GetFieldAsVariant(2, RecBuf, ref FieldValue);
							ReturnParam = System.Convert.ToString(FieldValue);
							// param_list is read as a blob and left empty when it is null or has
							// zero length.
							if (!RecordSet.GetNull(3, RecBuf)) {
								Blob = (TBlob)RecordSet.GetObject(3, RecBuf);
								if (Blob.Size > 0) {
									ParamList = Blob.AsWideString;
								}
							}
						}
					} finally {
						if (RecBuf != System.IntPtr.Zero) {
							RecordSet.FreeRecBuf(RecBuf);
						}
					}
				} finally {
					RecordSet.Free();
				}
			}
		}

		/// <summary>
		/// Two queries: INFORMATION_SCHEMA.ROUTINES decides whether the name is a function or a
		/// procedure, then SHOW CREATE FUNCTION or SHOW CREATE PROCEDURE returns the full source in
		/// its third column. If the first query finds no row, null is returned without the second
		/// query.
		/// </summary>
		private static string LbGetSPParams1(ref bool IsFunc, ref ProcNameFrame Is0, TMySQLCommand Self) {
			string Result = null;
			object FieldValue = default(object);
			System.IntPtr RecBuf = System.IntPtr.Zero;
			string DBName, ObjName;
			TMySQLRecordset RecordSet = new TMySQLRecordset();
			try {
				RecordSet.FCommand.FConnection = Self.FConnection;
				MyClassesUni.MySQLInfo.SplitObjectName(Is0.Name, out DBName, out ObjName);
				if (!string.IsNullOrEmpty(DBName)) {
					DBName = Self.SQLInfo.NormalizeName(DBName, false, true);
				} else {
					DBName = Self.FConnection.FDatabase;
				}
				ObjName = Self.SQLInfo.NormalizeName(ObjName, false, true);
				RecordSet.FCommand.SQL = "SELECT ROUTINE_TYPE FROM INFORMATION_SCHEMA.ROUTINES WHERE (ROUTINE_NAME = '" + EscapeSQLString(ObjName) + "') AND (LOWER(ROUTINE_SCHEMA) = '" + EscapeSQLString(MemUtils._LowerCase(DBName)) + "')";
				RecordSet.SetProp(27, false);
				RecordSet.SetProp(25, true);
				RecordSet.SetProp(22, true);
				RecordSet.Open();
				// No matching routine: the result is still null and IsFunc is unchanged.
				if (RecordSet.RecordCount == 0) {
					return Result;
				}
				RecBuf = System.IntPtr.Zero;
				RecordSet.AllocRecBuf(ref RecBuf);
				try {
					RecordSet.GetNextRecord(RecBuf);
					if (!(RecordSet.Eof)) {
						RecordSet.GetFieldAsVariant(1, RecBuf, ref FieldValue);
						IsFunc = string.CompareOrdinal(SysUtils.UpperCase(System.Convert.ToString(FieldValue)), "FUNCTION") == 0;
					}
				} finally {
					if (RecBuf != System.IntPtr.Zero) {
						RecordSet.FreeRecBuf(RecBuf);
					}
				}
			} finally {
				RecordSet.Free();
			}
			if (IsFunc) {
				Result = "SHOW CREATE FUNCTION " + Self.SQLInfo.QuoteIfNeed(DBName) + "." + Self.SQLInfo.QuoteIfNeed(ObjName);
			} else {
				Result = "SHOW CREATE PROCEDURE " + Self.SQLInfo.QuoteIfNeed(DBName) + "." + Self.SQLInfo.QuoteIfNeed(ObjName);
			}
			RecordSet = new TMySQLRecordset();
			try {
				RecordSet.FCommand.FConnection = Self.FConnection;
				RecordSet.FCommand.SQL = Result;
				RecordSet.SetProp(27, false);
				RecordSet.SetProp(25, true);
				RecordSet.SetProp(22, true);
				RecordSet.Open();
				RecordSet.AllocRecBuf(ref RecBuf);
				try {
					RecordSet.GetNextRecord(RecBuf);
					if (!(RecordSet.Eof) && !RecordSet.GetNull(3, RecBuf)) {
						RecordSet.GetFieldAsVariant(3, RecBuf, ref FieldValue);
						Result = System.Convert.ToString(FieldValue);
					}
				} finally {
					if (RecBuf != System.IntPtr.Zero) {
						RecordSet.FreeRecBuf(RecBuf);
					}
				}
			} finally {
				RecordSet.Free();
			}
			return Result;
		}

		private static string LbTMySQLCommand_CreateProcCall1(string ParamName, string QuotedParamName, TParamInfo ParamInfo) {
			string Result = null;
			if ((ParamInfo.ParamType == "TINYINT") || (ParamInfo.ParamType == "SMALLINT") || (ParamInfo.ParamType == "MEDIUMINT") || (ParamInfo.ParamType == "INT") || (ParamInfo.ParamType == "INTEGER") || (ParamInfo.ParamType == "BIGINT")) {
				Result = MemUtils._Format("CAST(%s AS", new object[] { QuotedParamName });
				if (ParamInfo.Unsigned) {
					Result += " UNSIGNED)";
				} else {
					Result += " SIGNED)";
				}
				Result += " AS " + MemUtils._QuotedStr(ParamName, '\'');
			} else if (ParamInfo.ParamType == "YEAR") {
				Result = MemUtils._Format("CAST(%s AS UNSIGNED) AS %s", new object[] { QuotedParamName, MemUtils._QuotedStr(ParamName, '\'') });
			} else if (ParamInfo.ParamType == "DATE") {
				Result = MemUtils._Format("CAST(%s AS DATE) AS %s", new object[] { QuotedParamName, MemUtils._QuotedStr(ParamName, '\'') });
			} else if (ParamInfo.ParamType == "TIME") {
				Result = MemUtils._Format("CAST(%s AS TIME) AS %s", new object[] { QuotedParamName, MemUtils._QuotedStr(ParamName, '\'') });
			} else if (ParamInfo.ParamType == "DATETIME") {
				Result = MemUtils._Format("CAST(%s AS DATETIME) AS %s", new object[] { QuotedParamName, MemUtils._QuotedStr(ParamName, '\'') });
			} else if ((ParamInfo.ParamType == "TINYBLOB") || (ParamInfo.ParamType == "BLOB") || (ParamInfo.ParamType == "MEDIUMBLOB") || (ParamInfo.ParamType == "LONGBLOB")) {
				Result = MemUtils._Format("CAST(%s AS BINARY) AS %s", new object[] { QuotedParamName, MemUtils._QuotedStr(ParamName, '\'') });
			} else if ((string.CompareOrdinal(Borland.Delphi.Units.System.Copy(ParamInfo.ParamType, 1, 7), "DECIMAL") == 0) || (string.CompareOrdinal(Borland.Delphi.Units.System.Copy(ParamInfo.ParamType, 1, 7), "NUMERIC") == 0)) {
				Result = MemUtils._Format("CAST(%s AS " + ParamInfo.ParamType + ") AS %s", new object[] { QuotedParamName, MemUtils._QuotedStr(ParamName, '\'') });
			} else {
				Result = MemUtils._Format("%s AS %s", new object[] { QuotedParamName, MemUtils._QuotedStr(ParamName, '\'') });
			}
			return Result;
		}

		/// <summary>
		/// RETURNS is parsed first because it records where RETURNS begins, which the
		/// parameter-list search then uses as its limit; without RETURNS the limit stays at
		/// int.MaxValue.
		/// </summary>
		private static SPParamsInfo LbGetSPParams2(string aProcSrc) {
			ProcSourceFrame SourceFrame = default(ProcSourceFrame);
			SPParamsInfo Result = default(SPParamsInfo);
			SourceFrame.aProcSrc = aProcSrc;
			SourceFrame.aReturnsBeginPos = int.MaxValue;
			Result.Returns = LbGetSPParams2_7(ref SourceFrame);
			Result.Params = LbGetSPParams2_4(ref SourceFrame);
			return Result;
		}

		/// <summary>
		/// Takes the text inside the first parenthesis pair by counting nesting depth from the
		/// first '('. Example: "CREATE PROCEDURE p(a INT, b DECIMAL(5,2)) BEGIN" gives "a INT, b
		/// DECIMAL(5,2)". No '(', one past the RETURNS position, or unbalanced parentheses give an
		/// empty string.
		/// </summary>
		private static string LbGetSPParams2_4(ref ProcSourceFrame Is1) {
			string Result = "";
			int Len = 0, Pos = 0, BracesCnt = 0;
			Pos = Borland.Delphi.Units.System.Pos("(", Is1.aProcSrc);
			if ((Pos <= Is1.aReturnsBeginPos) && (Pos != 0)) {
				BracesCnt = 1;
				Len = 0;
				int LastIndex = ((Is1.aProcSrc != null) ? Is1.aProcSrc.Length : 0) - 1;
				for (int I = Pos + 1; I <= LastIndex; I++) {
					if (Is1.aProcSrc[I - 1] == '(') {
						BracesCnt++;
					} else if (Is1.aProcSrc[I - 1] == ')') {
						BracesCnt--;
					}
					if (BracesCnt == 0) {
						Len = I;
						break;
					}
				}
				if (BracesCnt == 0) {
					Result = Borland.Delphi.Units.System.Copy(Is1.aProcSrc, Pos + 1, Len - Pos - 1);
				}
			}
			return Result;
		}

		/// <summary>
		/// Returns the type after RETURNS in uppercase, with its parenthesised arguments if any.
		/// Example: "RETURNS DECIMAL(10,2) DETERMINISTIC" gives "DECIMAL(10,2)", and "RETURNS INT
		/// DETERMINISTIC" gives "INT". Nested parentheses stop the scan and return the text up to
		/// the first '('.
		/// </summary>
		private static string LbGetSPParams2_7(ref ProcSourceFrame Is1) {
			ParserFrame Frame = default(ParserFrame);
			string Token;
			string ReturnParam = "";
			Frame.Parser = new TMyParser(Is1.aProcSrc);
			try {
				Frame.Parser.OmitBlank = true;
				Frame.Parser.OmitComment = true;
				Frame.Parser.Uppered = true;
				if (!(Frame.Parser.ToLexem("RETURNS"))) {
					return ReturnParam;
				}
				Is1.aReturnsBeginPos = Frame.Parser.CurrPos();
				if (Frame.Parser.GetNext(out Token) != -103) {
					return ReturnParam;
				}
				ReturnParam = Token;
				if (Frame.Parser.GetNext(out Token) == 0 || string.CompareOrdinal(Token, "(") != 0) {
					return ReturnParam;
				}
				ReturnParam = ReturnParam + Token;
				// Blanks are kept from here on, so arguments inside the parentheses are copied
				// with their spacing.
				Frame.Parser.OmitBlank = false;
				string Lexem1 = "";
				while (LbGetSPParams2_7_2_1(ref Frame, out Token) != 0 && string.CompareOrdinal(Token, ")") != 0) {
					if (string.CompareOrdinal(Token, "(") == 0) {
						return ReturnParam;
					}
					Lexem1 = Lexem1 + Token;
				}
				// aCurrToken is zero when input ran out before ')'; the argument text is appended
				// only if the closing parenthesis was actually reached.
				if ((Frame.aCurrToken != 0) && (string.CompareOrdinal(Token, ")") == 0)) {
					ReturnParam = ReturnParam + Lexem1 + ")";
				}
			} finally {
				Frame.Parser.Free();
			}
			return ReturnParam;
		}

		/// <summary>
		/// Records the token kind in the frame as well as returning it, so the caller can check
		/// after its loop whether the input was exhausted.
		/// </summary>
		private static int LbGetSPParams2_7_2_1(ref ParserFrame Is2, out string Lexem) {
			int Result = 0;
			int Token = 0;
			Token = Is2.Parser.GetNext(out Lexem);
			Result = Token;
			Is2.aCurrToken = Token;
			return Result;
		}

		/// <summary>
		/// Sends the query, unless FOpenNext is set, and updates the affected-row counts. It then
		/// either keeps a streaming result for the caller or frees every result the server returns.
		/// </summary>
		private static void MySQLCommandExecute(TMySQLCommand Self) {
			int I, ParamValSize;
			Borland.Delphi.AnsiString TmpSQL;
			ExecuteFrame Is4 = new ExecuteFrame();
			if (Self.FConnection == null) {
				Borland.Delphi.Units.System.Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 3174);
			}
			if (Self.FConnection.FMySQL == null) {
				Borland.Delphi.Units.System.Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 3175);
			}
			if (!(Self.FOpenNext)) {
				// With no parameters or no '?' in the text, the SQL is sent as it is; otherwise
				// the values are written into a copy of the text.
				if ((Self.FParams.Count == 0) || (Borland.Delphi.Units.System.Pos("?", Self.FSQL) == 0)) {
					if (Self.FOnExecute != null) {
						Self.FOnExecute(Self.FSQL);
					}
					if (Self.FConnection.FUseUnicode) {
						TmpSQL = Borland.Delphi.Units.System.UTF8Encode(Self.FSQL);
					} else {
						TmpSQL.Data = Borland.Delphi.Units.System.StringToBytes(Self.FSQL);
					}
					Self.Check(Self.FConnection.FMySQLAPI.mysql_real_query(Self.FConnection.FMySQL, TmpSQL, (uint)((TmpSQL.Data != null) ? TmpSQL.Data.Length : 0)));
				} else {
					ParamValSize = 0;
					for (I = 0; I <= Self.FParams.Count - 1; I++) {
						ParamValSize += Self.FParams.get_Items(I).GetSize();
					}
					// Initial capacity allows twice the total declared size of the parameter
					// values on top of the SQL length.
					Is4.SQL = new System.Text.StringBuilder(ParamValSize * 2 + ((Self.FSQL != null) ? Self.FSQL.Length : 0));
					try {
						LbParseSQLOfParams(ref Is4, Self);
						if (Self.FOnExecute != null) {
							// The built text holds encoded bytes, so on a Unicode connection the
							// handler gets it back through UTF8Decode.
							if (Self.FConnection.FUseUnicode) {
								Borland.Delphi.AnsiString TmpStr;
								TmpStr.Data = Borland.Delphi.Units.System.StringToBytes(Is4.SQL.ToString());
								Self.FOnExecute(Borland.Delphi.Units.System.UTF8Decode(TmpStr));
							} else {
								Self.FOnExecute(Is4.SQL.ToString());
							}
						}
						Borland.Delphi.AnsiString TmpQuery;
						TmpQuery.Data = Borland.Delphi.Units.System.StringToBytes(Is4.SQL.ToString());
						Self.Check(Self.FConnection.FMySQLAPI.mysql_real_query(Self.FConnection.FMySQL, TmpQuery, (uint)((TmpQuery.Data != null) ? TmpQuery.Data.Length : 0)));
					} finally {
						Borland.Delphi.TObjectHelper.Free(Is4.SQL);
					}
				}
			}
			Self.FRowsAffectedPrev = Self.FRowsAffected;
			Self.FRowsAffected = Self.CalcRowsAffected();
			if (Self.FRequestResultset) {
				if (!(Self.FOpenNext)) {
					if (Self.FSQLResult != null)
					{
						Borland.Delphi.Units.System.Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 3219);
					}
					
					// mysql_use_result streams rows from the server, so the result must be read or
					// freed before another command runs on this connection.
					Self.FSQLResult = Self.FConnection.FMySQLAPI.mysql_use_result(Self.FConnection.FMySQL);
					Self.Check();
					// A batch may start with statements that return no rows. Results are advanced
					// until one has a result set, mysql_next_result returns -1 for none left, or
					// it returns a positive error. FRowsAffectedPrev ends up with the count of the
					// statement just before the one kept.
					if (Self.FConnection.IsClient41) {
						if (Self.FConnection.FMySQLAPI.mysql_more_results(Self.FConnection.FMySQL) != 0) {
							int Res = 0, OldRowsAffected;
							Res = 0;
							OldRowsAffected = Self.FRowsAffected;
							while (!((Self.FSQLResult != null) || (Res != 0))) {
								Res = (sbyte)Self.FConnection.FMySQLAPI.mysql_next_result(Self.FConnection.FMySQL);
								if (Res > 0) {
									Self.FCursorState = TCursorState.csInactive;
									Self.Check(Res);
								}
								Self.FRowsAffectedPrev = OldRowsAffected;
								OldRowsAffected = Self.CalcRowsAffected();
								Self.FSQLResult = Self.FConnection.FMySQLAPI.mysql_use_result(Self.FConnection.FMySQL);
								Self.Check();
							}
						}
					}
				}
			} else {
				// Without a requested result, any current result and every later one is freed.
				// mysql_next_result returns 0 while more results follow, and a positive value is
				// raised as an error.
				object Mysql_res = Self.FConnection.FMySQLAPI.mysql_use_result(Self.FConnection.FMySQL);
				if (Self.FConnection.FMySQLAPI is TMySQLAPIDirect) {
					(Self.FConnection.FMySQL as TMySqlSession).SkipPacket = false;
				}
				if (Mysql_res != null) {
					Self.FConnection.FMySQLAPI.mysql_free_result(Mysql_res);
				}
				if (Self.FConnection.IsClient41) {
					sbyte Res;
					Res = (sbyte)Self.FConnection.FMySQLAPI.mysql_next_result(Self.FConnection.FMySQL);
					if (Res == 0) {
						do {
							Mysql_res = Self.FConnection.FMySQLAPI.mysql_use_result(Self.FConnection.FMySQL);
							if (Mysql_res != null) {
								Self.FConnection.FMySQLAPI.mysql_free_result(Mysql_res);
							}
							Res = (sbyte)Self.FConnection.FMySQLAPI.mysql_next_result(Self.FConnection.FMySQL);
						} while (Res == 0);
					}
					if (Res > 0) {
						Self.Check();
					}
				}
			}
		}

		/// <summary>
		/// Builds the final SQL in Is4.SQL. Without recorded positions, the cached '?' fragments
		/// are joined with the value of the matching parameter between each pair. With positions,
		/// the text between placeholders is copied, each one-character placeholder is skipped, and
		/// the tail is appended.
		/// </summary>
		private static void LbParseSQLOfParams(ref ExecuteFrame Is4, TMySQLCommand Self) {
			Is4.SQL.Length = 0;
			ParamSearchFrame Is8 = default(ParamSearchFrame);
			// -1 marks the in-out parameter count as not yet computed; LbGetParamInfoExt fills it
			// on first use.
			Is8.IOParamCnt = -1;
			if ((Self.FParamPositions != null ? Self.FParamPositions.Length : 0) == 0) {
				if (Self.FCachedSQL.Count == 0) {
					LbGetCachedSqlStatements(Self);
				}
				int CurrPos = 0;
				for (int I = 0; I <= Self.FCachedSQL.Count - 1; I++) {
					Borland.Delphi.AnsiString TmpCSql;
					if (Self.FConnection.FUseUnicode) {
						TmpCSql = Borland.Delphi.Units.System.UTF8Encode(Self.FCachedSQL.get_Strings(I));
					} else {
						TmpCSql.Data = Borland.Delphi.Units.System.StringToBytes(Self.FCachedSQL.get_Strings(I));
					}
					Is4.SQL.Append(Borland.Delphi.Units.System.BytesToString(TmpCSql.Data));
					// No value follows the last fragment: n markers give n + 1 fragments and n
					// values.
					if (I != Self.FCachedSQL.Count - 1) {
						TParamDesc ParamInfo = LbGetParamInfoExt(ref Is8, Self, CurrPos);
						if (ParamInfo != null) {
							// A function's return-value parameter has no marker in the SQL, so its
							// index is skipped. Since CurrPos stays advanced, every later marker
							// also maps one index further on.
							if (ParamInfo.GetParamType() == TParamDirection.pdResult) {
								CurrPos += 1;
								ParamInfo = LbGetParamInfoExt(ref Is8, Self, CurrPos);
							}
							if (ParamInfo != null) {
								MyClassesUni.AppendValueToSQL(Is4.SQL, ParamInfo.GetDataType(), ParamInfo.Value, ParamInfo.GetNull(), Self.FConnection.FUseUnicode, Self.FConnection.FNeedBackslashes, Self.FConnection.ServerPrimaryVer);
							}
						}
					}
					CurrPos += 1;
				}
			} else {
				if (!(Self.FStoredProc)) {
					if ((Self.FParamPositions != null ? Self.FParamPositions.Length : 0) != Self.Params.Count) {
						Borland.Delphi.Units.System.Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 3144);
					}
				}
				int TmpPos = 0;
				for (int I = 0; I <= (Self.FParamPositions != null ? Self.FParamPositions.Length : 0) - 1; I++) {
					if (Self.FConnection.FUseUnicode) {
						Borland.Delphi.AnsiString TmpSQL;
						// Placeholder at 1-based position p: characters TmpPos + 1 to p - 1 are
						// copied, then TmpPos becomes p so the placeholder itself is skipped.
						TmpSQL = Borland.Delphi.Units.System.UTF8Encode(Borland.Delphi.Units.System.Copy(Self.FSQL, TmpPos + 1, Self.FParamPositions[I] - TmpPos - 1));
						Is4.SQL.Append(Borland.Delphi.Units.System.BytesToString(TmpSQL.Data));
					} else {
						Is4.SQL.Append(Borland.Delphi.Units.System.BytesToString(Borland.Delphi.Units.System.StringToBytes(Self.FSQL)), TmpPos, Self.FParamPositions[I] - TmpPos - 1);
					}
					TmpPos = Self.FParamPositions[I];
					TParamDesc ParamInfo = LbGetParamInfoExt(ref Is8, Self, I);
					if (ParamInfo != null) {
						MyClassesUni.AppendValueToSQL(Is4.SQL, ParamInfo.GetDataType(), ParamInfo.Value, ParamInfo.GetNull(), Self.FConnection.FUseUnicode, Self.FConnection.FNeedBackslashes, Self.FConnection.ServerPrimaryVer);
					}
				}
				if (Self.FConnection.FUseUnicode) {
					Borland.Delphi.AnsiString TmpTail;
					TmpTail = Borland.Delphi.Units.System.UTF8Encode(Borland.Delphi.Units.System.Copy(Self.FSQL, TmpPos + 1, ((Self.FSQL != null) ? Self.FSQL.Length : 0) - TmpPos));
					Is4.SQL.Append(Borland.Delphi.Units.System.BytesToString(TmpTail.Data));
				} else {
					Is4.SQL.Append(Borland.Delphi.Units.System.BytesToString(Borland.Delphi.Units.System.StringToBytes(Self.FSQL)), TmpPos, ((Self.FSQL != null) ? Self.FSQL.Length : 0) - TmpPos);
				}
			}
		}

		/// <summary>
		/// Splits FSQL at each '?' found by a parser that treats quoted strings as single lexemes,
		/// so a '?' inside a literal does not split. Example: "a=? AND b='?'" gives "a=" and " AND
		/// b='?'". Fragments are copied from FSQL, so comments stay in the text.
		/// </summary>
		private static void LbGetCachedSqlStatements(TMySQLCommand Self) {
			TMyParser SQLParser = new TMyParser(Self.FSQL);
			try {
				SQLParser.OmitBlank = false;
				SQLParser.OmitComment = true;
				SQLParser.QuotedString = true;
				int StartPos = SQLParser.CurrPos();
				while (true) {
					bool IsParam = SQLParser.ToLexem("?");
					int ParsedChars;
					if (IsParam) {
						ParsedChars = SQLParser.CurrPos() - StartPos - 1;
					} else {
						ParsedChars = SQLParser.CurrPos() - StartPos;
					}
					string Lx = Borland.Delphi.Units.System.Copy(Self.FSQL, StartPos + 1, ParsedChars);
					Self.FCachedSQL.Add(Lx);
					if (!(IsParam)) {
						break;
					}
					StartPos = SQLParser.CurrPos();
				}
			} finally {
				SQLParser.Free();
			}
		}

		/// <summary>
		/// Outside stored-procedure mode the index is the parameter index. In stored-procedure
		/// mode, the call text from CreateProcCall puts the in-out SET values first and the input
		/// arguments after them. So indices below the in-out count map to in-out parameters in
		/// declaration order, and later ones to input parameters. Example: (IN a, INOUT b, OUT c)
		/// maps index 0 to b and index 1 to a.
		/// </summary>
		private static TParamDesc LbGetParamInfoExt(ref ParamSearchFrame Is8, TMySQLCommand Self, int ParamIdx) {
			int I, ParamNo;
			TParamDesc ParamInfo;
			if (!(Self.FStoredProc)) {
				return Self.FParams.get_Items(ParamIdx);
			}
			if (Is8.IOParamCnt == -1) {
				Is8.IOParamCnt = 0;
				for (I = 0; I <= Self.FParams.Count - 1; I++) {
					if (Self.FParams.get_Items(I).GetParamType() == TParamDirection.pdInputOutput) {
						Is8.IOParamCnt += 1;
					}
				}
			}
			if (ParamIdx < Is8.IOParamCnt) {
				ParamNo = 0;
				for (I = 0; I <= Self.FParams.Count - 1; I++) {
					ParamInfo = Self.FParams.get_Items(I);
					if (ParamInfo.GetParamType() == TParamDirection.pdInputOutput) {
						if (ParamNo == ParamIdx) {
							return ParamInfo;
						}
						ParamNo += 1;
					}
				}
			} else {
				ParamNo = Is8.IOParamCnt;
				for (I = 0; I <= Self.FParams.Count - 1; I++) {
					ParamInfo = Self.FParams.get_Items(I);
					if (ParamInfo.GetParamType() == TParamDirection.pdInput) {
						if (ParamNo == ParamIdx) {
							return ParamInfo;
						}
						ParamNo += 1;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The parameters are bound and executed in one call. A requested result takes only the
		/// statement's result metadata; otherwise any pending rows on the statement are freed.
		/// </summary>
		private static void MySQLCommandExecutePrep(TMySQLCommand Self) {
			Self.CheckStmt(Self.FConnection.FMySQLAPI._mysql_stmt_execute(Self.Fstmt, Self.FParams, Self.FConnection.FUseUnicode));
			Self.FRowsAffectedPrev = Self.FRowsAffected;
			Self.FRowsAffected = Self.CalcRowsAffected();
			if (Self.FRequestResultset) {
				Self.FSQLResult = Self.FConnection.FMySQLAPI.mysql_stmt_result_metadata(Self.Fstmt);
				Self.Check();
			} else {
				Self.FConnection.FMySQLAPI.mysql_stmt_free_result(Self.Fstmt);
			}
		}

		/// <summary>
		/// Raw routine declaration text: the parameter list between the outer parentheses and the
		/// RETURNS type.
		/// </summary>
		internal struct SPParamsInfo {
			public string Params;
			public string Returns;
		}
	}
}
