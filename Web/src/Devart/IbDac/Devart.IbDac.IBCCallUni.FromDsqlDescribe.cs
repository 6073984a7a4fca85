/*
 * Declares managed delegate signatures for the client library's DSQL, blob, event, service,
 * transaction and version calls, so that a native entry point can be wrapped as a callable
 * delegate and invoked with handles held as nint. None of these delegates carries
 * UnmanagedFunctionPointerAttribute. A delegate built from one of them with
 * Marshal.GetDelegateForFunctionPointer therefore uses the platform default convention (stdcall on
 * 32-bit Windows), unlike the Cdecl-tagged callbacks in the Oracle declarations. Handle and buffer
 * parameters are plain pointer-sized values: the caller allocates, fills and frees the memory
 * behind them, and nothing here tracks its lifetime. Many take a status vector first, which the
 * callee fills on error.
 */
namespace Devart.IbDac {
    #pragma warning disable 1591
    
    
    /// <summary>
    /// Describe and describe_bind share one shape. xsqlda points at a caller-allocated descriptor
    /// that the call fills with output or input column descriptions, and dialect is passed through
    /// as a ushort beside the statement handle.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_dsql_describe(nint status_vector, nint stmt_handle, ushort dialect, nint xsqlda);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_dsql_describe_bind(nint status_vector, nint stmt_handle, ushort dialect, nint xsqlda);
    
    /// <summary>
    /// Arguments named isc_argN are positional only, so their order and widths (ushort against
    /// nint) must match the native prototype exactly; marshaling checks neither count nor meaning.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_dsql_exec_immed3_m(nint status_vector, nint db_handle, nint tran_handle, ushort isc_arg4, nint isc_arg5, ushort isc_arg6, ushort isc_arg7, nint isc_arg8, ushort isc_arg9, ushort isc_arg10, nint isc_arg11, ushort isc_arg12, nint isc_arg13, ushort isc_arg14, ushort isc_arg15, nint isc_arg16);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_dsql_execute(nint status_vector, nint tran_handle, nint stmt_handle, ushort dialect, nint xsqlda);
    
    /// <summary>
    /// Separate input and output descriptors let one call both send parameters and receive a result
    /// row, where Tisc_dsql_execute has only one descriptor.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_dsql_execute2(nint status_vector, nint tran_handle, nint stmt_handle, ushort dialect, nint in_xsqlda, nint out_xsqlda);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_dsql_execute2_m(nint status_vector, nint tran_handle, nint statement_handle, ushort isc_arg4, nint isc_arg5, ushort isc_arg6, ushort isc_arg7, nint isc_arg8, ushort isc_arg9, nint isc_arg10, ushort isc_arg11, ushort isc_arg12, nint isc_arg13);
    
    /// <summary>
    /// The SQL text goes as a pointer plus an explicit ushort length, so it is limited to 65535
    /// bytes and its buffer must stay valid for the whole call.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_dsql_execute_immediate(nint status_vector, nint db_handle, nint tran_handle, ushort length, nint statement, ushort dialect, nint xsqlda);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_dsql_fetch(nint status_vector, nint stmt_handle, ushort dialect, nint xsqlda);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_dsql_fetch_m(nint status_vector, nint statement_handle, ushort isc_arg3, nint isc_arg4, ushort isc_arg5, ushort isc_arg6, nint isc_arg7);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_dsql_free_statement(nint status_vector, nint stmt_handle, ushort options);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_dsql_insert_m(nint status_vector, nint statement_handle, ushort isc_arg3, nint isc_arg4, ushort isc_arg5, ushort isc_arg6, nint isc_arg7);

    /// <summary>
    /// Unlike execute_immediate, the statement is a byte[], which the marshaler passes as a pointer
    /// to the array's data. length should be the byte count of the encoded text, at most 65535
    /// because it is a ushort.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_dsql_prepare(nint status_vector, nint tran_handle, nint stmt_handle, ushort length, byte[] statement, ushort dialect, nint xsqlda);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_dsql_prepare_m(nint status_vector, nint tran_handle, nint statement_handle, ushort isc_arg4, nint isc_arg5, ushort isc_arg6, ushort isc_arg7, nint isc_arg8, ushort isc_arg9, nint isc_arg10);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_dsql_set_cursor_name(nint status_vector, nint stmt_handle, nint cursor_name, ushort _type);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_dsql_sql_info(nint status_vector, nint stmt_handle, short item_length, nint items, short buffer_length, nint buffer);
    
    /// <summary>
    /// Tib_xmlda is passed by ref, so whatever the callee writes into the structure is visible to
    /// the caller after return, for both buffered and unbuffered XML fetch.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_dsql_xml_buffer_fetch(nint status, nint stmt, nint buffer, int buffer_size, ushort da_version, nint sqlda, ref Tib_xmlda ib_xmlda);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_dsql_xml_fetch(nint status, nint stmt, ushort da_version, nint sqlda, ref Tib_xmlda ib_xmlda);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_dsql_xml_fetch_all(nint status, nint stmt, ushort da_version, nint sqlda, ref Tib_xmlda ib_xmlda);

    /// <summary>
    /// The encode delegates read TCTimeStructure by ref and write the result through ib_date or
    /// ib_time, which must point at memory the caller has sized for the native date or time value.
    /// They return void, so no status comes back.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate void Tisc_encode_date(ref TCTimeStructure tm_date, nint ib_date);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate void Tisc_encode_sql_date(ref TCTimeStructure tm_date, nint ib_date);

    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate void Tisc_encode_sql_time(ref TCTimeStructure tm_date, nint ib_time);
    
    /// <summary>
    /// The event list is fixed here at fifteen pointers; id_count says how many of them the callee
    /// reads. Both buffers come back through ref parameters and are the ones Tisc_event_counts
    /// takes.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_event_block(ref nint event_buffer, ref nint result_buffer, ushort id_count, nint event_1, nint event_2, nint event_3, nint event_4, nint event_5, nint event_6, nint event_7, nint event_8, nint event_9, nint event_10, nint event_11, nint event_12, nint event_13, nint event_14, nint event_15);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate void Tisc_event_counts(nint status_vector, short buffer_length, nint event_buffer, nint result_buffer);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_free(nint Buffer);

    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_get_client_major_version();
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_get_client_minor_version();
    
    /// <summary>
    /// Unlike the major and minor getters, the full version comes back as text written into a
    /// caller-supplied buffer with no length argument, so the buffer has to be large enough before
    /// the call.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate void Tisc_get_client_version(nint buffer);
    
    /// <summary>
    /// actual_seg_length points at a slot the callee sets to the bytes really read, which can be
    /// fewer than seg_buffer_length.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_get_segment(nint status_vector, nint blob_handle, nint actual_seg_length, ushort seg_buffer_length, nint seg_buffer);



    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_interprete(nint buffer, nint status_vector);

    /// <summary>
    /// The blob parameter block is a byte[] with a separate short length, and that length must
    /// agree with the bytes of the array that are meant to be read.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_open_blob2(nint status_vector, nint db_handle, nint tran_handle, nint blob_handle, nint blob_id, short bpb_length, byte[] bpb_buffer);

    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_prepare_transaction(nint status_vector, nint tran_handle);
    
    /// <summary>
    /// prepare_transaction2 adds a message buffer with a short length to the plain
    /// prepare_transaction shape.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_prepare_transaction2(nint status_vector, nint tran_handle, short msg_length, nint msg);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_put_segment(nint status_vector, nint blob_handle, ushort seg_buffer_len, nint seg_buffer);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_que_events(nint status_vector, nint db_handle, nint event_id, short length, nint event_buffer, nint event_function, nint event_function_arg);

    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_release_savepoint(nint status_vector, nint tran_handle, nint tran_name);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_rollback_retaining(nint status_vector, nint tran_handle);
    
    /// <summary>
    /// Option is passed straight through as a ushort. Savepoint names in start, release and
    /// rollback are nint pointers to text that the caller encodes and keeps alive.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_rollback_savepoint(nint status_vector, nint tran_handle, nint tran_name, ushort Option);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_rollback_transaction(nint status_vector, nint tran_handle);
    
    /// <summary>
    /// mode selects how offset is read, and the resulting position is written through
    /// actual_offset.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_seek_blob(nint status_vector, nint blob_handle, short mode, int offset, nint actual_offset);
    
    /// <summary>
    /// Service attach, query and start each pass parameter blocks as byte[] preceded by a ushort
    /// length, so each length argument must equal the meaningful byte count of the array after it.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_service_attach(nint status_vector, ushort isc_arg2, nint isc_arg3, nint service_handle, ushort isc_arg5, byte[] isc_arg6);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_service_detach(nint status_vector, nint service_handle);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_service_query(nint status_vector, nint service_handle, nint recv_handle, ushort isc_arg4, byte[] isc_arg5, ushort isc_arg6, byte[] isc_arg7, ushort isc_arg8, nint isc_arg9);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_service_start(nint status_vector, nint service_handle, nint recv_handle, ushort isc_arg4, byte[] isc_arg5);
    
    /// <summary>
    /// This delegate returns nothing and takes a short buffer length, so the message buffer it
    /// fills is capped at 32767 bytes.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate void Tisc_sql_interprete(short sqlcode, nint buffer, short buffer_length);
    
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_sqlcode(nint status_vector);
    
    /// <summary>
    /// teb_vector_address points at an array of db_handle_count entries, one per database, which is
    /// how start_multiple begins one transaction across several databases.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_start_multiple(nint status_vector, nint tran_handle, short db_handle_count, nint teb_vector_address);

    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_start_savepoint(nint status_vector, nint tran_handle, nint tran_name);
    

    /// <summary>
    /// The item list and the result buffer both have short lengths, so each is limited to 32767
    /// bytes, and the result buffer comes back as tagged items for the caller to parse.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Devart.IbDac.IBCCallUni")]
    public delegate int Tisc_transaction_info(nint status_vector, nint tran_handle, short item_list_buffer_length, nint item_list_buffer, short result_buffer_length, nint result_buffer);

        #pragma warning restore 1591
    }
