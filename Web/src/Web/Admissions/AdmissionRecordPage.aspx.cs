/*
 * Lists admitted students for the selected year, with optional college, major, exam-type and
 * number-or-name filters, and imports an uploaded file that sets each student's yhkh, xf and xh.
 * On first load the year list is bound first, then the grid, then the other dropdowns. Later,
 * drpnd1 and drpyx changes rebind the dependent lists in order and then requery. Paging and
 * sorting keep their state in the session keys ksxfdr_ss and sortksxfdr_ss, which BindData reads
 * on every bind. An import runs UploadFile, then DataImp, then BindData.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.IO;
using System.Data.OleDb;
using Admissions5.SystemFramework;

namespace Web.Admissions
{
	/// <summary>
	/// 用途：考生学费导入
	/// </summary>
	public class AdmissionRecordPage : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;

		protected System.Web.UI.WebControls.DataGrid dgData;
		/// <summary>
		/// Virtual path of the year folder the upload was saved under. UploadFile sets it and
		/// DataImp reads it in the same request, so it is empty on any other postback.
		/// </summary>
		protected string sUploadPath;				
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected System.Web.UI.WebControls.TextBox txtksbh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.DropDownList drpnd1;			

		/// <summary>
		/// Name of the saved upload, set from UploadFile's result just before DataImp runs.
		/// </summary>
		protected string sFileName;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack){
				BindNd();
				// BindData runs before BindDrop, so the college, major and exam-type lists are
				// still empty and their SelectedValue is "". The first query therefore filters on
				// the year alone.
				BindData();
				BindDrop();
			}			
			
		}		
		/// <summary>
		/// Lists every year found in either table, newest first; the union drops duplicates. With
		/// no placeholder, the first year is selected and becomes the year used by every query on
		/// this page.
		/// </summary>
		private void BindNd()
		{
			//绑定年度到列表
			drpnd.DataSource = new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField = "nd";
			drpnd.DataValueField = "nd";
			drpnd.DataBind();
		}
		private void BindDrop()
		{
			BindNd1();
			BindYx();
			BindZy();
			drpksfs.DataSource = new Admissions5.Component.Comm().GetList("select ksfsm,ksfs from dm_ksfs");
			drpksfs.DataTextField = "ksfs";
			drpksfs.DataValueField = "ksfsm";
			drpksfs.DataBind();
			// The empty-valued first item makes BindData skip the exam-type filter.
			drpksfs.Items.Insert(0,new ListItem("全部",""));
		}
		private void BindNd1()
		{
			//绑定年度到列表
			drpnd1.DataSource = new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd1.DataTextField = "nd";
			drpnd1.DataValueField = "nd";
			drpnd1.DataBind();
			// drpnd1 only triggers rebinding; the queries on this page filter on
			// drpnd.SelectedValue.
			drpnd1.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindYx()
		{
			// A non-empty Zsgl_LoginUserYx limits colleges to those whose yxsh matches it with
			// LIKE, and no placeholder is added. The first matching college therefore stays
			// selected and always filters the grid.
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' and nd='"+SqlText(drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField = "yxmc";
				drpyx.DataValueField = "yxsh";
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlText(drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField = "yxmc";
				drpyx.DataValueField = "yxsh";
				drpyx.DataBind();
			}
			if (Session["Zsgl_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindZy()
		{
			// Reads drpyx's current value, so drpyx must be bound before this runs, as BindDrop
			// and drpnd1_SelectedIndexChanged do.
			drpzy.DataSource = new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlText(drpnd.SelectedValue)+"' and yxsh='"+SqlText(drpyx.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField = "zymc";
			drpzy.DataValueField = "zydm";
			drpzy.DataBind();
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}
		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal; null becomes
		/// empty. For example, O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
		private void BindData()
		{
			// xm is turned into a link that opens the detail page for a.bmh, with &, < and > in
			// the name HTML-escaped by the nested replace calls. The subqueries turn codes into
			// display names.
			string sqlWhere="select a.ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			sqlWhere=sqlWhere +"+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,yxmc=(select xsmc from py_xs where xsbh=a.yxsm),bkzy=(select top 1  mc from py_zy where zydm=a.zydm),";
			sqlWhere=sqlWhere +"ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),bklb=(select lqlbmc from dm_lqlb where lqlbm=a.lqlbm), a.yhkh ,a.xf,xh=(select xh from zs_ss_xjybk where ksbh=a.ksbh)  ";
            sqlWhere = sqlWhere + " from zs_ss_lqb a  ";
            sqlWhere=sqlWhere + "where   a.nd='"+SqlText(drpnd.SelectedValue)+"'  ";
            if(drpyx.SelectedValue!="") 
				sqlWhere=sqlWhere + " and a.yxsm='"+SqlText(drpyx.SelectedValue)+"'";
			if(drpzy.SelectedValue!="") 
				sqlWhere =sqlWhere + " and a.zydm='"+SqlText(drpzy.SelectedValue)+"'";
			if(drpksfs.SelectedValue!="") 
				sqlWhere = sqlWhere + " and a.ksfsm='"+SqlText(drpksfs.SelectedValue)+"'";
			// The search text matches either an exact ksbh or any name containing it.
			if(txtksbh.Text.Trim()!="") 
				sqlWhere = sqlWhere + " and (a.ksbh='"+SqlText(txtksbh.Text)+"' or a.xm like'%"+SqlText(txtksbh.Text)+"%')";				
				// The ordering is appended on every call, whatever filters were added above.
				sqlWhere=sqlWhere + " order by ksbh";
			System.Data.DataSet ds=new Admissions5.Component.Comm().GetList(sqlWhere);
			dgData.PageSize=15;
			pager.PageSize=15;
			// All matching rows are loaded. The pager receives the total count, while the DataGrid
			// pages the view itself, both at 15 rows.
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// ksxfdr_ss holds a 1-based page number and defaults to 1, so a stored 3 becomes
			// DataGrid index 2 below.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["ksxfdr_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font> 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font> 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font> 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// An empty sort string leaves the view in query order.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["sortksxfdr_ss"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["ksxfdr_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			// If the stored page is past the end, for example after a narrower filter, DataBind
			// throws and the grid drops to its last page. For instance, stored page 5 with 30 rows
			// gives PageCount 2 and index 1.
			try{
				dgData.DataBind();
			}catch{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have a negative ItemIndex and get no hover highlight.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton bt=(LinkButton)e.Item.FindControl("LinkButton1");
			// Declining the confirm dialog stops the LinkButton1 postback.
			if(bt!=null) bt.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
			
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// NewPageIndex is 0-based here, so one is added to store the 1-based number BindData
			// expects.
			Session["ksxfdr_ss"]=e.NewPageIndex+1;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("UseEdit.aspx");
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's value is stored unchanged, because BindData treats it as 1-based.
			Session["ksxfdr_ss"]=e.NewPageIndex;
			BindData();
		
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Strips every arrow image from the headers so that only the clicked column shows one.
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			// Clicking the column already sorted ascending switches it to descending. Any other
			// click, including one on a column already descending, sorts ascending by that
			// expression.
			if(Tools.IsNull(Session["sortksxfdr_ss"],"").ToString()==e.SortExpression)
			{
				Session["sortksxfdr_ss"]=Session["sortksxfdr_ss"]+" desc";
				//升序降序
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
		    			dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
					break;
					}
			}
			else
			{
				Session["sortksxfdr_ss"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
    					dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
					break;
					}
			}
			BindData();
		}

		/// <summary>
		/// Loads the file into a DataSet according to its extension. For each row of the first
		/// table, it updates yhkh and xf in zs_sbm and zs_ss_lqb for that ksbh and year, then
		/// replaces the student's zs_ss_xjybk row. The columns ksbh, yhkh, xf and xh must exist.
		/// Update failures are collected with the row number and first-column value, and are thrown
		/// together after the loop.
		/// </summary>
		private bool DataImp()
		{										
			string fileName=sFileName;
			string nd=drpnd.SelectedValue;
			string fileType=fileName.Substring(fileName.Length-3,3).ToUpper(); 
			string path=Server.MapPath(sUploadPath); 
			string errText="";
			DataSet dataList=new DataSet();
			
			if ( fileType == "MDB")
			{   
				// MDB is given the full mapped file path; the other types get the folder path and
				// the file name separately.
				SystemFramework.DbFileMapDataSet dbMap=new SystemFramework.DbFileMapDataSet(Server.MapPath(sUploadPath+fileName),fileName,SystemFramework.DbFileMapDataSet.TableType.Access);		
				dataList=dbMap.Convert();
			}
			if ( fileType == "DBF")
			{   
				SystemFramework.DbFileMapDataSet dbMap=new SystemFramework.DbFileMapDataSet(path,fileName,SystemFramework.DbFileMapDataSet.TableType.DBF);		
				dataList=dbMap.Convert();
			} 
			if ( fileType == "XLS")
			{   
				SystemFramework.DbFileMapDataSet dbMap=new SystemFramework.DbFileMapDataSet(path,fileName,SystemFramework.DbFileMapDataSet.TableType.Excel);
				dataList=dbMap.Convert();
			} 
			if ( fileType == "XML")
			{   
				SystemFramework.DbFileMapDataSet dbMap=new SystemFramework.DbFileMapDataSet(path,fileName,SystemFramework.DbFileMapDataSet.TableType.XML);		
				dataList=dbMap.Convert();
			} 
			// ij counts rows from 1 and peos keeps the first column value; both appear in error
			// messages.
			int ij=0;
			string peos="";
			Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
			string sql="";
			foreach (DataRow dr in dataList.Tables[0].Rows)
			{
				ij=ij+1;
				sql="";
				peos=dr[0].ToString();
				sql=sql+" update zs_sbm set yhkh='"+SqlText(dr["yhkh"].ToString())+"',xf='"+SqlText(dr["xf"].ToString())+"' where ksbh='"+SqlText(dr["ksbh"].ToString())+"' and nd='"+SqlText(drpnd.SelectedValue)+"'  ";
				sql=sql+" update zs_ss_lqb set yhkh='"+SqlText(dr["yhkh"].ToString())+"',xf='"+SqlText(dr["xf"].ToString())+"' where ksbh='"+SqlText(dr["ksbh"].ToString())+"' and nd='"+SqlText(drpnd.SelectedValue)+"'  ";
                //获取考生的学院、专业、考生方式
                string yxsm = new Admissions5.Component.Comm().ExecuteScalar("select yxsm from zs_ss_lqb where ksbh='" + SqlText(dr["ksbh"].ToString()) + "'");
                // Like the yxsm lookup above, these read from zs_ss_lqb by ksbh alone, without the
                // year, and their values are copied into the new zs_ss_xjybk row.
                string zydm = new Admissions5.Component.Comm().ExecuteScalar("select zydm from zs_ss_lqb where ksbh='" + SqlText(dr["ksbh"].ToString()) + "'");
                string ksfsm = new Admissions5.Component.Comm().ExecuteScalar("select ksfsm from zs_ss_lqb where ksbh='" + SqlText(dr["ksbh"].ToString()) + "'");
                string pkmz = "";
                // Delete-then-insert keeps one zs_ss_xjybk row per ksbh and year, so re-importing
                // overwrites the earlier xh. This runs outside the try below, so its errors leave
                // DataImp at once.
                pkmz = " delete from zs_ss_xjybk where  ksbh='" + SqlText(dr["ksbh"].ToString()) + "' and nd='" + SqlText(drpnd.SelectedValue.ToString()) + "'   ";
                pkmz = pkmz + " insert into zs_ss_xjybk(nd,ksbh,yxsh,zydm,ksfsm,xh) ";
                //保存考生xh
                pkmz = pkmz + " select '" + SqlText(drpnd.SelectedValue.ToString()) + "','" + SqlText(dr["ksbh"].ToString()) + "', '" + SqlText(yxsm) + "','" + SqlText(zydm) + "','" + SqlText(ksfsm) + "','" + SqlText(dr["xh"].ToString()) + "' ";
                new Admissions5.Component.Comm().ExecuteSql(pkmz);
				try
				{comm.ExecuteSql(sql);
				}
				catch(Exception einfo)
				{errText=errText+Admissions5.SystemFramework.Tools.StringToAlert(einfo.Message)+ " 错误在第" + ij.ToString() + "行,关键字："+peos+"'<br>" ;}
			}
			// errText stays empty only if every row's updates succeeded, so the method either
			// returns true or throws.
			if(errText.Length==0) 
			  Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			  else 
			  throw(new Exception(errText)); 
			  
			return true; 
		}

		/// <summary>
		/// Splitting on backslash before Path.GetFileName reduces a full client path to its last
		/// part. The file is saved under uploadfiles/ plus the current year, creating the folder if
		/// needed. Returns the name, or "" when nothing was posted.
		/// </summary>
		private string UploadFile()
		{
			if (this.upFile.PostedFile.ContentLength>0)
			{															
				string fileName=this.upFile.PostedFile.FileName;
				string[] spltString=fileName.Split('\\');
				fileName=Path.GetFileName(spltString[spltString.Length-1]);
				int fileLength=this.upFile.PostedFile.ContentLength;
				string contentType=this.upFile.PostedFile.ContentType;
				string sNewPath="./uploadfiles/"+System.DateTime.Now.ToString("yyyy")+"/";
				sUploadPath=sNewPath;
				if (!System.IO.Directory.Exists(Server.MapPath(sNewPath)))
				{
					System.IO.Directory.CreateDirectory(Server.MapPath(sNewPath));
				}
				sNewPath=Server.MapPath(sNewPath);
				this.upFile.PostedFile.SaveAs(sNewPath+@"/"+fileName);
				return fileName;

			}
			return "";
		}

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// An empty upload or an extension other than DBF, XLS, MDB or XML shows a message, and
			// nothing is saved or imported.
			if (this.upFile.PostedFile.ContentLength <= 0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			}
			else
			{
				string fileType=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
				if(fileType!="DBF" && fileType!="XLS" && fileType!="MDB" && fileType!="XML")
				{ 
					PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!"); 
				}
				else
				{
					sFileName=UploadFile();
					
					// DataImp either returns true or throws, so the grid is rebound only after a
					// fully successful import.
					if(DataImp()) BindData();
				}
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
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.drpnd1.SelectedIndexChanged += new System.EventHandler(this.drpnd1_SelectedIndexChanged);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Colleges, then majors, then the grid, because each step reads the list bound before it.
		/// </summary>
		private void drpnd1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
			BindData();
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

    
	}
}
