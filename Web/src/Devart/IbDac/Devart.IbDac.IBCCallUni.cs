/*
 * Declares delegate types that give managed signatures to native client calls for blobs, arrays,
 * attach and detach, transactions, info queries, date decoding and SQL execution. Handles,
 * descriptors and most buffers are passed as nint pointers. Most of the isc_ shaped delegates take
 * a status_vector pointer first and return an int status. The TBLOB_ ones work on a blob_stream,
 * blob_handle or blob_ID pointer instead. Some paired variants, such as Tisc_blob_set_desc and
 * Tisc_blob_set_desc2, have identical parameter lists but are still distinct types.
 */
namespace Devart.IbDac {
  using Borland.Delphi;
  using Borland.Delphi.Units;
  using Devart.Dac.Units;
  using System;
  
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int TBLOB_close(nint blob_stream);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int TBLOB_display(nint blob_ID, nint db_handle, nint tran_handle, nint isc_arg4);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int TBLOB_dump(nint blob_ID, nint db_handle, nint tran_handle, nint isc_arg4);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int TBLOB_edit(nint blob_ID, nint db_handle, nint tran_handle, nint isc_arg4);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int TBLOB_get(nint blob_stream);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int TBLOB_load(nint blob_ID, nint db_handle, nint tran_handle, nint isc_arg4);
  
  /// <summary>
  /// Returns an nint rather than an int status, and isc_arg3 is its only plain int argument.
  /// </summary>
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate nint TBLOB_open(nint blob_handle, nint isc_arg2, int isc_arg3);
  
  /// <summary>
  /// Passes a single AnsiChar by value, so each call carries exactly one character.
  /// </summary>
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int TBLOB_put(AnsiChar put_char, nint blob_stream);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int TBLOB_text_dump(nint blob_ID, nint db_handle, nint tran_handle, nint isc_arg4);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int TBLOB_text_load(nint blob_ID, nint db_handle, nint tran_handle, nint isc_arg4);
  
  /// <summary>
  /// TBopen and TBopen2 return an nint rather than an int, and TBopen2 adds a ushort fifth
  /// argument.
  /// </summary>
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate nint TBopen(nint blob_ID, nint db_handle, nint tran_handle, nint open_mode);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate nint TBopen2(nint blob_ID, nint db_handle, nint tran_handle, nint isc_arg4, ushort isc_arg5);
  
  /// <summary>
  /// Callback shape with no return value: a pointer P, a short Length that cannot exceed 32767, and
  /// an Updated pointer.
  /// </summary>
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate void TISC_CALLBACK(nint P, short Length, nint Updated);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_array_gen_sdl(nint status_vector, nint isc_array_desc, nint isc_arg3, nint isc_arg4, nint isc_arg5);
  
  /// <summary>
  /// Get slice and put slice share one parameter list, and slice_length is a pointer rather than a
  /// count, so the length travels through memory that the caller supplies.
  /// </summary>
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_array_get_slice(nint status_vector, nint db_handle, nint trans_handle, nint array_id, nint descriptor, nint dest_array, nint slice_length);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_array_lookup_bounds(nint status_vector, nint db_handle, nint trans_handle, nint table_name, nint column_name, nint descriptor);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_array_lookup_desc(nint status_vector, nint db_handle, nint trans_handle, nint table_name, nint column_name, nint descriptor);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_array_put_slice(nint status_vector, nint db_handle, nint trans_handle, nint array_id, nint descriptor, nint source_array, nint slice_length);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_array_set_desc(nint status_vector, nint table_name, nint column_name, nint sql_dtype, nint sql_length, nint sql_dimensions, nint descriptor);
  
  /// <summary>
  /// The database name goes in as a pointer with a short length, while the parameter buffer is a
  /// managed byte[]. Both lengths are short, so each is capped at 32767 bytes.
  /// </summary>
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_attach_database(nint status_vector, short db_name_length, nint db_name, nint db_handle, short parm_buffer_length, byte[] parm_buffer);
  
  /// <summary>
  /// Returns nothing and takes no status_vector, so by this signature it has no way to report
  /// failure.
  /// </summary>
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate void Tisc_blob_default_desc(nint descriptor, nint table_name, nint column_name);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate void Tisc_blob_default_desc2(nint descriptor, nint table_name, nint column_name);
  
  /// <summary>
  /// bpb_buffer_length is a ushort capacity of up to 65535. bpb_length is passed as a pointer
  /// rather than a value.
  /// </summary>
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_blob_gen_bpb(nint status_vector, nint to_descriptor, nint from_descriptor, ushort bpb_buffer_length, nint bpb_buffer, nint bpb_length);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_blob_gen_bpb2(nint status_vector, nint to_descriptor, nint from_descriptor, ushort bpb_buffer_length, nint bpb_buffer, nint bpb_length);
  
  /// <summary>
  /// The item list and result buffer lengths are short here and in Tisc_database_info, which limits
  /// each buffer to 32767 bytes as declared.
  /// </summary>
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_blob_info(nint status_vector, nint blob_handle, short item_list_buffer_length, nint item_list_buffer, short result_buffer_length, nint result_buffer);
  
  /// <summary>
  /// Takes table and column names as byte[] arrays, unlike Tisc_blob_lookup_desc2, which takes them
  /// as nint pointers.
  /// </summary>
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_blob_lookup_desc(nint status_vector, nint db_handle, nint trans_handle, byte[] table_name, byte[] column_name, nint descriptor, nint global);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_blob_lookup_desc2(nint status_vector, nint db_handle, nint trans_handle, nint table_name, nint column_name, nint descriptor, nint global);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_blob_set_desc(nint status_vector, nint table_name, nint column_name, short subtype, short charset, short segment_size, nint descriptor);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_blob_set_desc2(nint status_vector, nint table_name, nint column_name, short subtype, short charset, short segment_size, nint descriptor);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_cancel_blob(nint status_vector, nint blob_handle);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_cancel_events(nint status_vector, nint db_handle, nint event_id);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_close_blob(nint status_vector, nint blob_handle);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_commit_retaining(nint status_vector, nint tran_handle);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_commit_transaction(nint status_vector, nint tran_handle);
  
  /// <summary>
  /// bpb_address is a managed byte[] whose length goes in bpb_length as a short, while blob_handle
  /// and blob_id are pointers.
  /// </summary>
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_create_blob2(nint status_vector, nint db_handle, nint tran_handle, nint blob_handle, nint blob_id, short bpb_length, byte[] bpb_address);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_database_info(nint status_vector, nint db_handle, short item_list_buffer_length, nint item_list_buffer, short result_buffer_length, nint result_buffer);
  
  /// <summary>
  /// The three decode delegates take the encoded value by pointer and the TCTimeStructure by ref,
  /// so the callee writes into the caller's structure in place.
  /// </summary>
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate void Tisc_decode_date(nint ib_date, ref TCTimeStructure tm_date);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate void Tisc_decode_sql_date(nint ib_date, ref TCTimeStructure tm_date);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate void Tisc_decode_sql_time(nint ib_time, ref TCTimeStructure tm_date);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_detach_database(nint status_vector, nint db_handle);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_drop_database(nint status_vector, nint db_handle);
  
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_dsql_alloc_statement2(nint status_vector, nint db_handle, nint stmt_handle);
  
  /// <summary>
  /// Takes the SQL dialect as an int and number_of_sql as a uint count for the sql pointer, and
  /// rows_affected is a pointer rather than a return value.
  /// </summary>
  [TUnitName("Devart.IbDac.IBCCallUni")]
  public delegate int Tisc_dsql_batch_execute_immed(nint status_vector, nint db_handle, nint tr_handle, int dialect, uint number_of_sql, nint sql, nint rows_affected);
}
