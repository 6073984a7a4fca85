/*
 * Declares delegate signatures for Oracle Call Interface entry points and callbacks, plus enums
 * for change-notification operations, call styles and Oracle home choice. The _OCI delegates model
 * calls made into the client library. The TOCICallback, TOCISubscriptionNotify and TGet...Ref
 * delegates model code the library calls back. Four callback types are tagged Cdecl so that a
 * function pointer made from them matches the native convention. A delegate handed out as a
 * pointer must stay referenced for as long as the library may call it. Three ordinal enums have a
 * flags twin in which each flag is 1 shifted left by the ordinal.
 */
namespace Devart.Odac {
    #pragma warning disable 1591
    
    
    /// <summary>
    /// AttrGet and AttrSet come in two forms with the same native shape. Form 1 passes the
    /// attribute as a raw pointer for any type. Form 2 passes ref int, so a 32-bit attribute can be
    /// read or written without allocating unmanaged memory.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCIAttrGet1(nint trgthndlp, uint trghndltyp, nint attributep, nint sizep, uint attrtype, nint errhp);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCIAttrGet2(nint trgthndlp, uint trghndltyp, ref int attributep, nint sizep, uint attrtype, nint errhp);

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCIAttrSet1(nint trgthndlp, uint trghndltyp, nint attributep, uint size, uint attrtype, nint errhp);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCIAttrSet2(nint trgthndlp, uint trghndltyp, ref int attributep, uint size, uint attrtype, nint errhp);

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCIBindArrayOfStruct(nint bindp, nint errhp, uint pvskip, uint indskip, uint alskip, uint rcskip);
    
    /// <summary>
    /// bindpp is ref so the callee can write the new bind handle back. The placeholder goes as a
    /// pointer with an explicit placeh_len, and valuep, indp, alenp and rcodep must remain valid
    /// until the statement executes.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCIBindByName(nint stmtp, ref nint bindpp, nint errhp, nint placeholder, int placeh_len, nint valuep, int value_sz, ushort dty, nint indp, nint alenp, nint rcodep, uint maxarr_len, nint curelep, uint mode);

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCIBindByPos(nint stmtp, ref nint bindpp, nint errhp, uint position, nint valuep, int value_sz, ushort dty, nint indp, nint alenp, nint rcodep, uint maxarr_len, nint curelep, uint mode);

    /// <summary>
    /// icbfp and ocbfp are function pointers with the shapes of TOCICallbackInBind and
    /// TOCICallbackOutBind, and ictxp and octxp are the contexts handed back to them.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCIBindDynamic(nint bindp, nint errhp, nint ictxp, nint icbfp, nint octxp, nint ocbfp);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCIBindObject(nint bindp, nint errhp, nint otype, nint pgvpp, nint pvszsp, nint indpp, nint indszp);

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCIBreak(nint hndlp, nint errhp);

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCICacheFlush(nint env, nint err, nint svc, nint context, TGetFlushRef get, ref nint @ref);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCICacheFree(nint env, nint err, nint svc);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCICacheRefresh(nint env, nint err, nint svc, int option, nint context, TGetRefreshRef get, ref nint @ref);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCICacheUnmark(nint env, nint err, nint svc);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCICacheUnpin(nint env, nint err, nint svc);

    /// <summary>
    /// Each version part is an out slot written through ref int; the int returned is separate from
    /// them.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCIClientVersion(ref int major_version, ref int minor_version, ref int update_num, ref int patch_num, ref int port_update_num);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCICollAppend(nint env, nint err, nint elem, nint elemind, nint coll);

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCICollAssign(nint env, nint err, nint rhs, nint lhs);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCICollAssignElem(nint env, nint err, int index, nint elem, nint elemind, nint coll);

    /// <summary>
    /// exists, elem and elemind are ref, so the callee writes whether index held an element and
    /// pointers to that element and its indicator.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCICollGetElem(nint env, nint err, nint coll, int index, ref int exists, ref nint elem, ref nint elemind);

    /// <summary>
    /// Takes no error handle and returns its result directly as the int, rather than through a ref
    /// parameter like _OCICollSize.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCICollMax(nint env, nint coll);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCICollSize(nint env, nint err, nint coll, ref int size);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCICollTrim(nint env, nint err, int trim_num, nint coll);

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int _OCIDOMFree(nint errhp, nint domdoc);

    
    /// <summary>
    /// The subrange attribute ties this enum to ordinals 0 to 2 of TChangeNotifyOperation, so its
    /// three members have the same values there.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    [Borland.Delphi.TSubrangeAttribute()]
    [Borland.Delphi.TUInt32SubrangeAttribute(0u, 2u, typeof(TChangeNotifyOperation))]
    public enum TChangeNotifyDMLOperation : byte {
        
        cnoInsert,
        
        cnoUpdate,
        
        cnoDelete,
    }
    
    /// <summary>
    /// Flags version of the DML subrange, where each flag is 1 &lt;&lt; ordinal: cnoDelete has
    /// ordinal 2 and so flag 4, and 0 is the empty set.
    /// </summary>
    [System.FlagsAttribute()]
    [System.Serializable()]
    [Borland.Delphi.TSetElementTypeAttribute(typeof(TChangeNotifyDMLOperation))]
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public enum TChangeNotifyDMLOperations : byte {
        
        cnoInsert = 1,
        
        cnoUpdate = 2,
        
        cnoDelete = 4,
    }

    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public enum TChangeNotifyOperation : byte {
        
        cnoInsert,
        
        cnoUpdate,
        
        cnoDelete,
        
        cnoAllRows,
        
        cnoAlter,
        
        cnoDrop,
    }
    
    /// <summary>
    /// Same layout for all six operations. cnoDrop at ordinal 5 becomes 32, so the full set is 63
    /// and still fits the byte backing.
    /// </summary>
    [System.FlagsAttribute()]
    [System.Serializable()]
    [Borland.Delphi.TSetElementTypeAttribute(typeof(TChangeNotifyOperation))]
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public enum TChangeNotifyOperations : byte {
        
        cnoInsert = 1,
        
        cnoUpdate = 2,
        
        cnoDelete = 4,
        
        cnoAllRows = 8,
        
        cnoAlter = 16,
        
        cnoDrop = 32,
    }

    /// <summary>
    /// The ref buffer, length, piece, indicator and return-code slots let the callback hand the
    /// library fresh storage for iteration iter; piecep is a single byte.
    /// </summary>
    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int TOCICallbackDefine(nint octxp, nint defnp, uint iter, ref nint bufpp, ref nint alenpp, ref byte piecep, ref nint indpp, ref nint rcodep);

    /// <summary>
    /// Carries no calling-convention attribute, so a function pointer made from it uses the
    /// platform default rather than Cdecl.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int TOCICallbackFailover(nint svchp, nint envhp, nint fo_ctx, uint fo_type, uint fo_event);

    /// <summary>
    /// Writes through bufpp, alenp, piecep and indpp supply the data for iteration iter and array
    /// element index.
    /// </summary>
    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int TOCICallbackInBind(nint ictxp, nint bindp, uint iter, uint index, ref nint bufpp, ref uint alenp, ref byte piecep, ref nint indpp);

    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int TOCICallbackOutBind(nint octxp, nint bindp, uint iter, uint index, ref nint bufpp, ref nint alenpp, ref byte piecep, ref nint indpp, ref nint rcodepp);

    /// <summary>
    /// The payload arrives as a pointer plus an iPayloadLen byte count, so its contents must be
    /// read through the pointer rather than as a managed array.
    /// </summary>
    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate int TOCISubscriptionNotify(nint pCtx, nint pSubscrHp, nint pPayload, uint iPayloadLen, nint pDescriptor, uint iMode);
    
    /// <summary>
    /// TGetFlushRef and TGetRefreshRef are the get parameters of _OCICacheFlush and
    /// _OCICacheRefresh, and each returns an object reference as nint.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate nint TGetFlushRef(nint context, nint last);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public delegate nint TGetRefreshRef(nint context);
    
    /// <summary>
    /// Flags are 1 &lt;&lt; TOCICallStyle ordinal, so None is 1 rather than 0. A value of 0 is an
    /// empty set, which differs from a set holding None.
    /// </summary>
    [System.FlagsAttribute()]
    [System.Serializable()]
    [Borland.Delphi.TSetElementTypeAttribute(typeof(TOCICallStyle))]
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public enum TOCICallStyleSet : byte {
        
        None = 1,
        
        OCI73 = 2,
        
        OCI80 = 4,
    }
    
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public enum TOCICallStyle : byte {
        
        None,
        
        OCI73,
        
        OCI80,
    }
    
    /// <summary>
    /// ohDefault takes ordinal 0, so ohHomeN has the value N + 1 (ohHome3 is 4), and a home index
    /// taken straight from the value would be off by one.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraCallUni")]
    public enum TOracleHome : byte {
        
        ohDefault,
        
        ohHome0,
        
        ohHome1,
        
        ohHome2,
        
        ohHome3,
        
        ohHome4,

        ohHome5,
    }

    #pragma warning restore 1591
}
