/*
 * Loads rows into a table by buffering each column value in a parameter of one prepared insert
 * command. Prepare builds the shared INSERT header and picks a batch size: 50 rows, wrapped in one
 * EXECUTE BLOCK, when the connection reports a Firebird server of major version 2 or later,
 * otherwise 1 row per statement. In both cases it builds a SQL type name for each column.
 * GenerateSQL creates the parameters and the statement text. PutColumnData writes values into
 * parameter slots and flushes once a new row would overflow the batch. DoLoad sends the final
 * partial batch, and Reset and Finish release the blob objects held by the parameters.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac;

namespace Devart.IbDac
{
	public partial class TGDSLoader : TCRLoader
	{
		internal TGDSConnection FConnection;
		internal TGDSCommand FCommand;
		/// <summary>
		/// Holds the text "INSERT INTO table(col,...) VALUES (", which is repeated once for every
		/// row in the generated SQL.
		/// </summary>
		internal string FInsertHeader;
		/// <summary>
		/// Holds the number of rows the current SQL actually holds. It can be smaller than
		/// requested when the text-length limit stops generation early.
		/// </summary>
		internal int FBatchSize;

		protected internal override void SetConnection(TCRConnection Value)
		{
			base.SetConnection(Value);
			// The as cast yields null when Value is not a TGDSConnection.
			FConnection = Value as TGDSConnection;
		}

		protected internal void GenerateSQL(int BatchSize)
		{
			FCommand.Unprepare();
			FBatchSize = 0;
			var sl1 = new StringBuilder(32768);
			var sl2 = new StringBuilder(32768);
			try
			{
				for (int i = 0; i <= BatchSize - 1; i++)
				{
					sl2.Append(FInsertHeader);
					for (int j = 0; j <= Columns.Count - 1; j++)
					{
						TGDSLoaderColumn tmpColumn = Columns[j] as TGDSLoaderColumn;
						// Parameters survive regeneration, so only the missing ones are created.
						// Row i, column j uses index i*Columns.Count+j; with 3 columns, row 2
						// column 1 uses index 7.
						if (FCommand.Params.Count <= i * Columns.Count + j)
						{
							TIBCParamDesc tmpParam = new TIBCParamDesc();
							tmpParam.SetDataType(tmpColumn.DataType);
							tmpParam.SetParamType(TParamDirection.pdInput);
							tmpParam.SetSize(tmpColumn.Size);
							FCommand.Params.Add(tmpParam);

							// Parameters of these types get a blob object to carry their value,
							// and that object must be freed separately later.
							if ((tmpColumn.DataType == 13) || (tmpColumn.DataType == 14) || (tmpColumn.DataType == 30))
							{
								TIBCBlob tmpBlob = new TIBCBlob(null, null);
								if (tmpColumn.DataType == 30)
									tmpBlob.IsUnicode = true;
								tmpParam.SetObject(tmpBlob);
							}
						}
						if (BatchSize > 1)
						{
							if (sl1.Length > 0)
								sl1.Append(',');

							// A name such as P2_1 is declared as a block input in sl1 and
							// referenced as :P2_1 inside the block body in sl2.
							string ParamName = "P" + SysUtils.IntToStr(i) + "_" + SysUtils.IntToStr(j);
							sl1.Append(ParamName + " " + tmpColumn.FDataTypeName + " =?");
							if (j > 0)
								sl2.Append(',');
							sl2.Append(":" + ParamName);
						}
						else
							if (j > 0)
								sl2.Append(",?");
							else
								sl2.Append('?');

					} // for

					if (BatchSize > 1)
						sl2.Append(");");
					else
						sl2.Append(')');

					FBatchSize++;
					// Generation stops once the combined text reaches 32768 characters. The row
					// that crossed the limit is still counted in FBatchSize.
					if (sl1.Length + sl2.Length >= 32768) break;
				} // for

				// Removes parameters beyond FBatchSize rows, freeing any attached blob objects
				// first.
				for (int i = FCommand.Params.Count - 1; i >= FBatchSize * Columns.Count; i--)
				{
					TIBCParamDesc tmpParam = FCommand.Params[i] as TIBCParamDesc;
					if ((tmpParam.DataType == 13) || (tmpParam.DataType == 14) || (tmpParam.DataType == 30))
						tmpParam.GetObject().Free();

					tmpParam.Free();
					FCommand.Params.Delete(i);
				}

				if (BatchSize > 1)
					FCommand.SetSQL("EXECUTE BLOCK (" + sl1.ToString() + ") AS BEGIN " + sl2.ToString() + " END");
				else
					FCommand.SetSQL(sl2.ToString());

			} // try
			finally
			{
				TObjectHelper.Free(sl1);
				TObjectHelper.Free(sl2);
			}
			FCommand.Prepare();
		}

		protected internal void FlushRows()
		{
			FCommand.Execute(1);
			FLoadedRows = FLastRow + 1;
		}

		public TGDSLoader()
		{
			FCommand = new TGDSCommand();
			FCommand.SetProp(32, true);
		}

		public override void Destroy()
		{
			if (!Disposed_) {
				FCommand.Free();
				base.Destroy();
				Disposed_ = true;
			}
		}

		public override bool SetProp(int Prop, [In] object Value)
		{
			return base.SetProp(Prop, Value);
		}

		public override bool GetProp(int Prop, ref object Value)
		{
			return base.GetProp(Prop, ref Value);
		}

		public override void Reset()
		{
			base.Reset();
			for (int j = FCommand.Params.Count - 1; j >= 0; j--)
			{
				TIBCParamDesc tmpParam = FCommand.Params[j] as TIBCParamDesc;
				if ((tmpParam.DataType == 13) || (tmpParam.DataType == 14) || (tmpParam.DataType == 30))
					tmpParam.GetObject().Free();
			}
			FCommand.Params.Clear();
		}

		public override void Prepare()
		{
			base.Prepare();

			int BatchSize;
			// Batching depends on EXECUTE BLOCK, which is used only for these servers.
			if (FConnection.IsFBServer() && (FConnection.GetMajorServerVersion() >= 2))
				BatchSize = 50;
			else
				BatchSize = 1;

			FInsertHeader = "INSERT INTO " + FCommand.SQLInfo.NormalizeName(FTableName, false, false) + "(";
			for (int i = 0; i <= Columns.Count - 1; i++)
			{
				TGDSLoaderColumn tmpColumn = Columns[i] as TGDSLoaderColumn;

				if (i > 0)
					FInsertHeader += ",";
				FInsertHeader += FCommand.SQLInfo.NormalizeName(Columns[i].Name, false, false);

				if (BatchSize > 1)
				{
					switch (tmpColumn.DataType)
					{
						// These names type the EXECUTE BLOCK input declarations. Any type not
						// listed throws an exception.
						case 0:
						case 1:
						case 20:
						case 21:
						case 22:
						case 23:
						case 25:
						case 26:
							tmpColumn.FDataTypeName = "VARCHAR(" + SysUtils.IntToStr(tmpColumn.Size) + ")";
							break;

						case 2:
						case 3:
							tmpColumn.FDataTypeName = "SMALLINT";
							break;

						case 4:
						case 9:
							tmpColumn.FDataTypeName = "INTEGER";
							break;

						case 11:
						case 24:
							tmpColumn.FDataTypeName = "BIGINT";
							break;

						case 5:
						case 12:
							tmpColumn.FDataTypeName = "DOUBLE PRECISION";
							break;

						case 27:
						case 28:
							tmpColumn.FDataTypeName = "NUMERIC(" + SysUtils.IntToStr(tmpColumn.Precision) +
								"," + SysUtils.IntToStr(tmpColumn.Scale) + ")";
							break;

						case 6:
							tmpColumn.FDataTypeName = "DATE";
							break;

						case 7:
							tmpColumn.FDataTypeName = "TIME";
							break;

						case 8:
						case 31:
							tmpColumn.FDataTypeName = "TIMESTAMP";
							break;

						case 10:
							tmpColumn.FDataTypeName = "BOOLEAN";
							break;

						case 13:
						case 14:
						case 30:
							tmpColumn.FDataTypeName = "BLOB";
							break;

						default:
							throw new Exception(Devart.Dac.Units.DAConsts.SUnknownDataType);
					}
				}
			}
			FInsertHeader += ") VALUES (";

			FCommand.SetConnection(FConnection);
			FCommand.SetTransaction(FTransaction);

			GenerateSQL(BatchSize);
		}

		public override void PutColumnData(int Col, int Row, [In] object Value)
		{
			// Flushes when a new row starts (Row == FLastRow+2) and the unsent rows already fill
			// the batch. With FBatchSize 50, FLoadedRows 0 and FLastRow 49, row 51 triggers the
			// flush, which sets FLoadedRows to 50.
			if ((FLastRow != -1) && (Row == FLastRow + 2) && (FLastRow + 1 - FLoadedRows >= FBatchSize))
				FlushRows();

			base.PutColumnData(Col, Row, Value);

			// The slot is relative to the first unsent row. After that flush, row 51 maps to
			// (51-1-50)*cols+Col, which is Col.
			TIBCParamDesc tmpParam = FCommand.Params[(Row - 1 - FLoadedRows) * Columns.Count + Col] as TIBCParamDesc;
			if ((tmpParam.DataType == 13) || (tmpParam.DataType == 14) || (tmpParam.DataType == 30))
			{
				// A null or empty value marks the parameter null. Any other value is converted to
				// a string and stored in the blob as wide or ANSI text, according to IsUnicode.
				if (Variants.VarIsNull(Value) || Variants.VarIsEmpty(Value))
					tmpParam.SetNull(true);
				else
				{
					var tmpBlob = tmpParam.GetObject() as TIBCBlob;
					if (tmpBlob.IsUnicode)
						tmpBlob.AsWideString = Convert.ToString(Value);
					else
						tmpBlob.AsAnsiString = Convert.ToString(Value);
				}
			}
			else
				tmpParam.SetValue(Value);
		}

		public override void DoLoad()
		{
			if (FLastRow >= FLoadedRows)
			{
				// A short final batch needs SQL that matches its exact row count. For example, 120
				// rows at batch 50 flush twice during puts, and the remaining 20 call
				// GenerateSQL(20).
				if (FLastRow + 1 - FLoadedRows != FBatchSize)
					GenerateSQL(FLastRow + 1 - FLoadedRows);
				FlushRows();
			}
		}

		public override void Finish()
		{
			// Unprepares before Reset frees and clears the parameters that the prepared command
			// uses.
			FCommand.Unprepare();
			Reset();
			base.Finish();
		}
	}

	public partial class TGDSLoaderColumn : TCRLoaderColumn
	{
		internal string FDataTypeName;

		public TGDSLoaderColumn()
		{
		}
	}
}
