/*
 * Lets a user view and edit the three fitment text fields of one competitor-building record. The
 * first request resolves the company, project and object IDs and stores them in text boxes for
 * later postbacks. When the object ID is positive, it also loads the record and disables the
 * panel. The Update, Cancel and Save buttons of the shared button-list control move the page
 * between locked and editable states. A successful save redirects here with nReturnStatus=4, while
 * a failure writes an alert script.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Web.Include;

namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	/// Competitor_Fitment 的摘要说明。
	/// </summary>
	public partial class Competitor_Fitment : PageBase
	{

		/// <summary>
		/// The guard keeps postbacks from reloading the record over the values the user typed.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				//1.获取页面参数，设置默认值
				GetAndSetParameter();
				//2.改变按钮图片
				((UCButtonList)myUCButtonList).ChangeImgUrl();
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

			// Attaching the Save, Cancel and Update handlers here rather than in Load's
			// first-request branch means they exist on the postback that raises the click.
			CALDETEC_PageInit(this);
			//添加事件函数
			((UCButtonList)myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((UCButtonList)myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((UCButtonList)myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);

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
		//1.页面的初始化参数
		private void GetAndSetParameter()
		{
			int nCompanyID;	//参数：公司ID
			int nProjectID;  //参数：项目ID

			// Company and project IDs use the query value when present and otherwise the defaults
			// from PageBase.
			if(Request.Params["nCompanyID"]!=null)
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID =this.nGetCompanyID();
			this.txtnCompanyID.Text = nCompanyID.ToString();

			if(Request.Params["nProjectID"]!=null)
				nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			else
				nProjectID =this.nGetProjectID();
			this.txtnProjectID.Text = nProjectID.ToString();

			int nObjectID;   //参数：竞争楼盘ID
			if (Request.Params["nObjectID"] != null)
				nObjectID = int.Parse(Request.Params["nObjectID"].ToString());
			else
				nObjectID = 0;

			// If the object ID is 0 or negative, nothing is loaded and the controls keep their
			// markup state, so Save would work on whatever GetCompetitorBuildingInfo returns for
			// that ID.
			this.txtnObjectID.Text = nObjectID.ToString();
			if(nObjectID>0) //(查询)＋锁定控件
			{
				DataRefresh();								
				LockmyUC(false);	

			}
		}
		public void  DataRefresh()
		{
			// 1.1)	按钮状态处理							:设置“保存＋取消=F，修改=true”
			((UCButtonList)myUCButtonList).ibtListUpdate();
		
			// Both DataRefresh and Update take the object ID from this text box, since the query
			// string is not re-read on postbacks.
			int nObjectID = int.Parse(this.txtnObjectID.Text);		//竞争楼盘ID
			int nCompanyID = int.Parse(this.txtnCompanyID.Text);	//所属销售公司ID

			//第二步：读入所有的数据
			CompetitorBuildingDetail  oDetail;
			CompetitorBuildingDB  oDB = new CompetitorBuildingDB(); 

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"竞争楼盘（页面层）","DataRefresh()","nObjectID="+ nObjectID.ToString());
			oDetail     = oDB.GetCompetitorBuildingInfo( nObjectID);
	
			if (oDetail == null)
				return;

			// 2、绑定
			txtOutsideFitment.Text = oDetail.sOutsideFitment;
			txtCommonFitment.Text = oDetail.sCommonFitment;
			txtInsideFitment.Text = oDetail.sInsideFitment;
		
		}


		/// <summary>
		/// 将传入的ID作对应设置
		/// </summary>
		private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject,string ID)
		{
			if(ID!="")
			{
				// An empty ID changes nothing; otherwise the loop stops at the first item whose
				// value equals ID, and if none matches the current selection is kept.
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if(ID==ddlObject.Items[i].Value.ToString())
					{
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected=true;
						break;
					}
				
				}

			}
		
		}
		//lock-UC
		public void LockmyUC(bool bEnable)
		{	
			//第一步：TextBox及可用性处理
			foreach (Control ctlObject in pnlFitment.Controls)
			{
				// Only TextBox and DropDownList instances directly inside pnlFitment are toggled,
				// compared by exact type name.
				if(ctlObject.GetType().Name =="TextBox")
				{
					((TextBox)ctlObject).Enabled = bEnable ;
				}
				else if(ctlObject.GetType().Name =="DropDownList")
				{
					((DropDownList)ctlObject).Enabled   = bEnable ;
				}
			}
			
		}



		//保存信息
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Update();
		}
//2)修改信息
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//1、TextBox可用性处理
			LockmyUC(true);
			//2、操作按钮
			((UCButtonList)myUCButtonList).ibtListSaveAndCancel();
		}
//3)取消保存
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//1、刷新初始值
			DataRefresh();
			//2、TextBox可用性处理
			LockmyUC(false);
			//3、操作按钮
			((UCButtonList)myUCButtonList).ibtListUpdate();
		}

		//更新资料
		private void Update()
		{

			//第一步骤、得到参数
			int nObjectID = int.Parse(this.txtnObjectID.Text);		//竞争楼盘ID
			
			//二、取得默认部分
			CompetitorBuildingDetail oDetail;
			CompetitorBuildingDB oDB = new CompetitorBuildingDB();	


			// Reading the stored record first keeps every column other than the three fitment
			// fields at its saved value.
			oDetail    = oDB.GetCompetitorBuildingInfo( nObjectID);
			if (oDetail == null)
			{
				((UCButtonList)myUCButtonList).ibtListUpdate();
				return;
			}

			//三、取得竞争楼盘详细信息
			oDetail.sOutsideFitment =txtOutsideFitment.Text;
			oDetail.sCommonFitment =txtCommonFitment.Text;
			oDetail.sInsideFitment =txtInsideFitment.Text;
			

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"竞争楼盘（ 页面层 ）","Update()更新数据入口参数0：",oDetail,oDetail.GetType());
			int nReturn ;
			try
			{
				nReturn = oDB.nUpdateCompetitorBuilding(oDetail);
			}
			catch
			{
				// Swallowing the exception into -31602 sends it through the error lookup below
				// like any other failure code.
				nReturn = -31602;
			}
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"竞争楼盘（页面层 ）","Update()更新数据f返回参数1：",nReturn.ToString());
			//(***)操作成功: 业务页面跳转（***）

			if(nReturn ==0) //操作成功: 定义转向页面
			{
				string strCompanyID = this.txtnCompanyID.Text;
				string strProjectID = this.txtnProjectID.Text;
				string strURL ="Competitor_Fitment.aspx?nCompanyID=" + strCompanyID + "&nProjectID="+ strProjectID + "&nObjectID=" + nObjectID +"&nReturnStatus=4";
				// The redirect ends the response, so the button reset at the bottom of the method
				// runs only after a failure.
				Response.Redirect(strURL);//带参数
			}
			else //出错:返回页面提示
			{		
				ErrorInformationsDetail errDetail;
				try
				{
					// If the lookup or reading its description throws, a fixed alert text is
					// written instead.
					errDetail = (new ErrorInformationsDB()).GetErrorInformationsInfo(nReturn);
					string strErrMsg = "<script language= javascript>alert('操作数据库错误：" + errDetail.sErrorDescription +"');</script>";
					Response.Write(strErrMsg);		
				}
				catch (System.Exception x)
				{
					string strErrMsg = "<script language= javascript>alert('调用GetErrorInformationsInfo()更新信息错误!');</script>";
					Response.Write(strErrMsg);
				}
			}

			//3. ButtonList-状态变化
			((UCButtonList)myUCButtonList).ibtListUpdate();				

		}
		



	}
}
