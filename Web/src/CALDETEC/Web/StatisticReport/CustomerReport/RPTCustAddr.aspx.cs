/*
 * Builds a customer name, postal code and address list for the logged-in operator and role, and
 * shows it sixteen entries at a time. On first display, Page_Load reads the search values and
 * passes them to dgdCustSelBind, which queries the customers and binds every result row to
 * dgdAddr. ViewAddr then copies one sixteen-row page out of that grid into dltCustAddr. The four
 * paging buttons read the current page number back from txtnCurPageNo, set which buttons are
 * enabled, and call ViewAddr again. On these postbacks the grid is not re-queried, so paging uses
 * the rows the grid still holds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
 
using DataControls = Microsoft.Web.UI.WebControls ;
using System.Data.SqlClient ;

using CALDETEC.DataAccess ;
using CALDETEC.Common.Data ;
using CALDETEC.Common.Debug ;
using CALDETEC.Common ;
using CALDETEC.Web.Toolkit ;

namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	/// <summary>
	/// RPTCustAddr 的摘要说明。
	/// </summary>
	public class RPTCustAddr : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataList dltCustAddr;
		protected System.Web.UI.WebControls.DataGrid dgdAddr;
		protected System.Web.UI.WebControls.TextBox txtnCurPageNo;

		protected System.Web.UI.WebControls.LinkButton btnFirst;
		protected System.Web.UI.WebControls.LinkButton btnPrior;
		protected System.Web.UI.WebControls.LinkButton btnNext;
		protected System.Web.UI.WebControls.LinkButton lnkPrint;
		protected System.Web.UI.WebControls.LinkButton btnLast;			//首页，前一页，下一页，尾页

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				// A value of "1" ends loading here, so the page shows no data and every button
				// keeps its initial state.
				if(Request.Params["nFirstLoad"].ToString()=="1")return;		//第一次加载无参数，退出，不做处理

				// Operator and role come from the session, not the query string; dgdCustSelBind
				// turns a non-integer value into "0".
				string sOperatorID=Convert.ToString(Session["nUserID"]);		//登录的操作员和角色，不取自请求
				string sName=Request.Params["sName"].ToString();
				string sTelphone=Request.Params["sTelphone"].ToString();
				string sSpell=Request.Params["sSpell"].ToString();
				string sIdenID=Request.Params["sIdenID"].ToString();
				string sPhaseName=Request.Params["sPhaseName"].ToString();
				string sProjectID=Request.Params["sProjectID"].ToString();
				string sRoleID=Convert.ToString(Session["nRoleID"]);

				dgdCustSelBind(sOperatorID,sName, sTelphone, sSpell,sIdenID,sPhaseName,sProjectID,sRoleID);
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
			this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
			this.btnPrior.Click += new System.EventHandler(this.btnPrior_Click);
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
			this.lnkPrint.Click += new System.EventHandler(this.lnkPrint_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Fills the two arrays as parallel lists, so the column name at each index pairs with the
		/// condition text at the same index. Index 0 always holds the role condition. A project ID
		/// of "-1" becomes "&gt; 0", which matches any positive project.
		/// </summary>
		private void dgdCustSelBind(string sOperatorID,string sName, string sTelphone, string sSpell,string sIdenID,string sPhaseName,string sProjectID,string sRoleID)
		{

			DataTable dtbTemp=new DataTable();
			CustomersDetail[] arrCustomers=null;
			string[] saRptItem,saRptCondItem,saRptCond;

			// Single quotes are doubled because these values are placed inside quoted SQL LIKE
			// literals below.
			sName=sName.Replace("'","''");
			sTelphone=sTelphone.Replace("'","''");
			sSpell=sSpell.Replace("'","''");
			sIdenID=sIdenID.Replace("'","''");
			sPhaseName=sPhaseName.Replace("'","''");
			CheckData oCheck=new CheckData();
			if(!oCheck.IfStrToInt(sOperatorID))sOperatorID="0";
			if(!oCheck.IfStrToInt(sRoleID))sRoleID="0";
			if(sProjectID!="-1" && !oCheck.IfStrToInt(sProjectID))sProjectID="0";

			// A spell value longer than three characters that starts with "1SS" uses only its
			// fourth character as a prefix match. For example, "1SSW" gives like 'W%'. In this
			// branch, name, telephone, phase and ID number are ignored.
			if(sSpell.Length>3&&sSpell.Substring(0,3)=="1SS")	//按姓名姓氏首拼音查询
			{
				saRptItem=new string[3];
				saRptCondItem=new string[4];
				saRptCond=new string[4];

				saRptItem[0]="sName";saRptItem[1]="sPostalNo"; saRptItem[2]="sAddress";			//显示的字段

				// Both branches also require a non-blank postal code and address, so the printed
				// list has no empty entries.
				saRptCondItem[1]="sNameSpell"; saRptCond[1]="like '"+sSpell.Substring(3,1)+"%' and len(ltrim(rtrim(PostalNo)))>0 and len(ltrim(rtrim(Address)))>0";
				saRptCondItem[2]="nProjectID";
				if(sProjectID!="-1")
					saRptCond[2]="="+sProjectID;
				else
					saRptCond[2]=" > 0";
				saRptCondItem[3]="nOperatorID";saRptCond[3]=" = "+sOperatorID;

				saRptCondItem[0]="nRoleID";saRptCond[0]=" = "+sRoleID;
			}
			else		//按简拼查询
			{
				saRptItem=new string[3];
				saRptCondItem=new string[8];
				saRptCond=new string[8];

				saRptItem[0]="sName";saRptItem[1]="sPostalNo"; saRptItem[2]="sAddress";			//显示的字段

				saRptCondItem[1]="sName"; saRptCond[1]="like '%"+sName+"%'";
				saRptCondItem[2]="sTelephone"; saRptCond[2]="like '%"+sTelphone+"%'";
				saRptCondItem[3]="sNameSpell"; saRptCond[3]="like '%"+sSpell+"%' and len(ltrim(rtrim(PostalNo)))>0 and len(ltrim(rtrim(Address)))>0";
				saRptCondItem[4]="sOpportunityPhaseName";saRptCond[4]="like '%"+sPhaseName+"%'";
				saRptCondItem[5]="sCertificateNo";saRptCond[5]="like '%"+sIdenID+"%'";
				saRptCondItem[6]="nProjectID";
				if(sProjectID!="-1")
					saRptCond[6]="="+sProjectID;
				else
					saRptCond[6]=" > 0";
				saRptCondItem[7]="nOperatorID";saRptCond[7]=" = "+sOperatorID;
				saRptCondItem[0]="nRoleID";saRptCond[0]=" = "+sRoleID;
			}
			
			TraceDebug.nWriteLog(0,"机会:意向客户:界面层","DataRefash",saRptItem);
			TraceDebug.nWriteLog(0,"机会:意向客户:界面层","DataRefash",saRptCondItem);
			TraceDebug.nWriteLog(0,"机会:意向客户:界面层","DataRefash",saRptCond);

			CustomersDB oCustomersDB = new CustomersDB();
			arrCustomers = oCustomersDB.GetCustomersInfo(saRptItem,saRptCondItem,saRptCond);			//客户信息

			dtbTemp=ArraryToDataTable.rConvertArraryToDataTable(arrCustomers,typeof(CustomersDetail));	//类型转换，数组型转换成表型


			//绑定
			dgdAddr.DataSource=dtbTemp;
			dgdAddr.DataBind();

			btnFirst.Enabled=false;btnPrior.Enabled=false;

			// Sixteen or fewer rows fit on page 0, so forward paging starts disabled.
			if(dgdAddr.Items.Count<=16)
			{
				btnNext.Enabled=false;btnLast.Enabled=false;
			}
			if(dgdAddr.Items.Count>0)
				ViewAddr(0);

		}
		/// <summary>
		/// Takes page n as grid rows n*16 through n*16+15, using the first three cells of each row.
		/// For example, with 40 rows, page 2 holds rows 32 to 39.
		/// </summary>
		private void ViewAddr(int nCurPageNo)
		{
			// If the page starts past the last row, the method returns and the displayed list and
			// page number stay as they were.
			if(nCurPageNo*16>=dgdAddr.Items.Count)return;

			// The page number is stored in a text box so the next click can parse it back.
			txtnCurPageNo.Text=nCurPageNo.ToString();

			DataTable dtbTemp=new DataTable();
			
			dtbTemp.Columns.Add(new DataColumn("sName",typeof(string)));
			dtbTemp.Columns.Add(new DataColumn("sPostalNo",typeof(string)));
			dtbTemp.Columns.Add(new DataColumn("sAddress",typeof(string)));


			for(int i=0;i<=15;i++)
			{
				DataRow oRow;
				if(nCurPageNo*16+i>=dgdAddr.Items.Count)break;
				oRow=dtbTemp.NewRow();
				
				oRow["sName"]=dgdAddr.Items[nCurPageNo*16+i].Cells[0].Text;
				oRow["sPostalNo"]=dgdAddr.Items[nCurPageNo*16+i].Cells[1].Text;
				oRow["sAddress"]=dgdAddr.Items[nCurPageNo*16+i].Cells[2].Text;

				dtbTemp.Rows.Add(oRow);
			}
				dltCustAddr.DataSource=dtbTemp;
				dltCustAddr.DataBind();


			
		}

		private void btnFirst_Click(object sender, System.EventArgs e)
		{
			btnFirst.Enabled=false;btnPrior.Enabled=false;btnNext.Enabled=true;btnLast.Enabled=true;
			ViewAddr(0);
		}
		private void btnPrior_Click(object sender, System.EventArgs e)
		{
			int nCurPageNo=int.Parse(txtnCurPageNo.Text);

			// Going back to page 0 disables First and Prior.
			if(nCurPageNo-1==0){btnFirst.Enabled=false;btnPrior.Enabled=false;}
			btnNext.Enabled=true;btnLast.Enabled=true;

			ViewAddr(nCurPageNo-1);


		}
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			int nCurPageNo=int.Parse(txtnCurPageNo.Text);

			// Next is disabled once the page after the target would be empty. For example, with 40
			// rows, moving from page 1 to page 2 gives (1+2)*16=48, which is at least 40.
			if((nCurPageNo+2)*16>=dgdAddr.Items.Count){btnNext.Enabled=false;btnLast.Enabled=false;}
			btnFirst.Enabled=true;btnPrior.Enabled=true;

			ViewAddr(nCurPageNo+1);
		}
		private void btnLast_Click(object sender, System.EventArgs e)
		{
			// Integer division gives the last page index. For example, with 40 rows, (40-1)/16
			// gives 2. With exactly 32 rows, it gives 1.
			int nCurPageNo=(dgdAddr.Items.Count-1)/16;

			btnNext.Enabled=false;btnLast.Enabled=false;
			btnFirst.Enabled=true;btnPrior.Enabled=true;

			ViewAddr(nCurPageNo);
		}

		private void lnkPrint_Click(object sender, System.EventArgs e)
		{
			// The script is written into the response, so the browser opens its print dialog when
			// the returned page loads.
			string sTemp="<script language='JavaScript'>window.print();</script>";

			Response.Write(sTemp);
			
		}
	}
}
