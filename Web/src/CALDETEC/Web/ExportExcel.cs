/*
 * Streams tabular data to the browser as a tab-separated text download labelled as an Excel file,
 * from a DataTable, a DataSet, one DataGrid or an array of DataGrids. Each export clears the
 * buffered response, sets attachment headers, writes UTF-16 lines through a StreamWriter on the
 * output stream, and ends the response. Every exported block is a title line, padded so the title
 * sits near the middle column, then a line of column names, then one line per row, with a tab
 * after every cell.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.IO;
using System.Text;
namespace CALDETEC.Web
{
	/// <summary>
	/// 导出类
	/// </summary>
	public class ExportExcel
	{
		public ExportExcel()
		{
		}
		/// <summary>
		/// 下载Excel文件
		/// </summary>
		/// <param name="Response"></param>
		/// <param name="filename"></param>
		static void downloadExcel(HttpResponse Response,string filename)
		{
			// Buffering plus Clear discards anything already rendered, so only the headers and
			// lines set here reach the client; Expires 0 marks the response as already stale.
			Response.Buffer=true;
			Response.Expires=0;
			Response.Clear();
			Response.AppendHeader("Content-Disposition", "attachment; filename="+filename); 
			Response.AppendHeader("content-type","application/vnd.ms-excel"); 
			Response.AppendHeader("Content-Transfer-Encoding","base64");
			// Ending the response stops page processing here, so nothing further is appended to
			// the download.
			Response.End();
		}
		
		/// <summary>
		/// 导出中间表DataTable到Excel
		/// </summary>
		/// <param name="Response"></param>
		/// <param name="Server"></param>
		/// <param name="table"></param>
		/// <param name="title"></param>
		public static void exportToExcel(HttpResponse Response,System.Web.HttpServerUtility Server,DataTable table,string title)
		{
			Response.Buffer=true;
			Response.Expires=0;
			Response.Clear();
			// The file name uses the title as passed in; the angle-bracket replacement below
			// affects only the title line inside the file.
			Response.AppendHeader("Content-Disposition","attachment; filename="+title+".xls"); 
			Response.AppendHeader("content-type","application/vnd.ms-excel"); 
			Response.AppendHeader("Content-Transfer-Encoding","UTF-8");
			title=title.Replace("<"," ");
			title=title.Replace(">"," ");
			// Tab 9 separates cells and WriteLine separates rows.
			StreamWriter sw = new StreamWriter(Response.OutputStream,System.Text.Encoding.Unicode);      
			string colValue="";  
			bool blnHavedMyColumnType=false;
			// A last column named mycolumntype, compared case-insensitively, is left out of the
			// output. A table with no columns makes this index -1 and throws.
			if(table.Columns[table.Columns.Count-1].ColumnName.ToLower()=="mycolumntype")
				blnHavedMyColumnType=true;
			int i;
			//加一些标题列空格
			int intCols=table.Columns.Count;
			if(blnHavedMyColumnType)
				intCols=intCols-1;
			// Padding cells before the title: with 5 columns whose last is MyColumnType, intCols
			// is 4 and colsTitle is 2, giving " \t \tTitle\t".
			int colsTitle=intCols/2;
			for(i=0;i<colsTitle;i++)
			{
				colValue=colValue+" "+Convert.ToChar(9);
			}
			colValue=colValue+title+Convert.ToChar(9);
			sw.WriteLine(colValue);
			colValue="";
			for(i=0;i<intCols;i++)
				colValue=colValue+table.Columns[i].ColumnName+Convert.ToChar(9);
			sw.WriteLine(colValue);
			colValue="";
			// Rows are read by column position, so only the first intCols values of each row are
			// written.
			foreach (DataRow myRow in table.Rows)
			{
				for(i=0;i<intCols;i++)
				{
					colValue=colValue+myRow[i].ToString()+Convert.ToChar(9);
				}
				sw.WriteLine(colValue);
				colValue="";
			}
			sw.Close();
			Response.End();
		}
		
		/// <summary>
		/// 数据集转为Excel
		/// </summary>
		/// <param name="Response"></param>
		/// <param name="Server"></param>
		/// <param name="ds"></param>
		/// <param name="title"></param>
		public static void exportToExcel(HttpResponse Response,System.Web.HttpServerUtility Server,DataSet ds,string title)
		{
			Response.Buffer=true;
			Response.Expires=0;
			Response.Clear();
			Response.AppendHeader("Content-Disposition","attachment; filename="+title+".xls"); 
			Response.AppendHeader("content-type","application/vnd.ms-excel"); 
			Response.AppendHeader("Content-Transfer-Encoding","UTF-8");
			title=title.Replace("<"," ");
			title=title.Replace(">"," ");
			StreamWriter sw = new StreamWriter(Response.OutputStream,System.Text.Encoding.Unicode);      
			string colValue="";  
			int i;
			// Tables are written one after another in DataSet order, each with its own title line
			// and header line.
			foreach (DataTable dt in ds.Tables)
			{
				//加一些标题列空格
				int intCols=dt.Columns.Count;
				int colsTitle=intCols/2;
				for(i=0;i<colsTitle;i++)
				{
					colValue=colValue+" "+Convert.ToChar(9);
				}
				colValue=colValue+title+Convert.ToChar(9);
				sw.WriteLine(colValue);
				colValue="";
				for(i=0;i<intCols;i++)
					colValue=colValue+dt.Columns[i].ColumnName+Convert.ToChar(9);
				sw.WriteLine(colValue);
				colValue="";
				foreach (DataRow myRow in dt.Rows)
				{
					for(i=0;i<intCols;i++)
					{
						colValue=colValue+myRow[i].ToString()+Convert.ToChar(9);
					}
					sw.WriteLine(colValue);
					colValue="";
				}
				colValue=colValue+"\r\n\r\n";
			}
			sw.Close();
			Response.End();
		}

		public static void exportToExcel(HttpResponse Response,HttpServerUtility Server,DataGrid list,string title,string ProjectName,string Date,string ListMaker,string ListDate)
		{
			Response.Buffer=true;
			Response.Expires=0;
			Response.Clear();
			Response.AppendHeader("Content-Disposition","attachment; filename="+title+".xls");
			Response.AppendHeader("content-type","application/vnd.ms-excel"); 
			Response.AppendHeader("Content-Transfer-Encoding","base64");
			StreamWriter sw = new StreamWriter(Response.OutputStream,System.Text.Encoding.Unicode);      
			string ReturnStr="";
			// Counts every grid column, visible or not; with 7 columns the title lands in the
			// fourth cell after 3 empty ones.
			int middle = list.Columns.Count/2;
			for(int i=0;i<middle;i++)
				ReturnStr = ReturnStr+""+Convert.ToChar(9);
			ReturnStr = ReturnStr+title+Convert.ToChar(9);
			sw.WriteLine(ReturnStr); 

			ReturnStr=""; 
			foreach(DataGridColumn col in list.Columns)
				ReturnStr = ReturnStr + col.HeaderText + Convert.ToChar(9); 
			sw.WriteLine(ReturnStr); 

			ReturnStr=""; 
			int intBegin=0;
			int intEnd=0;
			string strTemp="";
			foreach(DataGridItem dgi in list.Items) 
			{ 
				// Each cell is written from its rendered Text, with the non-breaking-space entity
				// turned into a plain space.
				foreach(TableCell dc in dgi.Cells) 
				{ 
					strTemp=dc.Text.Replace("&nbsp;"," ");
					intBegin=strTemp.IndexOf(">");
					if(intBegin>-1)
						intEnd=strTemp.LastIndexOf("<");
					// When the text holds a ">" and a later "<", only the text between the first
					// ">" and the last "<" is kept: "<a href=x>Name</a>" gives indexes 9 and 14,
					// so Substring(10, 4) yields "Name". Text without tags is kept as is.
					if(intBegin>-1&&intEnd>intBegin)
						strTemp=strTemp.Substring(intBegin+1,intEnd-intBegin-1);
					ReturnStr = ReturnStr+strTemp +Convert.ToChar(9); 
				} 
				sw.WriteLine(ReturnStr); 
				ReturnStr=""; 
			} 
			sw.Close();
			Response.End();
		}
		public static void exportToExcel(HttpResponse Response,HttpServerUtility Server,DataGrid[] list,string title,string ProjectName,string Date,string ListMaker,string ListDate)
		{
			Response.Buffer=true;
			Response.Expires=0;
			Response.Clear();
			Response.AppendHeader("Content-Disposition","attachment; filename="+title+".xls");
			Response.AppendHeader("content-type","application/vnd.ms-excel"); 
			Response.AppendHeader("Content-Transfer-Encoding","base64");
			StreamWriter sw = new StreamWriter(Response.OutputStream,System.Text.Encoding.Unicode);      
			string ReturnStr="";
			// The title only starts the first spacer line written; for later grids that line holds
			// only tabs.
			ReturnStr=title+Convert.ToChar(9);
			int intBegin=0;
			int intEnd=0;
			string strTemp="";
			for(int i=0;i<list.Length;i++)
			{
				// Null grids and grids with no items are skipped entirely, writing no title,
				// header or rows.
				if( list[i] != null)
				{
					if( list[i].Items.Count > 0 )
					{
						int middle = list[i].Columns.Count/2;
						
						for(int j=0;j<middle;j++)
							ReturnStr = ReturnStr+""+Convert.ToChar(9);
						// One extra empty cell follows the middle padding, then the line is
						// written and the buffer reset for the header row.
						ReturnStr = ReturnStr+""+Convert.ToChar(9);
						sw.WriteLine(ReturnStr); 
						ReturnStr=""; 
						foreach(DataGridColumn col in list[i].Columns)
							ReturnStr = ReturnStr + col.HeaderText + Convert.ToChar(9); 
						sw.WriteLine(ReturnStr); 
						ReturnStr=""; 
						// Rows use the same tag-stripping as the single-grid export, so each
						// grid's lines follow directly after the previous grid's rows.
						foreach(DataGridItem dgi in list[i].Items) 
						{ 
							foreach(TableCell dc in dgi.Cells) 
							{ 
								strTemp=dc.Text.Replace("&nbsp;"," ");
								intBegin=strTemp.IndexOf(">");
								if(intBegin>-1)
									intEnd=strTemp.LastIndexOf("<");
								if(intBegin>-1&&intEnd>intBegin)
									strTemp=strTemp.Substring(intBegin+1,intEnd-intBegin-1);
								ReturnStr = ReturnStr+strTemp +Convert.ToChar(9); 
							} 
							sw.WriteLine(ReturnStr); 
							ReturnStr=""; 
						}
					}
				}
			}

			sw.Close();
			Response.End();
		}
		
	}
}
