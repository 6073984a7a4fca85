/*
 * Rewrites portable DATEADD and DATEDIFF calls as Oracle SQL text and passes every other function
 * to the base formatter. The constructor loads the Oracle function and macro tables. Both date
 * helpers take the datepart, a value and a date as strings. They check the argument count and
 * lowercase the datepart. They splice the other arguments into the result verbatim and throw on an
 * unknown datepart.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.Consts;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Types;
using Borland.Vcl.Consts;
using Borland.Vcl.Units;
using Devart.Dac.Units;
using Devart.UniDac.Units;
using Devart.UniDac.Oracle.Units;


namespace Devart.UniDac.Oracle
{
  [Borland.Delphi.TUnitNameAttribute("Devart.UniDac.Oracle.OracleUniProvider")]
  public partial class TOraSqlFormatter : TUniSqlFormatter
  {
    /// <summary>
    /// The name is uppercased before comparing, so "dateadd" and "DateAdd" reach the same branch.
    /// </summary>
    protected internal override string GetFunction([System.Runtime.InteropServices.InAttribute]  string FunctionName, [System.Runtime.InteropServices.InAttribute]  string[] Params)
    {
      string Result;
      if (string.CompareOrdinal(MemUtils._UpperCase(FunctionName), "DATEADD") == 0)
        Result = this.GetDateAdd(Params);
      else
        if (string.CompareOrdinal(MemUtils._UpperCase(FunctionName), "DATEDIFF") == 0)
          Result = this.GetDateDiff(Params);
        else
          Result = base.GetFunction(FunctionName, Params);
      return Result;
    }

    protected internal string GetDateAdd([System.Runtime.InteropServices.InAttribute]  string[] Params)
    {
      string Result;
      string Part, cValue, cDate;
      // A null array counts as zero arguments and is rejected like any count other than three.
      if (((Params != null) ? Params.Length : 0) != 3)
      {
        throw new System.Exception(SysUtils.Format(UniConsts.SWrongArgCnt, new object[1] { "DATEADD" }));
      }
      Part = SysUtils.LowerCase(Params[0]);
      cValue = Params[1];
      cDate = Params[2];
      // Years and months use ADD_MONTHS, and years are multiplied by 12. Smaller units rely on
      // Oracle date plus number adding days, so they are divided into fractions of a day. For
      // example, DATEADD(hour, 6, d) becomes "d + (6)/24".
      if (string.CompareOrdinal(Part, "year") == 0)
        Result = (" ADD_MONTHS(" + cDate + ", (" + cValue + ")*12)");
      else
        if (string.CompareOrdinal(Part, "month") == 0)
          Result = (" ADD_MONTHS(" + cDate + ", " + cValue + ")");
        else
          if (string.CompareOrdinal(Part, "day") == 0)
            Result = (cDate + " + " + cValue);
          else
            if (string.CompareOrdinal(Part, "hour") == 0)
              Result = (cDate + " + (" + cValue + ")/24");
            else
              if (string.CompareOrdinal(Part, "minute") == 0)
                Result = (cDate + " + (" + cValue + ")/1440");
              else
                if (string.CompareOrdinal(Part, "second") == 0)
                  Result = (cDate + " + (" + cValue + ")/86400");
                else
                  if (string.CompareOrdinal(Part, "millisecond") == 0)
                    Result = (cDate + " + (" + cValue + ")/86400000");
                  else
                  {
                    throw new System.Exception(SysUtils.Format(UniConsts.SUnknownDatepart, new object[1] { Part }));
                  }
      return Result;
    }

    /// <summary>
    /// The second argument is the start and the third the end; the result is end minus start in the
    /// given unit.
    /// </summary>
    protected internal string GetDateDiff([System.Runtime.InteropServices.InAttribute]  string[] Params)
    {
      string Result;
      string Part, cValue, cDate;
      if (((Params != null) ? Params.Length : 0) != 3)
      {
        throw new System.Exception(SysUtils.Format(UniConsts.SWrongArgCnt, new object[1] { "DATEDIFF" }));
      }
      Part = SysUtils.LowerCase(Params[0]);
      cValue = Params[1];
      cDate = Params[2];
      // Year and month differences count calendar months from the YEAR and MONTH fields, ignoring
      // days. Year floors months divided by 12: a start in month 11 and an end in month 2 of the
      // next year gives 1*12 + 2 - 11 = 3 months, which is 0 years.
      if (string.CompareOrdinal(Part, "year") == 0)
        Result = SysUtils.Format("FLOOR(((EXTRACT(YEAR FROM %1:s) - EXTRACT(YEAR FROM %0:s))*12 + " + "EXTRACT(MONTH FROM %1:s) - EXTRACT(MONTH FROM %0:s))/12)", new object[2] { cValue, cDate });
      else
        if (string.CompareOrdinal(Part, "month") == 0)
          Result = SysUtils.Format("(EXTRACT(YEAR FROM %1:s) - EXTRACT(YEAR FROM %0:s))*12 + EXTRACT(MONTH FROM %1:s) " + "- EXTRACT(MONTH FROM %0:s)", new object[2] { cValue, cDate });
        else
          if (string.CompareOrdinal(Part, "day") == 0)
            Result = ("FLOOR(" + cDate + " - " + cValue + ")");
          else
            if (string.CompareOrdinal(Part, "hour") == 0)
              Result = ("(" + cDate + " - " + cValue + ")*24");
            else
              if (string.CompareOrdinal(Part, "minute") == 0)
                Result = ("(" + cDate + " - " + cValue + ")*1440");
              else
                if (string.CompareOrdinal(Part, "second") == 0)
                  Result = ("(" + cDate + " - " + cValue + ")*86400");
                else
                  if (string.CompareOrdinal(Part, "millisecond") == 0)
                    Result = ("(" + cDate + " - " + cValue + ")*86400000");
                  else
                  {
                    throw new System.Exception(SysUtils.Format(UniConsts.SUnknownDatepart, new object[1] { Part }));
                  }
      return Result;
    }

    /// <summary>
    /// Uses the Oracle function and macro tables from OracleUniProvider.
    /// </summary>
    public TOraSqlFormatter()
    {
      this.FFunctions = OracleUniProvider.OraFunctions;
      this.FPredefinedMacros = OracleUniProvider.OraMacros;
    }
  }
}
