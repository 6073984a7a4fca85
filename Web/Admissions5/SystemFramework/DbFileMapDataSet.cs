using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;

namespace SystemFramework
{
	/// <summary>
	/// Maps a data file to a DataSet and back: Convert() reads the file (a dBase table, an Access
	/// database, an Excel workbook or a DataSet XML file, after the table type), Convert(DataSet)
	/// writes the first table of a DataSet as the dBase table &lt;path&gt;/&lt;name&gt;.dbf that the
	/// pages then open.
	/// </summary>
	public class DbFileMapDataSet
	{
		/// <summary>
		/// The kind of file. Every page names the kind its own way, so each kind has several names.
		/// </summary>
		public enum TableType
		{
			Dbf = 0,
			Access = 1,
			Excel = 2,
			Xml = 3,

			DBF = Dbf, dbf = Dbf, DbfFile = Dbf, DbfDataBase = Dbf, VFP_Dbf = Dbf,
			DBASE = Dbf, DBase = Dbf, Dbase = Dbf, dBASE = Dbf, dBase = Dbf,
			Dbase3 = Dbf, dBase3 = Dbf, Dbase5 = Dbf, dBase5 = Dbf, dBaseIII = Dbf, dBaseFIII = Dbf, dBaseIV = Dbf,
			DbaseMemo = Dbf, is_Memo = Dbf, DbaseTable = Dbf, FreeTable = Dbf, Table = Dbf,
			Fox = Dbf, FoxPro = Dbf, Foxpro = Dbf, FoxPro2 = Dbf, Visual_FoxPro_Native = Dbf,
			BMinfo = Dbf, Card = Dbf, KS = Dbf, temp = Dbf, view = Dbf,
			DBASEⅢ = Dbf, 成绩系统准考证信息 = Dbf, 成绩查询2007 = Dbf,

			ACCESS = Access, AccessTable = Access, MsAccess = Access, MSAccess = Access, MDB = Access, MdbFile = Access,

			EXCEL = Excel, EXCLE = Excel, ExcelFile = Excel, ExcelTable = Excel, ExcelWorkSheet = Excel,
			XLS = Excel, Xls = Excel, xls = Excel,

			XML = Xml, XMLFILE = Xml, XmlFile = Xml, XmlFild = Xml, XmlData = Xml, Dataset = Xml,
		}

		private readonly string path;
		private readonly string name;
		private readonly TableType type;

		/// <summary>
		/// path: the folder of the file (for Access, the database file itself); name: the file
		/// (or, when writing, the table) name.
		/// </summary>
		public DbFileMapDataSet(string path, string name, TableType type)
		{
			this.path = MapPath(path);
			this.name = name;
			this.type = type;
		}

		private static string MapPath(string path)
		{
			if (path == null || Path.IsPathRooted(path) || HttpContext.Current == null) return path;
			return HttpContext.Current.Server.MapPath(path);
		}

		/// <summary>The file that Convert() reads.</summary>
		public string SourceFile
		{
			get
			{
				if (type == TableType.Access) return path;
				string file = Path.Combine(path, name);
				if (type == TableType.Dbf && Path.GetExtension(file) == "") file += ".dbf";
				return file;
			}
		}

		/// <summary>
		/// The file that Convert(DataSet) writes: the name cut to eight characters (a dBase file
		/// name), with .dbf.
		/// </summary>
		public string TargetFile
		{
			get
			{
				string file = Path.GetFileNameWithoutExtension(name);
				if (file.Length > 8) file = file.Substring(0, 8);
				return Path.Combine(path, file + ".dbf");
			}
		}

		/// <summary>Reads the file into a DataSet.</summary>
		public DataSet Convert()
		{
			DataSet ds = new DataSet();
			switch (type)
			{
				case TableType.Xml:
					ds.ReadXml(SourceFile);
					break;
				case TableType.Access:
					FillFirstTable(ds, "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + SourceFile, false);
					break;
				case TableType.Excel:
					FillFirstTable(ds, "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + SourceFile + ";Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1\"", true);
					break;
				default:
					using (FileStream fs = File.OpenRead(SourceFile))
						ds.Tables.Add(ReadDbf(fs, Path.GetFileNameWithoutExtension(SourceFile)));
					break;
			}
			return ds;
		}

		private static void FillFirstTable(DataSet ds, string connectionString, bool sheet)
		{
			using (OleDbConnection conn = new OleDbConnection(connectionString))
			{
				conn.Open();
				DataTable tables = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
				if (tables == null || tables.Rows.Count == 0) return;
				string table = tables.Rows[0]["TABLE_NAME"].ToString();
				using (OleDbDataAdapter da = new OleDbDataAdapter("select * from [" + table + "]", conn))
					da.Fill(ds, sheet ? table.TrimEnd('$') : table);
			}
		}

		/// <summary>
		/// Writes the first table of the DataSet as a dBase table; false when there is nothing to
		/// write or the file can't be written.
		/// </summary>
		public bool Convert(DataSet ds)
		{
			if (ds == null || ds.Tables.Count == 0) return false;
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(TargetFile));
				using (FileStream fs = File.Create(TargetFile))
					WriteDbf(ds.Tables[0], fs);
				return true;
			}
			catch (IOException)
			{
				return false;
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}
		}

		/// <summary>The code page of the text in the dBase files (GBK, the text of the pages).</summary>
		public static Encoding TextEncoding
		{
			get
			{
				try { return Encoding.GetEncoding(936); }
				catch (Exception) { return Encoding.UTF8; }
			}
		}

		private class DbfField
		{
			public string Name;
			public char Type;
			public int Length;
			public int Decimals;
		}

		/// <summary>Writes the table in the dBase III format.</summary>
		public static void WriteDbf(DataTable table, Stream output)
		{
			Encoding enc = TextEncoding;
			DbfField[] fields = new DbfField[table.Columns.Count];
			for (int i = 0; i < fields.Length; i++)
				fields[i] = FieldFor(table, table.Columns[i], enc, fields, i);

			int recordLength = 1;
			foreach (DbfField f in fields) recordLength += f.Length;
			int headerLength = 32 + 32 * fields.Length + 1;

			BinaryWriter w = new BinaryWriter(output);
			DateTime today = DateTime.Today;
			w.Write((byte)0x03);
			w.Write((byte)(today.Year - 1900));
			w.Write((byte)today.Month);
			w.Write((byte)today.Day);
			w.Write(table.Rows.Count);
			w.Write((short)headerLength);
			w.Write((short)recordLength);
			w.Write(new byte[20]);
			foreach (DbfField f in fields)
			{
				byte[] fieldName = new byte[11];
				byte[] nameBytes = enc.GetBytes(f.Name);
				Array.Copy(nameBytes, fieldName, nameBytes.Length);
				w.Write(fieldName);
				w.Write((byte)f.Type);
				w.Write(new byte[4]);
				w.Write((byte)f.Length);
				w.Write((byte)f.Decimals);
				w.Write(new byte[14]);
			}
			w.Write((byte)0x0D);
			foreach (DataRow row in table.Rows)
			{
				w.Write((byte)' ');
				for (int i = 0; i < fields.Length; i++)
					w.Write(FieldBytes(fields[i], row[i], enc));
			}
			w.Write((byte)0x1A);
			w.Flush();
		}

		private static DbfField FieldFor(DataTable table, DataColumn col, Encoding enc, DbfField[] done, int count)
		{
			DbfField f = new DbfField();
			string baseName = FieldName(col.ColumnName.Trim().ToUpperInvariant().Replace(' ', '_'), enc, 10);
			if (baseName.Length == 0) baseName = "F";
			f.Name = baseName;
			for (int n = 1; Array.Exists(done, d => d != null && d != done[count] && d.Name == f.Name); n++)
			{
				string suffix = n.ToString(CultureInfo.InvariantCulture);
				f.Name = FieldName(baseName, enc, 10 - suffix.Length) + suffix;
			}

			Type t = col.DataType;
			if (t == typeof(DateTime)) { f.Type = 'D'; f.Length = 8; }
			else if (t == typeof(bool)) { f.Type = 'L'; f.Length = 1; }
			else if (t == typeof(byte) || t == typeof(short) || t == typeof(int) || t == typeof(long)
				|| t == typeof(sbyte) || t == typeof(ushort) || t == typeof(uint) || t == typeof(ulong))
			{ f.Type = 'N'; f.Length = 18; }
			else if (t == typeof(decimal) || t == typeof(double) || t == typeof(float))
			{ f.Type = 'N'; f.Length = 18; f.Decimals = 4; }
			else
			{
				f.Type = 'C';
				int max = 1;
				foreach (DataRow row in table.Rows)
				{
					object v = row[col];
					if (v != null && !(v is DBNull)) max = Math.Max(max, enc.GetByteCount(v.ToString()));
				}
				f.Length = Math.Min(max, 254);
			}
			return f;
		}

		/// <summary>The name cut to at most maxBytes bytes of the text encoding, never inside a character.</summary>
		private static string FieldName(string name, Encoding enc, int maxBytes)
		{
			while (name.Length > 0 && enc.GetByteCount(name) > maxBytes)
				name = name.Substring(0, name.Length - 1);
			return name;
		}

		private static byte[] FieldBytes(DbfField f, object value, Encoding enc)
		{
			byte[] b = new byte[f.Length];
			for (int i = 0; i < b.Length; i++) b[i] = (byte)' ';
			if (value == null || value is DBNull) return b;
			string text;
			switch (f.Type)
			{
				case 'D': text = ((DateTime)value).ToString("yyyyMMdd", CultureInfo.InvariantCulture); break;
				case 'L': text = (bool)value ? "T" : "F"; break;
				case 'N':
					text = f.Decimals > 0
						? System.Convert.ToDecimal(value, CultureInfo.InvariantCulture).ToString("F" + f.Decimals, CultureInfo.InvariantCulture)
						: System.Convert.ToString(value, CultureInfo.InvariantCulture);
					text = text.Length >= f.Length ? text.Substring(0, f.Length) : text.PadLeft(f.Length);
					break;
				default: text = value.ToString(); break;
			}
			byte[] t = enc.GetBytes(text);
			Array.Copy(t, b, Math.Min(t.Length, b.Length));
			return b;
		}

		/// <summary>Reads a dBase table (III and later: C, N, F, D, L, I and the rest as text).</summary>
		public static DataTable ReadDbf(Stream input, string tableName)
		{
			Encoding enc = TextEncoding;
			BinaryReader r = new BinaryReader(input);
			byte[] header = r.ReadBytes(32);
			int records = BitConverter.ToInt32(header, 4);
			int headerLength = BitConverter.ToInt16(header, 8);
			int recordLength = BitConverter.ToInt16(header, 10);
			DataTable table = new DataTable(tableName);
			var fields = new System.Collections.Generic.List<DbfField>();
			int read = 32;
			while (read + 32 <= headerLength)
			{
				byte[] d = r.ReadBytes(32);
				read += 32;
				if (d.Length == 0 || d[0] == 0x0D) break;
				DbfField f = new DbfField();
				int nameLength = Array.IndexOf(d, (byte)0, 0, 11);
				f.Name = enc.GetString(d, 0, nameLength < 0 ? 11 : nameLength).TrimEnd(' ');
				f.Type = (char)d[11];
				f.Length = d[16];
				f.Decimals = d[17];
				fields.Add(f);
				Type t = f.Type == 'N' || f.Type == 'F' ? (f.Decimals > 0 ? typeof(decimal) : typeof(long))
					: f.Type == 'D' ? typeof(DateTime) : f.Type == 'L' ? typeof(bool) : f.Type == 'I' ? typeof(int) : typeof(string);
				table.Columns.Add(f.Name, t);
			}
			input.Seek(headerLength, SeekOrigin.Begin);
			for (int n = 0; n < records; n++)
			{
				byte[] rec = r.ReadBytes(recordLength);
				if (rec.Length < recordLength) break;
				if (rec[0] == (byte)'*') continue;
				DataRow row = table.NewRow();
				int pos = 1;
				for (int i = 0; i < fields.Count; i++)
				{
					DbfField f = fields[i];
					if (f.Type == 'I') row[i] = BitConverter.ToInt32(rec, pos);
					else
					{
						string s = enc.GetString(rec, pos, f.Length).Trim('\0', ' ');
						if (f.Type == 'C' || f.Type == 'M' || (f.Type != 'N' && f.Type != 'F' && f.Type != 'D' && f.Type != 'L'))
							row[i] = enc.GetString(rec, pos, f.Length).TrimEnd('\0', ' ');
						else if (s.Length == 0 || s == "?") row[i] = DBNull.Value;
						else if (f.Type == 'D') row[i] = DateTime.ParseExact(s, "yyyyMMdd", CultureInfo.InvariantCulture);
						else if (f.Type == 'L') row[i] = "TtYy".IndexOf(s[0]) >= 0;
						else if (f.Decimals > 0) row[i] = decimal.Parse(s, CultureInfo.InvariantCulture);
						else row[i] = long.Parse(s, CultureInfo.InvariantCulture);
					}
					pos += f.Length;
				}
				table.Rows.Add(row);
			}
			return table;
		}
	}
}
