/*
 * Sorts each statement of a script into a statement type by its first few lexeme codes, then runs
 * the client-side kinds itself and marks them Omit instead of sending them to the server.
 * CheckLexem gets one significant lexeme at a time, keeps the first two codes in FCodes and sets
 * the type. DoBeforeStatementExecute then reparses the statement text to handle savepoints,
 * transaction control, connection changes, settings, creating and dropping a database, and
 * batches. Between a start-batch and an execute-batch statement, statement texts are collected in
 * FBatchStatements and run together. With AutoDDL on, DoBeforeStatementExecute moves DDL onto
 * FDDLTransaction and DoAfterStatementExecute commits and restores it, so the two calls must pair
 * up.
 */
namespace Devart.IbDac
{
  using System;
  using System.Runtime.InteropServices;

  using Borland.Vcl;
  using Borland.Vcl.Units;
  using Borland.Delphi;

  using Devart.IbDac.Units;
  using Devart.Dac;
  using Devart.Dac.Units;
  using System.Diagnostics.CodeAnalysis;

  [TUnitNameAttribute("Devart.IbDac.IBCScriptProcessorUni")]
  public abstract partial class TCustomIBCScriptProcessor
    : TDAScriptProcessor     
  {
    /// <summary>
    /// Statement types set by CheckLexem and acted on by DoBeforeStatementExecute; stSpecificMask
    /// (0x8000) is a flag bit OR-ed onto a type, so any test for a base type masks it off first.
    /// </summary>
    private const int stDelimiter = 1;
    private const int stDelimiterStatement = 2;
    private const int stOther = 100;
    private const int stDDL = 101;
    private const int stSavepoint = 102;
    private const int stReleaseSavepoint = 103;
    private const int stRollbackToSavepoint = 104;
    private const int stStartTransaction = 105;
    private const int stCommit = 106;
    private const int stCommitRetain = 107;
    private const int stRollback = 108;
    private const int stRollbackRetain = 109;
    private const int stConnect = 110;
    private const int stReconnect = 111;
    private const int stSet = 112;
    private const int stCreateDatabase = 113;
    private const int stDropDatabase = 114;
    private const int stStartBatch = 115;
    private const int stExecuteBatch = 116;
    private const int stSpecificMask = 0x8000;

    /// <summary>
    /// Lexeme codes returned by the parser; blanks and comments are ignored when classifying, and
    /// lxEnd (0) stops the reparsing loops.
    /// </summary>
    private const int lxEnd = 0;
    private const int lxIdent = -103;
    private const int lxNumber = -105;
    private const int lxString = -106;
    private const int lxBlank = -107;
    private const int lxComment = -108;

    /// <summary>
    /// Property id that SetProp handles itself to switch AutoDDL.
    /// </summary>
    private const int prAutoDDL = 101;

    /// <summary>
    /// Cursor over a reparsed statement: the parser plus the code and text of the last lexeme read
    /// by IBCSkipLexem.
    /// </summary>
    private struct TLexemInfo
    {
      public TSQLParser SQLParser;
      public int Code;
      public string St;
    }

    /// <summary>
    /// Owner data set and command transaction saved while a DDL statement runs on FDDLTransaction;
    /// DoAfterStatementExecute puts both back.
    /// </summary>
    protected internal TCustomDADataSet FStoredDataSet;
    protected internal TDATransaction FStoredTransaction;
    /// <summary>
    /// When true (the constructor default), DDL statements run on FDDLTransaction instead of the
    /// command's own transaction.
    /// </summary>
    protected internal bool FAutoDDL;
    /// <summary>
    /// Created on first execution outside statement population and rebound to UsedConnection() on
    /// every execution.
    /// </summary>
    protected internal TDATransaction FDDLTransaction ;
    /// <summary>
    /// First two significant lexeme codes of the current statement, indexed by FLexemNo - 1; the
    /// rules for the second and third lexemes read these entries.
    /// </summary>
    protected internal int[] FCodes;
    /// <summary>
    /// 1-based position of the next significant lexeme in the statement.
    /// </summary>
    protected internal int FLexemNo;
    /// <summary>
    /// Set by a start-batch statement; while it is set, statements are appended to FBatchStatements
    /// instead of being run.
    /// </summary>
    protected internal bool FInBatch;
    protected internal string[] FBatchStatements;

    /// <summary>
    /// Called for a SET statement; it receives true only when the value lexeme is ON, compared
    /// case-insensitively.
    /// </summary>
    protected internal abstract void SetAutoDDL(bool Value);

    /// <summary>
    /// The connection hooks are called with UsedConnection() while it is disconnected: database and
    /// role before Connect, dialect and charset before the earlier Connected state is restored.
    /// </summary>
    protected internal abstract void SetDatabase(TCustomDAConnection Connection, [In] string Value);

    protected internal abstract void SetRole(TCustomDAConnection Connection, [In] string Value);

    protected internal abstract void SetCharset(TCustomDAConnection Connection, [In] string Value);

    protected internal abstract void SetSQLDialect(TCustomDAConnection Connection, int Value);

    /// <summary>
    /// Params receives the lexemes that follow the database name, concatenated as one string.
    /// </summary>
    protected internal abstract void CreateDatabase(TCustomDAConnection Connection, [In] string Params);

    protected internal abstract void DropDatabase(TCustomDAConnection Connection);
    
    /// <summary>
    /// Returns scripts parser's class.
    /// </summary>
    [return: TAliasTypeAttribute(typeof(TSQLParser.MetaTSQLParser))]
    protected internal override TSQLParser.MetaTSQLParser GetParserClass()
    {
      TSQLParser.__n38cd6fa4204e93bd06eda00f Result = TIBCParser.jc.aff;
      return Result;
    }

    /// <summary>
    /// Resets the script's cursor to the beginning of the script.
    /// </summary>
    protected internal override void Reset()
    {        
      base.Reset();
      // The next significant lexeme is numbered 1, which selects case 1 in CheckLexem.
      FLexemNo = 1;
    }

    /// <summary>
    /// Executes SQL statement.
    /// </summary>
    protected internal override void ExecuteStatement([In] string SQL, int StatementType, ref bool Omit, out bool BreakExec, TDAParams Params = null)
    {
      // The DDL transaction is only prepared when statements are executed, not while
      // FStatementsPopulating is set.
      if (!FStatementsPopulating)
      {
        // Created once and reused; its default connection is reassigned on each call so it follows
        // UsedConnection().
        if (FDDLTransaction == null)
          FDDLTransaction = base.UsedConnection().CreateTransaction();
        FDDLTransaction.DefaultConnection = base.UsedConnection();
      }

      base.ExecuteStatement(SQL, StatementType, ref Omit, out BreakExec, Params);
    }

    /// <summary>
    /// Lexem check method.
    /// </summary>
    protected internal override void CheckLexem(int Code ,ref int StatementType ,ref bool Omit)
    {
      // The base class sees every lexeme, blanks and comments included, before they are filtered
      // out here.
      base.CheckLexem(Code, ref StatementType, ref Omit);

      // Blanks and comments neither advance FLexemNo nor enter FCodes, so a comment before the
      // first keyword does not change the type.
      if ((Code == lxBlank) || (Code == lxComment))
        return;

      // Classification is by position: the first lexeme picks a provisional type, the second and
      // third refine it using the stored codes, and from the fourth lexeme on the type stays as it
      // is.
      switch (FLexemNo)
      {
          case 1:
                  // Any first code not listed gives stOther, so every statement gets a type from
                  // its first significant lexeme.
                  switch (Code)
                  {
                    case 1000:
                    case 1005:
                    case 1007:
                    case 1009:
                    case 1013:
                    case 1019:
                          StatementType = stDDL;
                          break;
                    case 1004:
                          StatementType = stConnect;
                          break;
                    case 1017:
                          StatementType = stReconnect;
                          break;
                    case 105:
                          StatementType = stCommit;
                          break;
                    case 134:
                          StatementType = stRollback;
                          break;
                    case 135:
                          StatementType = stSavepoint;
                          break;
                    default:
                          StatementType = stOther;
                          break;
                  }
                  break;
          case 2:
                  // Listed codes with empty bodies, and codes not listed at all, keep the type
                  // chosen from the first lexeme.
                  switch (Code)
                  {
                    case 1002:

                          break;
                    case 1003:

                          break;
                    case 1004:

                          break;
                    case 1005:

                          break;
                    case 1007:

                          break;
                    case 1008:

                          break;
                    case 1009:

                          break;
                    case 1010:

                          break;
                    case 1013:

                          break;
                    case 1015:

                          break;
                    case 1017:

                          break;
                    case 1019:

                          break;
                    case 1020:

                          break;
                    case 1022:

                          break;
                    // Only after a first code of 137 does this put the base class into delimiter
                    // state and mark the statement stDelimiter.
                    case 1024:
                          if (FCodes[0] == 137)
                          {
                            FDelimiterState = TDelimiterState.dsDelimiter;
                            StatementType = stDelimiter;
                          }
                          break;
                    case 1012:
                          if (FCodes[0] == 137)
                            StatementType = stDDL;
                          break;
                    // The same second code gives different types depending on the first: after 105
                    // it is stCommitRetain, after 134 stRollbackRetain.
                    case 1018:
                          if (FCodes[0] == 105)
                            StatementType = stCommitRetain;
                          else
                            if (FCodes[0] == 134)
                              StatementType = stRollbackRetain;
                          break;
                    // Adds the specific flag only when the current delimiter is exactly ";" and
                    // the first code is 1005 or 1000; e.g. stDDL 101 becomes 101 | 0x8000 = 32869,
                    // which IsSpecificSQL reports and which still matches stDDL after masking.
                    case 1016:
                    case 1025:
                          if (string.CompareOrdinal(FCurrDelimiter, ";") == 0)
                          {
                            if ((FCodes[0] == 1005) || (FCodes[0] == 1000))
                              StatementType = StatementType | stSpecificMask;
                          }
                          break;
                    case 1011:
                          if (string.CompareOrdinal(FCurrDelimiter, ";") == 0)
                          {
                            if ((FCodes[0] == 1005) || (FCodes[0] == 1000))
                              StatementType = StatementType | stSpecificMask;
                          }
                          break;
                    case 108:
                          if (FCodes[0] == 1002)
                            StatementType = stExecuteBatch;
                          break;
                    case 1001:
                          if (FCodes[0] == 137)
                            StatementType = stSet;
                          break;
                    // Code 1006 yields create or drop depending on the first code; any other first
                    // code leaves the type unchanged.
                    case 1006:
                          if (FCodes[0] == 1005)
                            StatementType = stCreateDatabase;
                          else
                            if (FCodes[0] == 1009)
                              StatementType = stDropDatabase;
                          break;
                    case 1021:
                          if (FCodes[0] == 1005)
                            StatementType = stCreateDatabase;
                          break;
                    case 1023:
                          if (FCodes[0] == 1002)
                            StatementType = stStartBatch;
                          break;
                    case 1014:
                          if (FCodes[0] == 137)
                            StatementType = stSet;
                          break;
                    // A first lexeme of 135 alone yields stSavepoint; after a first code of 131
                    // the same code makes it stReleaseSavepoint.
                    case 135:
                          if (FCodes[0] == 131)
                            StatementType = stReleaseSavepoint;
                          break;
                    case 139:
                          if (FCodes[0] == 137)
                            StatementType = stStartTransaction;
                          break;
                  }
                  break;
          case 3:
                  // Third-lexeme rules check both stored codes, FCodes[0] for the first lexeme and
                  // FCodes[1] for the second.
                  switch (Code)
                  {
                    case 135:
                          if ((FCodes[1] == 138) && (FCodes[0] == 134))
                            StatementType = stRollbackToSavepoint;
                          break;
                    case 1008:
                          if ((FCodes[1] == 1022) && (FCodes[0] == 137))
                            StatementType = stSet;
                          break;
                  }
                  break;
          default:
                  break;
      }
      
      // FCodes holds two entries, so only lexemes 1 and 2 are stored; FLexemNo keeps counting, and
      // later lexemes fall to the default case.
      if ( (FLexemNo - 1) <= FCodes.Length - 1 )
        FCodes[FLexemNo - 1] = Code;
      FLexemNo = FLexemNo + 1;
    }

    /// <summary>
    /// Indicates whether statement needs to be checked.
    /// </summary>
    protected internal override bool IsSpecificSQL(int StatementType)
    {
      // True when the 0x8000 flag is set; e.g. 32869 gives true and 101 gives false.
      return (StatementType & stSpecificMask) != 0;
    }

    /// <summary>
    /// Some actions are performed before SQL statement execution.
    /// </summary>
    protected internal override void DoBeforeStatementExecute(ref string SQL, int StatementType, ref bool Omit)
    {
      // An already omitted statement is neither collected into a batch nor switched to the DDL
      // transaction.
      if (Omit) 
        return; 

      // While a batch is open, every statement except the one that runs the batch is appended and
      // omitted without running the type switch below.
      if (FInBatch && (StatementType != stExecuteBatch))
      {
        // The array grows by one per statement; the first call on an empty array gives length 1
        // with the SQL at index 0, and null counts as empty.
        int BatchCount = FBatchStatements != null ? FBatchStatements.Length : 0;
        Array.Resize(ref FBatchStatements, BatchCount + 1);
        FBatchStatements[BatchCount] = SQL;
        Omit = true;
        return;
      }

      // Every branch that handles a statement itself sets Omit, so the base class does not send
      // the text to the server.
      TLexemInfo SQLInfo = new TLexemInfo();
      TCustomDAConnection Connection;
      TDATransaction Transaction;
      TCustomDAConnection TmpConnection;
      string sDatabase = null;
      string sUsername = null;
      string sPassword = null;
      string sCredentials = null;
      string sRole = null;
      string sCS;
      
      switch (StatementType)
      {
        // Reads two non-blank lexemes, so the second one must be an identifier and is used as the
        // savepoint name.
        case stSavepoint:
              SQLInfo.SQLParser = base.GetSQLParser(SQL);
              IBCSkipLexem(ref SQLInfo);    
              IBCSkipLexem(ref SQLInfo);    
              if (SQLInfo.Code != lxIdent)
                IBCError(ref SQL, ref SQLInfo);
              TDBAccessUtils.Savepoint(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, TDAScriptUtils.UsedTransaction(TDAScriptUtils.__n0ba531029d62ee9375458ccf.__nb235c1e93c71e7796b98d39c, FOwner), SQLInfo.St);
              Omit = true;
              break;
        // Here the third non-blank lexeme is the savepoint name.
        case stReleaseSavepoint:
              SQLInfo.SQLParser = base.GetSQLParser(SQL);
              IBCSkipLexem(ref SQLInfo);
              IBCSkipLexem(ref SQLInfo);
              IBCSkipLexem(ref SQLInfo);
              if (SQLInfo.Code != lxIdent)
                IBCError(ref SQL, ref SQLInfo);
              TDBAccessUtils.ReleaseSavepoint(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, TDAScriptUtils.UsedTransaction(TDAScriptUtils.__n0ba531029d62ee9375458ccf.__nb235c1e93c71e7796b98d39c, FOwner), SQLInfo.St);
              Omit = true;
              break;
        // Here the fourth non-blank lexeme is the savepoint name.
        case stRollbackToSavepoint:
              SQLInfo.SQLParser = base.GetSQLParser(SQL);
              IBCSkipLexem(ref SQLInfo);    
              IBCSkipLexem(ref SQLInfo);    
              IBCSkipLexem(ref SQLInfo);    
              IBCSkipLexem(ref SQLInfo);    
              if (SQLInfo.Code != lxIdent)
                IBCError(ref SQL, ref SQLInfo);
              TDBAccessUtils.RollbackToSavepoint(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, TDAScriptUtils.UsedTransaction(TDAScriptUtils.__n0ba531029d62ee9375458ccf.__nb235c1e93c71e7796b98d39c, FOwner), SQLInfo.St);
              Omit = true;
              break;
        case stStartTransaction:
              TDAScriptUtils.UsedTransaction(TDAScriptUtils.__n0ba531029d62ee9375458ccf.__nb235c1e93c71e7796b98d39c, FOwner).StartTransaction();
              Omit = true;
              break;
        case stCommit:
              // Commit and rollback first start the owner's transaction if it is inactive, so the
              // call always has a transaction to end.
              if (!TDAScriptUtils.UsedTransaction(TDAScriptUtils.__n0ba531029d62ee9375458ccf.__nb235c1e93c71e7796b98d39c, FOwner).Active)
                TDAScriptUtils.UsedTransaction(TDAScriptUtils.__n0ba531029d62ee9375458ccf.__nb235c1e93c71e7796b98d39c, FOwner).StartTransaction();
              TDAScriptUtils.UsedTransaction(TDAScriptUtils.__n0ba531029d62ee9375458ccf.__nb235c1e93c71e7796b98d39c, FOwner).Commit();
              Omit = true;
              break;
        case stRollback:
              if (!TDAScriptUtils.UsedTransaction(TDAScriptUtils.__n0ba531029d62ee9375458ccf.__nb235c1e93c71e7796b98d39c, FOwner).Active)
                TDAScriptUtils.UsedTransaction(TDAScriptUtils.__n0ba531029d62ee9375458ccf.__nb235c1e93c71e7796b98d39c, FOwner).StartTransaction();
              TDAScriptUtils.UsedTransaction(TDAScriptUtils.__n0ba531029d62ee9375458ccf.__nb235c1e93c71e7796b98d39c, FOwner).Rollback();
              Omit = true;
              break;
        case stCommitRetain:
              TDBAccessUtils.CommitRetaining(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, TDAScriptUtils.UsedTransaction(TDAScriptUtils.__n0ba531029d62ee9375458ccf.__nb235c1e93c71e7796b98d39c, FOwner));
              Omit = true;
              break;
        case stRollbackRetain:
              TDBAccessUtils.RollbackRetaining(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, TDAScriptUtils.UsedTransaction(TDAScriptUtils.__n0ba531029d62ee9375458ccf.__nb235c1e93c71e7796b98d39c, FOwner));
              Omit = true;
              break;
        // The second lexeme is the database: an identifier is unquoted, a string literal is
        // dequoted on single quotes, and anything else raises an error.
        case stConnect:
              SQLInfo.SQLParser = base.GetSQLParser(SQL);
              IBCSkipLexem(ref SQLInfo);
              IBCSkipLexem(ref SQLInfo);

              if (SQLInfo.Code == lxIdent)
                sDatabase = IBCClassesUni.IBCSQLInfo.UnQuote(SQLInfo.St);
              else 
                if (SQLInfo.Code == lxString)
                  sDatabase = MemUtils._DequotedStr(SQLInfo.St, '\'');
                else
                  IBCError(ref SQL, ref SQLInfo);

              // The remaining lexemes are read as name and value pairs until lxEnd; names are
              // compared case-insensitively with USER, PASSWORD and ROLE, other names are accepted
              // and ignored, and settings not given stay null.
              while (true)
              {
                IBCSkipLexem(ref SQLInfo);
                if (SQLInfo.Code == lxEnd)
                  break;

                if (SQLInfo.Code != lxIdent)
                  IBCError(ref SQL, ref SQLInfo);

                sCS = SQLInfo.St;
                IBCSkipLexem(ref SQLInfo);
                if (SQLInfo.Code == lxIdent)
                  SQLInfo.St = IBCClassesUni.IBCSQLInfo.UnQuote(SQLInfo.St);
                else 
                  if (SQLInfo.Code == lxString)
                    SQLInfo.St = MemUtils._DequotedStr(SQLInfo.St, '\'');
                  else
                    IBCError(ref SQL, ref SQLInfo);

                if (MemUtils._SameText(sCS, "USER"))
                  sUsername = SQLInfo.St;
                else 
                  if (MemUtils._SameText(sCS, "PASSWORD"))
                    sPassword = SQLInfo.St;
                  else
                    if (MemUtils._SameText(sCS, "ROLE"))
                      sRole = SQLInfo.St;
              }

              // The connection is closed before the credentials, database and role change, then
              // opened with the new values.
              Connection = UsedConnection();
              Connection.Disconnect();
              Connection.Username = sUsername;
              Connection.Password = sPassword;
              SetDatabase(UsedConnection(), sDatabase);
              SetRole(UsedConnection(), sRole);
              Connection.Connect();
              Omit = true;
              break;
        case stReconnect:
              // Closes and reopens the connection with its current settings.
              TmpConnection = UsedConnection();
              TmpConnection.Disconnect();
              TmpConnection.Connect();
              Omit = true;
              break;
        case stSet:
              // The second non-blank lexeme picks the setting; only codes 1001, 1022 and 1014 act,
              // but the statement is omitted in every case.
              SQLInfo.SQLParser = base.GetSQLParser(SQL);
              IBCSkipLexem(ref SQLInfo);    
              IBCSkipLexem(ref SQLInfo);    
              switch (SQLInfo.Code)
              {
                    case 1001:
                          // The value is the next lexeme; any value other than ON turns AutoDDL
                          // off.
                          IBCSkipLexem(ref SQLInfo);    
                          SetAutoDDL(MemUtils._SameText(SQLInfo.St, "ON"));
                          break;
                    case 1022:
                          // One lexeme is skipped, then a number is required and parsed with
                          // StrToInt.
                          IBCSkipLexem(ref SQLInfo);    
                          IBCSkipLexem(ref SQLInfo);    
                          if (SQLInfo.Code != lxNumber)
                            IBCError(ref SQL, ref SQLInfo);
                          Connection = UsedConnection();
                          // The dialect is applied while disconnected, then Connected is set back
                          // to what it was, so a closed connection stays closed.
                          bool WasConnected = ((TCustomConnection)Connection).Connected;
                          Connection.Disconnect();
                          SetSQLDialect(UsedConnection(), SysUtils.StrToInt(SQLInfo.St));
                          ((TCustomConnection)Connection).Connected = WasConnected;
                          break;
                    case 1014:
                          IBCSkipLexem(ref SQLInfo);    
                          Connection = UsedConnection();
                          WasConnected = ((TCustomConnection)Connection).Connected;
                          Connection.Disconnect();
                          SetCharset(UsedConnection(), SQLInfo.St);
                          ((TCustomConnection)Connection).Connected = WasConnected;
                          break;
              }
              Omit = true;
              break;
        case stCreateDatabase:
              // The third non-blank lexeme is the database name.
              SQLInfo.SQLParser = base.GetSQLParser(SQL);
              IBCSkipLexem(ref SQLInfo);
              IBCSkipLexem(ref SQLInfo);
              IBCSkipLexem(ref SQLInfo);

              if (SQLInfo.Code == lxIdent)
                sDatabase = IBCClassesUni.IBCSQLInfo.UnQuote(SQLInfo.St);
              else 
                if (SQLInfo.Code == lxString)
                  sDatabase = MemUtils._DequotedStr(SQLInfo.St, '\'');
                else
                  IBCError(ref SQL, ref SQLInfo);
              // Everything after the name is concatenated into sCredentials; later lexemes come
              // straight from GetNext, so blanks are kept between them.
              IBCSkipLexem(ref SQLInfo);
              sCredentials = "";
              if (SQLInfo.Code != lxEnd)
              {
                do
                {
                  sCredentials += SQLInfo.St;
                  SQLInfo.Code = SQLInfo.SQLParser.GetNext(out SQLInfo.St);
                }
                while (SQLInfo.Code != lxEnd);
              }

              // Disconnects first so the database can be replaced before CreateDatabase runs.
              UsedConnection().Disconnect();
              SetDatabase(UsedConnection(), sDatabase);
              CreateDatabase(UsedConnection(), sCredentials);
              Omit = true;
              break;
        case stDropDatabase:
              DropDatabase(UsedConnection());
              Omit = true;
              break;
        case stDelimiterStatement:
              Omit = true;
              break;

        case stStartBatch:
          // Starting a batch discards any statements collected earlier.
          FInBatch = true;
          FBatchStatements = new String[] {};
          Omit = true;
          break;

        case stExecuteBatch:
          // WasStarted records whether this branch opened the transaction: only then is it rolled
          // back on failure or fully committed on success, while a transaction already open gets a
          // commit retaining.
          bool WasStarted;
          Transaction = TDAScriptUtils.UsedTransaction(TDAScriptUtils.__n0ba531029d62ee9375458ccf.__nb235c1e93c71e7796b98d39c, FOwner);
          if (!Transaction.Active)
          {
            Transaction.StartTransaction();
            WasStarted = true;
          }
          else
            WasStarted = false;

          try
          {
            (TDBAccessUtils.GetICommand(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, base.GetCommand()) as TGDSCommand).ExecuteBatch(FBatchStatements);
          }
          catch (System.Exception)
          {
            if (WasStarted && Transaction.Active)
              Transaction.Rollback();
            FInBatch = false;
            FBatchStatements = new String[] {};
            throw;
          }

          // Without AutoCommit on the owner, nothing is committed here.
          if (FOwner.AutoCommit)
            if (WasStarted)
              Transaction.Commit();
            else
              TDBAccessUtils.CommitRetaining(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, Transaction);
          
          FInBatch = false;
          FBatchStatements = new String[] {};
          Omit = true;
          break;
      }

      // DDL is switched onto FDDLTransaction only when AutoDDL is on and no batch is being
      // collected; DoAfterStatementExecute tests the same condition before restoring, so the two
      // must stay in step.
      if (FAutoDDL && !FInBatch && 
          ((StatementType & ~stSpecificMask) == stDDL))
      {
        // The owner's DataSet is cleared and the command's transaction replaced while DDL runs;
        // the finally block in DoAfterStatementExecute restores both.
        FStoredDataSet = FOwner.DataSet;
        FOwner.DataSet = null;
        FStoredTransaction = TDBAccessUtils.UsedTransaction(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, base.GetCommand());
        TDBAccessUtils.SetTransaction(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, base.GetCommand(), FDDLTransaction);
      }
    }

    /// <summary>
    /// Some actions are performed after SQL statement execution.
    /// </summary>
    protected internal override void DoAfterStatementExecute(ref string SQL, int StatementType)
    {
      // The DDL transaction is committed here only when the owner is not in AutoCommit mode;
      // the saved data set and transaction are put back in either case.
      if (FAutoDDL && !FInBatch && 
        ((StatementType & ~stSpecificMask) == stDDL))
      {
        // If the commit fails, the DDL transaction is rolled back if still active and the error is
        // rethrown, while finally restores the saved state either way.
        try
        {
          if (!FOwner.AutoCommit)
            FDDLTransaction.Commit();
        }
        catch (System.Exception)
        {
          if (FDDLTransaction.Active)
            FDDLTransaction.Rollback();

          throw;
        }
        finally
        {
          FOwner.DataSet = FStoredDataSet;
          TDBAccessUtils.SetTransaction(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, base.GetCommand(), FStoredTransaction);
        }
      }

      // The base class runs only after the saved data set and transaction are back.
      base.DoAfterStatementExecute(ref SQL, StatementType);
    }
    
    public TCustomIBCScriptProcessor (TDAScript Owner)
      : base(Owner)      
    {
      // AutoDDL starts on, and FCodes is sized for two lexemes to match the bound check in
      // CheckLexem.
      FAutoDDL = true;
      FCodes = new int[2];
    }

    public override void Destroy()
    {
      // The Disposed_ flag turns a repeated Destroy into a no-op.
      if (!Disposed_)
      {
        FDDLTransaction.Free();
        
        base.Destroy();

        Disposed_ = true;
      }
    }

    /// <summary>
    /// Reports true for prAutoDDL, whose value is converted with Convert.ToBoolean; other ids go to
    /// the base class and its result is returned.
    /// </summary>
    public override bool SetProp(int Prop, [In, Variant] object Value)
    {
      bool Result = true;

      switch (Prop)
      {
        case prAutoDDL:
              FAutoDDL = Convert.ToBoolean(Value);
              break;
        default:
              Result = base.SetProp(Prop, Value);
              break;
      }

      return Result;
    }

    private static void IBCSkipLexem(ref TLexemInfo SQLInfo)
    {
      // Reads lexemes until one is not blank; comments are returned as is, and at the end lxEnd
      // comes back so callers can stop.
      do
      {
        SQLInfo.Code = SQLInfo.SQLParser.GetNext(out SQLInfo.St);
      }
      while (SQLInfo.Code == lxBlank && SQLInfo.Code != lxEnd);
    }

    private static void IBCError(ref string SQL, ref TLexemInfo SQLInfo)
    {
      // Position is the parser position plus one minus the lexeme length; e.g. CurrPos() of 10
      // after a four-character lexeme gives 10 + 1 - 4 = 7, and a null lexeme counts as length 0.
      long Position = SQLInfo.SQLParser.CurrPos() + 1L - (SQLInfo.St != null ? SQLInfo.St.Length : 0);
      // Always throws; the message carries the lexeme text, its position and the whole statement.
      throw new System.Exception(SysUtils.Format(DAConsts.SInvalidLexem, new object[] { SQLInfo.St, Position, SQL }));
    }
  }
}
