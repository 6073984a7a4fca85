/*
 * Splits Oracle scripts into statements and handles the statements that are script commands rather
 * than SQL. CheckLexem classifies each statement from its first lexems and keeps the last three
 * codes in FCodes. GetReady then uses the chosen type to end command statements at a line break
 * instead of a delimiter. DoBeforeStatementExecute runs connect, disconnect and define commands
 * itself and marks them omitted, skips SQL*Plus-type statements, and wraps execute statements in
 * an anonymous block.
 */
using System;
using System.Data;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Delphi.Units;
using Devart.Dac;
using Devart.Dac.Units;
using Devart.Odac.Units;

namespace Devart.Odac
{
	/// <summary>
	/// Carries the parser, the current lexem code and its text between parsing steps, so DoError
	/// can report the offending lexem and its position.
	/// </summary>
	internal struct TParseState
	{
		public TSQLParser SQLParser;
		public int Code;
		public string St;
	}

	[TUnitName("Devart.Odac.OraScriptProcessorUni")]
	public partial class TOraScriptProcessor : TDAScriptProcessor
	{
		private const int stSkip = 2;
		private const int stOther = 100;
		/// <summary>
		/// Every command type from stSQLPlus to stExecute has this bit set, and GetReady tests it:
		/// 258 &amp; 256 = 256, while stOther gives 100 &amp; 256 = 0 and stBlock gives 32768 &amp;
		/// 256 = 0.
		/// </summary>
		private const int stCommandMask = 256;
		private const int stSQLPlus = 257;
		private const int stConnect = 258;
		private const int stDisconnect = 259;
		private const int stDefine = 260;
		private const int stExecute = 261;
		private const int stBlock = 32768;

		/// <summary>
		/// Holds the last three significant lexem codes, with the newest in index 2; the
		/// constructor sizes it to three.
		/// </summary>
		protected internal int[] FCodes;
		protected internal int FStatementType;
		[return: TAliasType(typeof(TSQLParser.MetaTSQLParser))]
		protected internal override TSQLParser.MetaTSQLParser GetParserClass()
		{
			return TOraParser.TOraParserRec.Instance;
		}

		protected internal override void CheckLexem(int Code, ref int StatementType, ref bool Omit)
		{
			int I;
			// Lexems with code -107 or -108 neither shift the window nor change the type, although
			// the base result is still recorded below.
			base.CheckLexem(Code, ref StatementType, ref Omit);
			if ((Code != -107) && (Code != -108))
			{
				// A new statement clears the two older slots, so FCodes[0] and FCodes[1] read 0
				// for its first lexems; an ongoing statement shifts the window left instead.
				if ((StatementType == 0))
				{
					I = 0;
					do
					{
						FCodes[I] = 0;
						I++;
					}
					while (!(I == 2));
				}
				else
				{
					I = 0;
					do
					{
						FCodes[I] = FCodes[(I + 1)];
						I++;
					}
					while (!(I == 2));
				}
				FCodes[2] = Code;
				if ((StatementType == 0))
				{
					switch (Code)
					{
						case (103):
						case (1004):
							StatementType = stBlock;
							break;
						case (1008):
						case (1014):
						case (1016):
						case (1017):
						case (1018):
						case (1019):
						case (1024):
							StatementType = stSQLPlus;
							break;
						case (1002):
							StatementType = stConnect;
							break;
						case (1006):
							StatementType = stDisconnect;
							break;
						case (1005):
							StatementType = stDefine;
							break;
						case (108):
							StatementType = stExecute;
							break;
						default:
							StatementType = stOther;
							break;
					}
				}
				else if ((StatementType == stOther))
				{
					switch (Code)
					{
						case (1010):
						case (1012):
						case (1015):
						case (1022):
							// Switches to stBlock only when the previous code is 1003 and was the
							// statement's first lexem (FCodes[0] is 0), or when the previous code
							// is 1020 and the one before it is 128.
							if (((FCodes[1] != 1003) || (FCodes[0] != 0)) && ((FCodes[1] != 1020) || (FCodes[0] != 128)))
							{
								break;
							}
							StatementType = stBlock;
							break;
						case (1001):
							if ((FCodes[1] != 1023))
							{
								break;
							}
							StatementType = stBlock;
							break;
						case (1011):
							StatementType = stBlock;
							break;
						case (1005):
							if ((FCodes[1] != 137) || (FCodes[0] != 0))
							{
								break;
							}
							StatementType = stSQLPlus;
							break;
					}
				}
			}
			this.FStatementType = StatementType;
		}

		protected internal override bool GetReady(int Code)
		{
			bool Result;
			// Only command statements end at a line break; for every other type this returns false
			// and leaves statement ending to the delimiter.
			if (((FStatementType & stCommandMask) != 0))
			{
				if ((Borland.Delphi.Units.System.Pos("\r", this.FSt) > 0) || (Borland.Delphi.Units.System.Pos("\n", this.FSt) > 0))
				{
					Result = true;
				}
				else
				{
					Result = false;
				}
			}
			else
			{
				Result = false;
			}
			return Result;
		}

		protected internal override void DoBeforeStatementExecute(ref string SQL, int StatementType, ref bool Omit)
		{
			TParseState V = new TParseState();
			string U = null;
			string T = null;
			string S = null;
			TConnectMode Q = default(TConnectMode);
			// Setting Omit to true keeps the statement from being executed as SQL after this
			// handler returns.
			if (!Omit)
			{
				switch (StatementType)
				{
					case (stSQLPlus):
						Omit = true;
						break;
					case (stSkip):
						Omit = true;
						break;
					case (stConnect):
						V.SQLParser = base.GetSQLParser(SQL);
						// Discards the first lexem, then skips lexems with code -107; every
						// remaining lexem, up to code 0, is joined into one connect string.
						V.Code = V.SQLParser.GetNext(out V.St);
						do
						{
							V.Code = V.SQLParser.GetNext(out V.St);
						}
						while ((V.Code == -107) && (V.Code != 0));
						string I = "";
						if ((V.Code != 0))
						{
							do
							{
								I += V.St;
								V.Code = V.SQLParser.GetNext(out V.St);
							}
							while ((V.Code != 0));
						}
						OraClassesUni.ParseConnectString(I, ref U, ref T, ref S, ref Q);
						TCustomDAConnection P;
						P = base.UsedConnection();
						P.Username = U;
						P.Password = T;
						P.Server = S;
						(P as Devart.UniDac.TUniConnection).SpecificOptions.set_Values("Oracle.ConnectMode", Q.ToString());
						P.Connect();
						Omit = true;
						break;
					case (stDisconnect):
						base.UsedConnection().Disconnect();
						Omit = true;
						break;
					case (stDefine):
						V.SQLParser = base.GetSQLParser(SQL);
						V.Code = V.SQLParser.GetNext(out V.St);
						do
						{
							V.Code = V.SQLParser.GetNext(out V.St);
						}
						while ((V.Code == -107) && (V.Code != 0));
						// The macro name must be code -103, code -105, or a keyword, meaning a
						// code above SymbolLexems.Count and at most SymbolLexems.Count plus
						// KeywordLexems.Count.
						if ((V.Code == -103) || (V.Code == -105) || ((V.Code > V.SQLParser.SymbolLexems.Count) && (V.Code <= (V.SQLParser.SymbolLexems.Count + V.SQLParser.KeywordLexems.Count))))
						{
							U = V.St;
						}
						else
						{
							DoError(ref SQL, ref V);
						}
						V.Code = V.SQLParser.GetNext(out V.St);
						// A directly following identifier or keyword lexem is appended to the
						// name.
						if ((V.Code == -103) || ((V.Code > V.SQLParser.SymbolLexems.Count) && (V.Code <= (V.SQLParser.SymbolLexems.Count + V.SQLParser.KeywordLexems.Count))))
						{
							U = U + V.St;
							V.Code = V.SQLParser.GetNext(out V.St);
						}
						if ((V.Code == -107))
						{
							do
							{
								V.Code = V.SQLParser.GetNext(out V.St);
							}
							while ((V.Code == -107) && (V.Code != 0));
						}
						if ((V.St != "="))
						{
							DoError(ref SQL, ref V);
						}
						do
						{
							V.Code = V.SQLParser.GetNext(out V.St);
						}
						while ((V.Code == -107) && (V.Code != 0));
						// A quoted value is unquoted as a whole; an unquoted value joins lexems
						// until code 0 or -107.
						if ((OraClassesUni.OCISQLInfo.IsQuoted(V.St)))
						{
							T = OraClassesUni.OCISQLInfo.UnQuote(V.St);
						}
						else
						{
							T = V.St;
							while (true)
							{
								V.Code = V.SQLParser.GetNext(out V.St);
								if (((V.Code == 0) || (V.Code == -107)))
								{
									break;
								}
								T += V.St;
							}
						}
						TMacro M;
						// Redefining an existing name overwrites its value and does not add a
						// second macro.
						M = FOwner.Macros.FindMacro(U);
						if (M == null)
						{
							M = FOwner.Macros.Add();
							M.Name = U;
						}
						M.Value = T;
						Omit = true;
						break;
					case (stExecute):
						// Drops the first seven characters and wraps the rest in BEGIN … END;
						// statements of seven or fewer characters, and null, become an empty body.
						SQL = ((SQL != null) && (SQL.Length > 7)) ? SQL.Substring(7) : "";
						SQL = "BEGIN\r\n" + SQL + ";\r\nEND;";
						break;
				}
			}
		}

		private static void DoError(ref string SQL, ref TParseState State)
		{
			object[] Args = new object[3];
			Args[0] = State.St;
			// Reports the position where the current lexem starts: CurrPos 10 with St "ab" gives
			// 10 + 1 − 2 = 9.
			Args[1] = (State.SQLParser.CurrPos() + 1L) - ((State.St == null) ? 0 : State.St.Length);
			Args[2] = SQL;
			throw ExceptionHelper.CreateFmt(Borland.Delphi.Units.System.GetMetaFromHandle(typeof(Exception).TypeHandle), DAConsts.SInvalidLexem, Args);
		}

		public TOraScriptProcessor(TDAScript Owner)
			: base(Owner)
		{
			Array.Resize(ref this.FCodes, (3));
		}

		static TOraScriptProcessor()
		{
			// Runs the unit class's static initialization before this class is first used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.OraScriptProcessorUni).TypeHandle);
		}
	}
}
