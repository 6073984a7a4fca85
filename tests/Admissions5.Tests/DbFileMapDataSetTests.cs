/*
 * These tests write DataSets through DbFileMapDataSet into a private temporary folder and read the
 * files back. Convert(DataSet) writes a dBase file and returns whether it did. Convert() on a
 * second instance over the same folder reads a file into a DataSet, in the form its TableType
 * names. Each test pairs a writer with a reader, so the reader depends on the writer's file name
 * and column rules. Dispose removes the folder after every test.
 */
using System;
using System.Data;
using System.IO;
using SystemFramework;
using Xunit;

namespace Admissions5.Tests
{
	public class DbFileMapDataSetTests : IDisposable
	{
		/// <summary>
		/// A GUID in the name gives each test instance its own folder, so tests running side by
		/// side never see each other's files.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), "adm5dbf" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			// Deletes only a folder that a test created, and deletes it recursively because
			// exports leave files inside.
			if (Directory.Exists(dir)) Directory.Delete(dir, true);
		}

		[Fact]
		public void Export_writes_a_dbase_table_that_reads_back()
		{
			DataTable t = new DataTable();
			t.Columns.Add("考生编号");
			t.Columns.Add("考生姓名");
			t.Columns.Add("总分", typeof(decimal));
			t.Columns.Add("csrq", typeof(DateTime));
			t.Columns.Add("rs", typeof(int));
			t.Rows.Add("10001", "张三", 352.5m, new DateTime(1985, 3, 1), 3);
			t.Rows.Add("10002", "Li", null, null, null);
			DataSet ds = new DataSet();
			ds.Tables.Add(t);

			// The table type names what the pages read; an export is always a dBase table.
			DbFileMapDataSet map = new DbFileMapDataSet(dir, "zs_dwxx_all", DbFileMapDataSet.TableType.Excel);
			// The TableType given here does not change the export. The file is named from the
			// first eight characters of the name plus .dbf, so zs_dwxx_all becomes zs_dwxx_.dbf.
			Assert.True(map.Convert(ds));
			Assert.True(File.Exists(Path.Combine(dir, "zs_dwxx_.dbf")));

			DataTable back = new DbFileMapDataSet(dir, "zs_dwxx_.dbf", DbFileMapDataSet.TableType.dBase3).Convert().Tables[0];
			// Column names in Chinese come back as written, while ASCII names come back
			// upper-cased: csrq becomes CSRQ and rs becomes RS.
			Assert.Equal(new[] { "考生编号", "考生姓名", "总分", "CSRQ", "RS" }, new[] { back.Columns[0].ColumnName, back.Columns[1].ColumnName, back.Columns[2].ColumnName, back.Columns[3].ColumnName, back.Columns[4].ColumnName });
			Assert.Equal(2, back.Rows.Count);
			Assert.Equal("张三", back.Rows[0][1]);
			Assert.Equal(352.5m, back.Rows[0][2]);
			Assert.Equal(new DateTime(1985, 3, 1), back.Rows[0][3]);
			// The int column reads back as a long, hence 3L and not 3.
			Assert.Equal(3L, back.Rows[0][4]);
			// The second row's null cells read back as DBNull.Value, and its text cell reads back
			// as written.
			Assert.Equal(DBNull.Value, back.Rows[1][2]);
			Assert.Equal("Li", back.Rows[1][1]);
		}

		[Fact]
		public void Long_column_names_are_cut_to_distinct_dbase_names()
		{
			DataTable t = new DataTable();
			t.Columns.Add("bkyjfxmc_long");
			t.Columns.Add("bkyjfxmc_longer");
			t.Rows.Add("a", "b");
			DataSet ds = new DataSet();
			ds.Tables.Add(t);
			// Both the writer and the reader name the file without an extension, and both
			// TableType spellings, DBF and Dbf, reach the same file.
			Assert.True(new DbFileMapDataSet(dir, "yjfx", DbFileMapDataSet.TableType.DBF).Convert(ds));
			DataTable back = new DbFileMapDataSet(dir, "yjfx", DbFileMapDataSet.TableType.Dbf).Convert().Tables[0];
			// dBase field names hold ten characters. The first name is cut to BKYJFXMC_L. The
			// second would be cut to the same name, so its last character is replaced by a
			// counter, which gives BKYJFXMC_1.
			Assert.Equal("BKYJFXMC_L", back.Columns[0].ColumnName);
			Assert.Equal("BKYJFXMC_1", back.Columns[1].ColumnName);
		}

		[Fact]
		public void Xml_files_are_read_as_datasets_and_an_empty_export_fails()
		{
			Directory.CreateDirectory(dir);
			DataSet ds = new DataSet("NewDataSet");
			DataTable t = ds.Tables.Add("zs_dm_bmd");
			t.Columns.Add("bmddm");
			t.Rows.Add("1101");
			ds.WriteXml(Path.Combine(dir, "bmd.xml"));

			// Dataset type reads an XML file written by DataSet.WriteXml, and its table keeps the
			// original column name bmddm.
			DataSet back = new DbFileMapDataSet(dir, "bmd.xml", DbFileMapDataSet.TableType.Dataset).Convert();
			Assert.Equal("1101", back.Tables[0].Rows[0]["bmddm"]);
			// A DataSet with no tables writes no file, and Convert returns false.
			Assert.False(new DbFileMapDataSet(dir, "none", DbFileMapDataSet.TableType.DBF).Convert(new DataSet()));
		}
	}
}
