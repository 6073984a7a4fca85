using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Admissions5.SystemFramework
{
	/// <summary>Page helpers of the admissions pages: messages, list selection, exports.</summary>
	public class PageCtrl
	{
		/// <summary>The folder, relative to the pages, where exported files are written.</summary>
		public const string ExportFolder = "../dbf/";

		/// <summary>The message as a JavaScript single-quoted string body. The line breaks the pages write
		/// as escapes themselves ("\\n\\r") stay line breaks; any other backslash is text.</summary>
		public static string JsText(string value)
		{
			if (value == null) return "";
			StringBuilder sb = new StringBuilder(value.Length);
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];
				switch (c)
				{
					case '\\': sb.Append(i + 1 < value.Length && (value[i + 1] == 'n' || value[i + 1] == 'r') ? "\\" : "\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '"': sb.Append("\\\""); break;
					case '\r': sb.Append("\\r"); break;
					case '\n': sb.Append("\\n"); break;
					case '<': sb.Append("\\x3C"); break;
					case '>': sb.Append("\\x3E"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		/// <summary>Shows the message in an alert once the page has loaded in the browser.</summary>
		public static void ShowMessage(Page page, string message)
		{
			string script = "alert('" + JsText(message) + "');";
			page.ClientScript.RegisterStartupScript(typeof(PageCtrl), "ShowMessage" + script.GetHashCode(), script, true);
		}

		/// <summary>Shows the message in an alert written straight into the response, before the page.</summary>
		public static void ShowMessage1(Page page, string message)
		{
			page.Response.Write("<script language=javascript>alert('" + JsText(message) + "');</script>");
		}

		/// <summary>Hands the value back to the window that opened this dialog, and closes it.</summary>
		public static void windowReturn(string value, Page page)
		{
			page.Response.Write("<script language=javascript>window.returnValue='" + JsText(value) + "';window.close();</script>");
		}

		/// <summary>
		/// Selects the item whose value is the given one; when no item has it, the selection stays
		/// as it is.
		/// </summary>
		public static void SetDrpValue(ListControl drp, string value)
		{
			ListItem item = drp.Items.FindByValue(value == null ? "" : value);
			if (item == null) return;
			drp.ClearSelection();
			item.Selected = true;
		}

		/// <summary>
		/// Writes the rows the grid is bound to (its DataSource) as a CSV file, through the grid's
		/// columns firstColumn to lastColumn (both included), into the export folder, and returns
		/// the script that opens it. A grid that generates its columns from the data exports every
		/// column of its source.
		/// </summary>
		public static string ExportDvToCsvFile(Page page, DataGrid grid, int firstColumn, int lastColumn, string fileName)
		{
			string csv = BuildCsv(grid, firstColumn, lastColumn);
			string folder = page.Server.MapPath(ExportFolder);
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, fileName + ".csv"), csv, new UTF8Encoding(true));
			return "<script language=javascript>window.open('" + ExportFolder + fileName + ".csv')</script>";
		}

		/// <summary>The CSV text of the grid's data source through the given columns.</summary>
		public static string BuildCsv(DataGrid grid, int firstColumn, int lastColumn)
		{
			DataView view = AsView(grid.DataSource, grid.DataMember);
			if (grid.Columns.Count == 0 && grid.AutoGenerateColumns)
				return BuildCsv(view);
			StringBuilder sb = new StringBuilder();
			int last = Math.Min(lastColumn, grid.Columns.Count - 1);
			bool first = true;
			for (int i = Math.Max(0, firstColumn); i <= last; i++)
			{
				if (FieldOf(grid.Columns[i]) == null) continue;
				if (!first) sb.Append(',');
				sb.Append(CsvField(grid.Columns[i].HeaderText));
				first = false;
			}
			sb.Append("\r\n");
			if (view == null) return sb.ToString();
			foreach (DataRowView row in view)
			{
				first = true;
				for (int i = Math.Max(0, firstColumn); i <= last; i++)
				{
					DataGridColumn col = grid.Columns[i];
					string field = FieldOf(col);
					if (field == null) continue;
					if (!first) sb.Append(',');
					object value = view.Table.Columns.Contains(field) ? row[field] : null;
					string format = col is BoundColumn ? ((BoundColumn)col).DataFormatString : "";
					string text = value == null || value is DBNull ? "" :
						(string.IsNullOrEmpty(format) ? value.ToString() : string.Format(format, value));
					sb.Append(CsvField(text));
					first = false;
				}
				sb.Append("\r\n");
			}
			return sb.ToString();
		}

		/// <summary>Every column of the view, for a grid that generates its columns from the data.</summary>
		private static string BuildCsv(DataView view)
		{
			StringBuilder sb = new StringBuilder();
			if (view == null) return sb.Append("\r\n").ToString();
			for (int i = 0; i < view.Table.Columns.Count; i++)
				sb.Append(i > 0 ? "," : "").Append(CsvField(view.Table.Columns[i].ColumnName));
			sb.Append("\r\n");
			foreach (DataRowView row in view)
			{
				for (int i = 0; i < view.Table.Columns.Count; i++)
					sb.Append(i > 0 ? "," : "").Append(CsvField(row[i] is DBNull ? "" : row[i].ToString()));
				sb.Append("\r\n");
			}
			return sb.ToString();
		}

		private static string FieldOf(DataGridColumn col)
		{
			if (col is BoundColumn) return ((BoundColumn)col).DataField;
			if (col is HyperLinkColumn) return ((HyperLinkColumn)col).DataTextField;
			if (col is ButtonColumn) return ((ButtonColumn)col).DataTextField;
			return null;
		}

		private static DataView AsView(object source, string member)
		{
			if (source is DataView) return (DataView)source;
			if (source is DataTable) return ((DataTable)source).DefaultView;
			DataSet ds = source as DataSet;
			if (ds != null && ds.Tables.Count > 0)
				return (string.IsNullOrEmpty(member) ? ds.Tables[0] : ds.Tables[member]).DefaultView;
			return null;
		}

		/// <summary>One CSV field: quoted when it holds a comma, a quote or a line break.</summary>
		public static string CsvField(string text)
		{
			if (text == null) return "";
			if (text.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0) return text;
			return "\"" + text.Replace("\"", "\"\"") + "\"";
		}
	}
}
