/*
 * Lists admission records filtered by year, college, exam number and photo state, exports the same
 * records to a DBF file, and copies matching photos into a per-year output folder, renaming each
 * to its xh value. On first load the year list is bound before the college list, because the
 * college query reads the selected year. Search, both radio buttons and both pagers all refresh
 * through BindData, which keeps the current page in Session["Page_scxjybk_ss"] between requests.
 * The photo export checks every file path it builds with PathInside and sets zsbj to '1' for each
 * record whose photo it copies.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Wuqi.Webdiyer;
using Admissions5.Component;
namespace Web.Admissions
{
	public class ExamPhotoExportPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label RecordTotalLabel;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.TextBox ExamNumberTextBox;
		protected System.Web.UI.WebControls.RadioButton CollectedRadio;
		protected System.Web.UI.WebControls.RadioButton UncollectedRadio;
		/// <summary>
		/// The external pager drives paging; BindData gives it the same page size as dgData so both
		/// agree on which rows form a page.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Lists are bound only on the first request; on postbacks they keep their items and
			// selection through view state.
			if (!this.Page.IsPostBack)
			{
				BindDrop();
		
			}
		}
		/// <summary>
		/// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null is returned unchanged.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null?value:value.Replace("'","''");
		}
		/// <summary>
		/// Resolves name against baseDir and throws ArgumentException if the result is outside that
		/// folder, e.g. base C:\site\photo with name ..\x.jpg resolves to C:\site\x.jpg and is
		/// rejected.
		/// </summary>
		private static string PathInside(string baseDir, string name)
		{
			string root=System.IO.Path.GetFullPath(baseDir);
			// The trailing separator stops a sibling such as C:\site\photo2 from passing the
			// prefix test for C:\site\photo.
			if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
				root+=System.IO.Path.DirectorySeparatorChar;
			string full=System.IO.Path.GetFullPath(root+name);
			if (!full.StartsWith(root,StringComparison.OrdinalIgnoreCase))
				throw new ArgumentException("路径超出目录范围","name");
			return full;
		}
		private void BindDrop()
		{
			//绑定年度
			BindNd();
			// Must run after BindNd, since BindYx filters colleges by YearDropDown.SelectedValue.
			BindYx();
		}
		private void BindNd()
		{
			YearDropDown.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc ").Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind();
		}
		private void BindYx()
		{
			// A non-empty session value limits the list to colleges whose yxsh matches it through
			// LIKE; an empty value lists every college for the year.
			if  (Session["Zsgl_LoginUserYx"].ToString()!="")
			{		
				CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlText(YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind(); 
			}
			else
			{
				//绑定院系
				CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlText(YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			
			// Only the unrestricted list gets a blank first entry, whose empty value makes
			// BindData and the exports use "%" for the college.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindData()
		{
			System.Data.SqlClient.SqlParameter[] prams={
														   new System.Data.SqlClient.SqlParameter("@nd",SqlDbType.NVarChar),
														   new System.Data.SqlClient.SqlParameter("@yxsh",SqlDbType.NVarChar),
														   new System.Data.SqlClient.SqlParameter("@ksbh",SqlDbType.NVarChar),
														   new System.Data.SqlClient.SqlParameter("@zplx",SqlDbType.NVarChar)
													   };
			prams[0].Value=YearDropDown.SelectedValue;
			// Blank filters are passed to the stored procedure as "%".
			prams[1].Value=CollegeDropDown.SelectedValue!=""?CollegeDropDown.SelectedValue:"%";
			prams[2].Value=ExamNumberTextBox.Text.Trim()!=""?ExamNumberTextBox.Text.Trim():"%";
			// Photo state stays "%" unless a radio button is checked: "1" for CollectedRadio, "0"
			// for UncollectedRadio.
			prams[3].Value="%";
			if (CollectedRadio.Checked)
				prams[3].Value="1";
			if (UncollectedRadio.Checked)
				prams[3].Value="0";
			
			DataSet ds=new Comm().ExecuteStored("p_scxjybk_ss_proc",prams);
			dgData.PageSize=15;
			pager.PageSize=15;

			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The session holds a 1-based page number and defaults to 1 when unset.
			pager.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Page_scxjybk_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			// PageCount follows from RecordCount and PageSize, e.g. 40 records at 15 per page
			// gives 3 pages.
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			// The sort expression comes from Session["Sort_scnlqk_ss"]; an empty string leaves the
			// rows unsorted.
			ds.Tables[0].DefaultView.Sort=Admissions5.SystemFramework.Tools.IsNull(Session["Sort_scnlqk_ss"],"").ToString();
			// DataGrid pages are 0-based, so one is subtracted from the stored page.
			dgData.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull( Session["Page_scxjybk_ss"],"1").ToString())-1;

			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page is past the end, e.g. page 5 after a narrower filter leaves 3
				// pages, binding throws and the grid falls back to its last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			// Counts only the rows on the current page, at most 15, e.g. 10 on page 3 of 40
			// records.
			RecordTotalLabel.Text="列表记录总数："+dgData.Items.Count.ToString();
		}


		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are attached before base.OnInit, so Page_Load is already wired when the
			// Load event fires.
			base.OnInit(e);
		}
		protected System.Web.UI.WebControls.DataGrid dgData;

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.CollectedRadio.CheckedChanged += new System.EventHandler(this.rdbdc_CheckedChanged);
			this.UncollectedRadio.CheckedChanged += new System.EventHandler(this.rdbwdc_CheckedChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover
			// highlight.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Converts the grid's 0-based index to the 1-based number BindData expects.
			Session["Page_scxjybk_ss"]=e.NewPageIndex+1;
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is stored as-is because the code treats it as already 1-based.
			Session["Page_scxjybk_ss"]=e.NewPageIndex;
			BindData();
			
		}
		
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
			
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// The export is written as xssjk.dbf in ../dbf/ and then opened in a new browser
			// window.
			string tableName="xssjk";
			// Unlike BindData there is no photo-state parameter, so the export covers both states.
			System.Data.SqlClient.SqlParameter[] prams={
														   new System.Data.SqlClient.SqlParameter("@nd",SqlDbType.NVarChar),
														   new System.Data.SqlClient.SqlParameter("@yxsh",SqlDbType.NVarChar),
														   new System.Data.SqlClient.SqlParameter("@ksbh",SqlDbType.NVarChar)
													   };
			SystemFramework.DbFileMapDataSet dbfile=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),tableName,SystemFramework.DbFileMapDataSet.TableType.Dbf);
			
			prams[0].Value=YearDropDown.SelectedValue;
			prams[1].Value=CollegeDropDown.SelectedValue!=""?CollegeDropDown.SelectedValue:"%";
			prams[2].Value=ExamNumberTextBox.Text.Trim()!=""?ExamNumberTextBox.Text.Trim():"%";

			DataSet ds=new Comm().ExecuteStored("p_scxjybk_ss_proc",prams);

			string strUrl="";
			if (dbfile.Convert(ds))
			{
				strUrl="../dbf/"+tableName+".dbf";
				Response.Write("<script language=javascript>window.open('"+strUrl+"')</script>");
			}
			else
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}
	

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			// zpmc joins dwdm, the last two digits of zsnd and bmh with underscores, and is the
			// photo file name used in the first pass.
			string strSql="select (select dwdm from zs_dwxx)+'_'+(select right(zsnd,2) from zs_dwxx)+'_'+a.bmh as zpmc,";
			strSql+="b.xh,a.zjhm,a.ksbh from zs_ss_lqb a,zs_ssxs b where a.zjhm=b.zjhm and a.nd=b.nd and a.nd='"+SqlText(YearDropDown.SelectedValue)+"' ";
			if  (CollegeDropDown.SelectedValue!="")
				strSql+=" and a.yxsm='"+SqlText(CollegeDropDown.SelectedValue)+"' ";

			DataSet ds=new Comm().GetList(strSql);
			// One output folder per year, e.g. year 2023 writes to ../out/2023xszp.
			string outDir=PathInside(Server.MapPath("../out/"),YearDropDown.SelectedValue+"xszp");
			string photoDir=Server.MapPath("../photo/");
			//判断目录是否存在xszp
			if (!System.IO.Directory.Exists(outDir))
			{
				System.IO.Directory.CreateDirectory(outDir);
			}

			for (int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				string srcPhoto=PathInside(photoDir,ds.Tables[0].Rows[i]["zpmc"].ToString()+".jpg");
				if (System.IO.File.Exists(srcPhoto))
				{
					// File.Delete does nothing when the file is missing, so this step does not
					// fail on a first export.
					System.IO.File.Delete(PathInside(outDir,ds.Tables[0].Rows[i]["zpmc"].ToString()+".jpg"));
					// Copies are saved under the xh value with overwrite on, so a repeat export
					// replaces earlier copies.
					System.IO.File.Copy(srcPhoto,PathInside(outDir,ds.Tables[0].Rows[i]["xh"].ToString()+".jpg"),true);
					new Comm().ExecuteSql("Update zs_ssxs set zsbj='1' where xh='"+SqlText(ds.Tables[0].Rows[i]["xh"].ToString())+"'");
				}
			}
			// This second pass looks for photos named by exam number; because it runs after the
			// first, a photo found here replaces any xh.jpg copied in the first pass.
			for (int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				// The exam number is trimmed for this existence check and for the delete and copy
				// below.
				if (System.IO.File.Exists(PathInside(photoDir,"10681YZ01_"+ds.Tables[0].Rows[i]["ksbh"].ToString().Trim()+".jpg")))
				{
					System.IO.File.Delete(PathInside(outDir,"10681YZ01_"+ds.Tables[0].Rows[i]["ksbh"].ToString().Trim()+".jpg"));
					System.IO.File.Copy(PathInside(photoDir,"10681YZ01_"+ds.Tables[0].Rows[i]["ksbh"].ToString().Trim()+".jpg"),PathInside(outDir,ds.Tables[0].Rows[i]["xh"].ToString()+".jpg"),true);
					new Comm().ExecuteSql("Update zs_ssxs set zsbj='1' where xh='"+SqlText(ds.Tables[0].Rows[i]["xh"].ToString())+"'");
				}
			}
		
			Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"导出成功!");

		}

		private void rdbdc_CheckedChanged(object sender, System.EventArgs e)
		{
			// Changing the photo-state choice reloads the list with the new filter.
			BindData();
		}

		private void rdbwdc_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

	}
}
