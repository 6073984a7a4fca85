/*
 * Maintains club event type records on an ASP.NET page: a paged DataGrid lists the records, the
 * selected row is loaded into an edit form, and the image buttons of the MyUCButtonList user
 * control drive add, modify, save, delete and cancel. Save takes the update path when txtID has
 * text and the insert path otherwise. After any successful write through ClubMng, the grid is
 * rebound, the form is locked again and the button list is refreshed. A negative result code is
 * shown to the user through a script alert written into the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Security.Principal;

using CALDETEC.Common.RightManager;
using System.Security.Cryptography;

using CALDETEC.Common.Debug;
using CALDETEC;
using CALDETEC.Web.Toolkit;

using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

using System.Drawing.Printing;

namespace CALDETEC.Web.Club
{
	public class ClubFund : PageBase
	{
		protected System.Web.UI.WebControls.Label lblID;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.Label lblClubPoint;
		protected System.Web.UI.WebControls.TextBox txtClubPoint;
		protected System.Web.UI.WebControls.Label lblIsActive;
		protected System.Web.UI.WebControls.Label lblDescription;
		protected System.Web.UI.WebControls.TextBox txtID;

		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.DataGrid dgdClubEventType;
		protected System.Web.UI.WebControls.RadioButtonList rbActive;
		protected System.Web.UI.WebControls.RegularExpressionValidator vnumDiscount;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.UserControl MyUCButtonList;

		/// <summary>
		/// The user control's button handlers are attached on every request, postbacks included,
		/// because event wiring is not kept between requests. The grid is only bound on the first
		/// load, since on postback the DataGrid rebuilds itself from view state.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			((Include.UCButtonList)MyUCButtonList).ibtInsert.Click+=new ImageClickEventHandler(ibtAdd_Click);//新建
			((Include.UCButtonList)MyUCButtonList).ibtSave.Click+=new ImageClickEventHandler(ibtSave_Click);//保存
			((Include.UCButtonList)MyUCButtonList).ibtDelete.Click+=new ImageClickEventHandler(ibtRemove_Click);//删除
			((Include.UCButtonList)MyUCButtonList).ibtCancel.Click+=new ImageClickEventHandler(ibtAbandon_Click);//放弃
			((Include.UCButtonList)MyUCButtonList).ibtUpdate.Click+=new ImageClickEventHandler(ibtModify_Click);//修改

			if(!Page.IsPostBack)
				dgdClubEventTypeBind();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdClubEventType.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdClubEventType_PageIndexChanged);
			this.dgdClubEventType.SelectedIndexChanged += new System.EventHandler(this.dgdClubEventType_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Fetches the records, turns them into a DataTable, and clamps the grid's page and
		/// selection indices to the new row count. It then binds the grid and loads the selected
		/// row into the form through DataFrash.
		/// </summary>
		private void dgdClubEventTypeBind()
		{
			//取表ClubEventType中的字段
			string[] lstrClubEventTypeFieldName=new string[1];
			//取字段值
			string[] lstrClubEventTypeValue=new string[1];
			string[] lstrClubEventTypeSort=new string[1];

			// The three one-element arrays are passed by position to GetClubEventTypeInfo, which
			// receives "*", "nIsActive" and " >= 0 " unchanged.
			lstrClubEventTypeFieldName[0]="*";
			lstrClubEventTypeValue[0]="nIsActive";
			lstrClubEventTypeSort[0]=" >= 0 ";

			TraceDebug.nWriteLog(0,"会员：事件:界面层","dgdClubEventTypeBind",lstrClubEventTypeFieldName);//打日志
			TraceDebug.nWriteLog(0,"会员：事件:界面层","dgdClubEventTypeBind",lstrClubEventTypeValue);//打日志
			TraceDebug.nWriteLog(0,"会员：事件:界面层","dgdClubEventTypeBind",lstrClubEventTypeSort);//打日志

			ClubEventTypeDB ClubEventType=new ClubEventTypeDB();

			ClubEventTypeDetail[] lcClubEventTypeDetail=ClubEventType.GetClubEventTypeInfo(lstrClubEventTypeFieldName,lstrClubEventTypeValue,lstrClubEventTypeSort);
			TraceDebug.nWriteLog(0,"会员：事件:界面层","dgdClubEventTypeBind",lcClubEventTypeDetail,typeof(ClubEventTypeDetail));//打日志
			DataTable myDataTable=ArraryToDataTable.rConvertArraryToDataTable(lcClubEventTypeDetail,typeof(ClubEventTypeDetail));
			int i=myDataTable.Rows.Count;

			//求出dgdClubEventType的总页数
			int lngPageCount=1;
			int pageSize=dgdClubEventType.PageSize;
			// This is ceiling division. For example, 25 rows with PageSize 10 gives 25/10+1 = 3
			// pages, while 20 rows gives exactly 2. With 0 rows the count is 0, so any
			// CurrentPageIndex is reset to 0.
			if(i%pageSize==0)
				lngPageCount=i/pageSize;
			else	
				lngPageCount=i/pageSize+1;
			
			//判断DataGrid的CurrentPageIndex
			if(lngPageCount<=dgdClubEventType.CurrentPageIndex ||dgdClubEventType.CurrentPageIndex<0)
				dgdClubEventType.CurrentPageIndex=0;

			//判断DataGrid的SelectedIndex
			if(dgdClubEventType.SelectedIndex<0 || dgdClubEventType.SelectedIndex>=(i-dgdClubEventType.CurrentPageIndex*dgdClubEventType.PageSize))
				dgdClubEventType.SelectedIndex=0;

			// CurrentPageIndex has already been pulled back to 0 when it lies past the last page,
			// for example after a delete empties that page, because a DataGrid with paging throws
			// on an out-of-range page index. SelectedIndex is reset to 0 when it is negative or
			// not below the rows left from the current page's start. For example, with 25 rows on
			// page index 2 only 5 remain, so 7 becomes 0.
			dgdClubEventType.DataSource = myDataTable;
			dgdClubEventType.DataBind();

			//判断是否绑定完整
			if (dgdClubEventType.Items.Count>0 && (new CheckData()).IfStrToInt(dgdClubEventType.SelectedItem.Cells[0].Text))
			{
				// Cell 0 of the selected row holds the record ID, and the IfStrToInt check just
				// before keeps int.Parse from getting non-numeric text.
				int nID=int.Parse(dgdClubEventType.SelectedItem.Cells[0].Text);
				DataFrash(nID);
			}
		}

		/// <summary>
		/// 置UserControl灰
		/// </summary>
		private void LockUC()
		{
			this.txtName.Enabled=false;
			this.txtClubPoint.Enabled=false;
			this.txtDescription.Enabled=false;
			this.rbActive.Enabled=false;
		}

		/// <summary>
		/// 置UserControl亮
		/// </summary>
		private void UnLockUC()
		{
			this.txtName.Enabled=true;
			this.txtClubPoint.Enabled=true;
			this.txtDescription.Enabled=true;
			this.rbActive.Enabled=true;
		}

		//新建
		private void ibtAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// An empty txtID is what makes the next Save take the insert path instead of update.
			this.txtID.Text="";
			this.txtName.Text="";
			this.txtDescription.Text="";
			this.txtClubPoint.Text="";
			// The selection is cleared first, then the first option is chosen, which InsRecord
			// stores as nIsActive 0.
			this.rbActive.SelectedIndex=-1;
			this.rbActive.SelectedIndex=0;

			//置为可编辑状态
			UnLockUC();
		}

		//修改
		private void ibtModify_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			//置为可编辑状态
			UnLockUC();
		}

		//保存
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Save does nothing while any validator on the page, such as vnumDiscount, is failing.
			if(Page.IsValid == false)return;
			if(this.txtID.Text.Trim()!="")
				UpRecord();
			else
				InsRecord();
		}

		//删除
		private void ibtRemove_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DelRecord();
		}

		//放弃
		private void ibtAbandon_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Cancel discards unsaved edits by reloading the stored values of the row still
			// selected in the grid.
			LockUC();

			//判断是否绑定完整
			if (dgdClubEventType.Items.Count>0 && (new CheckData()).IfStrToInt(dgdClubEventType.SelectedItem.Cells[0].Text))
			{
				int nID=int.Parse(dgdClubEventType.SelectedItem.Cells[0].Text);
				DataFrash(nID);
			}

			((Include.UCButtonList)MyUCButtonList).ibtListRefresh();
		}

		/// <summary>
		/// 插入一条会员活动记录
		/// </summary>
		private void InsRecord()
		{

			CheckData checkData=new CheckData();
			//向ClubEventType中插入TAB
			ClubEventTypeDetail myClubEventType =new ClubEventTypeDetail();
			// When the point text is not an integer, nClubPoint is not assigned here and keeps
			// whatever value the new detail object holds.
			if (checkData.IfStrToInt(txtClubPoint.Text))
				myClubEventType.nClubPoint=int.Parse(txtClubPoint.Text);
			// The first option maps to 0. Any other selection, including none (-1), maps to 1.
			if(rbActive.SelectedIndex==0)
				myClubEventType.nIsActive=0;
			else
				myClubEventType.nIsActive=1;

			myClubEventType.sCreator=sGetUserName();
			myClubEventType.sDescription=txtDescription.Text;
			myClubEventType.sName=txtName.Text;

			// DateTime.Today has a midnight time part, so both stamps record only the date.
			myClubEventType.dtCreateTime=DateTime.Today;
			myClubEventType.dtUpdateTime=DateTime.Today;
			myClubEventType.nProjectID = nGetProjectID();
			TraceDebug.nWriteLog(0,"会员：事件:界面层","InsRecord",myClubEventType,typeof(ClubEventTypeDetail));//打日志

			OperatorDetail oprDetail = GetOperatorDetail();
			ClubMng pClubMng=new ClubMng();
			int nReturn=pClubMng.nInsertClubEventType(myClubEventType,oprDetail);
			TraceDebug.nWriteLog(0,"会员：事件:界面层","InsRecord",nReturn.ToString());//打日志
			// Any non-negative return counts as success. A negative code is turned into a message
			// by nErrorNoToErrorString.
			if(nReturn>=0)
			{
				dgdClubEventTypeBind();
				LockUC();
				((Include.UCButtonList)MyUCButtonList).ibtListRefresh();
			}
			else
			{
				// The alert script is written straight into the response output, so the message
				// appears when the page is rendered.
				string rstrScript="<script language=javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nReturn)+"');</script>";
				Response.Write(rstrScript);
			}
		}

		/// <summary>
		/// 修改一条会员活动记录
		/// </summary>
		private void UpRecord()
		{
			CheckData checkData=new CheckData();
			if(!checkData.IfStrToInt(txtID.Text))return;
			ClubEventTypeDB myClubEventType =new ClubEventTypeDB();
			//获取当前活动类型详细信息
			ClubEventTypeDetail ClubEventTypeDetail=myClubEventType.GetClubEventTypeInfo(int.Parse(txtID.Text));
			if(ClubEventTypeDetail==null)return;
			if(checkData.IfStrToInt(txtClubPoint.Text))
				ClubEventTypeDetail.nClubPoint=int.Parse(txtClubPoint.Text);
			if(rbActive.SelectedIndex==0)
				ClubEventTypeDetail.nIsActive=0;
			else
				ClubEventTypeDetail.nIsActive=1;

			ClubEventTypeDetail.sDescription=txtDescription.Text;
			ClubEventTypeDetail.sName=txtName.Text;
			ClubEventTypeDetail.nProjectID = nGetProjectID();
			TraceDebug.nWriteLog(0,"会员：事件:界面层","UpRecord",ClubEventTypeDetail,typeof(ClubEventTypeDetail));//打日志

			OperatorDetail oprDetail = GetOperatorDetail();
			ClubMng pClubMng=new ClubMng();
			int nReturn=pClubMng.nUpdateClubEventType(ClubEventTypeDetail,oprDetail);
			TraceDebug.nWriteLog(0,"会员：事件:界面层","UpRecord",nReturn.ToString());//打日志
			if(nReturn>=0)
			{
				dgdClubEventTypeBind();
				LockUC();
				((Include.UCButtonList)MyUCButtonList).ibtListRefresh();
			}
			else
			{
				string rstrScript="<script language=javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nReturn)+"');</script>";
				Response.Write(rstrScript);
			}
		}

		/// <summary>
		/// 删除一条记录
		/// </summary>
		private void DelRecord()
		{
			CheckData checkData=new CheckData();
			// A blank or non-numeric ID, as after Add and before Save, makes delete do nothing.
			if(!checkData.IfStrToInt(txtID.Text))return;

			OperatorDetail oprDetail = GetOperatorDetail();
			ClubMng pClubMng=new ClubMng();
			int nReturn=pClubMng.nDeleteClubEventType(int.Parse(txtID.Text),oprDetail);
			TraceDebug.nWriteLog(0,"会员：事件:界面层","DelRecord",nReturn.ToString());//打日志
			if(nReturn>=0)
			{
				dgdClubEventTypeBind();
				LockUC();
				((Include.UCButtonList)MyUCButtonList).ibtListRefresh();
			}
			else
			{
				string rstrScript="<script language=javascript>alert('操作数据库错误："+CheckData.nErrorNoToErrorString(nReturn)+"');</script>";
				Response.Write(rstrScript);
			}
		}

		//活动类型
		private void dgdClubEventType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//判断是否绑定完整
			if (dgdClubEventType.Items.Count>0 && (new CheckData()).IfStrToInt(dgdClubEventType.SelectedItem.Cells[0].Text))
			{
				int nID=int.Parse(dgdClubEventType.SelectedItem.Cells[0].Text);
				DataFrash(nID);
			}
		}

		//分页按钮，注意：在dgdClubEventType点击分页按纽后必定是没有选中记录！
		private void dgdClubEventType_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index must be set before rebinding. The bind then clamps SelectedIndex
			// and loads that row into the form.
			dgdClubEventType.CurrentPageIndex=e.NewPageIndex;
			dgdClubEventTypeBind();
		}

		/// <summary>
		/// "会员活动类型管理"的刷新函数
		/// </summary>
		/// <param name="nID">活动类型代码</param>
		private void DataFrash(int nID)
		{
			//根据会员活动类型代码取会员活动详细信息
			ClubEventTypeDB ClubEventType=new ClubEventTypeDB();
			// When no record is found, the form keeps its previous contents.
			ClubEventTypeDetail lcClubEventTypeDetail=ClubEventType.GetClubEventTypeInfo(nID);
			if(lcClubEventTypeDetail!=null)
			{
				this.txtID.Text=lcClubEventTypeDetail.nID.ToString();
				this.txtName.Text=lcClubEventTypeDetail.sName;
				this.txtDescription.Text=lcClubEventTypeDetail.sDescription;
				this.txtClubPoint.Text=lcClubEventTypeDetail.nClubPoint.ToString();

				//RadioButtonList控件
				this.rbActive.SelectedIndex=-1;
				// An nIsActive of 0 selects the first option and any other value selects the
				// second, matching the mapping InsRecord and UpRecord use when saving.
				if(lcClubEventTypeDetail.nIsActive==0)
					this.rbActive.SelectedIndex=0;
				else
					this.rbActive.SelectedIndex=1;
			}
		}
	}
}
