/*
 * Lets a user pick a year and a college, optionally narrow the results by exam number, and list
 * the rows returned by p_scxjybk_ss_proc in a DataGrid of fifteen rows per page. An AspNetPager
 * and the DataGrid share one page number kept in Session["Page_scxjybk_ss"]. The first load fills
 * the year list and then the college list, which is filtered by that year and by the login's
 * Session["Zsgl_LoginUserYx"] value. One button runs p_xjybkxhbp_ss_proc before rebinding. Two
 * buttons export result sets to .dbf files under ../dbf/ and open them in a new window. The last
 * button copies photos into a per-year folder under ../out/, renamed by xh or zjhm.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
using Wuqi.Webdiyer;

namespace Web.Admissions
{
	public class ExamineeRecordPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label RecordCountLabel;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.TextBox ExamNumberTextBox;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.LinkButton ExportDbfButton;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		/// <summary>
		/// The value "1" names exported photos by xh; any other value names them by zjhm.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList PhotoNamingDropDown;
		#region 分页控件
		protected Wuqi.Webdiyer.AspNetPager pager;
		#endregion

		/// <summary>
		/// Only the first request fills the dropdowns; postbacks keep the selections from view
		/// state, so the handlers below read what the user picked. The grid stays empty until a
		/// button that binds it is clicked.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
				BindDrop();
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
			this.ExportDbfButton.Click += new System.EventHandler(this.ExportDbfButton_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// BindNd must run before BindYx, because the college query filters on
		/// YearDropDown.SelectedValue, which is the first (newest) year once the year list is
		/// bound.
		/// </summary>
		private void BindDrop()
		{
			BindNd();
			BindYx();
		}

		private void BindNd()
		{
			// The union merges nd from zs_sbm with zsnd from zs_dwxx and drops duplicates; the
			// descending order puts the newest year first, so it becomes the default selection.
			string strSql="select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
			Comm comm= new Comm();
			this.YearDropDown.DataSource=comm.GetList(strSql).Tables[0].DefaultView;
			this.YearDropDown.DataTextField="nd";
			this.YearDropDown.DataValueField="nd";
			this.YearDropDown.DataBind();
		}

		private void BindYx()
		{
			// The session entry is read with ToString, so it must be set before this page loads or
			// this line throws. A non-empty value limits the list to colleges whose yxsh matches
			// it with LIKE.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// Single quotes are doubled so the values can sit inside the SQL string literals.
				string strSql1="select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' and nd='"+this.YearDropDown.SelectedValue.Replace("'","''")+"' order by yxsh";
				Comm comm= new Comm();
				this.CollegeDropDown.DataSource=comm.GetList(strSql1).Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField="yxmc";
				this.CollegeDropDown.DataValueField="yxsh";
				this.CollegeDropDown.DataBind();
			}
			else
			{
				string strSql="select * from zs_ss_yxsh where nd='"+this.YearDropDown.SelectedValue.Replace("'","''")+"' order by yxsh";
				Comm comm= new Comm();
				this.CollegeDropDown.DataSource=comm.GetList(strSql).Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField="yxmc";
				this.CollegeDropDown.DataValueField="yxsh";
				this.CollegeDropDown.DataBind();
			}
			// Only users without a college restriction get the leading empty-valued item, which
			// BindData sends as "%" to mean all colleges; a restricted user starts with the first
			// matching college selected.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				this.CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		#region 权限公用
		#region 数据绑定
		/// <summary>
		/// Runs p_scxjybk_ss_proc with the year, the college and the exam number, sending "%" for
		/// an empty college or a blank exam number, and shows the result at the page stored in
		/// session, which defaults to 1 when unset.
		/// </summary>
		private void BindData()
		{
			SqlParameter[] parms = new SqlParameter[3];
			parms[0]=new SqlParameter("@nd",SqlDbType.NVarChar);
			parms[0].Value=this.YearDropDown.SelectedValue;
			parms[1]=new SqlParameter("@yxsh",SqlDbType.NVarChar);
			if(this.CollegeDropDown.SelectedValue!="")
				parms[1].Value=this.CollegeDropDown.SelectedValue;
			else
				parms[1].Value="%";
			parms[2]=new SqlParameter("@ksbh",SqlDbType.NVarChar);
			if(this.ExamNumberTextBox.Text.Trim()!="")
				parms[2].Value=this.ExamNumberTextBox.Text.Trim();
			else
				parms[2].Value="%";
			Comm comm = new Comm();
			DataSet ds = comm.ExecuteStored("p_scxjybk_ss_proc",parms);

			// The DataGrid is given the whole result set plus a page index, and the pager only
			// shows navigation; both use 15 rows per page so their page counts agree.
			dgData.PageSize=15;
			this.pager.PageSize=15;
			this.pager.RecordCount=ds.Tables[0].Rows.Count;
			// Pager page numbers start at 1, so the session value is used unchanged here and
			// reduced by one for the DataGrid's 0-based CurrentPageIndex below.
			this.pager.CurrentPageIndex=Int32.Parse(Tools.IsNull(Session["Page_scxjybk_ss"],"1").ToString());
			// PageCount is read after RecordCount and PageSize are set; for example, 31 rows at 15
			// per page gives 3 pages.
			this.pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+this.pager.RecordCount.ToString()+"</b></font>";
			this.pager.CustomInfoText=this.pager.CustomInfoText+" 总页数："+"<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>";
			this.pager.CustomInfoText=this.pager.CustomInfoText+" 当前页："+"<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>";
			this.pager.CustomInfoText=this.pager.CustomInfoText+" 每页："+"<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>"+"条记录";

			// When the session key is unset the sort is empty and the view keeps the order
			// returned by the procedure.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sort_scnlqk_ss"],"").ToString();
			dgData.CurrentPageIndex = Int32.Parse(Tools.IsNull(Session["Page_scxjybk_ss"],"1").ToString())-1;
			dgData.DataSource = ds.Tables[0].DefaultView;
			// DataBind throws when the stored page is past the end of the new result. For example,
			// page 5 is remembered but only 20 rows come back, which is 2 pages. The retry binds
			// index PageCount-1, the last page, and leaves the session value unchanged.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
			// Items.Count counts only the rows on the current page; for example, the last page of
			// 31 rows shows 1.
			this.RecordCountLabel.Text="列表记录总数："+this.dgData.Items.Count.ToString();
		}
		#endregion

		#region 控制列表绑定的函数
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
			// colour.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		#endregion

		void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid's NewPageIndex is 0-based; adding one stores the same 1-based form that
			// the pager handler writes.
			Session["Page_scxjybk_ss"]=e.NewPageIndex+1;
			BindData();
		}
		#endregion

		#region 分页
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager already supplies a 1-based page number, which is stored as is.
			Session["Page_scxjybk_ss"]=e.NewPageIndex;
			BindData();
		}
		#endregion

		#region ButtonClick

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		/// <summary>
		/// Reruns the same procedure with the same parameter rules as BindData and converts the
		/// whole result, not just the current page, into ../dbf/scxjybk.dbf.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string strFileName="scxjybk";
			SqlParameter[] parms = new SqlParameter[3];
			parms[0]=new SqlParameter("@nd",SqlDbType.NVarChar);
			parms[0].Value=this.YearDropDown.SelectedValue;
			parms[1]=new SqlParameter("@yxsh",SqlDbType.NVarChar);
			if(this.CollegeDropDown.SelectedValue!="")
				parms[1].Value=this.CollegeDropDown.SelectedValue;
			else
				parms[1].Value="%";
			parms[2]=new SqlParameter("@ksbh",SqlDbType.NVarChar);
			if(this.ExamNumberTextBox.Text.Trim()!="")
				parms[2].Value=this.ExamNumberTextBox.Text.Trim();
			else
				parms[2].Value="%";
			SystemFramework.DbFileMapDataSet DbMap=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),strFileName, SystemFramework.DbFileMapDataSet.TableType.DBF);
			Comm comm=new Comm();
			DataSet ds=comm.ExecuteStored("p_scxjybk_ss_proc",parms);
			string filepath="";
			// When Convert returns false, the user gets a message instead of the download window.
			if(DbMap.Convert(ds))
			{
				filepath="../dbf/"+strFileName+".dbf";
				// During postback event handling, Response.Write output goes out ahead of the page
				// markup, so the browser runs this script while loading the response.
				Response.Write("<script language=javascript>window.open('"+filepath+"')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}
		}

		/// <summary>
		/// The procedure gets no parameters, so it does not depend on the current filters; the
		/// rebind shows its effect with the current filters.
		/// </summary>
		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Comm comm=new Comm();
			comm.ExecuteStored("p_xjybkxhbp_ss_proc");
			BindData();			
		}

		/// <summary>
		/// Exports p_dcsjdcw_ss_proc for the selected college ("%" when none) to
		/// ../dbf/dcsjdcw.dbf; year and exam number play no part.
		/// </summary>
		private void ExportDbfButton_Click(object sender, System.EventArgs e)
		{
			string strFileName="dcsjdcw";
			SqlParameter[] parms = new SqlParameter[1];
			parms[0]=new SqlParameter("@yxsh",SqlDbType.NVarChar);
			if(this.CollegeDropDown.SelectedValue!="")
				parms[0].Value=this.CollegeDropDown.SelectedValue;
			else
				parms[0].Value="%";
			SystemFramework.DbFileMapDataSet DbMap=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),strFileName, SystemFramework.DbFileMapDataSet.TableType.DBF);
			Comm comm=new Comm();
			DataSet ds=comm.ExecuteStored("p_dcsjdcw_ss_proc",parms);
			string filepath="";
			if(DbMap.Convert(ds))
			{
				filepath="../dbf/"+strFileName+".dbf";
				Response.Write("<script language=javascript>window.open('"+filepath+"')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}		
		}

		/// <summary>
		/// Builds each student's photo name zpmc as dwdm, '_', the last two digits of zsnd, '_' and
		/// bmh, then joins zs_ss_lqb to zs_ss_xjybk on ksbh and nd for the selected year. The
		/// zs_dwxx subqueries expect that table to hold a single row.
		/// </summary>
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string strSql="select (select dwdm from zs_dwxx)+'_'+(select right(zsnd,2) from zs_dwxx)+'_'+a.bmh as zpmc,";
			strSql=strSql+"b.xh,a.zjhm,a.ksbh from zs_ss_lqb a,zs_ss_xjybk b where a.ksbh=b.ksbh and a.nd=b.nd and a.nd=@nd";

			Comm comm = new Comm();
			DataSet ds = comm.GetList(strSql,new SqlParameter[]{new SqlParameter("@nd",this.YearDropDown.SelectedValue)});
			// The output folder is the selected year followed by a fixed suffix, created on the
			// first export.
			if(!System.IO.Directory.Exists(Server.MapPath("../out/")+this.YearDropDown.SelectedValue+"录取学生照片"))
				System.IO.Directory.CreateDirectory(Server.MapPath("../out/")+this.YearDropDown.SelectedValue+"录取学生照片");//创建该路径

			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				// Students without a photo under ../photo/ are skipped without notice.
				if(System.IO.File.Exists(Server.MapPath("../photo/"+ds.Tables[0].Rows[i]["zpmc"].ToString()+".jpg")))
				{
					System.IO.File.Delete(Server.MapPath("../out/")+this.YearDropDown.SelectedValue+"录取学生照片/"+ds.Tables[0].Rows[i]["zpmc"].ToString()+".jpg");

					if(this.PhotoNamingDropDown.SelectedValue=="1")
					{
						string strFileName1=Server.MapPath("../photo/")+ds.Tables[0].Rows[i]["zpmc"].ToString()+".jpg";
						string strFileName2=Server.MapPath("../out/")+this.YearDropDown.SelectedValue+"录取学生照片/"+ds.Tables[0].Rows[i]["xh"].ToString()+".jpg";
						// Overwrite is on, so repeat exports replace earlier copies.
						System.IO.File.Copy(strFileName1,strFileName2,true);	
					}
					else
					{
						string strFileName1=Server.MapPath("../photo/")+ds.Tables[0].Rows[i]["zpmc"].ToString()+".jpg";
						string strFileName2=Server.MapPath("../out/")+this.YearDropDown.SelectedValue+"录取学生照片/"+ds.Tables[0].Rows[i]["zjhm"].ToString()+".jpg";
						System.IO.File.Copy(strFileName1,strFileName2,true);			
					}
				}
			}

			//替换掉其中按考生编号命名的照片
			for(int j=0;j<ds.Tables[0].Rows.Count;j++)
			{
				if(System.IO.File.Exists(Server.MapPath("../photo/10286YZ01_"+ds.Tables[0].Rows[j]["ksbh"].ToString().Trim()+".jpg")))
				{
					System.IO.File.Delete(Server.MapPath("../out/")+this.YearDropDown.SelectedValue+"录取学生照片/10286YZ01_"+ds.Tables[0].Rows[j]["ksbh"].ToString()+".jpg");

					if(this.PhotoNamingDropDown.SelectedValue=="1")
					{
						string strFileName1=Server.MapPath("../photo/")+"10286YZ01_"+ds.Tables[0].Rows[j]["ksbh"].ToString().Trim()+".jpg";
						string strFileName2=Server.MapPath("../out/")+this.YearDropDown.SelectedValue+"录取学生照片/"+ds.Tables[0].Rows[j]["xh"].ToString()+".jpg";
						System.IO.File.Copy(strFileName1,strFileName2,true);	
					}
					else
					{
						string strFileName1=Server.MapPath("../photo/")+"10286YZ01_"+ds.Tables[0].Rows[j]["ksbh"].ToString().Trim()+".jpg";
						string strFileName2=Server.MapPath("../out/")+this.YearDropDown.SelectedValue+"录取学生照片/"+ds.Tables[0].Rows[j]["zjhm"].ToString()+".jpg";
						System.IO.File.Copy(strFileName1,strFileName2,true);			
					}
				}
			}
			// Shown whenever both loops finish, even if no photo was found; a copy that throws
			// ends the method before this line.
			PageCtrl.ShowMessage(this,"导出成功!");
		}
		#endregion
	}
}
