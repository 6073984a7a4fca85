/*
 * Adapts the shared script processor to SQL Server scripts. A three-slot window holds the latest
 * significant lexem codes. ExecuteNext clears it before each statement, and CheckLexem shifts it
 * as lexems arrive. This lets CheckLexem spot a statement that opens a block, or that creates or
 * alters a procedure, function or trigger. Such a statement is typed stPLSQLCompiler, and
 * CanOptimize then refuses it. A USE lexem makes GetReady report true.
 */
using System;
using Borland.Delphi;
using Borland.Vcl;
using Devart.Dac;
using TSQLParserClass = Devart.Dac.TSQLParser.MetaTSQLParser;
using Borland.Delphi.Units;
using Devart.Sdac.Units;

#pragma warning disable 1591

namespace Devart.Sdac
{
  /// <include file='Doc/Devart.Sdac.TMSScriptProcessor.xml' path='doc/class[@name="TMSScriptProcessor"]/*'/>
  [TUnitName("Devart.Sdac.MSScriptProcessorUni")]
  public partial class TMSScriptProcessor: TDAScriptProcessor
  {
    /// <summary>
    /// Holds the oldest code in slot 0 and the newest in slot 2. A slot still holding 0 means fewer
    /// significant lexems than slots have been seen since the last reset.
    /// </summary>
    internal int[] FCodes;
    
    protected internal override bool ExecuteNext()
    {
      int I = 0;

      // Zeroes the window before the base class runs the next statement, so lexems from the
      // previous statement cannot complete a CREATE or ALTER match.
      for (int Index = I; Index <= this.FCodes.Length - 1; Index++)
        FCodes[Index] = 0;

      bool Result = base.ExecuteNext();

      return Result;
    }

    protected internal override TSQLParserClass GetParserClass()
    {
      TSQLParserClass Result = TMSParser.ho.adv;

      return Result;
    }

    protected internal override void CheckLexem(int Code, ref int StatementType, ref bool Omit)
    {
      // EXEC and EXECUTE are left out of the window, so "EXEC sp" cannot look like a CREATE or
      // ALTER prefix; so are blanks and comments, so "CREATE /* x */ PROCEDURE" still matches.
      if ((Code != (int)TMSLexem.sExec) && (Code != (int)TMSLexem.sExecute) && (Code != TParser.lcBlank) && (Code != TParser.lcComment))
      {
        int j = 0;
        // Shifts the window left by one and stores the newest code in slot 2. For example, for
        // "CREATE PROCEDURE p" the window goes from [0,0,CREATE] to [0,CREATE,PROCEDURE], which
        // matches below because slot 0 is still 0.
        for (int Index = j; Index <= this.FCodes.Length - 1 - 1; Index++)
          FCodes[Index] = FCodes[Index + 1];

        FCodes[2] = Code;

        // Applies only while the delimiter is ";". BEGIN or DECLARE marks the statement wherever
        // it appears. PROCEDURE, FUNCTION or TRIGGER counts only directly after a CREATE or ALTER
        // that was the statement's first significant lexem.
        if (String.CompareOrdinal(FCurrDelimiter, ";") == 0)
          if ((FCodes[2] == (int)TMSLexem.sBegin) || (FCodes[2] == (int)TMSLexem.sDeclare) ||
            ((FCodes[2] == (int)TMSLexem.sProcedure) || (FCodes[2] == (int)TMSLexem.sFunction) || (FCodes[2] == (int)TMSLexem.sTrigger)) &&
            ((FCodes[1] == (int)TMSLexem.sCreate) && (FCodes[0] == 0) || (FCodes[1] == (int)TMSLexem.sAlter) && (FCodes[0] == 0)))
            StatementType = stPLSQLCompiler;
      }
    }

    protected internal override bool GetReady(int Code)
    {
      bool Result = Code == (int)TMSLexem.sUse;

      return Result;
    }

    protected internal override bool CanOptimize(string SQL, int StatementType)
    {
      // A statement typed stPLSQLCompiler in CheckLexem is never optimized, whatever the base
      // class decides.
      bool Result = (StatementType != stPLSQLCompiler) && (base.CanOptimize(SQL, StatementType));

      return Result;
    }

    public TMSScriptProcessor(TDAScript Owner): base(Owner) 
    {
      this.FCodes = new int[3];
    }

    public override void Destroy()
    {
      // The Disposed_ flag makes a second Destroy call do nothing.
      if (!this.Disposed_)
      {
        this.FCodes = new int[0];
        base.Destroy();
        this.Disposed_ = true;
      }
    }
  }
}
