/*
 * Holds table-change items on top of TCustomNotifyChanges: CreateItem turns one OCI change
 * descriptor into a TNotifyTableChange, and the read-only Changes indexer hands stored items back
 * typed.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;

namespace Devart.Odac
{
  /// <summary>
  /// Typed view of table-change items; each item is built from an OCI change descriptor.
  /// </summary>
  [TUnitName("Devart.Odac.OraClassesUni")]
  public class TNotifyTableChanges : TCustomNotifyChanges
  {
    internal TNotifyTableChange GetChanges(Int32 Index)
    {
      // The as cast gives null instead of an exception when the stored item is of another type; an
      // index out of range is left to FItems to report.
      return FItems[Index] as TNotifyTableChange;
    }

    protected internal override Object CreateItem(IntPtr ChangeDescriptor)
    {
      return new TNotifyTableChange(ChangeDescriptor);
    }

    [IndexerName("Changes")] [Browsable(false)]
    public TNotifyTableChange this[Int32 Index]
    {
      get {
        TNotifyTableChange result = GetChanges(Index);
        return result;
      }
    }

    public TNotifyTableChanges(IntPtr OCIColl)
      : base(OCIColl)
    {
    }
  }
}
