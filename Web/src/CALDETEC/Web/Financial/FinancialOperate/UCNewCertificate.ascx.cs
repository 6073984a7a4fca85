/*
 * Generates certificates for houses the user picks. A house selector narrows the search by
 * project, region, building, floor and unit, and a drop-down picks the certificate type.
 * dgdRefresh lists matching houses in a paged grid with a checkbox on each row. The generate
 * button collects the checked house IDs on the current page and passes them, with operator details
 * from the session, to the certificate business rules. It then reports success or the error text
 * in a browser alert. The close button hides this control and returns to the host page's
 * certificate list.
 */
namespace CALDETEC.Web.Financial.FinancialOperate
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Web.Include;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	using CALDETEC.Common;
	using CALDETEC.Common.Debug;
	using CALDETEC.BusinessRules;

	public abstract class UCNewCertificate : System.Web.UI.UserControl
	{
		//生成证明
		public CALDETEC.Web.Include.UCHouseSelect myUCHouseSelect;

		protected System.Web.UI.WebControls.ImageButton ibtNewCertificate;
		protected System.Web.UI.WebControls.DropDownList ddlCertificateType;
		protected System.Web.UI.WebControls.DataGrid dgdCertificate;
		protected System.Web.UI.WebControls.Label lblCertificateType;
		protected System.Web.UI.WebControls.ImageButton ibtGo;
		protected System.Web.UI.WebControls.TextBox txtCompanyID;
		protected System.Web.UI.WebControls.ImageButton ibtClose;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if ( !this.Page.IsPostBack)
			{
				//添加楼盘初始化：1 项目； 2 城市； 3 分期； 4 楼栋名； 5 楼层； 6 单元；
				int nCompanyID = 0;
				// The company ID comes from the session, else from the request; Int32.Parse throws
				// when neither is present. It is kept in txtCompanyID so the generate button can
				// read it on a later postback.
				if (Session["nCompanyID"] != null)
					nCompanyID = Int32.Parse(Session["nCompanyID"].ToString());
				else
					nCompanyID = Int32.Parse(Request.Params["nCompanyID"].ToString());

				this.txtCompanyID.Text = nCompanyID.ToString();
				// The house selector must be set up with the company before dgdRefresh reads its
				// values.
				this.myUCHouseSelect.UCInit(nCompanyID);

				//证明类型
				this.ListCertificateType();
				this.dgdRefresh();
			}
		}

		#region Web Form Designer generated code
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
			this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
			this.ibtGo.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGo_Click);
			this.dgdCertificate.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdCertificate_PageIndexChanged);
			this.ibtNewCertificate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNewCertificate_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 证明类型
            //证明类型db
		private bool ListCertificateType()
		{
			//载入
			bool result = false;
			this.ddlCertificateType.Items.Clear();

			string[] sOutColumn = new string[2]{"nCertificateTypeID","sCertificateTypeName"};
			string[] sConCol	= new string[1]{""};
			string[] sConVal	= new string[1]{""};

			CertificateTypeDB myDB		= new CertificateTypeDB();
			CertificateTypeDetail[] myDetail	= myDB.GetCertificateTypeInfo(sOutColumn,sConCol,sConVal);
			TraceDebug.nWriteLog(0,"界面层 证明管理","ListCertificateType",myDetail,typeof(CertificateTypeDetail));
			if (myDetail != null)
			{
				DataTable myDataTable;
				myDataTable	= ArraryToDataTable.rConvertArraryToDataTable(myDetail,typeof(CertificateTypeDetail));
				// When the query returns no rows, one placeholder row with ID -1 is added so the
				// list is not empty, and the method returns false. It returns true only when real
				// types were bound.
				if (myDataTable.Rows.Count == 0)
				{
					DataRow myRow = myDataTable.NewRow();
					myRow["nCertificateTypeID"]		= "-1";
					myRow["sCertificateTypeName"]	= "所有";
					myDataTable.Rows.InsertAt(myRow,0);

					this.ddlCertificateType.DataSource = myDataTable;
					this.ddlCertificateType.DataBind();
				}
				else
				{
					this.ddlCertificateType.DataSource = myDataTable;
					this.ddlCertificateType.DataBind();
					result = true;
				}
				
			}
			return result;
		}

			

		#endregion

		#region Go按钮事件
		private void ibtGo_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			#region 刷新DataGrid
			this.dgdRefresh();
			#endregion
	}

		private void dgdRefresh()
		{
			#region 刷新DataGrid
			// GetValue must run first, so the selector's properties hold the user's current choice
			// before they are copied into the filter.
			this.myUCHouseSelect.GetValue();
			//房间信息
			ProductBaseDetail myHouse	= new ProductBaseDetail();
			myHouse.nProjectID 			= this.myUCHouseSelect.nProjectID;//项目
			int nCompanyID = int.Parse(this.myUCHouseSelect.nProjectID.ToString());
			myHouse.nBuildingRegionID	= this.myUCHouseSelect.nRegionID;//分区
			myHouse.nBuildingID 		= this.myUCHouseSelect.nBuildingID;//楼栋
			myHouse.nFloorNo 			= this.myUCHouseSelect.nFloor;//楼层
			myHouse.nBuildingUnitID 	= this.myUCHouseSelect.nUnit;//单元
			#endregion

			#region Certificate类型
				
			//Certificate类型
			int nCertificateType = 0;
			// Type 0 is used when the list has no selection.
			if (this.ddlCertificateType.SelectedIndex != -1)
				nCertificateType = int.Parse(this.ddlCertificateType.SelectedItem.Value);					
			#endregion

			#region 生成证明代码

			//获取指定楼盘的全部房间列表
			CertificateProductDetail[] myDetail = new CertificatesDB().rGetHouseInfo(myHouse,nCertificateType);

			DataTable myTable = new DataTable();
			TraceDebug.nWriteLog(0,"生成证明","dgdRefresh",myHouse,typeof(ProductBaseDetail));

			myTable = ArraryToDataTable.rConvertArraryToDataTable(myDetail,typeof(CertificateProductDetail));

			if (myDetail != null)
			{
				//绑定datagrid
				int nReCount = myTable.Rows.Count;
				int nPageCount;
				int nPageSize = dgdCertificate.PageSize;
				if (nReCount % nPageSize == 0)
					nPageCount = nReCount / nPageSize;
				else
					nPageCount = nReCount / nPageSize + 1;

				// The page index is clamped: 23 houses with a page size of 10 make 3 pages, so an
				// index of 3 or more falls back to 0.
				if (nPageCount <= this.dgdCertificate.CurrentPageIndex || this.dgdCertificate.CurrentPageIndex < 0)
					this.dgdCertificate.CurrentPageIndex = 0;

				if (this.dgdCertificate.SelectedIndex == -1 || this.dgdCertificate.SelectedIndex >= nReCount)
					this.dgdCertificate.SelectedIndex = 0;
			}
			this.dgdCertificate.DataSource=myTable;
			this.dgdCertificate.DataBind();
			#endregion
		}
		#endregion

		#region 单击生成证明按钮事件
			//生成证明
		private void ibtNewCertificate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//Certificate类型
			int nCertificateType = 0;
			if (this.ddlCertificateType.SelectedIndex != -1)
				nCertificateType = int.Parse(this.ddlCertificateType.SelectedItem.Value);

			//房间编号列表
			int[] myHouseIDLst = this.GetHouseIDLst();

			if (myHouseIDLst != null)
			{
				//操作者信息
				OperatorDetail _nOperator	= new OperatorDetail();
				if (this.txtCompanyID.Text!="")
					_nOperator.nCompanyID		= int.Parse(this.txtCompanyID.Text);
				// The session must hold nUserID and sOperatorCode, since ToString on a missing
				// entry throws. The project ID is always 0 here.
				_nOperator.nOperatorID		= int.Parse(this.Session["nUserID"].ToString());
				_nOperator.nProjectID		= 0;
				_nOperator.sOperatorCode	= this.Session["sOperatorCode"].ToString();
				_nOperator.dtOperatorDate	= DateTime.Now;

				int nError = new CertificatesMng().nProductCertificatesInfoByHouse(nCertificateType,myHouseIDLst,_nOperator);
				// A negative result is an error code. Its description is looked up and shown in an
				// alert; if no description is found, the user sees nothing.
				if (nError < 0)
				{
					ErrorInformationsDetail myError = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nError);
					if (myError != null)
					{
						string strScript = "<script language= javascript>" +
							"alert('生成证明错误：" + myError.sErrorDescription + "');" +
							"</script>";
						Response.Write(strScript);	
					}
				}
				else
				{
					Response.Write ("<script language= javascript>" +
						"alert('已成功生成证明！');" +
						"</script>");	
				}
			}
			else
			{
				// If no house is checked, nothing is generated and only a log entry is written.
				TraceDebug.nWriteLog(0,"界面层－证明－生成证明","ibtNewCertificate_Click","没有选中的房间");
			}

			
		}
		#endregion

		#region 获取被选择的房间编号
		/// <summary>
		/// Builds a comma-separated ID list from the grid's current page only; cell 0 holds the
		/// house ID and cell 1 holds the chkSelect checkbox. The first loop stops at the first
		/// checked row and writes its ID with no comma. The second loop appends each later checked
		/// ID after a comma. With IDs 101 and 104 checked, the string is "101,104" and the result
		/// is {101, 104}; with nothing checked, the result is null.
		/// </summary>
		private int[] GetHouseIDLst()
		{
			string sHouseIDLst="";
			int i = 0;
			for (i = 0;i < dgdCertificate.Items.Count;i ++)
			{
				CheckBox chkThis = (System.Web.UI.WebControls.CheckBox)dgdCertificate.Items[i].Cells[1].FindControl("chkSelect");
				if (chkThis.Checked)
				{
					// "&nbsp;" is the text an empty DataGrid cell renders, so such a row adds no
					// ID.
					if (dgdCertificate.Items[i].Cells[0].Text != "" && dgdCertificate.Items[i].Cells[0].Text != "&nbsp;")
						sHouseIDLst += dgdCertificate.Items[i].Cells[0].Text;
					break;
				}
			}
			
			// Steps past the first checked row. If none was checked, i already equals the item
			// count and the second loop does not run.
			i ++;
			for (;i < dgdCertificate.Items.Count;i ++)
			{
				CheckBox chkThis = (System.Web.UI.WebControls.CheckBox)dgdCertificate.Items[i].Cells[1].FindControl("chkSelect");
				if (chkThis.Checked)
				{
					if (dgdCertificate.Items[i].Cells[0].Text != "" && dgdCertificate.Items[i].Cells[0].Text != "&nbsp;")
						sHouseIDLst = sHouseIDLst + "," + dgdCertificate.Items[i].Cells[0].Text;
				}
			}
			TraceDebug.nWriteLog(0,"界面层－证明－生成证明","GetHouseIDLst",sHouseIDLst);
			int [] sRetHouse = null;
			
			//如果没有选中任何
			if (sHouseIDLst == "")
				sRetHouse = null;
			else
			{
				string[] sTmpHouse=sHouseIDLst.Split(char.Parse(","));
				sRetHouse = new int[sTmpHouse.Length];
				for(i=0;i<sTmpHouse.Length;i++)
					sRetHouse[i]=int.Parse(sTmpHouse[i]);
			}
			return sRetHouse;
		}
		#endregion

		#region 表格页码切换
		private void dgdCertificate_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is stored before the rebind, and dgdRefresh resets it to 0 if it is
			// out of range.
			dgdCertificate.CurrentPageIndex = e.NewPageIndex;
			dgdRefresh();
		}

		#endregion

		#region 关闭按钮
		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The host page must be a CertificateManage and contain pnlCertificateList, or the
			// cast or the FindControl result throws. The list is rebound so newly generated
			// certificates appear in it.
			this.Visible = false;
			this.Page.FindControl("pnlCertificateList").Visible = true;

			((CertificateManage)this.Page).dgdCertificateBind();
		}
		#endregion
	}
}
