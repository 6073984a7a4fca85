/*
 * Maintains the groups in zs_ss_zb for one year and one faculty, both picked from dropdowns filled
 * on first load. BindData lists the groups for the selected pair and shows their count. The add
 * button appends the requested number of numbered groups after the highest existing code. Each
 * grid row's delete link removes one group by the code in its first cell. Both handlers rebind
 * afterwards, so grid and count always reflect the table. The session supplies the user's faculty
 * restriction, the preselected faculty and year, and the grid page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework; 
using System.Data.SqlClient; 


namespace Web.Admissions
{
	/// <summary>
	/// GroupQuotaPage 的摘要说明。
	/// </summary>
	public class GroupQuotaPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.TextBox GroupCountBox;

		#region 页面初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Dropdowns and grid are filled only on first load. On postback their state comes from
			// view state, and rebinding here would reset the user's selection.
			if (!Page.IsPostBack)
			{
				//绑定下拉框
				BindDrop();
				this.BindData();
			}
		}

		//绑定下拉
		private void BindDrop()
		{
            // Compares the session faculty code with the first column returned by select * for
            // that code in the current admission year. An empty result becomes "" via
            // Tools.IsNull. The session must hold Zsgl_LoginUserYx, or ToString fails here.
            string thisyx = Tools.IsNull(new Admissions5.Component.Comm().ExecuteScalar("select * from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh='" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "'"), "").ToString();
            // An empty session faculty means the user is tied to no faculty and sees every
            // zs_ss_yxsh row, with no year filter.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
            // Both branches bind the same year-filtered rows matched by LIKE against the session
            // code. They differ only in that this one sorts by yxsh.
            if (Session["Zsgl_LoginUserYx"].ToString() !=thisyx)
            {
                drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where  nd=(select zsnd from zs_dwxx) and yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }
            else
            {
                drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where   nd=(select zsnd from zs_dwxx) and yxsh  like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "'").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }
            }
            else
            {
                drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }
            // Preselection from Session["yx"] and Session["nd"] happens after DataBind, because
            // the items must exist before a value can be chosen.
            PageCtrl.SetDrpValue(drpyx, Session["yx"].ToString()); 
			//年度
			drpnd.DataSource = new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            // The year list merges every year in zs_sbm with the current admission year from
            // zs_dwxx, newest first. This way the current year appears even before it has zs_sbm
            // rows.
            drpnd.DataValueField = "nd";
			drpnd.DataTextField = "nd";
			drpnd.DataBind();
            PageCtrl.SetDrpValue(drpnd, Session["nd"].ToString());
		}

		//数据绑定
		private void BindData()
		{
            string sql = "select zbdm,zbmc from zs_ss_zb  where  nd='" + SqlText(drpnd.SelectedValue) + "' and yxsh='" + SqlText(drpyx.SelectedValue) + "' ";
			DataView dv = new Admissions5.Component.Comm().GetList(sql).Tables[0].DefaultView;
            lblNum.Text = "组别信息共有：(" + new Admissions5.Component.Comm().ExecuteScalar("select count(*) from zs_ss_zb where nd='" + SqlText(drpnd.SelectedValue) + "'and yxsh='" + SqlText(drpyx.SelectedValue) + "' ") + ")条";
            // Session["page"] holds a zero-based grid index and defaults to 0 when absent.
            this.dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["page"], "0").ToString());
            this.dgData.DataSource = dv;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// A saved page that is out of range makes DataBind throw. Retrying on the last
				// page covers a list that shrank, for example after a delete.
				this.dgData.CurrentPageIndex  = dgData.PageCount - 1;
				this.dgData.DataBind();
			}
		}

		//转义SQL字符串中的单引号
		private static string SqlText(string value)
		{
			if (value == null)
				return "";
			return value.Replace("'", "''");
		}
		#endregion

		#region WEB 窗体设计器生成的代码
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
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		
		#region 事件
		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
            // The count must be an integer text, because int.Parse below has no guard for other
            // input.
            if (GroupCountBox.Text.Trim() == "")
                PageCtrl.ShowMessage(this, "请输入院系组合专业所需组别数目");
            else 
            {
		
				//最后一个组别代码
                int zbdm=0;
                // Takes the highest existing code for this year and faculty, or 0 when there is
                // none. Stored codes must therefore parse as integers.
                if (new Admissions5.Component.Comm().ExecuteScalar(" select count(*)  from zs_ss_zb where nd='" + SqlText(drpnd.SelectedValue) + "'and yxsh='" + SqlText(drpyx.SelectedValue) + "' ").ToString() == "0")
                    zbdm = 0;
                else
                    zbdm = int.Parse(new Admissions5.Component.Comm().ExecuteScalar(" select max(zbdm) zbdm  from zs_ss_zb where nd='"+SqlText(drpnd.SelectedValue)+"'and yxsh='"+SqlText(drpyx.SelectedValue)+"' ").ToString());
		
		
				//循环生成
			
				int zbsl=int.Parse(GroupCountBox.Text.ToString())+1;
				// Example: an existing max code of 3 and an input of 2 give zbsl 3. The loop then
				// runs i = 1 and 2 and inserts groups 4 and 5, each name carrying its number. Each
				// insert is a separate ExecuteSql call.
				for (int i=1;i<zbsl;i++)
				{
					//插入
                    string sql = " insert into zs_ss_zb (nd,yxsh,zbdm,zbmc) select '" + SqlText(drpnd.SelectedValue) + "','" + SqlText(drpyx.SelectedValue) + "','" + (zbdm+i) + "','统一排队录取专业"+(zbdm+i)+"组' ";
					new Admissions5.Component.Comm().ExecuteSql(sql);
				}
				this.BindData();
			
			}
		}

		/// <summary>
		/// Deletes by the text of the row's first cell, so the first grid column must show zbdm.
		/// Year and faculty come from the dropdowns as they stand at postback.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//删除
            new Admissions5.Component.Comm().ExecuteSql("delete from zs_ss_zb where nd='" + SqlText(drpnd.SelectedValue) + "'and yxsh='" + SqlText(drpyx.SelectedValue) + "'and zbdm='" + SqlText(e.Item.Cells[0].Text) + "' ");
			this.BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//滑动颜色 
			if (e.Item.ItemIndex>=0) 
			{
				// Item indexes below 0 are header, footer and pager rows, so only data rows get
				// the hover colours.
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");				
			}

			System.Web.UI.WebControls.LinkButton lb;
			lb=(System.Web.UI.WebControls.LinkButton)e.Item.FindControl("LinkButton1");
			// Only rows holding a LinkButton1 get the prompt. Returning false from onclick cancels
			// the postback, so choosing Cancel deletes nothing.
			if (lb!=null)
				lb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		
		#endregion
	}
}
