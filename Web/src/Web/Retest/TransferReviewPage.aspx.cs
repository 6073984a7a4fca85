/*
 * Lists candidate records from zs_ss_tjxxb in a paged, sortable grid and lets the user set their
 * review flags. The year, college and major drop-downs, the examinee-number box and the three
 * status radios are turned into one SQL query by BuildSql. BindData and both confirm buttons run
 * that query. The current page and sort expression live in session keys that the paging and
 * sorting handlers write and BindData reads. The confirm button sets shbj to '1' (and zfbz and
 * yxyj as well); the cancel button sets shbj back to '0'.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Retest
{
	public class TransferReviewPage : System.Web.UI.Page
	{
		#region 窗体控件
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblNum;
		
		
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.TextBox WrittenScoreBox;
		protected System.Web.UI.WebControls.TextBox WrittenWeightBox;
		protected System.Web.UI.WebControls.TextBox InterviewScoreBox;
		protected System.Web.UI.WebControls.TextBox InterviewWeightBox;
		protected System.Web.UI.WebControls.TextBox TotalScoreBox;
		protected System.Web.UI.WebControls.TextBox QualifyingScoreBox;
		protected System.Web.UI.WebControls.TextBox QualifyingWeightBox;
		protected System.Web.UI.WebControls.TextBox ComprehensiveScoreBox;
		protected System.Web.UI.WebControls.TextBox ComprehensiveWeightBox;
		protected System.Web.UI.WebControls.TextBox ReviewWeightBox;
		protected System.Web.UI.WebControls.TextBox ExtraScoreBox;
		protected System.Web.UI.WebControls.TextBox ReviewCoefficientBox;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox ReviewScoreBox;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox ExamineeNumberBox;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.HyperLink cmdExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		/// <summary>
		/// When ticked at click time, the confirm and cancel buttons act on every row the current
		/// filters match, across all pages, instead of only the ticked rows on the visible page.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox SelAll;
		protected System.Web.UI.WebControls.ImageButton ConfirmPassButton;
		protected System.Web.UI.WebControls.ImageButton ConfirmCancelButton;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		/// <summary>
		/// Read by the confirm button: when checked, confirmed rows get zfbz='1' instead of '0', so
		/// they match the voided filter rather than the reviewed one.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox RowSelectCheck;
		/// <summary>
		/// Its text is written into yxyj of every row the confirm button updates, replacing any
		/// earlier opinion.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox CollegeOpinionBox;
		protected System.Web.UI.WebControls.RadioButton UnreviewedRadio;
		protected System.Web.UI.WebControls.RadioButton VoidedRadio;
		protected System.Web.UI.WebControls.RadioButton ReviewedRadio;
		protected Wuqi.Webdiyer.AspNetPager pager;
		

		#endregion

		/// <summary>
		/// Binding runs only on the first GET; on postbacks the controls keep their viewstate and
		/// each event handler calls BindData itself.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{	
			if(!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		#region 数据绑定
		/// <summary>
		/// The order is required: the college list is filtered by the selected year, and the major
		/// list by both the year and the college.
		/// </summary>
		private void BindDrop()
		{
			BindNd();
			BindYx();
			BindZy();
		}
	
		private void BindNd()
		{
			Comm comm =new Comm();
			string strSql="select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
			// The union merges years from both tables and sorts them newest first, so after
			// binding the newest year is the selected one.
			YearDropDown.DataSource=comm.GetList(strSql).Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind();
			
		}

		private void BindYx()
		{
			Comm comm=new Comm();
			string strSql="";
			// A user whose session carries a college code sees only colleges matching that code
			// and gets no blank option; everyone else sees all colleges for the year.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// The session value is matched with LIKE, so any wildcard characters stored in it
				// widen the match.
				strSql="select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' and nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' order by yxsh";
			
				CollegeDropDown.DataSource=comm.GetList(strSql).Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				strSql="select * from zs_ss_yxsh where nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' order by yxsh";
				CollegeDropDown.DataSource=comm.GetList(strSql).Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			// The placeholder's empty value makes BuildSql skip the college condition.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindZy()
		{
			Comm comm=new Comm();
			string strSql="select zydm,zymc from zs_ss_zydm where nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' and yxsh='"+CollegeDropDown.SelectedValue.Replace("'","''")+"' order by zydm";
			MajorDropDown.DataSource=comm.GetList(strSql).Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			// The placeholder goes in after DataBind, so it stays first; its empty value makes
			// BuildSql skip the major condition.
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}


		private void BindData()
		{   
			string strTmp;

			Comm objcomm=new Comm();
			strTmp=BuildSql();
			DataSet ds=objcomm.GetList(strTmp);
			// The total counts every matching row, not just those on the visible page.
			lblNum.Text="共:"+ds.Tables[0].Rows.Count+"人";

			this.dgData.PageSize=10;
			pager.PageSize=10;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// Pagewstjyxsh_ss holds a one-based page number, with 1 when it is unset; the pager
			// uses it as is and the grid subtracts one.
			pager.CurrentPageIndex = Int32.Parse(Tools.IsNull(Session["Pagewstjyxsh_ss"],"1").ToString());
			pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 总页数："+"<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 当前页："+"<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			
			// Sortwstjyxsh_ss holds a column name, optionally followed by " desc". When it is
			// empty, rows stay in query order.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortwstjyxsh_ss"],"").ToString();
			this.dgData.CurrentPageIndex=Int32.Parse(Tools.IsNull(Session["Pagewstjyxsh_ss"],"1").ToString())-1;
			this.dgData.DataSource=ds.Tables[0].DefaultView;

			// After a filter shrinks the result, the stored page can lie past the end and binding
			// throws. The catch moves the grid to its last page and binds again; for example, page
			// 5 with 23 rows falls back to index 2.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
				this.dgData.DataBind();
			}

		}
		#endregion

		#region 重新构造查询语句
		private string BuildSql()
		{
			string strSql;									
			// The name cell is built by SQL as a link that opens the applicant's detail view by
			// bmh. The ampersand is escaped first so that the &lt; and &gt; added next are not
			// escaped a second time.
			strSql="select nd,ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'+replace(replace(replace(a.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,"; 
			strSql=strSql+"ybkdw=(select top 1 yxmc from dm_gdyxdw where yxdm=a.bkdwdm),";
			strSql=strSql+"ybkzy=(select jwzymc from xk_xwzydm where jwzydm=a.bkzydm),";
			strSql=strSql+"tjyx=(select xsmc from py_xs where xsbh=a.tjyxsm),";
			strSql=strSql+"tjzy=(select mc from py_zy where zydm=a.tjzydm),";
			strSql=strSql+"bklb=(select bklb from dm_bklbm where bklbm=a.bklbm),";            
			strSql=strSql+"ksly=(select ksly from dm_ksly where kslym=a.kslym) from zs_ss_tjxxb a where 1=1";
			// With neither Reviewed nor Voided checked (Unreviewed or no radio), only rows with
			// shbj unset or '0' that are not voided are shown.
			if(ReviewedRadio.Checked==false && VoidedRadio.Checked==false)
		    	strSql=strSql+" and isnull(shbj,'0')='0' and isnull(zfbz,'0')<>'1'";
		
			if(YearDropDown.SelectedValue!="")
				strSql=strSql+" and a.nd='"+YearDropDown.SelectedValue.Replace("'","''")+"'";
			if(CollegeDropDown.SelectedValue!="")
				strSql=strSql+" and a.tjyxsm='"+CollegeDropDown.SelectedValue.Replace("'","''")+"'";
			if(MajorDropDown.SelectedValue!="")
				strSql=strSql+" and a.tjzydm='"+MajorDropDown.SelectedValue.Replace("'","''")+"'";
			if(ExamineeNumberBox.Text!="")
				strSql=strSql+" and a.ksbh='"+ExamineeNumberBox.Text.Replace("'","''")+"'";
			// "Reviewed" means shbj='1' and not voided. Voided rows appear only under the Voided
			// radio, whatever their shbj.
			if(ReviewedRadio.Checked==true)
				strSql=strSql+" and isnull(a.shbj,'0')='1' and isnull(a.zfbz,'0')='0'";
			if(UnreviewedRadio.Checked==true)
			strSql=strSql+" and isnull(a.shbj,'0')='0'";
			if(VoidedRadio.Checked==true)
				strSql=strSql+" and isnull(a.zfbz,'0')='1'";
			return strSql;
		}
		#endregion 
	
		#region 保存记录

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// highlight.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

        #endregion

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
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.ReviewedRadio.CheckedChanged += new System.EventHandler(this.rdoysh_CheckedChanged);
			this.UnreviewedRadio.CheckedChanged += new System.EventHandler(this.rdo2_CheckedChanged);
			this.VoidedRadio.CheckedChanged += new System.EventHandler(this.rdo3_CheckedChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.ConfirmPassButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnqdfs_Click);
			this.ConfirmCancelButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnqxfs_Click);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        /// <summary>
        /// The grid's page index is zero-based and the session value is one-based, hence the +1.
        /// </summary>
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            //改变数据表的当前索引页
            Session["Pagewstjyxsh_ss"]=e.NewPageIndex+1;

            //重新绑定
            BindData();
        }

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
             // The emitted script reloads the page by GET, so Page_Load rebuilds all filters from
             // scratch. The page and sort stored in session are kept.
             Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
        }
 
        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
        
            BindData();
        }

        /// <summary>
        /// The major list depends on the college, so it is rebuilt before the grid is rebound.
        /// </summary>
        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindZy();
            BindData();
        }

        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // The edit page is passed the texts of cell 0 as ksbh and cell 6 as nd, so the grid's
            // column order must keep those two positions.
            Response.Redirect("Lrtjks_Edit.aspx?ksbh="+e.Item.Cells[0].Text+"&nd="+e.Item.Cells[6].Text);
        }

        /// <summary>
        /// This rebuilds the college and major lists for the new year but does not rebind the grid.
        /// </summary>
        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindYx();
            BindZy();
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
       {
            //改变数据表的当前索引页
            Session["Pagewstjyxsh_ss"]=e.NewPageIndex;
            //重新绑定
            BindData();
       }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Arrow images are stripped from every header first, so only the column just clicked
            // shows one.
            for(int i=0;i<this.dgData.Columns.Count;i++)
            {
                this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","");
                this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText.Replace("<img src='../images/up_arrow.gif' border=0>","");

            }
            // Clicking the same column toggles the direction. For example, the first click on ksbh
            // stores "ksbh" (up arrow) and the second stores "ksbh desc" (down arrow). On a third
            // click "ksbh desc" no longer equals "ksbh", so it resets to ascending.
            if(Tools.IsNull(Session["Sortwstjyxsh_ss"],"").ToString()==e.SortExpression)
            {
                Session["Sortwstjyxsh_ss"]=Session["Sortwstjyxsh_ss"]+" desc";
                
                for(int i=0;i<this.dgData.Columns.Count;i++)
                {
                    if(this.dgData.Columns[i].SortExpression==e.SortExpression)
                    {
                        this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }

                }
            }
            else
            {
                Session["Sortwstjyxsh_ss"]=e.SortExpression;
                for(int i=0;i<this.dgData.Columns.Count;i++)
                {
                    if(this.dgData.Columns[i].SortExpression==e.SortExpression)
                    {
                        this.dgData.Columns[i].HeaderText=this.dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }

                }
            }
            BindData();
        }

      
        /// <summary>
        /// Builds a comma-separated list from cell 1 of each ticked row on the visible page; the
        /// confirm and cancel buttons use each entry as ksbh. For example, ticked rows A and B give
        /// "A,B," and then "A,B" after the trailing comma is cut. The result is empty when nothing
        /// is ticked.
        /// </summary>
        private string GetChkID()
        {
            int i=0;
            string strbmh="";
            for(i=0;i<this.dgData.Items.Count;i++)
            {
                DataGridItem dr=this.dgData.Items[i];
                CheckBox chkSel=(CheckBox)dr.FindControl("chkSel");
                if(chkSel.Checked==true)
                    strbmh+=dr.Cells[1].Text+",";
            }
            if(strbmh!="")
                strbmh=strbmh.Substring(0,strbmh.Length-1);
            return strbmh;
        }

        private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void rdoN_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdoY_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }






        private void btnqdfs_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Re-runs the grid query so every matching row is updated, including those on other
            // pages.
            if(this.SelAll.Checked==true)
            {
                Comm cm=new Comm();
                string strTmp=BuildSql();
                DataSet ds=new DataSet();
                ds=cm.GetList(strTmp);

                for(int i=0;i<ds.Tables[0].Rows.Count;i++)
                {
                    // Each row is updated by year and ksbh. The year comes from the drop-down, not
                    // from the row.
                    if(RowSelectCheck.Checked==true)
                        cm.ExecuteSql("update zs_ss_tjxxb set shbj='1',zfbz='1',yxyj='"+CollegeOpinionBox.Text.Replace("'","''")+"' where nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' and ksbh='"+Tools.IsNull(ds.Tables[0].Rows[i]["ksbh"],"").ToString().Replace("'","''")+"'");

                    else
                        cm.ExecuteSql("update zs_ss_tjxxb set shbj='1',zfbz='0',yxyj='"+CollegeOpinionBox.Text.Replace("'","''")+"' where nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' and ksbh='"+Tools.IsNull(ds.Tables[0].Rows[i]["ksbh"],"").ToString().Replace("'","''")+"'");

                }
            }
            else
            {
                string strid="";
                strid=GetChkID();
                // Splitting an empty string yields one empty entry, so the empty check below must
                // stop before the loop.
                string[] id=strid.Split(',');
                if(strid=="")
                {
                    Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
                    return;
                }

                for(int i=0;i<id.Length;i++)
                {
                    if(RowSelectCheck.Checked==true)
                        new Comm().ExecuteSql("update zs_ss_tjxxb set shbj='1',zfbz='1',yxyj='"+CollegeOpinionBox.Text.Replace("'","''")+"' where nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' and ksbh='"+id[i].Replace("'","''")+"'" );

                    else
                        new Comm().ExecuteSql("update zs_ss_tjxxb set shbj='1',zfbz='0',yxyj='"+CollegeOpinionBox.Text.Replace("'","''")+"' where nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' and ksbh='"+id[i].Replace("'","''")+"'" );

                }

            }
            // The grid is rebound after the updates so that rows that no longer match the status
            // filter drop out.
            BindData();
            SelAll.Checked=false;
            PageCtrl.ShowMessage(this,"提交成功!");
        }

        private void btnqxfs_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if(SelAll.Checked==true)
            {
                Comm cm=new Comm();
                string strTmp=BuildSql();
                DataSet ds=new DataSet();
                ds=cm.GetList(strTmp);

                for(int i=0;i<ds.Tables[0].Rows.Count;i++)
                {
                    // Only shbj is reset; zfbz and yxyj keep the values the confirm button wrote.
                    new Comm().ExecuteSql("update zs_ss_tjxxb set shbj='0'  where nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' and ksbh='"+Tools.IsNull(ds.Tables[0].Rows[i]["ksbh"],"").ToString().Replace("'","''")+"'");
                }
            }
            else
            {
                string strid="";
                strid=GetChkID();
                string[] id=strid.Split(',');
                if(strid=="")
                {
                    Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
                    return;
                }

                for(int i=0;i<id.Length;i++)
                {
                    new Comm().ExecuteSql("update zs_ss_tjxxb set shbj='0'  where nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' and ksbh='"+id[i].Replace("'","''")+"'"  );
                }

            }
            SelAll.Checked=false;
            BindData();
            PageCtrl.ShowMessage(this,"提交成功!");
         }

        private void rdo2_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdoysh_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdo3_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }


	}

}
