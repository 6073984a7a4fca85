/*
 * Gives TOraClassesUtils a set of class-inspection and dispatch members that each pass straight
 * through to TObjectHelper. The static members marked TMethod(4u) receive the target as an
 * explicit Self argument. The instance members pass the object itself instead. InternalUnPrepare
 * forwards to the given TOCIRecordSet, so any work it does lives in
 * TOCIRecordSet.InternalUnPrepare.
 */
using System;
using System.Data.Common;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Borland.Delphi;
using Borland.Delphi.Runtime;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Interfaces;
using Devart.Dac;
using Devart.Dac.Units;
using Devart.Odac;
using Devart.Odac.Units;

namespace Devart.Odac
{
  [TUnitName(@"Devart.Odac.OraClassesUni")]
  public partial class TOraClassesUtils
  {
    /// <summary>
    /// Takes the record set explicitly, so callers can unprepare any TOCIRecordSet without holding
    /// one of these objects.
    /// </summary>
    [TMethod(4u)]
    public static void InternalUnPrepare(mc Self, TOCIRecordSet Obj)
    {
      Obj.InternalUnPrepare();
    }
    public void Free()
    {
      TObjectHelper.Free(this);
    }
    [return: TAliasType(typeof(TClassRec))]
    public TClassRec ClassType()
    {
      return TObjectHelper.ClassType(this);
    }
    [TMethod(4u)]
    public static string ClassName(mc Self)
    {
      return TObjectHelper.ClassName(Self);
    }
    [TMethod(4u)]
    public static bool ClassNameIs(mc Self, [In] string Name)
    {
      return TObjectHelper.ClassNameIs(Self, Name);
    }
    [TMethod(4u)]
    [return: TAliasType(typeof(TClassRec))]
    public static TClassRec ClassParent(mc Self)
    {
      return TObjectHelper.ClassParent(Self);
    }
    [TMethod(4u)]
    public static Type ClassInfo(mc Self)
    {
      return TObjectHelper.ClassInfo(Self);
    }
    [TMethod(4u)]
    public static bool InheritsFrom(mc Self, TClassRec AClass)
    {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }
    [TMethod(4u)]
    public static MemberInfo MethodAddress(mc Self, [In] string AName)
    {
      return TObjectHelper.MethodAddress(Self, AName);
    }
    [TMethod(4u)]
    public static string MethodName(mc Self, MemberInfo ACode)
    {
      return TObjectHelper.MethodName(Self, ACode);
    }
    /// <summary>
    /// Instance members such as this one, Free, ClassType and Dispatch pass this rather than a Self
    /// argument, so they describe the TOraClassesUtils object itself.
    /// </summary>
    public object FieldAddress([In] string AName)
    {
      return TObjectHelper.FieldAddress(this, AName);
    }
    public void Dispatch(ref object Message)
    {
      TObjectHelper.Dispatch(this, ref Message);
    }
    public TOraClassesUtils()
    {
    }
  }
}
