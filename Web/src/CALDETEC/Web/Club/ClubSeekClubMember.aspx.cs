/*
 * Lets a user pick club members and add them to one member activity. On first load the activity ID
 * comes from the query string, and the grid lists all active members. Either the text search or a
 * letter button then filters the grid by rebinding it. Every handler that rebinds first copies the
 * current page's check boxes into lstCust and re-ticks them afterwards, so the selection survives
 * paging and new searches. Save inserts one attend-member row per selected ID with the activity's
 * point value, then returns to ClubActivity.aspx unless any insert failed.
 */
namespace CALDETEC.Web.Club
{
	using System;
	using System.Web.UI.WebControls;
	using CALDETEC.Web;
	/// <summary>
	/// ClubSeekClubMember 的摘要说明。
	/// </summary>
	public class ClubSeekClubMember : PageBase
	{

		#region 页面控件声明
		protected System.Web.UI.WebControls.ImageButton ImageButton6;
		protected System.Web.UI.WebControls.Label lblListCustomer1;
		protected System.Web.UI.WebControls.Label lblListTotalCustomer;
		protected System.Web.UI.WebControls.Label lblListCustomer2;
		protected System.Web.UI.WebControls.Label lblCustomer3;
		protected System.Web.UI.WebControls.Label lblCureent;
		protected System.Web.UI.WebControls.Label lblCustomer4;
		protected System.Web.UI.WebControls.Label lblsName;
		protected System.Web.UI.WebControls.TextBox txtsName;
		protected System.Web.UI.WebControls.TextBox txtsNameSpell;
		protected System.Web.UI.WebControls.Label lblsTelephone;
		protected System.Web.UI.WebControls.TextBox txtsTelephone;
		protected System.Web.UI.WebControls.Label lblIdCard;
		protected System.Web.UI.WebControls.TextBox txtsIDCard;
		/// <summary>
		/// Holds "1" after the text search and "2" after a letter button; dgdClubMemberBind reads
		/// it to choose the filter, and anything else, including empty, takes the letter branch.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtQryType;
		/// <summary>
		/// The spell filter actually used by the query: a copy of txtsNameSpell for a text search,
		/// or the single letter of the button pressed.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSpell;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		protected System.Web.UI.WebControls.ImageButton ibtA;
		protected System.Web.UI.WebControls.ImageButton ibtB;
		protected System.Web.UI.WebControls.ImageButton ibtC;
		protected System.Web.UI.WebControls.ImageButton ibtD;
		protected System.Web.UI.WebControls.ImageButton ibtE;
		protected System.Web.UI.WebControls.ImageButton ibtF;
		protected System.Web.UI.WebControls.ImageButton ibtG;
		protected System.Web.UI.WebControls.ImageButton ibtH;
		protected System.Web.UI.WebControls.ImageButton ibtI;
		protected System.Web.UI.WebControls.ImageButton ibtJ;
		protected System.Web.UI.WebControls.ImageButton ibtK;
		protected System.Web.UI.WebControls.ImageButton ibtL;
		protected System.Web.UI.WebControls.ImageButton ibtM;
		protected System.Web.UI.WebControls.ImageButton ibtN;
		protected System.Web.UI.WebControls.ImageButton ibtO;
		protected System.Web.UI.WebControls.ImageButton ibtP;
		protected System.Web.UI.WebControls.ImageButton ibtQ;
		protected System.Web.UI.WebControls.ImageButton ibtR;
		protected System.Web.UI.WebControls.ImageButton ibtS;
		protected System.Web.UI.WebControls.ImageButton ibtT;
		protected System.Web.UI.WebControls.ImageButton ibtU;
		protected System.Web.UI.WebControls.ImageButton ibtV;
		protected System.Web.UI.WebControls.ImageButton ibtW;
		protected System.Web.UI.WebControls.ImageButton ibtX;
		protected System.Web.UI.WebControls.ImageButton ibtY;
		protected System.Web.UI.WebControls.ImageButton ibtZ;
		/// <summary>
		/// Store of the selected master customer IDs as item values; it keeps the selection across
		/// pages and searches, and the save loop reads it.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lstCust;
		protected System.Web.UI.WebControls.ImageButton ibtSave;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		/// <summary>
		/// Activity ID passed in as nMemberActivityID; it is parsed on save and carried back in
		/// both redirects.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsMemberActivityID;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dgdClubMember;
		#endregion

		//--------------------------------系统变量------------------------------
		#region 系统生成变量...
		private void Page_Load(object sender, System.EventArgs e)
		{	
			// Postbacks skip this block because each handler rebinds the grid itself.
			if (!this.Page.IsPostBack)				
			{
				if(Request.Params["nMemberActivityID"] != null)
					this.txtsMemberActivityID.Text = Request.Params["nMemberActivityID"].ToString();
				// txtQryType is still empty here, so the letter branch runs with an empty
				// txtSpell, giving "like '%'", which matches every non-null spelling.
				this.dgdClubMemberBind();
			}
			
		}
		#endregion

		//--------------------------页面控件初始化------------------------------
		#region 页面初始化
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			this.CALDETEC_PageInit(this);	//页面初始化
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImageButton6.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton6_Click);
			this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
			this.ibtA.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtB.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtC.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtD.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtE.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtF.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtG.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtH.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtI.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtJ.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtK.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtL.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtM.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtN.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtP.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtQ.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtR.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtS.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtT.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtU.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtV.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtW.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtX.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtY.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtZ.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.dgdClubMember.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdClubMember_PageIndexChanged);
			this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region dgdClubMemberBind
		/// <summary>
		/// sFilColName and sValues are paired by index, so entry k of one goes with entry k of the
		/// other, and a new filter must go into both at the same position. Both registered-company
		/// and status filters are always present.
		/// </summary>
		private void dgdClubMemberBind()
		{
			// 显示客户资料
			//输出参数
			string[] sColParameters = new string[]					
				{ 
					"nMasterCustomerID",
					"sName",
					"sTelephone",
					"sCertificateName",
					"sCertificateNo",
					"sClubNo",
                    "dtRegisteredTime" 
				};
			//过滤参数
			string[] sFilColName;//列名称
			string[] sValues;    //列值
			//判断查询类别
			if(this.txtQryType.Text == "1")
			{
				// Contains-match on four fields; an empty box gives "like '%%'", which matches any
				// non-null value.
				sFilColName = new string[]					
				{ 
					"nRegisterCompanyID",
					"nAvailableStatus",
					"sName",
					"sNameSpell",
					"sCertificateNo",
					"sTelephone"
				};

				sValues = new string[] 
				{ 
					" >0 ",
					" =1 ",
					" like '%"+ this.txtsName.Text.Replace("'", "''") + "%'",
					" like '%"+ this.txtSpell.Text.Replace("'", "''") + "%'",
					" like '%"+ this.txtsIDCard.Text.Replace("'", "''") + "%'",
					" like '%"+ this.txtsTelephone.Text.Replace("'", "''") + "%'"
				};
			}
			else
			{
				// Prefix match on spelling only; pressing ibtK gives "like 'K%'".
				sFilColName = new string[]					
				{ 
					"nRegisterCompanyID",
					"nAvailableStatus",
					"sNameSpell"
				};

				sValues = new string[] 
				{ 
					" >0 ",
					" =1 ",
					" like '"+ this.txtSpell.Text.Replace("'", "''") + "%'"
				};
			}

            CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "会员：选择会员:界面层", "dgdClubMemberBind", sColParameters);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "会员：选择会员:界面层", "dgdClubMemberBind", sFilColName);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "会员：选择会员:界面层", "dgdClubMemberBind", sValues);    

			// The member rows come back as an array and are turned into a DataTable before
			// binding.
			CALDETEC.DataAccess.MasterCustomersDB myMasterCustomersDB =  new CALDETEC.DataAccess.MasterCustomersDB();
			CALDETEC.Common.Data.MasterCustomersDetail[] myResult = myMasterCustomersDB.GetMasterCustomersInfo(sColParameters,sFilColName,sValues);

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "会员：选择会员:界面层", "dgdClubMemberBind", myResult, typeof(CALDETEC.Common.Data.MasterCustomersDetail));        

			//转换类型
			System.Data.DataTable nDataTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable( myResult, typeof(CALDETEC.Common.Data.MasterCustomersDetail));
			//显示总记录条数
			int nTotalCount = nDataTable.Rows.Count;
			// Shows the number of rows found across all pages, not just this page.
			this.lblCureent.Text = nTotalCount.ToString();
			//修改总页数
			int nPageCount=0;
			// Page count is the ceiling of rows over page size: 23 rows at size 10 give 3 pages,
			// and 20 rows give 2.
			int nPageSize = this.dgdClubMember.PageSize;
			// An out-of-range page goes back to page 0; with 0 rows nPageCount is 0, so any index
			// resets. SelectedIndex is likewise reset when it lies past the rows left from the
			// current page.
			if(nTotalCount%nPageSize==0) 
				nPageCount=nTotalCount/nPageSize;
			else
				nPageCount=nTotalCount/nPageSize+1;
			//判断当前页码是否超出范围
			if(nPageCount<=this.dgdClubMember.CurrentPageIndex||this.dgdClubMember.CurrentPageIndex<0)
				this.dgdClubMember.CurrentPageIndex=0;
			//判断当前行是否超出范围
			if(dgdClubMember.SelectedIndex<0||dgdClubMember.SelectedIndex>=nTotalCount-this.dgdClubMember.CurrentPageIndex*this.dgdClubMember.PageSize) 
				dgdClubMember.SelectedIndex = 0;

			// Binding rebuilds the grid rows, so the check boxes come back unticked; CheckSelCust
			// must run after this.
			this.dgdClubMember.DataSource = nDataTable;
			this.dgdClubMember.DataBind();
		}
		#endregion
		#region  翻页事件
		/// <summary>
		/// Order matters: ticks on the page being left are saved first, otherwise they would be
		/// lost once the new page is bound.
		/// </summary>
		private void dgdClubMember_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.GetCheckCustID();
			this.dgdClubMember.CurrentPageIndex = e.NewPageIndex;
			this.dgdClubMemberBind();
			this.CheckSelCust();
		}
		#endregion
		#region 保存选择的客户
		/// <summary>
		/// Syncs lstCust with the rows on the current grid page only: cell 0 holds the customer ID,
		/// and cell 1 holds the check box chkData3. Selections from other pages stay untouched. IDs
		/// are compared as ints, so non-numeric text throws FormatException.
		/// </summary>
		private void GetCheckCustID()
		{
			bool bIsCheck = false;
			for(int i=0;i<this.dgdClubMember.Items.Count;i++)
			{
				if(((CheckBox)this.dgdClubMember.Items[i].Cells[1].FindControl("chkData3")).Checked)
				{
					// Reset for each row; it records whether this ID is already listed so no
					// duplicate is added.
					bIsCheck = false;
					for(int j=0;j<this.lstCust.Items.Count;j++)
					{
						if(int.Parse(this.lstCust.Items[j].Value) == int.Parse(this.dgdClubMember.Items[i].Cells[0].Text))
						{
							bIsCheck = true;
							break;
						}
					}
					if(!bIsCheck)
						this.lstCust.Items.Add(this.dgdClubMember.Items[i].Cells[0].Text);
				}
				else
				{
					// Only the first match is removed, which is enough because the add path never
					// lists an ID twice.
					for(int j=0;j<this.lstCust.Items.Count;j++)
					{
						if(int.Parse(this.lstCust.Items[j].Value) == int.Parse(this.dgdClubMember.Items[i].Cells[0].Text))
						{
							this.lstCust.Items.RemoveAt(j);
							break;
						}
					}
				}
			}
		}
		#endregion		
		#region 选择客户
		/// <summary>
		/// Clears every check box on the page, then ticks each row whose cell-0 ID appears in
		/// lstCust.
		/// </summary>
		private void CheckSelCust()
		{
			for(int i=0;i<this.dgdClubMember.Items.Count;i++)
			{
				((CheckBox)this.dgdClubMember.Items[i].Cells[1].FindControl("chkData3")).Checked = false;
			}
			for(int i=0;i<this.lstCust.Items.Count;i++)
			{
				for(int j=0;j<this.dgdClubMember.Items.Count;j++)
				{
					if(int.Parse(this.lstCust.Items[i].Value) == int.Parse(this.dgdClubMember.Items[j].Cells[0].Text))
						((CheckBox)this.dgdClubMember.Items[j].Cells[1].FindControl("chkData3")).Checked = true;
				}
			}
		}
		#endregion
		#region 获得列表中的成员ID
		/// <summary>
		/// Joins the listed IDs with commas and drops the trailing one: values 5 and 9 give "5,9",
		/// and an empty list gives "".
		/// </summary>
		private string GetCustIDlst()
		{
			string strCustIDs="";
			for(int i=0;i<this.lstCust.Items.Count;i++)
			{
				strCustIDs = strCustIDs + this.lstCust.Items[i].Value + ",";
			}
			if(strCustIDs.Length>0)
				strCustIDs = strCustIDs.Substring(0,strCustIDs.Length-1);
			return strCustIDs;
		}
		#endregion
		#region  添加会员到会员活动
		/// <summary>
		/// One AttendMemberDetail instance is reused; all three fields are overwritten before each
		/// insert.
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//将已选择的会员添加至listbox中
			this.GetCheckCustID();
			// Looked up once for all inserts; an empty or non-numeric activity ID throws
			// FormatException here.
			int nPoint = GetActPoint(this.txtsMemberActivityID.Text);
			CALDETEC.Common.Data.OperatorDetail nOperator = this.GetOperatorDetail();
			CALDETEC.BusinessRules.ClubMng myClubMng = new CALDETEC.BusinessRules.ClubMng();
			//遍历选择客户列表
			CALDETEC.Common.Data.AttendMemberDetail MyAttendMemberDetail = new CALDETEC.Common.Data.AttendMemberDetail();

			int iSaveStatus = 0;
			bool bSaveFailed = false;
			for(int i=0;i<this.lstCust.Items.Count;i++)
			{
				MyAttendMemberDetail.nMasterCustomerID = int.Parse(this.lstCust.Items[i].Value);
				MyAttendMemberDetail.nMemberActivityID = int.Parse(this.txtsMemberActivityID.Text);
				MyAttendMemberDetail.nAddPoint = nPoint;
				iSaveStatus = myClubMng.nInsertAttendMember(MyAttendMemberDetail,nOperator);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "会员：选择会员:界面层", "ibtSave_Click", this.lstCust.Items[i].Value + " -----> " + iSaveStatus.ToString());           
				// A negative status writes an alert, but the loop goes on with the remaining IDs;
				// the redirect is skipped so the alert stays on screen.
				if (iSaveStatus < 0) 
				{
					string strmes = "<script language= javascript>alert('操作数据库错误：" + CALDETEC.Web.Toolkit.CheckData.nErrorNoToErrorString(iSaveStatus)+ "');</script>";
					Response.Write(strmes);
					bSaveFailed = true;
				}
			}
			if (!bSaveFailed)
				Response.Redirect("ClubActivity.aspx?nFromPage=2&nMemberActivityID=" + this.txtsMemberActivityID.Text);
		}
		#endregion
		#region 获得活动积分
		/// <summary>
		/// Goes from activity to club event type to nClubPoint, returning 0 when either lookup
		/// yields null.
		/// </summary>
		private	int GetActPoint(string sMemberActivityID)
		{
			int nPoint = 0;
			CALDETEC.DataAccess.MemberActivityDB myMemberActivityDB = new CALDETEC.DataAccess.MemberActivityDB();
			CALDETEC.Common.Data.MemberActivityDetail myMemberActivityDetail = 
				myMemberActivityDB.GetMemberActivityInfo(int.Parse(sMemberActivityID));

			if(myMemberActivityDetail == null) return nPoint;
			int nClubEventTypeID = myMemberActivityDetail.nClubEventTypeID;
			CALDETEC.DataAccess.ClubEventTypeDB myClubEventTypeDB = new CALDETEC.DataAccess.ClubEventTypeDB();
			CALDETEC.Common.Data.ClubEventTypeDetail myClubEventTypeDetail  = myClubEventTypeDB.GetClubEventTypeInfo(nClubEventTypeID);
			if(myClubEventTypeDetail == null) return nPoint;
			else return myClubEventTypeDetail.nClubPoint;
		}
		#endregion
		#region  取消按钮事件
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("ClubActivity.aspx?nFromPage=2&nMemberActivityID=" + this.txtsMemberActivityID.Text);
		}
		#endregion
		#region 查询按钮事件
		/// <summary>
		/// Saves the current ticks, switches to the full text search, and copies the spelling box
		/// into the filter field before rebinding.
		/// </summary>
		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.GetCheckCustID();
			this.txtQryType.Text = "1";
			this.txtSpell.Text = this.txtsNameSpell.Text;
			this.dgdClubMemberBind();
			this.CheckSelCust();
		}
		#endregion
		#region 拼音索引
		/// <summary>
		/// All 26 letter buttons share this handler; the letter is the fourth character of the
		/// sender's ID, so "ibtK" gives "K".
		/// </summary>
		private void ibtA_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.GetCheckCustID();
			this.txtQryType.Text = "2";
			System.Web.UI.WebControls.ImageButton ibtC=(System.Web.UI.WebControls.ImageButton)sender;
			this.txtSpell.Text = ibtC.ID.Substring(3,1);
			this.dgdClubMemberBind();
			this.CheckSelCust();
		}
		#endregion
		#region 返回按钮
		/// <summary>
		/// Calls ibtCancel_Click with null arguments, which that handler never reads.
		/// </summary>
		private void ImageButton6_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ibtCancel_Click(null,null);
		}
		#endregion
	}
}
