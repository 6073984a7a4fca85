using System;
using System.Runtime.InteropServices;

namespace Devart.Odac
{
#pragma warning disable 1591
	/// <summary>
	/// OCISubscriptionEnable
	/// </summary>
	/// <param name="subscrhp">pointer to a subscription handle</param>
	/// <param name="errhp">pointer to an error handle</param>
	/// <param name="mode">defines the enable mode for a subscription handle</param>
	/// <returns>error code</returns>
	/// <remarks>
	/// <para>The OCISubscriptionEnable() function enables an existing subscription that is initially
	/// disabled. This function enables monitoring of all changes that match the rules that have
	/// been registered in the subscription at the server. If the subscription is already enabled
	/// then this function returns successfully.</para>
	/// <para>When a subscription is enabled, the registrations in the subscription will be applied to
	/// detect database events that match the rules in the subscription. This function is only
	/// supported for a subscription handle.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCISubscriptionEnable(IntPtr subscrhp, IntPtr errhp, uint mode);

	/// <summary>
	/// OCISubscriptionRegister
	/// </summary>
	/// <param name="svchp">Pointer to a service context on which to associate the subscription handle. The server associated with the service context should have atleast one session association for establishing subscription. This param is IN for all versions.</param>
	/// <param name="subscrhpp">Pointer to the subscription handle. This param is either IN/OUT based on the mode specified in the final parameter.</param>
	/// <param name="count">Number of columns in the array</param>
	/// <param name="errhp">Pointer to an error handle</param>
	/// <param name="mode">The subscription register mode.</param>
	/// <returns>Error code</returns>
	/// <remarks>
	/// <para>The OCISubscriptionRegister() function registers one or more registrations in a
	/// subscription. Each registration has a set of rules. A flag parameter provided for each rule.
	/// The flag is extensible and currently set to NULL and defines the rule type for the
	/// registration.</para>
	/// <para>Use the OCI_ATTR_RULE and OCI_ATTR_RULE_TYPE attributes to specify the SQL query based rule and the callback for this registration respectively.</para>
	/// <para>This function on success returns the subscription handle, if it is passed as NULL. If a
	/// non NULL subscription handle with count set to 0 is passed and mode set to create, then a
	/// new subscription will be created for the server specified in the service handle. If non NULL
	/// subscription handle is passed, with count set to 0 and mode is set to default, the function
	/// updates the subscription handle's namespace to database. If the subscription handle is to be
	/// obtained on output and a non NULL subscription handle is provided as input, the input
	/// subscription handle is freed using OCIHandleFree()</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCISubscriptionRegister(IntPtr svchp, ref IntPtr subscrhpp, ushort count, IntPtr errhp, uint mode);

	/// <summary>
	/// OCISubscriptionUnRegister
	/// </summary>
	/// <param name="svchp">pointer to a service context, specifies the associated server</param>
	/// <param name="subscrhp">pointer to a subscription handle</param>
	/// <param name="errhp">pointer to an error handle</param>
	/// <param name="mode">Unregister mode</param>
	/// <returns>error code</returns>
	/// <remarks>
	/// <para>The OCISubscriptionUnRegister() function unregisters one or more registrations from a
	/// subscription. Deletion of registrations from a subscription will add or subtract server
	/// resources for polling for events.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCISubscriptionUnRegister(IntPtr svchp, IntPtr subscrhp, IntPtr errhp, uint mode);

	/// <summary>
	/// OCISvcCtxToLda
	/// </summary>
	/// <param name="srvhp">pointer to the service context</param>
	/// <param name="errhp">pointer to an error handle. On error, this contains error information.</param>
	/// <param name="ldap">pointer to a Logon Data Area (LDA) representation.</param>
	/// <returns>error code</returns>
	/// <remarks>
	/// <para>This function converts a given service context to a Logon Data Area (LDA). The purpose
	/// of this function is to copy some elements of the service context into a contiguous structure.
	/// This makes it easier to pass the LDA to other applications. The service context should not be
	/// used once it has been converted to an LDA.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCISvcCtxToLda(IntPtr srvhp, IntPtr errhp, IntPtr ldap);

	/// <summary>
	/// OCITableDelete
	/// </summary>
	/// <param name="env">environment handle</param>
	/// <param name="err">error handle</param>
	/// <param name="index">index of the element to be deleted</param>
	/// <param name="tbl">table</param>
	/// <returns>error code</returns>
	/// <remarks>
	/// <para>This function deletes an element at a particular index.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCITableDelete(IntPtr env, IntPtr err, int index, IntPtr tbl);

	/// <summary>
	/// OCITableExists
	/// </summary>
	/// <param name="env">environment handle</param>
	/// <param name="err">error handle</param>
	/// <param name="tbl">table</param>
	/// <param name="index">index, 0-based; must be in the range (-2147483647 through 2147483647)</param>
	/// <param name="exists">TRUE if element exists</param>
	/// <returns>error code</returns>
	/// <remarks>
	/// <para>This function determines whether an element at a particular index exists. The status of
	/// an element determines whether or not it exists. If an element has been deleted, then it no
	/// longer exists. An index must be in the range (-2147483647 through 2147483647) to be iterated
	/// through.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCITableExists(IntPtr env, IntPtr err, IntPtr tbl, int index, IntPtr exists);

	/// <summary>
	/// OCITableFirst
	/// </summary>
	/// <param name="env">environment handle</param>
	/// <param name="err">error handle</param>
	/// <param name="tbl">table</param>
	/// <param name="index">index of the first valuated element in the table</param>
	/// <returns>error code</returns>
	/// <remarks>
	/// <para>This function returns the index of the first valuated element in the table.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCITableFirst(IntPtr env, IntPtr err, IntPtr tbl, IntPtr index);

	/// <summary>
	/// OCITableLast
	/// </summary>
	/// <param name="env">environment handle</param>
	/// <param name="err">error handle</param>
	/// <param name="tbl">table</param>
	/// <param name="index">index of the last valuated element in the table; -1 if the table is empty</param>
	/// <returns>error code</returns>
	/// <remarks>
	/// <para>This function returns the index of the last valuated element in the table.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCITableLast(IntPtr env, IntPtr err, IntPtr tbl, IntPtr index);

	/// <summary>
	/// OCITableNext
	/// </summary>
	/// <param name="env">environment handle</param>
	/// <param name="err">error handle</param>
	/// <param name="index">index of the current element, i, for which next is evaluated. The index,  i, must be in the range (-2147483647 through 2147483647).</param>
	/// <param name="tbl">table</param>
	/// <param name="next_index">index of the next valuated element after index i</param>
	/// <param name="exists">TRUE if the next element exists</param>
	/// <returns>error code</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCITableNext(IntPtr env, IntPtr err, int index, IntPtr tbl, ref int next_index, ref int exists);

	/// <summary>
	/// OCITablePrev
	/// </summary>
	/// <param name="env">environment handle</param>
	/// <param name="err">error handle</param>
	/// <param name="index">index of the current element, i, for which previous is evaluated. The index, i, must be in the range (-2147483647 through 2147483647).</param>
	/// <param name="tbl">table</param>
	/// <param name="prev_index">index of the previous valuated element</param>
	/// <param name="exists">TRUE if the previous element exists</param>
	/// <returns>error code</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCITablePrev(IntPtr env, IntPtr err, int index, IntPtr tbl, IntPtr prev_index, IntPtr exists);

	/// <summary>
	/// OCITableSize
	/// </summary>
	/// <param name="env">environment handle</param>
	/// <param name="err">error handle</param>
	/// <param name="tbl">table</param>
	/// <param name="size">size of the table in number of elements</param>
	/// <returns>error code</returns>
	/// <remarks>
	/// <para>This function returns the size of the table in number of elements. Empty elements are
	/// also counted.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCITableSize(IntPtr env, IntPtr err, IntPtr tbl, ref int size);

	/// <summary>
	/// OCITransCommit
	/// </summary>
	/// <param name="svchp">service context handle</param>
	/// <param name="errhp">error handle, to indicate error.</param>
	/// <param name="flags">Specify as either OCI_TRANS_TWOPHASE, OCI_TRANS_WRITEIMMED, OCI_TRANS_WRITEBATCH, OCI_TRANS_WRITENOWAIT, or OCI_TRANS_WRITEIMMED.</param>
	/// <returns>Error code</returns>
	/// <remarks>
	/// <para>This function commits the global transaction..</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCITransCommit(IntPtr svchp, IntPtr errhp, uint flags);

	/// <summary>
	/// OCITransDetach
	/// </summary>
	/// <param name="svchp">A pointer to the service context that the transaction is detached from</param>
	/// <param name="errhp">A pointer to the OCIError handle for this call.</param>
	/// <param name="flags">Currently, the flags parameter is reserved for future type extensions and must be set to OCI_DEFAULT.</param>
	/// <returns>Error code</returns>
	/// <remarks>
	/// <para>To suspend a transaction so that it can be continued later, the OCITransDetach() function performs the same functions as the OCITransCommit() call with the additional step of saving the transaction context in the server.</para>
	/// <para>The successful execution of an OCITransDetach() call leaves the service context not associated with any transaction.</para>
	/// <para>After a successful call to OCITransDetach(), the application can perform another OCITransAttach() call to the same transaction with a new service context in a same or a different process. It can then continue to carry out the necessary database operations and ultimately terminate transaction via the OCITransCommit() or OCITransRollback() calls.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCITransDetach(IntPtr svchp, IntPtr errhp, uint flags);

	/// <summary>
	/// OCITransForget
	/// </summary>
	/// <param name="svchp">service context handle</param>
	/// <param name="errhp">error handle		</param>
	/// <param name="flags">Currently, the flags parameter is reserved for future type extensions and must be set to OCI_DEFAULT.</param>
	/// <returns>Error code</returns>
	/// <remarks>
	/// <para>The OCITransForget() function forgets a heuristically completed global transaction.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCITransForget(IntPtr svchp, IntPtr errhp, uint flags);

	/// <summary>
	/// OCITransPrepare
	/// </summary>
	/// <param name="svchp">A pointer to the service context for this transaction.</param>
	/// <param name="errhp">A pointer to the OCIError handle for this call.</param>
	/// <param name="flags">Currently, the flags parameter is reserved for future type extensions and must be set to OCI_DEFAULT.</param>
	/// <returns>Error code</returns>
	/// <remarks>
	/// <para>The OCITransPrepare() function prepares a transaction for commit.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCITransPrepare(IntPtr svchp, IntPtr errhp, uint flags);

	/// <summary>
	/// OCITransRollback
	/// </summary>
	/// <param name="svchp">service context handle</param>
	/// <param name="errhp">error handle</param>
	/// <param name="flags">Specify OCI_DEFAULT to indicate that the current transaction is attached to a transactional branch rather than being global, or specify OCI_TRANS_TWOPHASE to roll back a global transaction.</param>
	/// <returns>Error code</returns>
	/// <remarks>
	/// <para>This function rolls back the local or global transaction based upon the context for the current transaction.
	/// </para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCITransRollback(IntPtr svchp, IntPtr errhp, uint flags);

	/// <summary>
	/// OCITransStart
	/// </summary>
	/// <param name="svchp">service context handle</param>
	/// <param name="errhp">error handle</param>
	/// <param name="timeout">The maximum amount of time the transaction can be inactive. A value of zero means forever.</param>
	/// <param name="flags">Specify either OCI_TRANS_NEW or OCI_TRANS_JOIN if the transaction is part of a global transaction. In addition, specify OCI_TRANS_READONLY or OCI_TRANS_READWRITE for the type of transaction. If the application wants to convert the transaction to be the branch of a global transaction after starting a local transaction, then it is only necessary to pass OCI_TRANS_NEW as the flag with the supplied DTP identifier for the global transaction.</param>
	/// <returns>Error code</returns>
	/// <remarks>
	/// <para>This function starts a new transaction or resumes a disconnected transaction..</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCITransStart(IntPtr svchp, IntPtr errhp, ushort timeout, uint flags);

	/// <summary>
	/// OCITypeByName
	/// </summary>
	/// <param name="env">process environment handle</param>
	/// <param name="err">error handle</param>
	/// <param name="svc">service handle on which the transaction has been started</param>
	/// <param name="schema_name">schema name</param>
	/// <param name="s_length">length of the schema name in bytes</param>
	/// <param name="type_name">name of the table or view</param>
	/// <param name="t_length">length of the type name in bytes</param>
	/// <param name="version_name">version name; currently, this parameter should be passed as NULL</param>
	/// <param name="v_length">length of the version name; currently, this parameter should be set to 0</param>
	/// <param name="pin_duration">option that indicates the type's duration</param>
	/// <param name="get_option">OCI_DURATION_NULL: Only the type is loaded; OCI_DURATION_SESSION: Allows the cache for this session</param>
	/// <param name="tdo">pinned TDO</param>
	/// <returns>error code</returns>
	/// <remarks>
	/// <para>This function gets the Type Description Object (TDO) by name.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCITypeByName(IntPtr env, IntPtr err, IntPtr svc, IntPtr schema_name, uint s_length, IntPtr type_name, uint t_length, IntPtr version_name, uint v_length, ushort pin_duration, int get_option, ref IntPtr tdo);

	/// <summary>
	/// OCITypeByRef
	/// </summary>
	/// <param name="env">Pointer to an environment handle.</param>
	/// <param name="err">Pointer to an error handle.</param>
	/// <param name="type_ref">Pointer to the OCIRef of the type descriptor object (TDO)</param>
	/// <param name="pin_duration">Pin duration</param>
	/// <param name="get_option">Get option</param>
	/// <param name="tdo">Pointer to the type descriptor object (TDO)</param>
	/// <returns>Error code</returns>
	/// <remarks>
	/// <para>This function returns a pinned type's OCIType given its reference..</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCITypeByRef(IntPtr env, IntPtr err, IntPtr type_ref, ushort pin_duration, int get_option, IntPtr tdo);

	/// <summary>
	/// OCIXMLTypeCreateFromSrc
	/// </summary>
	/// <param name="svchp">Service context handle</param>
	/// <param name="errhp">Error handle</param>
	/// <param name="dur">Session or statement</param>
	/// <param name="src_type">Type of source, XMLSRC_DOM or XMLSRC_SAX</param>
	/// <param name="src_ptr">Pointer to source</param>
	/// <param name="ind">Indicator NULL structure</param>
	/// <param name="retInstance">Returned instant</param>
	/// <returns>Error code</returns>
	/// <remarks>
	/// <para>This function is deprecated in Oracle 10. Use the OCIXMLType() function instead.</para>
	/// <para>This function returns a new XMLType instance given an existing document source, which can be either a DOM or SAX source.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCIXMLTypeCreateFromSrc(IntPtr svchp, IntPtr errhp, ushort dur, byte src_type, IntPtr src_ptr, int ind, ref IntPtr retInstance);

	/// <summary>
	/// OCIXMLTypeExists
	/// </summary>
	/// <param name="errhp">Error handle</param>
	/// <param name="doc">XMLType instance for this function</param>
	/// <param name="xpathexpr">XPath expression</param>
	/// <param name="xpathexpr_Len">XPath expression length</param>
	/// <param name="nsmap">Namespace mapping with which the XPath expression will be evaluated</param>
	/// <param name="nsmap_Len">Namespace mapping length</param>
	/// <param name="retval">Returned value, 1=exists, 0-does-not-exist</param>
	/// <returns>Error code</returns>
	/// <remarks>
	/// <para>This function is deprecated in Oracle 10. Use the OCIXMLType() function instead.</para>
	/// <para>The OCIXMLTypeExists() function determines whether the node in the document that matches the XPath expression exists or not. The return value of the function is the same as the evaluation of the EXISTSNODE SQL function on this XMLType instance.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCIXMLTypeExists(IntPtr errhp, IntPtr doc, string xpathexpr, uint xpathexpr_Len, string nsmap, uint nsmap_Len, ref uint retval);

	/// <summary>
	/// OCIXMLTypeExtract
	/// </summary>
	/// <param name="errhp">Error handle</param>
	/// <param name="doc">XMLType instance for this function</param>
	/// <param name="dur">Session or statement</param>
	/// <param name="xpathexpr">XPath expression</param>
	/// <param name="xpathexpr_Len">XPath expression length</param>
	/// <param name="nsmap">Namespace mapping with which the XPath expression will be evaluated</param>
	/// <param name="nsmap_Len">Namespace mapping length</param>
	/// <param name="retDoc">Resulting XMLType instance</param>
	/// <returns>Error code</returns>
	/// <remarks>
	/// <para>This function is deprecated in Oracle 10. Use the OCIXMLType() function instead.</para>
	/// <para>The OCIXMLTypeExtract() function extracts the XML content identified by the XPath expression and returns a new XMLType instance.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCIXMLTypeExtract(IntPtr errhp, IntPtr doc, ushort dur, string xpathexpr, uint xpathexpr_Len, string nsmap, uint nsmap_Len, ref IntPtr retDoc);

	/// <summary>
	/// OCIXMLTypeGetDOM
	/// </summary>
	/// <param name="errhp">Error handle</param>
	/// <param name="doc">Document instance</param>
	/// <param name="dur">Either OCI_DURATION_CALL or OCI_DURATION_SESSION</param>
	/// <param name="retDom">DOM node</param>
	/// <returns>Error code</returns>
	/// <remarks>
	/// <para>This function is deprecated in Oracle 10. Use the OCIXMLType() function instead.</para>
	/// <para>The OCIXMLTypeGetDOM() function returns a DOM node representation of the XMLType instance</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCIXMLTypeGetDOM(IntPtr errhp, IntPtr doc, ushort dur, ref IntPtr retDom);

	/// <summary>
	/// OCIXMLTypeGetFromDOM
	/// </summary>
	/// <param name="errhp">Error handle</param>
	/// <param name="domdoc">DOM node</param>
	/// <param name="retXMLType">XMLType document</param>
	/// <returns>Error code</returns>
	/// <remarks>
	/// <para>This function is not used in Oracle 10. Use the OCIXMLType() function instead.</para>
	/// <para>The OCIXMLTypeGetFromDOM() function returns an XMLType document given DOM node.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCIXMLTypeGetFromDOM(IntPtr errhp, IntPtr domdoc, ref IntPtr retXMLType);

	/// <summary>
	/// OCIXMLTypeGetSchema
	/// </summary>
	/// <param name="errhp">Error handle</param>
	/// <param name="doc">XMLType instance</param>
	/// <param name="schemadoc">Schemaless doc</param>
	/// <param name="schemaURL">Schema URL</param>
	/// <param name="schemaURL_Len">Number of characters in schemaURL</param>
	/// <param name="rootelem">Root element name</param>
	/// <param name="rootelem_Len">Number of characters in rootelem</param>
	/// <returns>Error code</returns>
	/// <remarks>
	/// <para>This function is deprecated in Oracle 10. Use the OCIXMLType() function instead.</para>
	/// <para>The OCIXMLTypeGetSchema() function gets the schema for a given schema-based XMLType instance. If doc is nonschema-based, schemaURL and rootElem are returned as NULL</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCIXMLTypeGetSchema(IntPtr errhp, IntPtr doc, ref IntPtr schemadoc, ref IntPtr schemaURL, ref uint schemaURL_Len, ref IntPtr rootelem, ref uint rootelem_Len);

	/// <summary>
	/// OCIXMLTypeIsSchemaBased
	/// </summary>
	/// <param name="errhp">Error handle</param>
	/// <param name="doc">XMLType instance</param>
	/// <param name="retval">Not-zero - if schema-based, zero - if nonschema-based</param>
	/// <returns>Error code</returns>
	/// <remarks>
	/// <para>This function is deprecated in Oracle 10. Use the OCIXMLType() function instead.</para>
	/// <para>This function returns an indication as to whether doc is schema-based or non-schema-based.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCIXMLTypeIsSchemaBased(IntPtr errhp, IntPtr doc, ref uint retval);

	/// <summary>
	/// OCIXMLTypeNew
	/// </summary>
	/// <param name="svchp">Service context handle</param>
	/// <param name="errhp">Error handle</param>
	/// <param name="dur">Session o statement</param>
	/// <param name="elname">Element name for the new document</param>
	/// <param name="elname_Len">Element name length</param>
	/// <param name="schemaURL">Schema URL</param>
	/// <param name="schemaURL_Len">Schema URL length</param>
	/// <param name="retInstance">Returned XMLType instance</param>
	/// <returns>Error code</returns>
	/// <remarks>
	/// <para>This function is deprecated in Oracle 10. Use the OCIXMLType() function instead.</para>
	/// <para>This function instantiates and returns A new XMLType document given the element name for the document element and the schema URL that was already registered.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCIXMLTypeNew(IntPtr svchp, IntPtr errhp, ushort dur, string elname, uint elname_Len, string schemaURL, uint schemaURL_Len, ref IntPtr retInstance);

	/// <summary>
	/// OCIXMLTypeTransform
	/// </summary>
	/// <param name="errhp">Error handle</param>
	/// <param name="dur">Either OCI_DURATION_CALL or OCI_DURATION_SESSION</param>
	/// <param name="doc">XML document</param>
	/// <param name="xsldoc">XSL document</param>
	/// <param name="retDoc">Locator for transformed XMLType doc</param>
	/// <returns>Error code</returns>
	/// <remarks>
	/// <para>This function is deprecated in Oracle 10. Use the OCIXMLType() function instead.</para>
	/// <para>This function transforms an XMLType instance given an XSL stylesheet and returns a new transformed XMLType object</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCIXMLTypeTransform(IntPtr errhp, ushort dur, IntPtr doc, IntPtr xsldoc, ref IntPtr retDoc);

	/// <summary>
	/// OCIXMLTypeValidate
	/// </summary>
	/// <param name="errhp">Error handle</param>
	/// <param name="doc">XMLType instance</param>
	/// <param name="schemaURL">Schema URL</param>
	/// <param name="schemaURL_Len">Schema URL length in chars</param>
	/// <param name="retval">OCI_SUCCESS if valid, else returns OCI_ERROR or OCI_INVALID_HANDLE or OCI_STILL_EXECUTING</param>
	/// <returns>Error code</returns>
	/// <remarks>
	/// <para>This function is deprecated in Oracle 10. Use the OCIXMLType() function instead.</para>
	/// <para>This function validates an XMLType instance given a schema URL that had already been registered with Oracle.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OCIXMLTypeValidate(IntPtr errhp, IntPtr doc, string schemaURL, uint schemaURL_Len, ref uint retval);

	/// <summary>
	/// OraMTSEnlCtxGet
	/// </summary>
	/// <param name="lpUName">Pointer to the user name</param>
	/// <param name="lpPsswd">Pointer to the password</param>
	/// <param name="lpDbnam">constant string that represents the database alias to which the service context will be attached.</param>
	/// <param name="pOCISvc">Service context</param>
	/// <param name="errhp">Error handle</param>
	/// <param name="dwFlags">Flags</param>
	/// <param name="pCtxt">Output context</param>
	/// <returns>Error code (OCI_SUCCESS, OCI_ERROR, or OCI_INVALID_HANDLE)</returns>
	/// <remarks>This function retrieves an opaque MTS context that could be used in the OraMTSSvcGet and OraMTSSvcEnlist.</remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OraMTSEnlCtxGet(string lpUName, string lpPsswd, string lpDbnam, IntPtr pOCISvc, IntPtr errhp, uint dwFlags, ref IntPtr pCtxt);

	/// <summary>
	/// OraMTSEnlCtxRel
	/// </summary>
	/// <param name="pCtxt">Previously retrived context.</param>
	/// <returns>No errors nor warnings</returns>
	/// <remarks>This procedure releases previously retrived by OraMTSEnlCtxGet context. NULL pointer is OK.</remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OraMTSEnlCtxRel(IntPtr pCtxt);

	/// <summary>
	/// OraMTSJoinTxn
	/// </summary>
	/// <param name="svchp">Service context</param>
	/// <param name="lpTrans">transaction</param>
	/// <returns>Error code (OCI_SUCCESS, XACT_E_CONNECTION_DOWN, or E_INVALIDARG)</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OraMTSJoinTxn(IntPtr svchp, Devart.Dac.ICRTransactionSC lpTrans);

	/// <summary>
	/// OraMTSSvcEnlist
	/// </summary>
	/// <param name="OCISvc">Service context re-fetched with a flags= 0 != OCI_MTS_GET_CREATE.</param>
	/// <param name="OCIErr">Error handle used to fetch OCISVC and check the errors of the current call.</param>
	/// <param name="lpTrans">Pointer to the ICRTransaction interface obtained via GetTransaction call.</param>
	/// <param name="dwFlags">Flags: OCI_MTS_GET_CREATE or OCI_MTS_GET_OCINEW_HANDLES.</param>
	/// <returns>Error code (OCI_SUCCESS, OCI_ERROR, or OCI_INVALID_HANDLE).</returns>
	/// <remarks> This function is virtually equivalent to OraMTSSvcGet except it works with pure COM transaction objects and not with the opaque MTS context.</remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OraMTSSvcEnlist(IntPtr OCISvc, IntPtr OCIErr, Devart.Dac.ICRTransactionSC lpTrans, int dwFlags);

	/// <summary>
	/// OraMTSSvcGet
	/// </summary>
	/// <param name="lpUName">Pointer to the user name</param>
	/// <param name="lpPsswd">Pointer to the password</param>
	/// <param name="lpDbnam">The database alias to which the service context will be attached</param>
	/// <param name="pOCISvc">Service context</param>
	/// <param name="pOCIEnv">OCI environment handle if one obtained during this call. To keep this new environment handle allocated it is nessesary to pass OCI_MTS_GET_OCINEW_HANDLES in ConFlg. Could be NULL.</param>
	/// <param name="ConFlg">Flags indicating the action to perform</param>
	/// <returns>Error code (OCI_SUCCESS, OCI_ERROR, or OCI_INVALID_HANDLE).</returns>
	/// <remarks>Get an MTS aware OCI Service context handle using MTS Context. lpUName, lpPsswd, and lpDbnam are optional, but should be non-NULL if present.</remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OraMTSSvcGet(string lpUName, string lpPsswd, string lpDbnam, ref IntPtr pOCISvc, ref IntPtr pOCIEnv, uint ConFlg);

	/// <summary>
	/// OraMTSSvcRel
	/// </summary>
	/// <param name="OCISvc">Service conterxt to be released</param>
	/// <returns>No warnings nor errors.</returns>
	/// <remarks>Detaches from the server and destroys all associated transactions.</remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _OraMTSSvcRel(IntPtr OCISvc);

	/// <summary>
	/// TDPErrorAction
	/// </summary>
	/// <remarks>This type indicates the action taken on an error.</remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraClassesUni")]
	public enum _TDPErrorAction : byte
	{
		/// <summary>Abort the current operation.</summary>
		_dpAbort = 0,
		/// <summary>Fail the current operation.</summary>
		_dpFail = 1,
		/// <summary>Ignore the error and continue the the current operation.</summary>
		_dpIgnore = 2
	}

	/// <summary>
	/// TDPErrorEvent
	/// </summary>
	/// <remarks>This type indicates an event handler called on an error.</remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraClassesUni")]
	public delegate void _TDPErrorEvent(System.Exception E, int Col, int Row, ref _TDPErrorAction Action);

	/// <summary>
	/// TEventType
	/// </summary>
	/// <remarks>
	/// <para>This type describes the type of a database event.</para>
	/// </remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraClassesUni")]
	public enum _TEventType : byte
	{
		/// <summary>Alert type.</summary>
		_etAlert = 0,
		/// <summary>Pipe type.</summary>
		_etPipe = 1
	}

	/// <summary>
	/// TSequenceMode
	/// </summary>
	/// <remarks>This value describes how a sequence value is generated.</remarks>
	[Borland.Delphi.TUnitName("Devart.Odac.OraServicesUni")]
	public enum _TSequenceMode : byte
	{
		/// <summary>Inserts a new value into the Field assigned to the corresponding sequence when the first INSERT operation is executed .</summary>
		_smInsert = 0,
		/// <summary>Assigns the next unused value to the corresponding Field .</summary>
		_smPost = 1
	}

	/// <summary>
	/// obindps
	/// </summary>
	/// <param name="cursor">Pointer to the cursor data area</param>
	/// <param name="opcode">Bind handle context opcode</param>
	/// <param name="sqlvar">Pointer to the name of a placeholder in the SQL statement</param>
	/// <param name="sqlvl">Length in bytes of the name of the bind variable (0 means do not use this parameter)</param>
	/// <param name="pvctx">Pointer to the base pickle context address or NULL</param>
	/// <param name="progvl">Length of the bind value</param>
	/// <param name="ftype">Text code for the datatype of the host variable</param>
	/// <param name="scale">Used for scaling conversions of datatypes</param>
	/// <param name="indp">Pointer to the bind variable's indicator variable, or (- &gt; 1 means do not use this parameter).</param>
	/// <param name="alen">Pointer to the bind variable's current actual length</param>
	/// <param name="arcode">Pointer to the bind variable's current return code</param>
	/// <param name="pv_skip">Number of bytes between two consecutive pickled image array's elements (0 means do not use this parameter)</param>
	/// <param name="ind_skip">Number of bytes between two consecutive indicator values (0 means do not use this parameter)</param>
	/// <param name="alen_skip">Number of bytes between two consecutive actual length values (0 means do not use this parameter)</param>
	/// <param name="rc_skip">Number of bytes between two consecutive return code values (0 means do not use this parameter)</param>
	/// <param name="maxsiz">Maximum size allowed for the bind variable value</param>
	/// <param name="cursiz">Pointer to the bind variable's current actual length for OCI_BIND_DYNAMIC_ARRAY type</param>
	/// <param name="fmt">Format string</param>
	/// <param name="fmtl">Format string length in bytes</param>
	/// <param name="fmtt">Format code</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _obindps(IntPtr cursor, byte opcode, string sqlvar, int sqlvl, IntPtr pvctx,
		int progvl, int ftype, int scale, IntPtr indp, IntPtr alen, IntPtr arcode, int pv_skip, int ind_skip, int alen_skip, int rc_skip,
		uint maxsiz, IntPtr cursiz, IntPtr fmt, int fmtl, int fmtt);

	/// <summary>
	/// obndra
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <param name="sqlvar">Pointer to the name of a placeholder in the OCI statement being bound</param>
	/// <param name="sqlvl">Length in bytes of the name of the bind variable (0 means do not use this parameter)</param>
	/// <param name="progv">Pointer to the host variable to be associated with a placeholder in the OCI statement being verified. Oracle will conduct a I/O directly out of this program buffer </param>
	/// <param name="progvl">Length of the bind value</param>
	/// <param name="ftype">Text code for the datatype of the host variable being bound. The NCHAR text code may be used in <see langword="_obndra()"/> call</param>
	/// <param name="scale">Used only for VARNUM input/output values and for converting floating point and integer datatypes into VARCHARS</param>
	/// <param name="indp">Indicator variable, same length as progv, or NULL</param>
	/// <param name="alen">Array of lengths, same length as progv, or NULL</param>
	/// <param name="arcode">Array of return codes, same length as progv, or NULL</param>
	/// <param name="maxsiz">Maximum size allowed for the bind variable value</param>
	/// <param name="cursiz">Pointer to the bind variable's current actual length, used with dynamic bind calls</param>
	/// <param name="fmt">Pointer to a string containing valid date/time and number (floating point) format specifiers. Pass NULL on format strings for all other datatypes</param>
	/// <param name="fmtl">Length in bytes of the format specifier string (0 means do not use)</param>
	/// <param name="fmtt">Type of format specifier string (should always be 0)</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _obndra(IntPtr cursor, string sqlvar, int sqlvl, IntPtr progv,
		int progvl, int ftype, int scale, IntPtr indp, IntPtr alen, IntPtr arcode, uint maxsiz, IntPtr cursiz, IntPtr fmt, int fmtl, int fmtt);

	/// <summary>
	/// obndrn
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <param name="sqlvn">Bind variable within the SQL statement. The leftmost variable is number 1</param>
	/// <param name="progv">Pointer to the host variable to be associated with a placeholder in the OCI statement being verified. Oracle will conduct a I/O directly out of this program buffer</param>
	/// <param name="progvl">Length of the bind value</param>
	/// <param name="ftype">Text code for the datatype of the host variable being bound. The NCHAR text code may be used in <see langword="_obndrn()"/> call</param>
	/// <param name="scale">Used only for VARNUM input/output values and for converting floating point and integer datatypes into VARCHARS</param>
	/// <param name="indp">Indicator variable, same length as progv, or NULL</param>
	/// <param name="fmt">Pointer to a string containing valid date/time and number (floating point) format specifiers. Pass NULL on format strings for all other datatypes</param>
	/// <param name="fmtl">Length in bytes of the format specifier string (0 means do not use)</param>
	/// <param name="fmtt">Type of format specifier string (should always be 0)</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _obndrn(IntPtr cursor, int sqlvn, IntPtr progv, int progvl, int ftype, int scale, IntPtr indp, string fmt, int fmtl, int fmtt);

	/// <summary>
	/// obndrv
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <param name="sqlvar">Pointer to the name of a placeholder in the OCI statement being bound</param>
	/// <param name="sqlvl">Length in bytes of the name of the bind variable (0 means do not use this parameter)</param>
	/// <param name="progv">Pointer to the host variable to be associated with a placeholder in the OCI statement being verified. Oracle will conduct a I/O directly out of this program buffer</param>
	/// <param name="progvl">Length of the bind value</param>
	/// <param name="ftype">Text code for the datatype of the host variable being bound. The NCHAR text code may be used in <see langword="_obndrn()"/> call</param>
	/// <param name="scale">Used only for VARNUM input/output values and for converting floating point and integer datatypes into VARCHARS</param>
	/// <param name="indp">Indicator variable, same length as progv, or NULL</param>
	/// <param name="fmt">Pointer to a string containing valid date/time and number (floating point) format specifiers. Pass NULL on format strings for all other datatypes</param>
	/// <param name="fmtl">Length in bytes of the format specifier string (0 means do not use)</param>
	/// <param name="fmtt">Type of format specifier string (should always be 0)</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _obndrv(IntPtr cursor, string sqlvar, int sqlvl,
		IntPtr progv, int progvl, int ftype, int scale, IntPtr indp, IntPtr fmt, int fmtl, int fmtt);

	/// <summary>
	/// obreak
	/// </summary>
	/// <param name="lda">Pointer to the logon data area</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _obreak(IntPtr lda);

	/// <summary>
	/// ocan
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _ocan(IntPtr cursor);

	/// <summary>
	/// oclose
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _oclose(IntPtr cursor);

	/// <summary>
	/// ocof
	/// </summary>
	/// <param name="lda">Pointer to the logon data area</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _ocof(IntPtr lda);

	/// <summary>
	/// ocom
	/// </summary>
	/// <param name="lda">Pointer to the logon data area</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _ocom(IntPtr lda);

	/// <summary>
	/// ocon
	/// </summary>
	/// <param name="lda">Pointer to the logon data area</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _ocon(IntPtr lda);

	/// <summary>
	/// odefin
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <param name="pos">Define position within SQL query statement. The leftmost column is numbered 1</param>
	/// <param name="buf">Pointer to a buffer in which to iteratively return row values that Oracle fetches</param>
	/// <param name="bufl">Length in bytes of the buffer. Stated in canonical bytes</param>
	/// <param name="ftype">Code for the datatype of the buffer. Stated in the host programming language's canonical form</param>
	/// <param name="scale">Descriptor, used with converting floating point and integer datatypes into VARCHARS</param>
	/// <param name="indp">Pointer to an indicator variable or indicator variable array, or NULL</param>
	/// <param name="fmt">Pointer to a string containing valid date/time and number (floating point) format specifiers, or NULL</param>
	/// <param name="fmtl">Length in bytes of the format specifier string (0 means do not use)</param>
	/// <param name="fmtt">Type of format specifier string (always 0)</param>
	/// <param name="rlen">Pointer to an array containing the actual lengths of column values, after an execute and fetch</param>
	/// <param name="rcode">Pointer to an array where return codes for column values are stored</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _odefin(IntPtr cursor, int pos, IntPtr buf, int bufl, int ftype, int scale, IntPtr indp, IntPtr fmt, int fmtl, int fmtt, IntPtr rlen, IntPtr rcode);

	/// <summary>
	/// odefinps
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <param name="opcode">Mode in OCI_IIOV where the define is a spatial define</param>
	/// <param name="pos">Define position within SQL query statement. The leftmost column is numbered 1</param>
	/// <param name="bufctx">Context to be passed to the pickle function</param>
	/// <param name="bufl">Length in bytes of the buffer. Stated in canonical bytes</param>
	/// <param name="ftype">Code for the datatype of the buffer. Stated in the host programming language's canonical form</param>
	/// <param name="scale">Descriptor, used with converting floating point and integer datatypes into VARCHARS</param>
	/// <param name="indp">Pointer to an indicator variable or indicator variable array, or NULL</param>
	/// <param name="fmt">Pointer to a string containing valid date/time and number (floating point) format specifiers, or NULL</param>
	/// <param name="fmtl">Length in bytes of the format specifier string (0 means do not use)</param>
	/// <param name="fmtt">Type of format specifier string (always 0)</param>
	/// <param name="rlen">Pointer to an array containing the actual lengths of column values, after an execute and fetch</param>
	/// <param name="rcode">Pointer to an array where return codes for column values are stored</param>
	/// <param name="pv_skip">Number of bytes between two consecutive pickled image column's elements (0 means do not use this parameter)</param>
	/// <param name="ind_skip">Number of bytes between two consecutive indicator values (0 means do not use this parameter)</param>
	/// <param name="alen_skip">Number of bytes between two consecutive actual length values (0 means do not use this parameter)</param>
	/// <param name="rc_skip">Number of bytes between two consecutive return code values (0 means do not use this parameter)</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _odefinps(IntPtr cursor, byte opcode, int pos, IntPtr bufctx, int bufl, int ftype, int scale, IntPtr indp,
		IntPtr fmt, int fmtl, int fmtt, IntPtr rlen, IntPtr rcode, int pv_skip, int ind_skip, int alen_skip, int rc_skip);

	/// <summary>
	/// odescr
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <param name="pos">Describe position within SQL query statement. First column in list is numbered 1</param>
	/// <param name="dbsize">Maximum length of the column in bytes</param>
	/// <param name="dbtype">Text code for the Oracle datatype of the described column</param>
	/// <param name="cbuf">Buffer used to store the column name</param>
	/// <param name="cbufl">Length in bytes of the column name buffer</param>
	/// <param name="dsize">Maximum length of the column in bytes for DATE, NUMBER, LONG or ROWID. For other datatypes, dtype_max = dtype_length</param>
	/// <param name="prec">Precision of NUMBER or DECIMAL type</param>
	/// <param name="scale">Scale of NUMBER or DECIMAL type</param>
	/// <param name="nullok">Nullability, zero indicates the column cannot contain NULLs</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _odescr(IntPtr cursor, int pos, ref int dbsize, ref short dbtype, IntPtr cbuf,
		ref int cbufl, ref int dsize, ref short prec, ref short scale, ref short nullok);

	/// <summary>
	/// odessp
	/// </summary>
	/// <param name="lda">Pointer to the logon data area</param>
	/// <param name="objnam">Package or stored procedure name in Oracle. Oracle capitalizes all unquoted schema, package, procedure, function, and owner names</param>
	/// <param name="onlen">Length in bytes of the object name (procedure, function)</param>
	/// <param name="rsv1">Reserved for future use</param>
	/// <param name="rsv1ln">Length in bytes of reserved parameter 1</param>
	/// <param name="rsv2">Reserved for future use</param>
	/// <param name="rsv2ln">Length in bytes of reserved parameter 2</param>
	/// <param name="ovrld">Pointer to an array where the unique ID that identifies overloaded procedure and function definitions are stored</param>
	/// <param name="pos">Pointer to an array where position of procedure or function argument is stored</param>
	/// <param name="level">Pointer to an array that stores PL/SQL record nesting level</param>
	/// <param name="argnam">Pointer to an array of string descriptors for the argument names</param>
	/// <param name="arnlen">Pointer to an array of argument name lengths</param>
	/// <param name="dtype">Pointer to an array where argument datatypes are stored</param>
	/// <param name="defsup">Pointer to an array where flags indicating whether an argument defaults is stored</param>
	/// <param name="mode">Pointer to an array where flags indicating argument input or output status is stored</param>
	/// <param name="dtsiz">Pointer to an array where maximum data length for arguments of datatype CHAR and RAW is stored</param>
	/// <param name="prec">Pointer to an array of precision values for arguments of datatype NUMBER and DECIMAL</param>
	/// <param name="scale">Pointer to an array of scale values for arguments of datatype NUMBER and DECIMAL</param>
	/// <param name="radix">Pointer to an array of radix values for arguments of datatype NUMBER and DECIMAL</param>
	/// <param name="spare">Reserved for future use</param>
	/// <param name="arrsiz">Pointer to the number of array elements available where the parameter information may be stored</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _odessp(IntPtr lda, string objnam, int onlen,
		IntPtr rsv1, int rsv1ln, IntPtr rsv2, int rsv2ln, IntPtr ovrld, IntPtr pos, IntPtr level, IntPtr argnam, IntPtr arnlen, IntPtr dtype,
		IntPtr defsup, IntPtr mode, IntPtr dtsiz, IntPtr prec, IntPtr scale, IntPtr radix, IntPtr spare, ref uint arrsiz);

	/// <summary>
	/// oerhms
	/// </summary>
	/// <param name="lda">Pointer to the logon data area of the process to which the OCI call was issued.</param>
	/// <param name="rcode">The "position" within the return code field of the error message text. This position is identified as part of the text of the error message</param>
	/// <param name="buf">Buffer whre the function should put the message text</param>
	/// <param name="bufsiz">Size in characters of the buffer</param>
	/// <returns>Error код. 0 is success, 1 is failure</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _oerhms(IntPtr lda, short rcode, IntPtr buf, int bufsiz);

	/// <summary>
	/// oermsg
	/// </summary>
	/// <param name="rcode">The "position" within the return code field of the error message text. This position is identified as part of the text of the error message</param>
	/// <param name="buf">Buffer where the message text is returned. Must be allocated by caller</param>
	/// <returns>Error код. 0 is success, 1 is failure</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _oermsg(short rcode, IntPtr buf);

	/// <summary>
	/// oexec
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _oexec(IntPtr cursor);

	/// <summary>
	/// oexfet
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <param name="nrows">Number of values which Oracle should attempt to fetch</param>
	/// <param name="cancel">Flag which indicates whether to cancel the query after the fetch, non-zero means that the cursor will be canceled</param>
	/// <param name="exact">Specifies whether OCI should check whether nrows values can be fetched. non-zero, if an exact fetch is desired, zero otherwise</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _oexfet(IntPtr cursor, uint nrows, int cancel, int exact);

	/// <summary>
	/// oexn
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <param name="iters">Number of iterations of the array that Oracle should attempt to execute</param>
	/// <param name="rowoff">Zero-based row offset into the array where execution should begin</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _oexn(IntPtr cursor, int iters, int rowoff);

	/// <summary>
	/// ofen
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <param name="nrows">Number of values which Oracle should attempt to fetch in each buffer</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _ofen(IntPtr cursor, int nrows);

	/// <summary>
	/// ofetch
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _ofetch(IntPtr cursor);

	/// <summary>
	/// oflng
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <param name="pos">Define position within SQL query statement. The leftmost column is numbered 1</param>
	/// <param name="buf">Pointer to a buffer in which to iteratively return row values that Oracle fetches</param>
	/// <param name="bufl">Length in bytes of the buffer. Stated in canonical bytes</param>
	/// <param name="dtype">Code for the datatype of the buffer. Stated in the host programming language's canonical form</param>
	/// <param name="retl">Pointer to the actual length of the data being returned</param>
	/// <param name="offset">Offset of LONG or LOB within a specified column</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _oflng(IntPtr cursor, int pos, IntPtr buf, int bufl, int dtype, IntPtr retl, int offset);

	/// <summary>
	/// ogetpi
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <param name="piecep">The addr of a one-byte variable pointer to the return value which contains the return type of the piece, or OCI_PARAM_IN_OUT</param>
	/// <param name="ctxpp">Pointer to a pointer to the user defined context for callbacks. This parameter points to the address of the context space on OCI.</param>
	/// <param name="iterp">Pointer to the current iteration. Zero-based index for the current SQL statement handle</param>
	/// <param name="indexp">Pointer to the current row index. Zero-based index which points to the current piece</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _ogetpi(IntPtr cursor, ref byte piecep, ref IntPtr ctxpp, ref uint iterp, ref uint indexp);

	/// <summary>
	/// ognfd
	/// </summary>
	/// <param name="lda">Pointer to the logon data area</param>
	/// <param name="fdp">File descriptor. The cast is necessary because unix passes this value as an <see langword="int"/> while on VMS it is the address of a file block</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _ognfd(IntPtr lda, IntPtr fdp);

	/// <summary>
	/// olog
	/// </summary>
	/// <param name="lda">Pointer to the logon data area that must be logged o</param>
	/// <param name="hda">Pointer to a Host Data Area (HDA) used to store process-specific information, C pointer format</param>
	/// <param name="uid">Username to be used to logon</param>
	/// <param name="uidl">Length in bytes of uid</param>
	/// <param name="pswd">Password to be used to logon</param>
	/// <param name="pswdl">Length in bytes of pswd</param>
	/// <param name="conn">Connect String identifies target database</param>
	/// <param name="connl">Length in bytes of conn</param>
	/// <param name="mode">Mode that you want to establish the database session in. The modes are defined in OCI_V.H</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _olog(IntPtr lda, IntPtr hda, string uid, int uidl, string pswd, int pswdl, string conn, int connl, uint mode);

	/// <summary>
	/// ologof
	/// </summary>
	/// <param name="lda">Pointer to the logon data area</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _ologof(IntPtr lda);

	/// <summary>
	/// onbclr
	/// </summary>
	/// <param name="lda">Pointer to the logon data area</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _onbclr(IntPtr lda);

	/// <summary>
	/// onbset
	/// </summary>
	/// <param name="lda">Pointer to the logon data area</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _onbset(IntPtr lda);

	/// <summary>
	/// onbtst
	/// </summary>
	/// <param name="lda">Pointer to the logon data area</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _onbtst(IntPtr lda);

	/// <summary>
	/// oopen
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <param name="lda">Pointer to the logon data area. LDA must be connected or logged off</param>
	/// <param name="dbn">Parameter not used in this release of ODAC. If supplied pass as NULL, zero length</param>
	/// <param name="dbnl">Ignored by Oracle Server. Parameter not used in this release of ODAC. If supplied pass as NULL, zero length</param>
	/// <param name="arsize">Parameter not used in this release of ODAC. If supplied pass as NULL, zero length</param>
	/// <param name="uid">Username to be used to logon</param>
	/// <param name="uidl">Length in bytes of uid</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _oopen(IntPtr cursor, IntPtr lda, IntPtr dbn, int dbnl, int arsize, IntPtr uid, int uidl);

	/// <summary>
	/// oopt
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <param name="rbopt">Rollback option</param>
	/// <param name="waitopt">Wait option</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _oopt(IntPtr cursor, int rbopt, int waitopt);

	/// <summary>
	/// oparse
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <param name="sqlstm">SQL statement qualified by function name, C pointer format</param>
	/// <param name="sqllen">Length in bytes of the SQL statement contained in sqlstm. If sqllen is -1, Oracle will calculate its length</param>
	/// <param name="defflg">Mode of operation. This parameter is obsolete. Oracle uses deferred execution by default</param>
	/// <param name="lngflg">Language of the statement parameter to indicate how the function interprets the Statement. Default used is 2, Version 8 syntax</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _oparse(IntPtr cursor, string sqlstm, int sqllen, int defflg, uint lngflg);

	/// <summary>
	/// opinit
	/// </summary>
	/// <param name="mode">Mode of operation. For Oracle ODAC mode should be OCI_EVENTS</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _opinit(uint mode);

	/// <summary>
	/// orol
	/// </summary>
	/// <param name="lda">Pointer to the logon data area</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _orol(IntPtr lda);

	/// <summary>
	/// osetpi
	/// </summary>
	/// <param name="cursor">Pointer to the current cursor data area</param>
	/// <param name="piece">Values of OCI_ONE_PIECE, OCI_FIRST_PIECE, OCI_NEXT_PIECE or OCI_LAST_PIECE depending on the piece to be sent.</param>
	/// <param name="bufp">Pointer to the buffer</param>
	/// <param name="lenp">The actual length of the piece being passed.</param>
	/// <returns>Error код</returns>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate int _osetpi(IntPtr cursor, byte piece, IntPtr bufp, ref uint lenp);

	/// <summary>
	/// sqlld2
	/// </summary>
	/// <param name="lda">Pointer to the logon data area</param>
	/// <param name="cname">Pointer to the cursor name buffer</param>
	/// <param name="cnlen">Length in bytes of the cursor name buffer</param>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate void _sqlld2(IntPtr lda, string cname, IntPtr cnlen);

	/// <summary>
	/// sqllda
	/// </summary>
	/// <param name="lda">Pointer to the logon data area</param>
	[Borland.Delphi.TUnitName("Devart.Odac.OraCallUni")]
	public delegate void _sqllda(IntPtr lda);
#pragma warning restore 1591
}

namespace Devart.Sdac
{
#pragma warning disable 1591
	/// <remarks/>
	[ComImportAttribute()]
	[GuidAttribute("0C733A8C-2A1C-11CE-ADE5-00AA0044773D")]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBIntfUni")]
	public interface IAccessor
	{
		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int AddRefAccessor(uint HACCESSOR,
			[MarshalAs(UnmanagedType.U4)] out uint pcRefCount);

		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int CreateAccessor(uint dwAccessorFlags, uint cBindings, IntPtr rgBindings, uint cbRowSize, ref uint phAccessor, IntPtr rgStatus);

		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int GetBindings(uint HACCESSOR, [MarshalAs(UnmanagedType.U4)] out uint pdwAccessorFlags, ref uint pcBindings, out IntPtr prgBindings);

		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int ReleaseAccessor(uint HACCESSOR, IntPtr pcRefCount);
	}

	/// <remarks/>
	[ComImportAttribute()]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	[GuidAttribute("0C733A11-2A1C-11CE-ADE5-00AA0044773D")]
	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBIntfUni")]
	public interface IColumnsInfo
	{
		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int GetColumnInfo(ref uint pcColumns, out IntPtr prgInfo, out IntPtr ppStringsBuffer);

		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int MapColumnIDs(uint cColumnIDs, IntPtr rgColumnIDs, IntPtr rgColumns);
	}

	/// <remarks/>
	[ComImportAttribute()]
	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBIntfUni")]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	[GuidAttribute("0C733A10-2A1C-11CE-ADE5-00AA0044773D")]
	public interface IColumnsRowset
	{
		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int GetAvailableColumns(ref uint pcOptColumns, ref IntPtr prgOptColumns);

		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int GetColumnsRowset([InAttribute()] [MarshalAs(UnmanagedType.IUnknown)] object punkOuter,
			uint cOptColumns, IntPtr rgOptColumns, [InAttribute()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid riid, uint cPropertySets,
			IntPtr rgPropertySets, [MarshalAs(UnmanagedType.IUnknown)] out object pColRowset);
	}

	/// <remarks/>
	[ComImportAttribute()]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	[GuidAttribute("0C733A63-2A1C-11CE-ADE5-00AA0044773D")]
	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBIntfUni")]
	public interface ICommand
	{
		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int Cancel();

		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int Execute([InAttribute()] [MarshalAs(UnmanagedType.IUnknown)] object punkOuter,
			[InAttribute()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid riid,
			IntPtr pParams, [MarshalAs(UnmanagedType.I4)] out int pcRowsAffected,
			[MarshalAs(UnmanagedType.Interface)] out object ppRowset);

		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int GetDBSession([InAttribute()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid riid,
			[MarshalAs(UnmanagedType.IUnknown)] out object ppSession);
	}

	/// <remarks/>
	[ComImportAttribute()]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	[GuidAttribute("0C733A26-2A1C-11CE-ADE5-00AA0044773D")]
	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBIntfUni")]
	public interface ICommandPrepare
	{
		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int Prepare(uint cExpectedRuns);

		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int Unprepare();
	}

	/// <remarks/>
	[ComImportAttribute()]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	[GuidAttribute("0C733A79-2A1C-11CE-ADE5-00AA0044773D")]
	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBIntfUni")]
	public interface ICommandProperties
	{
		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int GetProperties(uint cPropertyIDSets,
			IntPtr rgPropertyIDSets, ref uint pcPropertySets, out PDBPropSet prgPropertySets);

		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int SetProperties(uint cPropertySets, IntPtr rgPropertySets);
	}

	/// <remarks/>
	[ComImportAttribute()]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	[GuidAttribute("0C733A27-2A1C-11CE-ADE5-00AA0044773D")]
	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBIntfUni")]
	public interface ICommandText : Devart.Sdac.ICommand
	{
		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		new int Cancel();

		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		new int Execute([InAttribute()] [MarshalAs(UnmanagedType.IUnknown)] object punkOuter,
			[InAttribute()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid riid, IntPtr pParams,
			[MarshalAs(UnmanagedType.I4)] out int pcRowsAffected, [MarshalAs(UnmanagedType.Interface)] out object ppRowset);

		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		new int GetDBSession([InAttribute()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid riid,
			[MarshalAs(UnmanagedType.IUnknown)] out object ppSession);

		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int GetCommandText(ref System.Guid pguidDialect, [Out()] out System.IntPtr ppwszCommand);

		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int SetCommandText([InAttribute()] [MarshalAs(UnmanagedType.LPStruct)] System.Guid rguidDialect, [InAttribute()] [MarshalAs(UnmanagedType.LPWStr)] string pwszCommand);
	}

	/// <remarks/>
	[ComImportAttribute()]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	[GuidAttribute("0C733A64-2A1C-11CE-ADE5-00AA0044773D")]
	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBIntfUni")]
	public interface ICommandWithParameters
	{
		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int GetParameterInfo([MarshalAs(UnmanagedType.I4)] out uint pcParams, out IntPtr prgParamInfo, IntPtr ppNamesBuffer);

		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int MapParameterNames(uint cParamNames, IntPtr rgParamNames, IntPtr rgParamOrdinals);

		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int SetParameterInfo(uint cParams, IntPtr rgParamOrdinals, IntPtr rgParamBindInfo);
	}

	/// <remarks/>
	[ComImportAttribute()]
	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBIntfUni")]
	[GuidAttribute("0c733a95-2a1c-11ce-ade5-00aa0044773d")]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDBAsynchStatus
	{
		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int Abort(uint Chapter, uint Operation);

		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int GetStatus(uint Chapter, uint Operation, ref uint Progress, ref uint ProgressMax, ref uint AsynchPhase, ref System.IntPtr pStatusText);
	}

	/// <remarks/>
	[ComImportAttribute()]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	[GuidAttribute("0C733A1D-2A1C-11CE-ADE5-00AA0044773D")]
	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBIntfUni")]
	public interface IDBCreateCommand
	{
		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int CreateCommand([InAttribute()] [MarshalAs(UnmanagedType.IUnknown)] object punkOuter,
			[InAttribute()] [MarshalAs(UnmanagedType.LPStruct)] Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppCommand);
	}

	/// <remarks/>
	[ComImportAttribute()]
	[Borland.Delphi.TUnitName("Devart.Sdac.OLEDBIntfUni")]
	[GuidAttribute("0C733A5D-2A1C-11CE-ADE5-00AA0044773D")]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDBCreateSession
	{
		/// <remarks/>
		[PreserveSig()]
		[return: Borland.Vcl.HRESULT]
		int CreateSession([InAttribute()] [MarshalAs(UnmanagedType.IUnknown)] object punkOuter,
			[InAttribute()] [MarshalAs(UnmanagedType.LPStruct)] Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppDBSession);
	}
#pragma warning restore 1591
}
