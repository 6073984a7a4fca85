/*
 * Shows the rows of zs_sbm with fsbj='1', filtered by the cascading dropdowns drpnd, drpyx and
 * drpzy, and lets the user pick an fskmdm in each grid row's drpfskm dropdown. On first load only
 * the dropdowns are bound and the grid shows one blank row; real rows come from BindData, which
 * runs on an Image2 click, a drpzy change or a page change. Gnkfsz follows almost every bind and
 * reads zs_ss_zykfsz for the session's Zsgl_LoginUserYx value, turning the user back when syzt is
 * "0" and making the page read-only when czzt is "0". cmdAdd replaces the saved zs_ss_ksfskm rows
 * for the grid's current page. btntj sets tjbj='1' and then writes czzt='0', so later Gnkfsz calls
 * lock the page. An empty Zsgl_LoginUserYx takes the wider paths: every drpyx entry, a placeholder
 * item and the linkfskmtj link.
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
	public class QdksFskm_ss : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
	
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		/// <summary>
		/// The handlers read cells by position: 0 as the ksbh key, 1 in messages, 4 as the
		/// preselected drpfskm value and 6 as bkzydm. The grid's column order must stay in step
		/// with these indexes.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.LinkButton linkfskmtj;
		protected System.Web.UI.WebControls.LinkButton btntj;
		protected System.Web.UI.WebControls.DropDownList drpnd;
       
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack) //第一次加载页面
			{
				//启动时绑定空 
                BindDrop();
				// One row of empty strings lets the grid render its layout before any search.
				// ItemDataBound still runs for that row.
				dgData.DataSource=(new Comm()).GetList("select '' ksbh,'' xm,'' fskmdm,'' xlm,'' fsbj,'' tjbj,'','' bkzydm").Tables[0].DefaultView;
			    dgData.DataBind();
                // Gnkfsz runs after DataBind so that it can disable the drpfskm of the rows just
                // created.
                Gnkfsz();
			}
			else
				Gnkfsz();
            
            
        }

		/// <summary>
		/// Doubles single quotes so that a value can sit inside the '...' literals of the
		/// concatenated SQL; for example O'Neil becomes O''Neil. A null value becomes "".
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void Gnkfsz()
		{
			// When the session value is empty, no check is made and the page is never locked.
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// Matching lb+gndm finds the same row that btntj later updates through lb='S5' and
				// gndm='qdksfskm'. Only the first returned row is used.
				DataTable dt=(new Comm()).GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='S5qdksfskm' and yxsh='"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"'").Tables[0];
				if(dt.Rows.Count>0)
				{
					if (dt.Rows[0]["syzt"].ToString()=="0")
					{
						PageCtrl.ShowMessage1(this,"该功能已关闭,请与招生办联系！");
						Response.Write("<script language=javascript>history.back();</script>");
						// On the first load the response is not ended, so the page still renders
						// after the history.back script.
						if (Page.IsPostBack) Response.End();
					}
					else
					{
						// czzt "0" leaves the page viewable but disables saving, submitting and
						// every row's drpfskm. Because this walks the current dgData.Items, it has
						// to run again after every rebind.
						if (dt.Rows[0]["czzt"].ToString()=="0")
						{
							cmdAdd.Enabled=false;
							btntj.Enabled=false;
							foreach (DataGridItem di in dgData.Items)
							{

								DropDownList drpfskm=(DropDownList)di.FindControl("drpfskm");
								drpfskm.Enabled=false;
							}
						}
					
					
					}
				}
			}
		}
        
        /// <summary>
        /// The order matters: BindYx filters on drpnd.SelectedValue and BindZy on both drpnd and
        /// drpyx. After DataBind the first item of each list is selected.
        /// </summary>
        private void BindDrop()
        {
            BindNd();
            BindYx();
            BindZy();
        }

        private void BindNd()
        {
            // The union merges the years from both tables into one list without duplicates, sorted
            // highest first.
            drpnd.DataSource = (new Comm()).GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            drpnd.DataTextField = "nd";
            drpnd.DataValueField = "nd";
            drpnd.DataBind();
        }

        private void BindYx()
        {
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// LIKE without wildcards matches the session value exactly, unless that value
				// itself contains % or _.
				drpyx.DataSource=(new Comm()).GetList("select * from zs_ss_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlText(drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
				linkfskmtj.Visible=false;
			}
			else
			{
				drpyx.DataSource=(new Comm()).GetList("select * from zs_ss_yxsh where nd='"+SqlText(drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
				linkfskmtj.Visible=true;
			}
			
			// Only users with an empty session value get the "" placeholder. BindZy then filters
			// on yxsh=''.
			if (Session["Zsgl_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));
			


        }

        private void BindZy()
        {
            drpzy.DataSource = (new Comm()).GetList("select zydm,zymc from zs_ss_zydm where nd='" + SqlText(drpnd.SelectedValue) + "' and yxsh='" + SqlText(drpyx.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
            drpzy.DataTextField = "zymc";
            drpzy.DataValueField = "zydm";
            drpzy.DataBind();
            // The "" item makes BindData skip the bkzydm filter.
            drpzy.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        private void BindData()
		{
			//数据库查询语句
			string strSql="select ksbh,xm,fskmdm=(select distinct fskmdm from zs_ss_ksfskm where ksbh=zs_sbm.ksbh and kmlb='1'),";
			strSql+="tjbj=(select isnull(tjbj,'0') from zs_ss_ksfskm where ksbh=zs_sbm.ksbh and kmlb='1'),xlm,fsbj,bkzydm from zs_sbm where fsbj='1'";
			// Each filter is appended only when its dropdown is not empty.
			if (drpnd.SelectedValue!="")
				strSql=strSql+" and nd='"+SqlText(drpnd.SelectedValue)+"'";
			// zs_sbm is filtered on its yxsm column, using the yxsh value chosen in drpyx.
			if (drpyx.SelectedValue!="")
				strSql=strSql+" and yxsm='"+SqlText(drpyx.SelectedValue)+"'";
			if (drpzy.SelectedValue!="")
				strSql=strSql+" and bkzydm='"+SqlText(drpzy.SelectedValue)+"'";
			strSql+="order by ksbh";
			
			//绑定数据视图
			DataView dvDataList = (new Comm()).GetList(strSql).Tables[0].DefaultView;

			//绑定数据网格
			lblNum.Text="信息共有：("+dvDataList.Table.Rows.Count+")条";

			// The page index stays in the session across searches. If it is past the end of the
			// new result, DataBind throws and the catch rebinds at the last page. For example, a
			// saved index of 5 with a 3-page result rebinds at index 2.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Fskmwhpage"],"0").ToString());
			dgData.DataSource=dvDataList;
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

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so they get no hover
			// colours.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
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
            this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
            this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
            this.linkfskmtj.Click += new System.EventHandler(this.linkfskmtj_Click);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.btntj.Click += new System.EventHandler(this.btntj_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);

            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Saving the index in the session keeps later BindData calls on the same page.
			Session["Fskmwhpage"]=e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		/// <summary>
		/// 点击查询按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
			Gnkfsz();
		}

		
private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // The grid keeps its current rows until the next search.
            BindZy();
		}
		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
			Gnkfsz();
		}

		/// <summary>
		/// Runs for every item, header and footer included. FindControl returns null for those, so
		/// the null checks skip them, but the lookup query still runs.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

			DropDownList drpfskm=(DropDownList)e.Item.FindControl("drpfskm");
			string tjbj="0";
			string yxsh="";
			// The *= join keeps the zs_sbm row even when zs_ss_tjxxb has no match, which leaves
			// yxsh empty. tjbj defaults to "0".
			DataTable dt=(new Comm()).GetList("select isnull(a.tjbj,'0') tjbj,b.yxsm from zs_sbm a,zs_ss_tjxxb b where a.ksbh*=b.ksbh and a.ksbh='"+SqlText(e.Item.Cells[0].Text)+"'").Tables[0];
			if (dt.Rows.Count>0)
			{
				tjbj=dt.Rows[0]["tjbj"].ToString();
				yxsh=dt.Rows[0]["yxsm"].ToString();
			}
			// Users with an empty session value get every fskmdm for the year. Others get the list
			// for drpyx, narrowed by drpzy when one is chosen. When tjbj is "1", the list also
			// includes the yxsh found in zs_ss_tjxxb.
			if (Session["Zsgl_LoginUserYx"].ToString()=="")
			{
				if (drpfskm!=null)
				{
					// The inner distinct collapses rows that repeat the same code, name and mtyx.
					// The text shows the code and the name together.
					drpfskm.DataSource=new Comm().GetList("select fskmdm+' '+fskmmc as fskmmc,fskmdm from (select distinct fskmdm,fskmmc,mtyx from zs_ss_fskmtmp where nd='"+SqlText(drpnd.SelectedValue)+"') a order by a.mtyx,a.fskmdm");
					drpfskm.DataTextField="fskmmc";
					drpfskm.DataValueField="fskmdm";
					drpfskm.DataBind();
					drpfskm.Items.Insert(0,new ListItem("--请选择--",""));
					// Preselects the saved subject taken from cell 4.
					PageCtrl.SetDrpValue(drpfskm,e.Item.Cells[4].Text);
				}		
			}
			else if (tjbj!="1")
			{
				if (drpfskm!=null)
					if (drpzy.SelectedValue!="")
					{
						drpfskm.DataSource=new Comm().GetList("select fskmmc,fskmdm from zs_ss_fskmtmp where nd='"+SqlText(drpnd.SelectedValue)+"' and yxsh='"+SqlText(drpyx.SelectedValue)+"'and zydm='"+SqlText(drpzy.SelectedValue)+"'   and kmlb='1' order by yxsh,fskmmc ");								   								  								
						drpfskm.DataTextField="fskmmc";
						drpfskm.DataValueField="fskmdm";
						drpfskm.DataBind();
						drpfskm.Items.Insert(0,new ListItem("--请选择--",""));
						PageCtrl.SetDrpValue(drpfskm,e.Item.Cells[4].Text);
					}
					else
					{
						drpfskm.DataSource=new Comm().GetList("select fskmmc,fskmdm from zs_ss_fskmtmp where nd='"+SqlText(drpnd.SelectedValue)+"' and yxsh='"+SqlText(drpyx.SelectedValue)+"'  and kmlb='1' order by yxsh,fskmmc ");			
						drpfskm.DataTextField="fskmmc";
						drpfskm.DataValueField="fskmdm";
						drpfskm.DataBind();
						drpfskm.Items.Insert(0,new ListItem("--请选择--",""));
						PageCtrl.SetDrpValue(drpfskm,e.Item.Cells[4].Text);
					}
			}
			else
			{
				if (drpfskm!=null)
					if (drpzy.SelectedValue!="")
					{
						// The OR adds the subjects of the yxsm taken from zs_ss_tjxxb to those of
						// the selected drpyx.
						drpfskm.DataSource=new Comm().GetList("select fskmmc,fskmdm from zs_ss_fskmtmp where nd='"+SqlText(drpnd.SelectedValue)+"' and (yxsh='"+SqlText(drpyx.SelectedValue)+"' or yxsh='"+SqlText(yxsh)+"') and zydm='"+SqlText(drpzy.SelectedValue)+"' and kmlb='1' order by yxsh,fskmmc ");								   								  								
						drpfskm.DataTextField="fskmmc";
						drpfskm.DataValueField="fskmdm";
						drpfskm.DataBind();
						drpfskm.Items.Insert(0,new ListItem("--请选择--",""));
						PageCtrl.SetDrpValue(drpfskm,e.Item.Cells[4].Text);
					}
					else
					{
						drpfskm.DataSource=new Comm().GetList("select fskmmc,fskmdm from zs_ss_fskmtmp where nd='"+SqlText(drpnd.SelectedValue)+"' and (yxsh='"+SqlText(drpyx.SelectedValue)+"' or yxsh='"+SqlText(yxsh)+"')  and kmlb='1' order by yxsh,fskmmc ");			
						drpfskm.DataTextField="fskmmc";
						drpfskm.DataValueField="fskmdm";
						drpfskm.DataBind();
						drpfskm.Items.Insert(0,new ListItem("--请选择--",""));
						PageCtrl.SetDrpValue(drpfskm,e.Item.Cells[4].Text);
					}
			}
			
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			{
				string strSql="";
				string strDel="";

				// Deletes the saved subjects for the candidates in the current grid page matching
				// the year, department and, if chosen, major. The inserts below then add back only
				// the rows whose dropdown has a value. Nothing is deleted when no row has one.
				if (drpzy.SelectedValue!="")
					strDel="delete from zs_ss_ksfskm where ksbh in(select ksbh from zs_sbm where nd='"+SqlText(drpnd.SelectedValue)+"' and yxsm='"+SqlText(drpyx.SelectedValue)+"'and bkzydm='"+SqlText(drpzy.SelectedValue)+"') and ksbh in(''";
				else
					strDel="delete from zs_ss_ksfskm where ksbh in(select ksbh from zs_sbm where nd='"+SqlText(drpnd.SelectedValue)+"' and yxsm='"+SqlText(drpyx.SelectedValue)+"') and ksbh in(''";

				foreach (DataGridItem di in dgData.Items)
				{

					DropDownList drpfskm=(DropDownList)di.FindControl("drpfskm");
					// Every row's key joins the in('' list, even without a selection, so a row
					// cleared in the grid loses its saved subject. The leading '' lets each key be
					// added after a comma.
					strDel=strDel+",'"+SqlText(di.Cells[0].Text)+"'";

					if (drpfskm.SelectedValue!="")
					{
						strSql=strSql+" insert into zs_ss_ksfskm select '"+SqlText(drpnd.SelectedValue)+"','"+SqlText(di.Cells[0].Text)+"','"+SqlText(drpfskm.SelectedValue)+"','1','0'";
					}
				}
				try
				{
					(new Comm()).ExecuteSql(strSql==""?strSql:strDel+") "+strSql);
					BindData();
					PageCtrl.ShowMessage(this,"保存成功");
				}
				catch
				{
					PageCtrl.ShowMessage(this,"请选择复试科目");
				}
			}
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

		private void linkfskmtj_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("Scfskmtj_ss.aspx");
		}
        
		private void btntj_Click(object sender, System.EventArgs e)
		{
			// Submitting needs a drpyx value.
			if (drpyx.SelectedValue=="")
				PageCtrl.ShowMessage(this,"请选择院系");		
			else
			{
				// Counts the candidates of this year and drpyx with fsbj='1' and bkzydm not
				// '460100' that have no zs_ss_ksfskm row for the year. Any such candidate blocks
				// submission, whatever the grid page.
				string strsql="select count(ksbh) from zs_sbm";
				strsql=strsql+" where nd='"+SqlText(drpnd.SelectedValue)+"' and yxsm='"+SqlText(drpyx.SelectedValue)+"' and bkzydm<>'460100'";
				strsql=strsql+" and fsbj='1' ";
				strsql=strsql+" and ksbh not in(select ksbh from zs_ss_ksfskm where nd='"+SqlText(drpnd.SelectedValue)+"')";
				string strSql="";
                if(int.Parse((new Comm()).ExecuteScalar(strsql))>0 )
				{
					PageCtrl.ShowMessage(this,"该院系部分学生考生复试科目未确定，不可以提交");		
					return;
				}

				try 
				{
					// Only the rows on the current grid page are checked. The first one without a
					// selection, other than bkzydm '460100', stops the submit with its cell 1
					// text.
					foreach (DataGridItem di in dgData.Items)
					{
						DropDownList drpfskm=(DropDownList)di.FindControl("drpfskm");
						string bkzydm=di.Cells[6].Text;
						if(bkzydm!="460100")
						{
							if(drpfskm.SelectedValue=="")
							{
								PageCtrl.ShowMessage(this,"请确定考生:"+di.Cells[1].Text+"的复试科目");
								return;
							}
							strSql=strSql+"Update zs_ss_ksfskm set tjbj='1'  where nd='"+SqlText(drpnd.SelectedValue)+"' and ksbh in(select ksbh from zs_sbm where yxsm='"+SqlText(drpyx.SelectedValue)+"' and fsbj='1') ";
						}
					}

					(new Comm()).ExecuteSql("Update zs_ss_ksfskm set tjbj='1'  where nd='"+SqlText(drpnd.SelectedValue)+"' and ksbh in(select ksbh from zs_sbm where yxsm='"+SqlText(drpyx.SelectedValue)+"' and fsbj='1')");
			
					(new Comm()).ExecuteSql("update zs_ss_zykfsz set czzt='0' where yxsh='"+SqlText(drpyx.SelectedValue)+"' and lb='S5' and gndm='qdksfskm'");

					BindData();
					Gnkfsz();
				}
				catch
				{
					PageCtrl.ShowMessage(this,"提交失败！");
					return;
				}

				PageCtrl.ShowMessage(this,"提交成功！");		

			} 
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
		}

	}
}
