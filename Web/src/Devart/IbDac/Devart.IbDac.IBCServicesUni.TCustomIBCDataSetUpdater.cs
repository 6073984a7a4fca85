/*
 * Implements the InterBase/Firebird side of dataset updating: key generator values, savepoint
 * support, update-query setup, default-value expressions and temporary options around appends.
 * Version checks on the server connection decide whether a generator value is fetched by a
 * separate query or produced inside the INSERT itself. PrepareAppend fetches it when the record is
 * appended in insert mode. PerformAppend fetches it just before posting in post mode, unless it
 * switches to server-side generation for the INSERT and restores the dataset options afterwards.
 * FieldByParamName maps the RET_ output parameters made by the SQL generator back to dataset
 * fields.
 */
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac;
using Devart.Dac.Units;

namespace Devart.IbDac
{
  [TUnitNameAttribute("Devart.IbDac.IBCServicesUni")]
  public partial class TCustomIBCDataSetUpdater : TDADataSetUpdater
  {
	/// <summary>
	/// Typed view of the owning service, set in the constructor; it is null when the owner is
	/// another service type, and the methods below use it without a check.
	/// </summary>
	protected internal TCustomIBCDataSetService FDataSetService;
	
	/// <summary>
	/// Runs when the INSERT cannot produce the key itself: insert mode, a non-Firebird server,
	/// Firebird below 2, or a custom insert SQL or update object. Only a numeric key field is
	/// filled, with the result of SELECT GEN_ID(generator, step) FROM RDB$DATABASE; with step 1, a
	/// generator at 41 gives 42.
	/// </summary>
	protected internal void  GetGeneratorVal()
	{
      TGDSConnection FConnection;
	  FConnection = TDBAccessUtils.GetIConnection(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, UsedConnection()) as TGDSConnection;
	  // The first test alone sends every non-post mode down this path; in post mode the rest
	  // excludes exactly the case where PerformAppend lets the INSERT generate the key.
	  if ((FDataSetService.FGeneratorMode != _TGeneratorMode._gmPost) || !FConnection.IsFBServer() ||
		(FConnection.GetMajorServerVersion() < 2) || !string.IsNullOrEmpty(FDataSet.SQLInsert.Text) ||
		((GetUpdateObject() != null) && (GetUpdateObject().InsertObject != null || !string.IsNullOrEmpty(GetUpdateObject().InsertSQL.Text))))
	  {
		if (FDataSetService.KeyGeneratorField is TNumericField)
		{
		  var vGen = SelectDbValue("Get generator value", 
			MemUtils._Format("SELECT GEN_ID(%s, %d) FROM RDB$DATABASE", new object[] { FDataSetService.NormalizeStrValue(FDataSetService.FKeyGenerator), FDataSetService.FGeneratorStep }));
		  FDataSetService.KeyGeneratorField.NewValue = vGen;
		}
	  }
	}
	
	/// <summary>
	/// Passes the SQL type into command property 1013 of the update query; the generator sets 0
	/// before building an INSERT and 2 once it adds a RETURNING clause.
	/// </summary>
	protected internal  void  SetUpdateParsedSQLType(int SQLType)
	{
          // Only dataset and SQL components carry a command; any other update query type goes to
          // the error call with its class name.
          if (FUpdateQuery != null)
              if (FUpdateQuery is Devart.Dac.TCustomDADataSet)
                TDBAccessUtils.GetICommand(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, FUpdateQuery as Devart.Dac.TCustomDADataSet).SetProp(1013, SQLType);
              else
                  if (FUpdateQuery is Devart.Dac.TCustomDASQL)
                  TDBAccessUtils.GetICommand(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, FUpdateQuery as Devart.Dac.TCustomDASQL).SetProp(1013, SQLType);
			  else
                Borland.Delphi.Units.System.__na9e2653a6652c9751c5e0669(TObjectHelper.ClassName(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc(FUpdateQuery)), "D:\\Projects\\Delphi\\Dac\\InterBase\\Source\\IBCServices.pas", 416);
	}
	 
	/// <summary>
	/// Firebird needs 1.5 or later and InterBase 7.1 or later. Example: Firebird 1.4 gives major 1
	/// and minor 4, so the inner test is true and the result false; Firebird 2.0 fails the first
	/// test and gives true.
	/// </summary>
	protected internal override bool SavepointAllowed()
	{
		bool Result = default(bool);
		TGDSConnection FConnection = TDBAccessUtils.GetIConnection(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, UsedConnection()) as 
		  TGDSConnection;
		if (FConnection.IsFBServer())
			Result = !((FConnection.GetMajorServerVersion() <= 1) && (FConnection.GetMajorServerVersion() != 1 || FConnection.GetMinorServerVersion() < 5));
		else
			Result = !((FConnection.GetMajorServerVersion() <= 7) && (FConnection.GetMajorServerVersion() != 7 || FConnection.GetMinorServerVersion() < 1));
		return Result;
	}
	 
	protected internal override bool CanRefreshByLock()
	{
		return false;
	}
	
	/// <summary>
	/// A name beginning with RET_ is an output parameter from the RETURNING clause; when the
	/// dataset has no field with the full name, the prefix is dropped, so RET_ID resolves to field
	/// ID.
	/// </summary>
	protected internal override TField FieldByParamName(ref string ParamName, ref bool Old, ref int AFieldNo)
	{
		TField Result = default(TField);
		if (SysUtils.CompareText(Borland.Delphi.Units.System.__n96faef23f3f411bd0cf79c45(ParamName, 1, 4), "RET_") == 0 && FDataSet.FindField(ParamName) == 
		  null)
			ParamName = Borland.Delphi.Units.System.__n96faef23f3f411bd0cf79c45(ParamName, 5, (ParamName?.Length ?? 0) - 4);
		Result = base.FieldByParamName(ref ParamName, ref Old, ref AFieldNo);
		return Result;
	}
	
	/// <summary>
	/// The update query is cast to a dataset, so it must be one here.
	/// </summary>
	protected internal override void  CheckUpdateQuery([System.Runtime.InteropServices.In] TStatementType StatementType)
	{
		Devart.Dac.TCustomDADataSet SQL;
		base.CheckUpdateQuery(StatementType);
		SQL = (Devart.Dac.TCustomDADataSet)FUpdateQuery;
		// A lock statement never autocommits, so its row lock is not ended by an immediate commit;
		// all other statements follow the service's autocommit setting.
		if (StatementType == TStatementType.stLock)
			TDBAccessUtils.SetAutoCommit(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, SQL, false);
		else
			TDBAccessUtils.SetAutoCommit(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, SQL, FDataSetService.IsAutoCommit());
		TDBAccessUtils.SetFetchAll(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, SQL, true);
		SQL.Options.QueryRecCount = false;
		SQL.Options.QuoteNames = false;
		TDBAccessUtils.GetICommand(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, SQL).SetProp(1012, FDataSet.Options.StrictUpdate);
	}
	
	/// <summary>
	/// Copies numbered properties from the dataset's own record set and command to those of the
	/// update query. CheckIRecordSet must come first so GetIRecordSet has a record set to read.
	/// </summary>
	protected internal override void  SetUpdateQueryOptions([System.Runtime.InteropServices.In] TStatementType StatementType)
	{
		base.CheckIRecordSet();
		
		var SourceRecordSet = base.GetIRecordSet();
		var DestRecordSet = TDBAccessUtils.GetIRecordSet(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, (Devart.Dac.TCustomDADataSet)(FUpdateQuery));
		var SourceCommand = base.GetICommand();
		var DestCommand = TDBAccessUtils.GetICommand(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, (Devart.Dac.TCustomDADataSet)(FUpdateQuery));

		void _SetProp(int Prop)
		{
			object Value = null;
			SourceRecordSet.GetProp(Prop, ref Value);
			DestRecordSet.SetProp(Prop, Value);
		}

		void _SetComProp(int Prop)
		{
			object Value = null;
			SourceCommand.GetProp(Prop, ref Value);
			DestCommand.SetProp(Prop, Value);
		}

		_SetProp(50);
		_SetComProp(1017);
		_SetComProp(1016);
		_SetProp(1018);
		_SetComProp(1019);
		_SetProp(1020);
		_SetProp(1021);
		_SetComProp(54);
	}
	
	protected internal override bool BatchUpdate()
	{
		return false;
	}
	
	protected internal override bool UseParamType()
	{
		return true;
	}
	
	protected internal override bool NeedReturnParams()
	{
		bool Result = default(bool);
        // Inserts also need returned values when DML refresh is on or an identity field exists,
        // since those values come back through the RETURNING clause.
        Result = base.NeedReturnParams() || FDataSet.State == TDataSetState.dsInsert && (FDataSetService.IsDMLRefresh() || FDataSetService.IdentityField != null);
		return Result;
	}
	
	protected internal override bool IsNeedEditPreconnect()
	{
		// Pessimistic locking outside cached updates locks the row on the server when editing
		// starts, so a connection is needed.
		return !FDataSet.CachedUpdates && GetLockMode() == TLockMode.lmPessimistic;
	}
	
	protected internal override bool IsNeedInsertPreconnect()
	{
		// In insert mode PrepareAppend queries the generator as soon as the record is appended,
		// which needs a live connection.
		return FDataSetService.FGeneratorMode == _TGeneratorMode._gmInsert;
	}
	
	protected internal override void  PrepareAppend()
	{
		if (FDataSetService.KeyGeneratorField != null)
			if ((FDataSetService.FGeneratorMode == _TGeneratorMode._gmInsert))
				GetGeneratorVal();
	}
	 
	protected internal override bool PerformAppend()
	{
		bool OldReturnParams = default(bool);
		bool OldStrictUpdate = default(bool);
		 bool NeedChanges;  
		OldReturnParams = FDataSet.Options.ReturnParams;
		OldStrictUpdate = FDataSet.Options.StrictUpdate;
		// True only for Firebird 2 or later with a key generator field and no custom insert SQL or
		// update object, the case in which the generated INSERT uses NEXT VALUE FOR and returns
		// the key.
		NeedChanges = string.IsNullOrEmpty(FDataSet.SQLInsert.Text) && !(GetUpdateObject() != null &&
		  (GetUpdateObject().InsertObject != null || !string.IsNullOrEmpty(GetUpdateObject().InsertSQL.Text))) &&
		  FDataSetService.KeyGeneratorField != null && (TDBAccessUtils.GetIConnection(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, UsedConnection()) as 
		  TGDSConnection).IsFBServer() &&
		  (TDBAccessUtils.GetIConnection(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, UsedConnection()) as 
		  TGDSConnection).GetMajorServerVersion() >= 2;
		if (NeedChanges)
		{
			// Return parameters carry the generated key back to the record.
			FDataSet.Options.ReturnParams = true;
			FDataSet.Options.StrictUpdate = false;
		}
		try
		{
			if (FDataSetService.KeyGeneratorField != null)
				if ((FDataSetService.FGeneratorMode == _TGeneratorMode._gmPost && !NeedChanges))
					GetGeneratorVal();
  			return base.PerformAppend();
		 }
		 finally
		 {
			// The options are restored even when the post raises, so later posts see the user's
			// settings.
			if (NeedChanges)
			{
			  FDataSet.Options.ReturnParams = OldReturnParams;
			  FDataSet.Options.StrictUpdate = OldStrictUpdate;
			}
		 } 
	}
	
	public TCustomIBCDataSetUpdater(TDataSetService AOwner) : base(AOwner)
	{
		FDataSetService = AOwner as TCustomIBCDataSetService;
	}
	
	/// <summary>
	/// Recognized expressions are resolved on the client; TOMORROW and YESTERDAY add or subtract
	/// one whole day from today's date. Anything else goes to the base class, whose result is
	/// returned.
	/// </summary>
	public override bool GetDefaultExpressionValue(string DefExpr, ref object Value)
	{
		bool Result = true;
		DefExpr = SysUtils.Trim(DefExpr);
		// CURRENT_TIME and CURRENT_TIMESTAMP only need to appear at the start of the trimmed
		// expression, while the other names must match the whole expression.
		if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(DefExpr, "NOW") == 0 || Borland.Delphi.Units.System.Pos("CURRENT_TIME", DefExpr) == 1 || 
		  Borland.Delphi.Units.System.Pos("CURRENT_TIMESTAMP", DefExpr) == 1)
			Value = SysUtils.Now();
		else
			if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(DefExpr, "TODAY") == 0 || Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(DefExpr, "CURRENT_DATE") == 
			  0)
				Value = SysUtils.Date();
			else
				if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(DefExpr, "TOMORROW") == 0)
					Value = SysUtils.Date() + 1;
				else
					if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(DefExpr, "YESTERDAY") == 0)
						Value = SysUtils.Date() - 1;
					else
						if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(DefExpr, "IBDAC_EMPTY_STRING") == 0)
							Value = "";
						else
							Result = base.GetDefaultExpressionValue(DefExpr, ref Value);
		return Result;
	}
  }
}
