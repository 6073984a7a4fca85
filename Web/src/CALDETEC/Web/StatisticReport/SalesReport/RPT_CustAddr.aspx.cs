/*
 * Reads customer search criteria from the request on the first load and queries matching customers
 * into dgdAddr, which holds the whole result set. It then shows that set 16 rows at a time in
 * dltCustAddr. No query runs on postback, so paging works only on the rows dgdAddr holds after the
 * postback. txtnCurPageNo carries the current page index between requests. The four link buttons
 * change that index and enable or disable each other to match the page being shown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Debug;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// RPT_CustAddr 的摘要说明。
	/// </summary>
	public class RPTCustAddr : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataList dltCustAddr;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dgdAddr;
		protected System.Web.UI.WebControls.LinkButton btnNext;
		protected System.Web.UI.WebControls.LinkButton btnLast;
		protected System.Web.UI.WebControls.LinkButton btnPrior;
		protected System.Web.UI.WebControls.LinkButton btnFirst;
		//当前页面号
		protected System.Web.UI.WebControls.TextBox txtnCurPageNo;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				//use this to determine whether is first load
				if(Request.Params["nFirstLoad"].ToString() == "1")//the second time load
				{
					return;
				}
				string sOperatorID	=	Request.Params["sOperatorID"].ToString();
				string sName		=	Request.Params["sName"].ToString();
				string sTelphone	=	Request.Params["sTelphone"].ToString();
				string sSpell		=	Request.Params["sSpell"].ToString();
				string sIdenID  	=	Request.Params["sIdenID"].ToString();
				string sPhaseName	=	Request.Params["sPhaseName"].ToString();
				string sProjectID	=	Request.Params["sProjectID"].ToString();
				string sRoleID		=	Request.Params["sRoleID"].ToString();
				dgdCustSelBind(sOperatorID,sName,sTelphone,sSpell,sIdenID,sPhaseName,sProjectID,sRoleID);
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
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
			this.btnPrior.Click += new System.EventHandler(this.btnPrior_Click);
			this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//SQL 文本值转义
		private static string sSqlText(string sValue)
		{
			// A null value passes through unchanged. Otherwise each single quote is doubled so the
			// value stays inside a quoted SQL literal, e.g. O'Neil becomes O''Neil.
			if(sValue == null)
				return sValue;
			return sValue.Replace("'","''");
		}

		//SQL 数值校验
		private static string sSqlNumber(string sValue)
		{
			int nValue;
			// Any text that does not parse as an int, including null or empty, becomes "0". Parsed
			// values are rewritten in plain form, e.g. "+12" becomes "12".
			if(int.TryParse(sValue, out nValue))
				return nValue.ToString();
			return "0";
		}

		//列出客户信封
		private void dgdCustSelBind(string sOperatorID,string sName,string sTelphone,string sSpell,string sIdenID,string sPhaseName,string sProjectID,string sRoleID)
		{
			DataTable			dtObj = new DataTable();
			CustomersDetail[]	cdtObj = null;
		
			string[] pSortColumn;		//排序列名称
			string[] pSearchColumn;		//搜索列名称
			string[] pSearchCondition;	//搜索条件
			//添加排序列
			if(sSpell.Length > 3 && sSpell.Substring(0,3)=="1SS")
			{
				// A "1SS" prefix on a sSpell longer than three characters selects an
				// initial-letter search. Only its fourth character is used, as a prefix match on
				// sNameSpell, e.g. "1SSZ" gives "like 'Z%'", and name, telephone, phase and ID
				// criteria are ignored.
				pSortColumn = new string[]	{"sName","sPostalNo","sAddress"};
				//添加搜索列
				pSearchColumn = new string[4]	{"nRoleID","sNameSpell","nProjectID","nOperatorID"};
				pSearchCondition = new string[4]{"","","","" };

				pSearchCondition[1] = "like '" + sSqlText(sSpell.Substring(3,1)) + "%'";
				// A project of "-1" matches any project whose nProjectID is above zero; any other
				// value is an exact match.
				if(sProjectID != "-1")
				pSearchCondition[2] += "=" + sSqlNumber(sProjectID);
				else
				pSearchCondition[2] += " > 0";
				pSearchCondition[3] += " = " + sSqlNumber(sOperatorID);
				pSearchCondition[0] += " = " + sSqlNumber(sRoleID);

			}
			else
			{
				pSortColumn = new string[]	{"sName","sPostalNo","sAddress"};
			
				pSearchColumn = new string[8]	{"nRoleID","sName","sTelephone","sNameSpell","sOpportunityPhaseName","sCertificateNo","nProjectID","nOperatorID"};
				pSearchCondition = new string[8]{"","","","","","","",""};
				// Each text criterion is a substring match. An empty input gives "like '%%'",
				// which matches any non-null value.
				pSearchCondition[1] = "like '%" + sSqlText(sName) + "%'";
				pSearchCondition[2] = "like '%" + sSqlText(sTelphone) + "%'";
				pSearchCondition[3] = "like '%" + sSqlText(sSpell) + "%'";
				pSearchCondition[4] = "like '%" + sSqlText(sPhaseName) + "%'";
				pSearchCondition[5] = "like '%" + sSqlText(sIdenID) + "%'";
				if(sProjectID != "-1")
				pSearchCondition[6] += "=" + sSqlNumber(sProjectID);
				else
				pSearchCondition[6] += " > 0";
				pSearchCondition[7] += " = " + sSqlNumber(sOperatorID);
				pSearchCondition[0] += " = " + sSqlNumber(sRoleID);

			}
			
			TraceDebug.nWriteLog(0,"机会:意向客户:界面层","DataRefash",pSortColumn);
			TraceDebug.nWriteLog(0,"机会:意向客户:界面层","DataRefash",pSearchColumn);
			TraceDebug.nWriteLog(0,"机会:意向客户:界面层","DataRefash",pSearchCondition);

			CustomersDB		oCustomer 	= new CustomersDB();
			// The result comes back as a CustomersDetail array and is converted to a DataTable
			// before binding.
			cdtObj = oCustomer.GetCustomersInfo(pSortColumn,pSearchColumn,pSearchCondition);
			//将结构数组转换成表
			dtObj = ArraryToDataTable.rConvertArraryToDataTable(cdtObj,typeof(CustomersDetail));
			//绑定表
			dgdAddr.DataSource = dtObj; 
			dgdAddr.DataBind();
			// Binding always starts on page 0, so First and Prior are off. Next and Last stay
			// enabled only when there are more than 16 rows, e.g. 17 rows make two pages.
			btnFirst.Enabled = false;
			btnPrior.Enabled = false;
			if(dgdAddr.Items.Count <= 16)
			{
				btnNext.Enabled = false;
				btnLast.Enabled = false;
			}
			
			// With no rows, dltCustAddr is left unbound.
			if(dgdAddr.Items.Count > 0)
				ViewAddr(0);
		}
		/// <summary>
		/// Page n covers rows n*16 to n*16+15, e.g. page 2 of 40 rows copies rows 32 to 39. An
		/// out-of-range page returns early and leaves the shown page and txtnCurPageNo unchanged.
		/// </summary>
		private void ViewAddr(int nCurPageNo)
		{
			//超出范围直接返回
			if(nCurPageNo*16 >= dgdAddr.Items.Count)
				return ;

			//改变当前页面号
			txtnCurPageNo.Text = nCurPageNo.ToString();

			//创造表结构
			DataTable	dtTemp = new DataTable();
			dtTemp.Columns.Add(new DataColumn("sName",typeof(string)));
			dtTemp.Columns.Add(new DataColumn("sPostalNo",typeof(string)));
			dtTemp.Columns.Add(new DataColumn("sAddress",typeof(string)));

			DataRow		drowTemp;

			//添加数据记录
			for(int	i = 0; i <= 15; i ++)
			{
				if(nCurPageNo*16+ i >= dgdAddr.Items.Count)
					break;
				drowTemp = dtTemp.NewRow();
				// Cells are read by position, so the first three columns of dgdAddr must be name,
				// postal number and address, in that order.
				drowTemp["sName"] = dgdAddr.Items[nCurPageNo*16+i].Cells[0].Text;
				drowTemp["sPostalNo"] = dgdAddr.Items[nCurPageNo*16+i].Cells[1].Text;
				drowTemp["sAddress"] = dgdAddr.Items[nCurPageNo*16+i].Cells[2].Text;
				dtTemp.Rows.Add(drowTemp);
			}

			//显示切截后的单元
			dltCustAddr.DataSource = dtTemp;
			dltCustAddr.DataBind();
			
		}

		private void btnFirst_Click(object sender, System.EventArgs e)
		{
			btnFirst.Enabled = false;
			btnPrior.Enabled = false;
			
			btnNext.Enabled = true;
			btnLast.Enabled = true;

			ViewAddr(0);
		}

		private void btnPrior_Click(object sender, System.EventArgs e)
		{
			// The page number is read back from the text box set by the last ViewAddr call.
			int	nCurPageNo = int.Parse(txtnCurPageNo.Text);

			// Going back to page 0 disables First and Prior. Next and Last are re-enabled because
			// a later page now exists.
			if(nCurPageNo - 1 == 0)
			{
				btnFirst.Enabled = false;
				btnPrior.Enabled = false;
			}
			btnNext.Enabled = true;
			btnLast.Enabled = true;

			ViewAddr(nCurPageNo-1);
		}

		private void btnNext_Click(object sender, System.EventArgs e)
		{
			int	nCurPageNo = int.Parse(txtnCurPageNo.Text);

			// The new page is nCurPageNo+1, and no page follows it when (nCurPageNo+2)*16 reaches
			// the row count. For example, with 40 rows on page 1, 48 >= 40, so page 2 is the last.
			if((nCurPageNo + 2) * 16 >= dgdAddr.Items.Count)
			{
				btnNext.Enabled = false;
				btnLast.Enabled = false;
			}
			btnFirst.Enabled = true;
			btnPrior.Enabled = true;

			ViewAddr(nCurPageNo + 1);
		}

		private void btnLast_Click(object sender, System.EventArgs e)
		{
			// Last page index: 40 rows gives 39/16 = 2. With zero rows, integer division gives 0,
			// and ViewAddr returns without change.
			int nCurPageNo = (dgdAddr.Items.Count - 1) / 16;
		
			btnNext.Enabled = false;
			btnLast.Enabled = false;
			btnFirst.Enabled = true;
			btnPrior.Enabled = true;

			ViewAddr(nCurPageNo);
		}
	}
}
