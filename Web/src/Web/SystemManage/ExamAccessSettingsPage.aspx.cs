/*
 * Lists the rows of zs_ss_kfsz whose lb is '2' and lets the user set each row's kfzt with a radio
 * list. Page_Load binds the grid only on the first request. On postback the grid items come back
 * from view state, and cmdAdd_Click reads each row's lb, xh and chosen value from them. It then
 * writes every row back with one update per row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;


namespace  Web.SystemManage
{
	/// <summary>
	/// 动态维护--考生功能开放设置
	/// </summary>
	public class ExamAccessSettingsPage : System.Web.UI.Page
	{

		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;

		#region 页面载入处理


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				BindData();
			}
		}

		private void BindData()
		{
			//绑定数据
			string strTemp;
            // Each xh from 1 to 6 maps to a display name in gnmc, and any other xh gives a null
            // gnmc. isnull turns a missing kfzt into 0 so that the radio list can still match it.
            strTemp = "select lb,xh, case xh when '1' then '考生初试成绩查询'" +
                "when '2' then '复试信息确认' " +
                "when '3' then '复试成绩查询'" +
                "when '4' then '录取情况查询' " +
                "when '5' then '硕士新生查询' " +
                "when '6' then '录取通知书寄发地址' " +
                " end gnmc,isnull(kfzt,0) kfzt from zs_ss_kfsz where lb='2'";

			Comm myComm = new Comm();
			DataTable dt = myComm.GetList(strTemp).Tables[0];

			dgData.DataSource = dt;
			try
			{
				dgData.DataBind();
			}
			catch//可能删除等原因，当前页已不存在
			{
				// If binding throws because the stored page index is past the last page, the grid
				// jumps to the last page and binds again.
				dgData.CurrentPageIndex = dgData.PageCount -1;
				dgData.DataBind();
			}

			//现在设置接口状态
			for (int i=0;i<dgData.Items.Count;i++)
			{ 
				RadioButtonList rdokfzt=(RadioButtonList) dgData.Items[i].FindControl("rdokfzt");
				Label lblkfzt=(Label) dgData.Items[i].FindControl("lblkfzt");
				if (rdokfzt!=null && lblkfzt!=null)
				{
					// Selects the radio item whose Value equals the label text. If no item
					// matches, none is selected, and rows lacking either control are skipped.
					for (int m=0;m<rdokfzt.Items.Count;m++) //状态
					{
						if (rdokfzt.Items [m].Value ==lblkfzt.Text) rdokfzt.Items[m].Selected=true;
					}
				}		
			}
		}
		# endregion


		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			for (int i=0;i<dgData.Items.Count;i++)
			{ 
				RadioButtonList rdokfzt=(RadioButtonList) dgData.Items[i].FindControl("rdokfzt");
				Label lblxh=(Label) dgData.Items[i].FindControl("lblxh");
				Label lbllb=(Label) dgData.Items[i].FindControl("lbllb");

				if (rdokfzt!=null && lblxh!=null && lbllb !=null)
				{
					string sSql;
                    // Each row runs its own update keyed by lb and xh. If ExecuteSql throws
                    // partway, rows already updated stay changed and the success message is not
                    // shown.
                    sSql = " update zs_ss_kfsz set kfzt='" + rdokfzt.SelectedValue.Replace("'", "''") + "' where lb='" + lbllb.Text.Replace("'", "''") + "'and xh='" + lblxh .Text.Replace("'", "''")+ "'  ";
					Comm myComm = new Comm();
					myComm.ExecuteSql(sSql);
				}		
			}
			PageCtrl.ShowMessage(this,"保存成功！");
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

	
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion
	}
}
