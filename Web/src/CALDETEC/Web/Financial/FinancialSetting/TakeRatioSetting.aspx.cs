/*
 * Maintains take-ratio amount records for one company, filtered by the bank, project and currency
 * chosen in three drop-down lists. On the first request the page resolves the company ID, shows
 * the company name, fills the lists and binds the grid; on later postbacks it takes the ID from
 * session. The insert and update buttons unlock the amount box and put "new" or "update" in
 * txtState, and Save dispatches on that state. Successful saves and deletes, cancel, paging and
 * list changes all rebind the grid through dgdTakeRatioDegreeSetBind, which relocks the box and
 * copies the selected row's amount into it. Grid cell 4 is read as the amount and cell 5 as the
 * record ID.
 */
namespace CALDETEC.Web.Financial.FinancialSetting
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.BusinessRules;
	using CALDETEC.DataAccess;
	using CALDETEC.Common;
	using CALDETEC.Common.Debug;
	using CALDETEC.Common.Data;
	using CALDETEC.Web.Include;
	using CALDETEC.Web.WebUtility;

	/// <summary>
	/// 首层提成设置
	/// </summary>
	public class TakeRatioSetting : PageBase
	{
		/// <summary>
		/// Company ID kept as text; FullData and InitCurrency build their where clauses from it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtID;
		/// <summary>
		/// Edit mode: "new", "update" or empty. As a TextBox, its value posts back with the form,
		/// so the mode survives between the button click and Save.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.Label lblBamkName;
		/// <summary>
		/// Amount editor; LockUC(true) enables it, and every grid bind disables it again.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtDegree;
        protected System.Web.UI.WebControls.DataGrid dgdTakeRatioDegreeSet;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.WebControls.DropDownList ddlProjectID;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DropDownList ddlBankID;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencyCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvDegree;
		protected System.Web.UI.WebControls.RangeValidator rvDegree;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// Declared as UserControl and cast to UCButtonList wherever its image buttons are needed.
		/// </summary>
		protected System.Web.UI.UserControl myUCButtonList;
		
		/// <summary>
		/// The toolbar handlers are attached on every request because dynamically added event
		/// subscriptions are not kept between requests; otherwise button clicks on postback would
		/// not reach this page.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			((UCButtonList)this.myUCButtonList).ibtInsert.Click += new ImageClickEventHandler(this.ibtInsert_Click);
			((UCButtonList)this.myUCButtonList).ibtSave.Click += new ImageClickEventHandler(this.ibtSave_Click);
			((UCButtonList)this.myUCButtonList).ibtDelete.Click += new ImageClickEventHandler(this.ibtDelete_Click);
			((UCButtonList)this.myUCButtonList).ibtCancel.Click += new ImageClickEventHandler(this.ibtCancel_Click);
			((UCButtonList)this.myUCButtonList).ibtUpdate.Click += new ImageClickEventHandler(this.ibtUpdate_Click);

			// The company name, lists and grid are loaded only on the first request, and later
			// requests rely on view state.
			if (!this.Page.IsPostBack)
			{
				txtID.Text="1";
				if(Request.Params["nCompanyID"]!=null)
				    txtID.Text = Request.Params["nCompanyID"].ToString();
				// Session takes precedence over the query string: query 5 and session 7 give 7.
				// With neither, the default "1" stays.
				if (Session["nCompanyID"]!=null)
					txtID.Text = Session["nCompanyID"].ToString();
	
				// int.Parse throws if the ID text is not numeric.
				int nID = int.Parse(txtID.Text);
				CompaniesDB ccdb = new CompaniesDB();
				CompaniesDetail ccd = ccdb.GetCompaniesInfo(nID);
				lblCompany.Text = ccd.sCompanyName;
				// txtState is cleared after the lists and grid are filled, so the page starts
				// outside edit mode.
				FullData();
				txtState.Text = "";
				
			}
			else
				txtID.Text = Session["nCompanyID"].ToString();
		} 
		/// <summary>
		/// 填充数据
		/// </summary>
		private void FullData()
		{	
			#region 开户银行
			// Conditions are passed as a column list plus matching value strings carrying the
			// operator. Company 3 gives "nCompanyID" with "=3". The arrays allocated here are
			// replaced a few lines below.
			string[]	strSearchCol1 = new string[2];
			string[]	strWhereCol1 = new string[1];
			string[]	strWhereColValue1 = new string[1];
			strSearchCol1 = new string[] {"nBankID","sBankName"};
			strWhereCol1 = new string[] {"nCompanyID"};
			strWhereColValue1 = new string[] {"="+txtID.Text};
			BanksDB dbBank = new BanksDB();
			BanksDetail[] arrBankDetail = dbBank.GetBanksInfo(strSearchCol1,strWhereCol1,strWhereColValue1);
			DataTable dtBankID;
			// When the query returns null, the bank list is not rebound and keeps whatever items
			// it had.
			if(arrBankDetail!=null )
			{
				dtBankID= CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrBankDetail, typeof(BanksDetail));
				this.ddlBankID.DataSource = dtBankID;
				this.ddlBankID.DataValueField = "nBankID";
				this.ddlBankID.DataTextField = "sBankName";
				this.ddlBankID.DataBind();
			}
			#endregion 
			#region 工程号
			strSearchCol1 = new string[] {"nProjectID","sProjectName"};
			strWhereCol1 = new string[] {"nCompanyID"};
			strWhereColValue1 = new string[] {"="+txtID.Text};
			RealtyProjectsDB bcdb = new RealtyProjectsDB();
			RealtyProjectsDetail[] rcd = bcdb.GetRealtyProjectsInfo(strSearchCol1,strWhereCol1,strWhereColValue1);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"财务设置","FullDate",rcd,typeof(RealtyProjectsDetail));
			
			if(rcd!=null )
			{
				DataTable dt2 = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rcd, typeof(RealtyProjectsDetail));
				this.ddlProjectID.DataSource = dt2;
				this.ddlProjectID.DataValueField = "nProjectID";
				this.ddlProjectID.DataTextField = "sProjectName";
				this.ddlProjectID.DataBind();
			}
			#endregion 
			#region 币种
			// Currencies are filled last so that the three-list check below can see their
			// selection.
			InitCurrency();
			#endregion 
			// A bound DropDownList with items reports index 0 even before any choice, so this
			// effectively checks that all three lists have items.
			if(this.ddlBankID.SelectedIndex>-1 
				&& this.ddlProjectID.SelectedIndex>-1
				&& this.ddlCurrencyCode.SelectedIndex>-1
				)
				this.dgdTakeRatioDegreeSetBind(int.Parse(ddlBankID.SelectedItem.Value),int.Parse(ddlProjectID.SelectedItem.Value),this.ddlCurrencyCode.SelectedItem.Value);
		}
		/// <summary>
		/// 绑定dg
		/// </summary>
		/// <returns></returns>
		private int dgdTakeRatioDegreeSetBind(int nBankID,int nProjectID,string sCurrencyCode)//绑定记录到列表
		{
			int nReturn = 0;
			
			#region 货币类型
			string[]	strSearchCol = new string[1];
			string[]	strWhereCol = new string[3];
			string[]	strWhereColValue = new string[3];
			strSearchCol[0] = "*";
			strWhereCol[0] = "nBankID";
			strWhereCol[1] = "nProjectID";
			strWhereCol[2] = "sCurrencySystemCode";
			strWhereColValue[0] = "="+nBankID.ToString();
			strWhereColValue[1] = "="+nProjectID.ToString();
			// Single quotes are doubled inside the quoted literal: code O'X becomes ='O''X'.
			strWhereColValue[2] = "='"+sCurrencyCode.Replace("'","''")+"'";
			TraceDebug.nWriteLog(0,"财务设置","TakeRatioDegreeSet/dgdTakeRatioDegreeSetBind"+this.txtID.Text);
			TakeRatioDegreeDB dbTakeRatioDegreeDB = new TakeRatioDegreeDB();
			TakeRatioDegreeDetail[] arrTakeRatioDegreeDetail = dbTakeRatioDegreeDB.GetTakeRatioDegreeInfo(strSearchCol,strWhereCol,strWhereColValue);
			TraceDebug.nWriteLog(0,"财务设置","TakeRatioDegreeSet/dgdTakeRatioDegreeSetBind 取到数据",arrTakeRatioDegreeDetail,typeof(TakeRatioDegreeDetail));
			
			// The table is converted before the null check. In the null case it is cleared below
			// and bound empty.
			DataTable dtTakeRatioDegree = ArraryToDataTable.rConvertArraryToDataTable(arrTakeRatioDegreeDetail, typeof(TakeRatioDegreeDetail));
			if(arrTakeRatioDegreeDetail !=null)
			{
				this.dgdTakeRatioDegreeSet.AllowPaging=true;
				int rowCount=dtTakeRatioDegree.Rows.Count;
				int nPageCount;
				int pageSize=this.dgdTakeRatioDegreeSet.PageSize;
				// Ceiling division: with page size 10, 25 rows give 2 full pages plus a remainder,
				// so 3 pages; 20 rows give 2.
				if (rowCount%pageSize==0)
					nPageCount=rowCount/pageSize;//算总页数
				else
					nPageCount=rowCount/pageSize+1;
				// DataGrid throws when CurrentPageIndex lies outside the page range, so an index
				// past the last page is reset. For example, after a delete drops 3 pages to 2,
				// index 2 becomes 0. Zero rows give 0 pages and also reset.
				if (nPageCount<=this.dgdTakeRatioDegreeSet.CurrentPageIndex ||this.dgdTakeRatioDegreeSet.CurrentPageIndex<0)
                    this.dgdTakeRatioDegreeSet.CurrentPageIndex=0 ;
                if (this.dgdTakeRatioDegreeSet.SelectedIndex == -1 || this.dgdTakeRatioDegreeSet.SelectedIndex >= rowCount)
                    this.dgdTakeRatioDegreeSet.SelectedIndex = 0;
				// After these lines the selection is always the first row of the current page.
				this.dgdTakeRatioDegreeSet.SelectedIndex = 0;
				nReturn = 0;
			}
			else
			{
				dtTakeRatioDegree.Clear();
				// Paging is switched off for an empty result.
				this.dgdTakeRatioDegreeSet.AllowPaging = false;
				nReturn = -1;
			}
			
			#endregion 
			#region 数据绑定到网格
			this.dgdTakeRatioDegreeSet.DataSource = dtTakeRatioDegree;
			this.dgdTakeRatioDegreeSet.DataBind();
			// Each bind leaves the amount box disabled and filled from the selected row.
			this.LockUC(false);
			this.InitData();
			#endregion 
			return nReturn;
		}

		#region	工具栏按钮
		/// <summary>
		/// 新增一条记录
		/// </summary>
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			// Enables the amount box, resets it to 0 and marks the next Save as an insert.
			LockUC(true);//接触文本框屏蔽
			NewRecord();
			txtState.Text="new";
		}
		/// <summary>
		/// 保存记录
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveRecord();
		}
		/// <summary>
		/// 保存记录
		/// </summary>
		private void SaveRecord()
		{
			// Any other state, including empty, makes Save do nothing.
			if (this.txtState.Text=="new")//增加
				InsertRecord();
			else
				if (this.txtState.Text=="update") //修改
					UpdateRecord();
		}
		/// <summary>
		/// 删除记录
		/// </summary>
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DeleteRecord();
		}
		/// <summary>
		/// 准备修改记录
		/// </summary>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Reloads the amount from the selected row before editing, discarding unsaved typing.
			LockUC(true);
			InitData();
			txtState.Text="update";
		}
		/// <summary>
		/// 取消操作
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			((UCButtonList)this.myUCButtonList).ibtListRefresh();
			// Rebinding also relocks the amount box. txtState is left as it was.
			dgdTakeRatioDegreeSetBind(int.Parse(ddlBankID.SelectedItem.Value),int.Parse(ddlProjectID.SelectedItem.Value),this.ddlCurrencyCode.SelectedItem.Value);
		}
		#endregion

		/// <summary>
		/// Despite the name, true enables the amount box and false disables it.
		/// </summary>
		private void LockUC(bool bLock)
		{
			//用于屏蔽
			txtDegree.Enabled = bLock;
		}
		private void NewRecord()//新增记录准备
		{
			txtDegree.Text="0";
		}
		/// <summary>
		/// 在下拉框中选中指定值
		/// </summary>
		private void  ddlSeleted(DropDownList objddl,string sID)
		{
			if (sID!="")
			{
				for (int i=0;i<objddl.Items.Count;i++)
				{
					if (sID ==objddl.Items[i].Value.ToString())
					{
						objddl.SelectedIndex =i;
						break ;
					}
				}
			}
		}
		/// <summary>
		/// 初始化数据
		/// </summary>
		private void InitData()
		{
			// Items counts only the rows on the current page. Cell 4's rendered text is copied
			// as-is.
			if(this.dgdTakeRatioDegreeSet.Items.Count>0)
			{
				txtDegree.Text=dgdTakeRatioDegreeSet.SelectedItem.Cells[4].Text;
			}
		}
		
		
		/// <summary>
		/// 插入记录
		/// </summary>
		private void InsertRecord()
		{
			
			// IsValid reflects rfvDegree and rvDegree, the required and range validators on the
			// amount.
			if(this.Page.IsValid)
			{
				TakeRatioDegreeDetail objTakeRatioDegreeDetail = new TakeRatioDegreeDetail();
				try
				{
					// A parse failure, or an empty list whose SelectedItem is null, throws and
					// lands in the generic catch below.
					objTakeRatioDegreeDetail.dlTakeRatioAmount = decimal.Parse(txtDegree.Text);
					objTakeRatioDegreeDetail.nBankID = int.Parse(ddlBankID.SelectedItem.Value);
					objTakeRatioDegreeDetail.nProjectID = int.Parse(ddlProjectID.SelectedItem.Value);
					objTakeRatioDegreeDetail.sCurrencySystemCode = ddlCurrencyCode.SelectedItem.Value;
					TraceDebug.nWriteLog(0,"财务设置","InsRecord()");
					OperatorDetail loginOperatorInfo = new OperatorDetail();
					FinancialSettingMng  m = new FinancialSettingMng ();
					// Any non-negative result counts as success here, while update and delete
					// accept only exactly 0.
					int nResult = m.nInsertTakeRatioDegree(objTakeRatioDegreeDetail,loginOperatorInfo);  
					TraceDebug.nWriteLog(0,"财务设置","TakeRatioDegreeSet/InsRecord()",objTakeRatioDegreeDetail,typeof(TakeRatioDegreeDetail));
					if (nResult >=0)
					{
						dgdTakeRatioDegreeSetBind(int.Parse(ddlBankID.SelectedItem.Value),int.Parse(ddlProjectID.SelectedItem.Value),this.ddlCurrencyCode.SelectedItem.Value);
					}
					else
					{
						//显示错误
						ErrorInformationsDB eDB = new ErrorInformationsDB();
						// The failure code is looked up in the error table to get its description.
						ErrorInformationsDetail eDetail =eDB.GetErrorInformationsInfo (nResult);
						// The description is placed inside a JavaScript alert string written
						// straight into the response.
						string rString = "<script language= javascript>alert('操作数据库错误："+eDetail.sErrorDescription +"');</script>";
						Response.Write(rString);
					}
				}
				catch
				{
					// Any exception in the block, including parse or lookup failures, produces
					// this generic alert.
					string rString = "<script language= javascript>alert('操作数据库错误！--新增错误');</script>";
					Response.Write(rString);
					
				}
			}
		}
		/// <summary>
		/// 更新记录
		/// </summary>
		public void UpdateRecord()
		{
			if(this.Page.IsValid)
			{
				try
				{
					// The stored record is reloaded by the ID in cell 5 and only the four form
					// fields are overwritten, so its other fields keep their stored values.
					TakeRatioDegreeDetail objTakeRatioDegreeDetail = new TakeRatioDegreeDB().GetTakeRatioDegreeInfo(int.Parse(dgdTakeRatioDegreeSet.SelectedItem.Cells[5].Text));
					objTakeRatioDegreeDetail.dlTakeRatioAmount = decimal.Parse(txtDegree.Text);
					objTakeRatioDegreeDetail.nBankID = int.Parse(ddlBankID.SelectedItem.Value);
					objTakeRatioDegreeDetail.nProjectID = int.Parse(ddlProjectID.SelectedItem.Value);
					objTakeRatioDegreeDetail.sCurrencySystemCode = ddlCurrencyCode.SelectedItem.Value;
					TraceDebug.nWriteLog(0,"财务设置","TakeRatioDegreeSet/UpdateRecord()");
					OperatorDetail loginOperatorInfo = new OperatorDetail();
					FinancialSettingMng  m = new FinancialSettingMng ();
					int nResult = m.nUpdateTakeRatioDegree(objTakeRatioDegreeDetail,loginOperatorInfo);  
					TraceDebug.nWriteLog(0,"财务设置","TakeRatioDegreeSet/UpdateRecord()",objTakeRatioDegreeDetail,typeof(TakeRatioDegreeDetail));
					if (nResult==0)
					{
						dgdTakeRatioDegreeSetBind(int.Parse(ddlBankID.SelectedItem.Value),int.Parse(ddlProjectID.SelectedItem.Value),this.ddlCurrencyCode.SelectedItem.Value);
					}
					else
					{
						//显示错误
						ErrorInformationsDB eDB = new ErrorInformationsDB();
						ErrorInformationsDetail eDetail =eDB.GetErrorInformationsInfo (nResult);
						string rString = "<script language= javascript>alert('操作数据库错误："+eDetail.sErrorDescription +"');</script>";
						Response.Write(rString);
					}
				}
				catch
				{
					string rString = "<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
					Response.Write(rString);
				}
			}
		}
		/// <summary>
		/// 删除记录
		/// </summary>
		private void DeleteRecord()
		{

			TraceDebug.nWriteLog(0,"财务设置","TakeRatioDegreeSet/DeleteRecord()");
			OperatorDetail loginOperatorInfo = new OperatorDetail();
			FinancialSettingMng  m = new FinancialSettingMng ();
			try
			{
				// With no selected row, SelectedItem is null and the exception is handled by the
				// catch below.
				int nTakeRatioDegreeID = int.Parse(dgdTakeRatioDegreeSet.SelectedItem.Cells[5].Text);
				int nResult = m.nDeleteTakeRatioDegree(nTakeRatioDegreeID,loginOperatorInfo);
				TraceDebug.nWriteLog(0,"财务设置","TakeRatioDegreeSet/DeleteRecord() 执行完成");
				//刷新数据绑定窗体
				if (nResult==0)
				{
					dgdTakeRatioDegreeSetBind(int.Parse(ddlBankID.SelectedItem.Value),int.Parse(ddlProjectID.SelectedItem.Value),this.ddlCurrencyCode.SelectedItem.Value);
				}
				else
				{
					ErrorInformationsDB eDB = new ErrorInformationsDB();
					ErrorInformationsDetail eDetail =eDB.GetErrorInformationsInfo (nResult);
					string rString = "<script language= javascript>alert('操作数据库错误："+eDetail.sErrorDescription +"');</script>";
					Response.Write(rString);
				}
			}
			catch
			{
				string rString = "<script language= javascript>alert('操作数据库错误！--删除错误');</script>";
				Response.Write(rString);
			}
		}

        #region 触发事件
        /// <summary>
        /// Clicking a row shows its amount in a disabled box. txtState is not changed.
        /// </summary>
        private void dgdTakeRatioDegreeSet_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            InitData();
            LockUC(false);

        }

        private void dgdTakeRatioDegreeSet_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The new index is set before rebinding so the bind can range-check it. The bind then
            // selects the first row of that page.
            dgdTakeRatioDegreeSet.CurrentPageIndex = e.NewPageIndex;
            dgdTakeRatioDegreeSetBind(int.Parse(ddlBankID.SelectedItem.Value),int.Parse(ddlProjectID.SelectedItem.Value),this.ddlCurrencyCode.SelectedItem.Value);
            if (dgdTakeRatioDegreeSet.SelectedItem.Cells[0].Text != null)
                ((UCButtonList)this.myUCButtonList).ibtListRefresh() ;
        }
		#endregion
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the list, grid and Load handlers, then base initialisation
		/// runs, and CALDETEC_PageInit is called last.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			this.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlProjectID.SelectedIndexChanged += new System.EventHandler(this.ddlProjectID_SelectedIndexChanged);
			this.ddlBankID.SelectedIndexChanged += new System.EventHandler(this.ddlBankID_SelectedIndexChanged);
			this.ddlCurrencyCode.SelectedIndexChanged += new System.EventHandler(this.ddlCurrencyCode_SelectedIndexChanged);
			this.dgdTakeRatioDegreeSet.SelectedIndexChanged += new System.EventHandler(this.dgdTakeRatioDegreeSet_SelectedIndexChanged);
			this.dgdTakeRatioDegreeSet.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdTakeRatioDegreeSet_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Currencies are reloaded by company, not by project, so a project change also resets the
		/// currency selection before the grid is rebound.
		/// </summary>
		private void ddlProjectID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			InitCurrency();
			
			RebindGrid();
		}
		/// <summary>
		/// 初始化币种
		/// </summary>
		private void InitCurrency()
		{
			string[]	strSearchCol1 = new string[2];
			string[]	strWhereCol1 = new string[1];
			string[]	strWhereColValue1 = new string[1];
			strSearchCol1 = new string[2];
			strWhereCol1 = new string[1];
			strWhereColValue1 = new string[1];
			strSearchCol1[0] = "sCurrencySystemCode";
			strSearchCol1[1] ="sCurrencySystemName";
			strWhereCol1[0] = "nCompanyID";
			int nCompanyID;
			// If the ID is not numeric, TryParse leaves 0, giving the condition "=0".
			int.TryParse(txtID.Text, out nCompanyID);
			strWhereColValue1[0] = "="+nCompanyID.ToString();
			CurrencySystemsDB boCurrencySystemsDB = new CurrencySystemsDB();
			CurrencySystemsDetail[] boCurrencySystemsDetail = boCurrencySystemsDB.GetCurrencySystemsInfo(strSearchCol1,strWhereCol1, strWhereColValue1);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"财务设置","FullDate",boCurrencySystemsDetail,typeof(CurrencySystemsDetail));
			// Unlike the bank and project lists, the currency list is rebound without a null
			// check.
			DataTable dt3 = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(boCurrencySystemsDetail, typeof(CurrencySystemsDetail));
			this.ddlCurrencyCode.DataSource = dt3;
			this.ddlCurrencyCode.DataValueField = "sCurrencySystemCode";
			this.ddlCurrencyCode.DataTextField = "sCurrencySystemName";
			this.ddlCurrencyCode.DataBind();
		}

		/// <summary>
		/// 重新绑定db
		/// </summary>
		private void RebindGrid()
		{
			// Same guard as in FullData: the grid is bound only when all three lists have a
			// selection.
			if(this.ddlProjectID.SelectedIndex>-1 
				&& this.ddlBankID.SelectedIndex>-1
				&& this.ddlCurrencyCode.SelectedIndex>-1
				)
				this.dgdTakeRatioDegreeSetBind(int.Parse(ddlBankID.SelectedItem.Value),int.Parse(ddlProjectID.SelectedItem.Value),this.ddlCurrencyCode.SelectedItem.Value);
		}


		/// <summary>
		/// Changing the bank only reruns the grid query; the other lists are untouched.
		/// </summary>
		private void ddlBankID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RebindGrid();
		}

		/// <summary>
		/// Changing the currency likewise only reruns the grid query.
		/// </summary>
		private void ddlCurrencyCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RebindGrid();
		}
}
}
