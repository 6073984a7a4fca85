// Records the SQL Server provider's command and record set pass between their steps (the frames of
// Delphi's nested procedures, and the accessor data of an OLE DB rowset or command): which fields
// each accessor block binds, the row being read or written, the parameter bindings of an execute.
namespace Devart.Sdac
{
    using System;
    using Borland.Vcl;
    using Devart.Dac;

    /// <summary>The accessor of a command's parameters: the bindings and the DBPARAMS of Execute.</summary>
    public struct TParamsAccessorData
    {
        public IAccessor Accessor;
        public DBPARAMS ExecuteParams;
        public DBBINDING[] rgBindings;
    }

    /// <summary>One accessor of a rowset: its kind, its handle and the fields it binds.</summary>
    public struct TAccessorBlock
    {
        public TAccessorBlockType BlockType;
        public uint hAcc;
        public int BlobFieldNum;
        public int[] FieldNums;
    }

    /// <summary>The accessors a record set reads its rows through.</summary>
    public struct TFetchAccessorData
    {
        public TAccessorBlock[] AccessorBlocks;
    }

    /// <summary>Choosing the accessor block of a field.</summary>
    public struct TAccessorBlockInfo
    {
        public bool UseIRowsetUpdate;
    }

    /// <summary>A row being written to the rowset: is it new, and the streams handed for its blobs.</summary>
    public struct TPostData
    {
        public bool IsAppend;
        public TList StreamList;
    }

    /// <summary>Writing a record buffer's values to the rowset's row.</summary>
    public struct TSetDataInfo
    {
        public IntPtr pRec;
        public int FetchBlockOffset;
    }

    /// <summary>Reading a rowset's row into a record buffer.</summary>
    public struct TGetDataInfo
    {
        public IntPtr pRec;
        public uint Row;
        public int FetchBlockOffset;
    }

    /// <summary>One fetch: its direction and the bookmark state before it.</summary>
    public struct TFetchInfo
    {
        public bool FetchBack;
        public bool OldFetchFromBookmark;
        public IntPtr pRec;
        public int FetchBlockOffset;
    }

    /// <summary>A column's description being turned into a field: the field and its OLE DB flags.</summary>
    public struct TFieldMetaInfo
    {
        public TOLEDBFieldDesc Field;
        public bool IsAutoIncrement;
        public uint dwFlags;
    }

    /// <summary>Where the fields of a result are described: its rowset (or command) object.</summary>
    public struct TFieldDescsSource
    {
        public object IUnk;
    }

    /// <summary>Reading the columns rowset that describes a result's columns.</summary>
    public struct TColumnsRowsetInfo
    {
        public TOLEDBRecordSet ColumnsMetaInfo;
        public IntPtr RecBuf;
    }
}
