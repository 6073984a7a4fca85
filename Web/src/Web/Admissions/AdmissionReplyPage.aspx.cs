/*
 * Lets a college user review the students returned by stored procedure proc_zs_ss_nlqshcx and
 * write one reply onto many of them at once. On first load BindDrop fills the college list from
 * the session's college code, and BindData fills the grid. Later changes to the college list or
 * the radio buttons, and clicks on the save image, all rebind through BindData. Paging and sorting
 * live in the session keys Page_nlqhf_ss (a 1-based page number) and Sort_nlqhf_ss (a DataView
 * sort string), so every rebind restores them.
 */
namespace Web.Admissions
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Admissions5.Component;
	using Admissions5.SystemFramework;
    #region

    using System.Data.SqlClient;

    #endregion

	public class AdmissionReplyPage : System.Web.UI.Page
	{
        #region 服务器控件定义
        protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.TextBox CollegeReplyTextBox;
		protected System.Web.UI.WebControls.RadioButton YesRadio;
		protected System.Web.UI.WebControls.RadioButton NoRadio;
		protected Wuqi.Webdiyer.AspNetPager pager;
        #endregion

        #region 系统生成
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding runs only on the first request so that postbacks keep the chosen college and
			// the ticked boxes until the event handlers read them.
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
        #endregion

        #region 绑定方法
        /// <summary>
        /// 绑定下拉菜单
        /// </summary>
        private void BindDrop()
		{
            // Takes the first column of the first row for the session's college in the year held
            // in zs_dwxx.zsnd. The session value must be set, because every branch below calls
            // ToString on it.
            object objcx=Tools.IsNull(new Comm().ExecuteScalar("select * from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh='" + Session["Zsgl_LoginUserYx"] + "'"), "") ;

            if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
                // Both branches filter with LIKE on the session value. They differ only in that
                // this branch orders by yxsh; the other runs when the session value equals objcx.
                if (Session["Zsgl_LoginUserYx"].ToString() != objcx.ToString())
                    {
                        CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where  nd=(select zsnd from zs_dwxx) and yxsh like '" + Session["Zsgl_LoginUserYx"] + "' order by yxsh").Tables[0].DefaultView;
				        CollegeDropDown.DataTextField="yxmc";
				        CollegeDropDown.DataValueField="yxsh";
				        CollegeDropDown.DataBind();
                        
                    } else
                    {
                        CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where   nd=(select zsnd from zs_dwxx) and yxsh  like '" + Session["Zsgl_LoginUserYx"] + "'").Tables[0].DefaultView;
				        CollegeDropDown.DataTextField="yxmc";
				        CollegeDropDown.DataValueField="yxsh";
				        CollegeDropDown.DataBind();
                    }
			}
			else
			{
                // An empty session value means no college restriction: every row is listed with no
                // year filter, and a placeholder is then inserted at index 0.
                CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
                CollegeDropDown.DataBind();
			}
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                CollegeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
		}

		private void BindData()
		{
            // @yxsh gets the selected college code. @cxlx is "1" only when YesRadio is checked, so
            // NoRadio and an unticked pair both query with "0".
            SqlParameter[] paravalue = new SqlParameter[2];
            paravalue[0] = new SqlParameter("@yxsh", SqlDbType.VarChar, 3);
            paravalue[1] = new SqlParameter("@cxlx", SqlDbType.VarChar, 3);

            paravalue[0].Value = CollegeDropDown.SelectedValue;
            if (YesRadio.Checked == true)
                paravalue[1].Value = "1";
			else
                paravalue[1].Value = "0";

            DataSet ds = new Comm().ExecuteStored("proc_zs_ss_nlqshcx", paravalue);
			dgData.PageSize=10;
			pager.PageSize=10;
			// The pager gets the full row count while the DataGrid pages the same view itself, so
			// both must use the same page size of 10.
			pager.RecordCount=ds.Tables[0].Rows.Count;
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Page_nlqhf_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			ds.Tables[0].DefaultView.Sort =Tools.IsNull(Session["Sort_nlqhf_ss"],"") .ToString() ;
			// The session holds a 1-based page and the DataGrid is 0-based, hence the minus one.
			// With no stored page, both start at page 1.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Page_nlqhf_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			// A stored page past the end makes DataBind throw, and the grid falls back to its last
			// page. For example, page 5 with 23 rows gives 3 pages, so the grid shows index 2.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}

		}
        #endregion

        #region 事件
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colour.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid index is 0-based, so one is added to match the 1-based value that
			// BindData reads.
			Session["Page_nlqhf_ss"]=e.NewPageIndex+1;
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is stored unchanged because BindData assigns this session value
			// straight back to pager.CurrentPageIndex.
			Session["Page_nlqhf_ss"]=e.NewPageIndex;
			BindData();
		}

        /// <summary>
        /// 列排序
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//清除标题中的排序标志
			for(int ixh=0;ixh<dgData.Columns.Count;ixh++)
				dgData.Columns[ixh].HeaderText=dgData.Columns[ixh].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");

			// A second click on the stored column turns "col" into "col desc". A third click sees
			// "col desc", which no longer equals "col", and returns to ascending. Arrows were
			// stripped from every header above, so only the clicked column carries one.
			if(Tools.IsNull(Session["Sort_nlqhf_ss"],"" ).ToString()==e.SortExpression)
			{
				Session["Sort_nlqhf_ss"]=Session["Sort_nlqhf_ss"]+" desc";

				//增加标题中的排序标志
				for(int ixh=0;ixh<dgData.Columns.Count;ixh++)
				{
					if (dgData.Columns[ixh].SortExpression==e.SortExpression)
					{
						dgData.Columns[ixh].HeaderText=dgData.Columns[ixh].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sort_nlqhf_ss"]=e.SortExpression;
				
				//增加标题中的排序标志
				for(int ixh=0;ixh<dgData.Columns.Count;ixh++)
				{
					if (dgData.Columns[ixh].SortExpression==e.SortExpression)
					{
						dgData.Columns[ixh].HeaderText=dgData.Columns[ixh].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
				
			}
			BindData();
		}
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent must run before base.OnInit so the Load and control handlers are
        /// attached before the page raises those events.
        /// </summary>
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
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.NoRadio.CheckedChanged += new System.EventHandler(this.RdoN_CheckedChanged);
			this.YesRadio.CheckedChanged += new System.EventHandler(this.rdoY_CheckedChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Joins cell 1 of each row whose chkSel box is ticked, e.g. "A01,A07", and drops the
		/// trailing comma. It returns "" when nothing is ticked. Every row must hold a CheckBox
		/// named chkSel, or the cast fails.
		/// </summary>
		private string GetChkID()
		{
			int i=0;
			string lblKsbh="";

			for(i=0;i<this.dgData.Items.Count;i++)
			{

				DataGridItem e=this.dgData.Items[i];
				CheckBox ctl=(CheckBox)e.FindControl("chkSel");
				if(ctl.Checked)
				{
					lblKsbh=lblKsbh+e.Cells[1].Text+",";
				}
			}

			if(lblKsbh!="")
				lblKsbh=lblKsbh.Substring(0,lblKsbh.Length-1);
			return lblKsbh;

		}

		//得到选中考生的录取状态
		private string GetChkLqzt()
		{
			int i=0;
			string lblKsbh="";

			for(i=0;i<this.dgData.Items.Count;i++)
			{

				DataGridItem e=this.dgData.Items[i];
				CheckBox ctl=(CheckBox)e.FindControl("chkSel");
				if(ctl.Checked)
				{
					// Same walk as GetChkID, but it collects cell 10.
					lblKsbh=lblKsbh+e.Cells[10].Text+",";
				}
			}

			if(lblKsbh!="")
				lblKsbh=lblKsbh.Substring(0,lblKsbh.Length-1);
			return lblKsbh;

		}

		protected string GetSflq(string sflq)
		{
			string Result="";

			// Only the exact string "0" gives the first label; null, empty or any other value
			// gives the second.
			if (sflq=="0")
				Result="未录取";
			else
				Result="己录取";

			return Result;

		}
        private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string str = string.Empty;
            str = this.GetChkID();
            string[] strArray = str.Split(new char[] { ',' });
            if (str == "")
            {
                base.Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
            }
            else
            {
                for (int i = 0; i < strArray.Length; i++)
                {
                    // One UPDATE per selected student sets bj to '1' and hf to the reply, with
                    // quotes doubled. Each update runs on its own, so a failure partway leaves the
                    // earlier students updated.
                    new Comm().ExecuteSql("Update zs_ss_lqshb set bj='1',hf='" + this.CollegeReplyTextBox.Text.Replace("'", "''") + "' Where ksbh='" + strArray[i].ToString().Replace("'", "''") + "'");
                }
                this.BindData();
                PageCtrl.ShowMessage(this, "保存成功!");
            }
        }

        private void RdoN_CheckedChanged(object sender, EventArgs e)
        {
            this.BindData();
        }
        private void rdoY_CheckedChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

    }
}
