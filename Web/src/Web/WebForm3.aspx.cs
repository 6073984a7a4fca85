/*
 * Holds two unrelated behaviours. On every request, postbacks included, Page_Load goes through the
 * rows of Table2, looks up a TextBox1 control from each row's first cell and sets its text to "1".
 * Clicking Button1 fills Table1 with a grid whose row and column counts come from DropDownList1
 * and DropDownList2.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web
{
	/// <summary>
	/// WebForm3 的摘要说明。
	/// </summary>
	public class WebForm3 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Table Table1;
		protected System.Web.UI.WebControls.DropDownList DropDownList2;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.HtmlControls.HtmlTable Table2;
		protected System.Web.UI.WebControls.Button cmdSave;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			for(int i=0;i <Table2.Rows.Count;i++)
			{
				// The lookup result is stored back into the TextBox1 field, so a failed lookup
				// leaves that field null. An empty Table2 leaves the field untouched.
				TextBox1 = (System.Web.UI.WebControls.TextBox)Table2.Rows[i].Cells[0].FindControl("TextBox1");
				if(TextBox1!=null)TextBox1.Text = "1";

			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void txtbscj_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void TabStrip1_SelectedIndexChange(object sender, System.EventArgs e)
		{
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			int row,cell;
			int q=0;
			int k=0;
			int rowcount=0;
			// Convert.ToInt32 throws on a non-numeric selected value. A count of zero or less adds
			// nothing.
			row=Convert.ToInt32(DropDownList1.SelectedValue);
			cell=Convert.ToInt32(DropDownList2.SelectedValue);
		  	for(q=0; q<row; q++)
			{
				TableRow itemRow = new TableRow();			
				// rowcount always equals q, so the 2nd, 4th and later even-numbered rows get a red
				// border.
				if(rowcount%2!=0)
					itemRow.BorderColor=System.Drawing.Color.Red;
				rowcount++;
			    for(k=0;k<cell; k++)
				{
				  TableCell ItemCell = new TableCell();

				  // The text puts the column index after "row" and the row index after "cell". For
				  // example, q=1 and k=2 gives "row2,cell1".
				  ItemCell.Controls.Add(new LiteralControl("row"+k+",cell"+q+""));
				  itemRow.Cells.Add(ItemCell);
	   			}
	   			Table1.Rows.Add(itemRow);
			}
		}

		private void cmdSave_Click(object sender, System.EventArgs e)
		{
							
		}	

    }
}
