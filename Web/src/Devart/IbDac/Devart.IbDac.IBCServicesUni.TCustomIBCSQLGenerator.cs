/*
 * Builds the InterBase/Firebird forms of the SQL statements for a dataset. Lock SQL becomes SELECT
 * ... FOR UPDATE WITH LOCK on Firebird 1.5 and later, or a single-column UPDATE otherwise; both
 * share one WHERE-condition builder. On Firebird 2 and later, INSERT can compute the key with NEXT
 * VALUE FOR and return values through RETURNING. It registers output parameters named RET_ and
 * tells the updater which SQL type was produced. Smaller helpers build table selects, single-row
 * value selects and IBC$ index names and decode them back.
 */
using System.Text;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac;
using Devart.Dac.Units;

namespace Devart.IbDac
{
  [TUnitNameAttribute("Devart.IbDac.IBCServicesUni")]
  public partial class TCustomIBCSQLGenerator : TDASQLGenerator
  {	  
	const int ComponentStateDesigning = 16;

	protected internal TCustomIBCDataSetService FDataSetService;
	 
	protected internal override void  GenerateLockSQL([System.Runtime.InteropServices.In] TKeyAndDataFields KeyAndDataFields, [System.Runtime.InteropServices.In] 
	  int Index /* = -1 */)
	{
		TGDSConnection UsedConnection;
		var localConnection = FDataSetService.UsedConnection();
		UsedConnection = localConnection == null ? null : TDBAccessUtils.GetIConnection(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, localConnection) as TGDSConnection;
		// Example: Firebird 1.5 gives major 1 and minor 5 and gets the SELECT form, while
		// InterBase, Firebird 1.0 or a missing connection gets the UPDATE form.
		if ((UsedConnection?.IsFBServer() == true) && (UsedConnection.GetMajorServerVersion() > 1 || UsedConnection.GetMajorServerVersion() == 1 && UsedConnection.GetMinorServerVersion() >= 5))
		{
			FHeaderSB.Append("SELECT NULL FROM ");
			FHeaderSB.Append(SQLInfo.NormalizeName(FTableInfo.TableNameFull, FDataSet.Options.QuoteNames, false));
			FHeaderSB.Append("\r\nWHERE\r\n");
			AddLockConditions(KeyAndDataFields);
			FFooterSB.Append("\r\nFOR UPDATE WITH LOCK");
		}
		else
		{	
			// The fallback form needs one data field to set to itself; without any, no lock SQL is
			// produced.
			if ((KeyAndDataFields.DataFieldDescs?.Length ?? 0) > 0)
			{
				FHeaderSB.Append("UPDATE ");
				FHeaderSB.Append(SQLInfo.NormalizeName(FTableInfo.TableNameFull, FDataSet.Options.QuoteNames, false));
				FHeaderSB.Append("\r\nSET\r\n  ");
				TCRFieldDesc FieldDesc = KeyAndDataFields.DataFieldDescs[0];
				FFldSB.Append(FieldDesc.ActualNameQuoted(SQLInfo, FDataSet.Options.QuoteNames));
				FFldSB.Append(" = ");
				AddParam(FFldSB, FieldDesc, TStatementType.stLock, TParamType.ptUnknown, Index, false);
				FMiddleSB.Append("\r\nWHERE\r\n  ");
				AddLockConditions(KeyAndDataFields);
			}
        }
	}

	/// <summary>
	/// Builds the lock WHERE clause by passing all condition fields as data fields with an empty
	/// key list. At design time the key fields form the base, otherwise the data fields do, and
	/// each read-only key field is added to it.
	/// </summary>
	void AddLockConditions(TKeyAndDataFields KeyAndDataFields)
	{
		TKeyAndDataFields KeyFields = default(TKeyAndDataFields );
		// Value 16 is the designing flag in the dataset's component state.
		if ((TComponentHelper.get_ComponentState(FDataSet) & ComponentStateDesigning) != 0)
			KeyFields.DataFieldDescs = KeyAndDataFields.KeyFieldDescs;
		else
			KeyFields.DataFieldDescs = KeyAndDataFields.DataFieldDescs;
		for (int I = 0; I <= (KeyAndDataFields.KeyFieldDescs?.Length ?? 0) - 1; I++)
		{
			if ((KeyAndDataFields.KeyFieldDescs[I] as TFieldDesc).ReadOnly)
			{
				TCRFieldDesc[] DataFieldDescs = KeyFields.DataFieldDescs;
				// Array.Resize puts the fields into a new array, so the caller's arrays stay
				// unchanged.
				System.Array.Resize(ref DataFieldDescs, (DataFieldDescs?.Length ?? 0) + 1);
				DataFieldDescs[DataFieldDescs.Length - 1] = KeyAndDataFields.KeyFieldDescs[I];
				KeyFields.DataFieldDescs = DataFieldDescs;
			}
		}
		KeyFields.KeyFieldDescs = new TCRFieldDesc[0];
		GenerateConditions(FCondSB, TStatementType.stUpdate, false, KeyFields, -1);
	}

	/// <summary>
	/// Builds its own INSERT only on Firebird 2 or later when an identity field, DML refresh or a
	/// post-mode key generator is present; every other case uses the base INSERT.
	/// </summary>
	protected internal override void  GenerateInsertSQL([System.Runtime.InteropServices.In] TKeyAndDataFields KeyAndDataFields, [System.Runtime.InteropServices.In] 
	  bool ModifiedFieldsOnly, [System.Runtime.InteropServices.In] int Index /* = -1 */)
	{
		TCRFieldDesc FieldDesc;
		int I;
		bool AddGenerator;
		TGDSConnection UsedConnection;
		StringBuilder ReturnSB;
		string FieldName;
		// Resets the SQL type first, so it is 2 only if a RETURNING clause is added below.
		FDataSetService.FUpdater.SetUpdateParsedSQLType(0);
		var localConnection = FDataSetService.UsedConnection();
		UsedConnection = localConnection == null ? null : TDBAccessUtils.GetIConnection(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, localConnection) as TGDSConnection;
		if (UsedConnection?.IsFBServer() == true && UsedConnection.GetMajorServerVersion() >= 2)
		{
			if ((FDataSetService.IdentityField != null) || FDataSetService.IsDMLRefresh() || 
			  (FDataSetService.KeyGeneratorField != null && FDataSetService.FGeneratorMode == _TGeneratorMode._gmPost))
			{
				// The generator key is taken to be the first key field; its value is computed by
				// the server rather than sent as a parameter.
				AddGenerator = (FDataSetService.KeyGeneratorField != null) && 
				  (FDataSetService.FGeneratorMode == _TGeneratorMode._gmPost);
				
				for (I = 0; I <= (KeyAndDataFields.DataFieldDescs?.Length ?? 0) - 1; I++)
				{
					FieldDesc = KeyAndDataFields.DataFieldDescs[I];
					// With ModifiedFieldsOnly, null fields are left out, but the generator key
					// field is always kept.
					if (!ModifiedFieldsOnly || !FieldIsNull(FieldDesc, false) || 
					(AddGenerator && object.Equals(FieldDesc, KeyAndDataFields.KeyFieldDescs[0])))
						if ((AddGenerator && object.Equals(FieldDesc, KeyAndDataFields.KeyFieldDescs[0])))
						{
							FFldParamSB.Append("NEXT VALUE FOR " + FDataSetService.NormalizeStrValue(FDataSetService.FKeyGenerator));
							FieldName = FieldDesc.ActualNameQuoted(SQLInfo, FDataSet.Options.QuoteNames);
							FFldSB.Append(FieldName);
						}
						else
						{
							AddFieldToInsertSQL(FieldDesc, Index);
						}
				}
				
				if (FFldSB.Length > 0)
				{
					FHeaderSB.Append("INSERT INTO ");
					FHeaderSB.Append(SQLInfo.NormalizeName(FTableInfo.TableNameFull, FDataSet.Options.QuoteNames, false));
					FHeaderSB.Append("\r\n");
					FHeaderSB.Append("  (");
				
					FMiddleSB.Append(")\r\n");
					FMiddleSB.Append("VALUES\r\n");
					FMiddleSB.Append("  ");
					FMiddleSB.Append('(');
				
					FFooterSB.Append(')');
				}
				else
					FHeaderSB.Append(MemUtils._Format("INSERT INTO %s () VALUES ()", new object[] { SQLInfo.NormalizeName(FTableInfo.TableNameFull, FDataSet.Options.QuoteNames, false) }));
				
				ReturnSB = new StringBuilder(100);
				try
				{
					for (I = 0; I <= (KeyAndDataFields.DataFieldDescs?.Length ?? 0) - 1; I++)
					{
						FieldDesc = KeyAndDataFields.DataFieldDescs[I];
						// Under DML refresh, every data field except those with DataType 13, 14 or
						// 30 is returned, and the generator key is returned in post mode.
						if (FDataSetService.IsDMLRefresh() && !(FieldDesc.DataType >= 13 && FieldDesc.DataType < 15 || 
						  FieldDesc.DataType == 30) || (FDataSetService.KeyGeneratorField != null && FDataSetService.FGeneratorMode == _TGeneratorMode._gmPost && object.Equals(FieldDesc, KeyAndDataFields.KeyFieldDescs[0])))
							AppendReturn(ReturnSB, FieldDesc);
					}
					if ((FDataSetService.IdentityField != null))
						AppendReturn(ReturnSB, FDataSetService.IdentityField);
					if (ReturnSB.Length > 0)
					{
						FFooterSB.Append("\r\nRETURNING \r\n  ");
						FFooterSB.Append(ReturnSB.ToString());
						FDataSetService.FUpdater.SetUpdateParsedSQLType(2);
					}
				}
				finally
				{
					TObjectHelper.Free(ReturnSB);
				}
			}
			else
				base.GenerateInsertSQL(KeyAndDataFields, ModifiedFieldsOnly, Index);
		}
		else
			base.GenerateInsertSQL(KeyAndDataFields, ModifiedFieldsOnly, Index);
	}
	
	/// <summary>
	/// Appends a column to the comma-separated RETURNING list. When a parameter list exists, it
	/// also adds an output parameter named from RET_ and the field name, with parameter info tying
	/// it to the field. The updater's FieldByParamName resolves that prefix back to the field.
	/// </summary>
	void AppendReturn(StringBuilder ReturnSB, TCRFieldDesc FieldDesc)
	{
		TDAParam Param;
		TDAParamInfo ParamInfo;
		if (ReturnSB.Length > 0)
			ReturnSB.Append(", ");
		string FieldName = FieldDesc.ActualNameQuoted(SQLInfo, FDataSet.Options.QuoteNames);
		ReturnSB.Append(FieldName);
		if (FParams != null)
		{
			Param = FParams.Add() as TDAParam;
			Param.Name = FDataSetService.QuoteName("RET_" + FieldDesc.Name);
			Param.ParamType = TParamType.ptOutput;
			ParamInfo = FParamsInfo.Add();
			ParamInfo.Field = FieldDesc;
			ParamInfo.Old = false;
			ParamInfo.ParamIndex = -1;
		}
	}
	  
	protected internal override string GenerateIndexName(string Name)
	{
		return "IBC$" + Name;
	}
	
	/// <summary>
	/// Reverses GenerateIndexName: the name needs at least five characters and must start with
	/// IBC$; the text after it is converted, and a nonzero error code gives -1. Example: IBC$ alone
	/// has four characters and gives -1.
	/// </summary>
	protected internal override int DecodeFieldIndex(string FieldName)
	{
		int Result = -1;
		int vCode = default(int);
		if (FieldName?.Length >= 5 && FieldName[0] == 'I' && FieldName[1] == 'B' && FieldName[2] == 'C' && FieldName[3] == '$')
		{
			Result = Borland.Delphi.Units.System.__ndd13dd50ccc03bb80af9f485(Borland.Delphi.Units.System.__n96faef23f3f411bd0cf79c45(FieldName, 5, int.MaxValue), ref vCode);
			if (vCode != 0)
				Result = -1;
		}
		return Result;
	}
	
	public TCustomIBCSQLGenerator(TDADataSetService AOwner) : base(AOwner)
	{
		FDataSetService = AOwner as TCustomIBCDataSetService;
	}
	
	/// <summary>
	/// Splits OrderFields on semicolons or commas, using 1-based positions. Example: A,B matches a
	/// comma at position 2 and adds the normalized A with a comma. Position 3 is the last, so the
	/// part from 3 to 3, B, is added.
	/// </summary>
	public override string GenerateTableSQL([System.Runtime.InteropServices.In] string TableName, [System.Runtime.InteropServices.In] string OrderFields)
	{
		string Result;
		int i, LastField;
		Result = "SELECT * FROM " + FDataSetService.NormalizeStrValue(TableName) + "\r\n";
		string S = SysUtils.Trim(OrderFields);
		if (!string.IsNullOrEmpty(S))
		{
			LastField = 1;
			Result = Result + "ORDER BY ";
			for (i = LastField; i <= (S?.Length ?? 0); i++)
				if (S[i - 1] == ';' || S[i - 1] == ',')
				{
					Result = Result + FDataSetService.NormalizeStrValue(Borland.Delphi.Units.System.__n96faef23f3f411bd0cf79c45(S, LastField, i - LastField));
					Result = Result + ",";
					LastField = i + 1;
				}
				else
					if (i == (S?.Length ?? 0))
						Result = Result + FDataSetService.NormalizeStrValue(Borland.Delphi.Units.System.__n96faef23f3f411bd0cf79c45(S, LastField, i - LastField + 1));
		}
		Result = Result + "\r\n";
		return Result;
	}
	
	public override string GenerateSelectValues([System.Runtime.InteropServices.In] string ValuesList)
	{
		// RDB$DATABASE is the single-row system table, so the values come back as exactly one row.
		return "SELECT " + ValuesList + " FROM RDB$DATABASE";
	}
  }
}
