/*
 * Builds a colour legend of sale statuses: each status from SaleStatusDB appears as its name
 * beside a cell painted in its background colour, two statuses per table row. GetColorDetail runs
 * on every load, including postbacks, so the dynamically added rows are rebuilt on each request.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;



namespace Web.Sales
{
	/// <summary>
	/// ColorDetail 的摘要说明。
	/// </summary>
	public class ColorDetail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Table tblColorList;
		protected System.Web.UI.HtmlControls.HtmlGenericControl divInner;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			GetColorDetail();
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		/// <summary>
		/// Splits the list into two columns: row i shows status i on the left and status i+nNum on
		/// the right. With 5 statuses nNum is 3, giving rows (0,3), (1,4) and (2, blank). A null
		/// list leaves the table empty.
		/// </summary>
		private void GetColorDetail()
		{
			SaleStatusDetail[] myStatus = new SaleStatusDB().GetSaleStatusInfo("*","","");

			if  (myStatus!= null)
			{
				TableRow myTableRow;
				TableCell myTableCell1;
				TableCell myTableCell2;
				TableCell myTableCell3;
				
				int nLen=0;	
				nLen = myStatus.Length;
				int i=0;
				tblColorList.HorizontalAlign = HorizontalAlign.Right;

				int nNum = 0;
				nNum = nLen / 2;
				int nmod = nLen % 2;
				if (nmod==1) nNum++;  

				for (i=0;i<nNum;i++)
				{
					Label lblStatus1 = new Label();
					Label lblStatus2 = new Label();
					Label lblColor1 = new Label();
					Label lblColor2 = new Label();
					Label lblEmpty = new Label();

					myTableRow = new TableRow();

					myTableCell1 = new TableCell();
					lblStatus1.Text = myStatus[i].sSaleStatusName;
					myTableCell1.Controls.Add(lblStatus1);
					myTableRow.Cells.Add(myTableCell1);
					myTableCell2 = new TableCell();
					lblColor1.Text = "&nbsp;&nbsp;&nbsp;";
					myTableCell2.BackColor = Color.FromName(myStatus[i].sBackGroundColor);
					myTableCell2.Controls.Add(lblColor1);
					myTableRow.Cells.Add(myTableCell2);
					lblEmpty.Text = "&nbsp;&nbsp;"; //消除有边距影响正常显示情况
					myTableCell3 = new TableCell();
					myTableCell3.Controls.Add(lblEmpty);
					myTableRow.Cells.Add(myTableCell3);

					if ((i+nNum) < nLen)
					{
						myTableCell1 = new TableCell();
						lblStatus2.Text = myStatus[i+nNum].sSaleStatusName;
						myTableCell1.Controls.Add(lblStatus2);
						myTableRow.Cells.Add(myTableCell1);
						myTableCell2 = new TableCell();
						lblColor2.Text = "&nbsp;&nbsp;&nbsp;";
						myTableCell2.BackColor = Color.FromName(myStatus[i+nNum].sBackGroundColor);
						myTableCell2.Controls.Add(lblColor2);
						myTableRow.Cells.Add(myTableCell2);
					}
					else
					{
						// With an odd count, the last right-hand slot is filled with blank cells,
						// so every row has five cells.
						myTableCell1 = new TableCell();
						lblStatus2.Text = "&nbsp;&nbsp;";
						myTableCell1.Controls.Add(lblStatus2);
						myTableRow.Cells.Add(myTableCell1);
						myTableCell2 = new TableCell();
						lblColor2.Text = "&nbsp;&nbsp;&nbsp;";
						myTableCell2.BackColor = Color.FromName("#ffffff");
						myTableCell2.Controls.Add(lblColor2);
						myTableRow.Cells.Add(myTableCell2);

					}
				
					myTableRow.Height = 16;
					tblColorList.Rows.Add(myTableRow);
					// An empty row follows each filled row, spacing the legend entries apart.
					myTableRow = new TableRow();
					tblColorList.Rows.Add(myTableRow);

				}
			}
		}

	}
}
