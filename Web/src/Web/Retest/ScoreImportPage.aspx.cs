/*
 * Imports per-candidate scores for the selected year from an uploaded Access, dBase, Excel or XML
 * file into zs_ss_yytlcj. It also lists candidates joined with their scores in a paged, sortable
 * grid. The upload button checks the extension and UploadFile saves the file under a per-year
 * folder. DataImp then converts the file through DbFileMapDataSet, clears that year's scores and
 * inserts each row, and BindData refreshes the grid. Page and sort state use the session keys
 * Pagedryytlcj_ss and Sortdryytlcj_ss, with the same 1-based page number as the candidate list
 * page.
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
using System.Data.SqlClient;

namespace Web.Retest
{
	public class ScoreImportPage : System.Web.UI.Page
	{

 
    protected System.Web.UI.WebControls.LinkButton cmdRefresh;
    protected System.Web.UI.WebControls.HyperLink lnkExit;
    protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.DataGrid dgData;
		/// <summary>
		/// sUploadPath and sFileName are ordinary per-request fields. UploadFile sets them during
		/// the click and DataImp reads them in the same request, so DataImp must run after
		/// UploadFile.
		/// </summary>
		protected string sUploadPath;
		protected System.Web.UI.WebControls.DropDownList drpnd; 
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox txtksbh;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected string sFileName;
			
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding happens only on the first request, with the year bound before the college
			// list that filters on it.
			if(!Page.IsPostBack) 
			{

				BindNd();
				     
				BindYx();
				BindData();
				
			}
		}
		private void BindNd()
		{
			Comm comm=new Comm();
			// Years are sorted descending, so the latest is first and selected by default.
			drpnd.DataSource=comm.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}
		private void BindData()
		{
			string sql="";
			// The inner join with zs_ss_yytlcj shows only candidates that have an imported score.
			// The major subquery uses "select zsnd from zs_dwxx" as a scalar, so that table must
			// yield a single row or the query fails.
			sql+="select a.ksbh,a.xm,case when xbm='1' then '男' else '女' end  xb,yxmc=(select xsmc from py_xs where xsbh=a.yxsm ),";

			sql+="zymc=(select zymc from zs_ss_zydm where yxsh=a.yxsm and zydm=a.bkzydm and nd=(select zsnd from zs_dwxx)),b.cj ";
			sql+=" from  zs_sbm a ,zs_ss_yytlcj b where   a.ksbh=b.ksbh and a.nd='"+drpnd.SelectedValue.Replace("'","''")+"' ";
			if(drpyx.SelectedValue!="")
				sql+=" and a.yxsm='"+drpyx.SelectedValue.Replace("'","''")+"'";
			// The search text matches anywhere in ksbh or xm, with quotes doubled.
			if(txtksbh.Text!="")
				sql+=" and (b.ksbh like '%"+txtksbh.Text.Trim().Replace("'","''")+"%' or a.xm like '%"+txtksbh.Text.Trim().Replace("'","''")+"%')";
			sql+=" order by a.ksbh ";
			Comm comm=new Comm();
			DataSet ds=comm.GetList(sql);
			dgData.PageSize =15;
			pager.PageSize =15;
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// The stored 1-based page defaults to 1; the grid below subtracts 1 for its 0-based
			// index.
			pager.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagedryytlcj_ss"],"1").ToString());
      pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>";      
      pager.CustomInfoText=pager.CustomInfoText+ " 总页数：<font color='blue'><b>"+pager.PageCount+"</b></font>";
      pager.CustomInfoText=pager.CustomInfoText+ " 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>";
      pager.CustomInfoText=pager.CustomInfoText+ " 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录"; 
			ds.Tables[0].DefaultView.Sort=Admissions5.SystemFramework.Tools.IsNull(Session["Sortdryytlcj_ss"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagedryytlcj_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			// A stored page past the end makes DataBind throw, and the grid falls back to its last
			// page.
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
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void BindYx()
		{
			// Session["Zsgl_LoginUserYx"] must be present. A non-empty value narrows colleges
			// through LIKE, while an empty one lists all of the year's colleges after a blank "no
			// filter" item.
			if(Session["Zsgl_LoginUserYx"].ToString()!="") 
			{
				drpyx.DataSource=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' and nd='"+drpnd.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+drpnd.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString()=="") drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			DropDownList ddl=(DropDownList) e.Item.FindControl("droSSYX1");
			if(ddl!=null)
			{
				ddl.DataSource=new Comm().GetList("select xsbh,xsmc from py_xs");
				ddl.DataTextField="xsmc";
				ddl.DataValueField="xsbh";
				ddl.DataBind();
			}
			ddl=(DropDownList) e.Item.FindControl("droSSYX");
			if(ddl!=null)
			{
				ddl.DataSource=new Comm().GetList("select xsbh,xsmc from py_xs");
				ddl.DataTextField="xsmc";
				ddl.DataValueField="xsbh";
				ddl.DataBind();
			}
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Only data rows have ItemIndex of 0 or more, so header and pager rows keep their
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton mylbtn=(LinkButton)e.Item.FindControl("LinkButton1");
			if(mylbtn!=null)
				mylbtn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The DataGrid reports a 0-based page, so 1 is added before storing it.
			Session["Pagedryytlcj_ss"]=e.NewPageIndex+1;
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
			// The AspNetPager's page number is stored as is in the shared 1-based key.
			Session["Pagedryytlcj_ss"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			int i;
			for(i =0;i<dgData.Columns.Count;i++)
			{
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// Same toggle as on the candidate list page: repeating the stored column appends "
			// desc" with a down arrow, and a new column starts ascending with an up arrow.
			if(Admissions5.SystemFramework.Tools.IsNull(Session["Sortdryytlcj_ss"],"").ToString()==e.SortExpression)
			{//降序
				Session["Sortdryytlcj_ss"]=Session["Sortdryytlcj_ss"]+ " desc";
				for(i =0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortdryytlcj_ss"]=e.SortExpression;
				for(i =0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}
		/// <summary>
		/// Picks the reader from the last three characters of the name, upper-cased, so "score.xls"
		/// gives "XLS". The Access branch passes the full mapped file path, while the others pass
		/// the folder and the file name separately. If no branch matches, ds stays an empty DataSet
		/// and Tables[0] below fails.
		/// </summary>
		private bool DataImp()
		{
			
			string fileName=sFileName ;
			string nd=drpnd.SelectedValue;
			string fileExt=fileName.Substring(fileName.Length-3,3).ToUpper();
			string UploadPath=Server.MapPath(sUploadPath);
			string errMsg="";
			DataSet ds = new DataSet();
			if(fileExt=="MDB")
			{
				SystemFramework.DbFileMapDataSet accessds = new SystemFramework.DbFileMapDataSet(Server.MapPath(sUploadPath+fileName),fileName,SystemFramework.DbFileMapDataSet.TableType.Access);
				ds=accessds.Convert();
			}
			if(fileExt=="DBF")
			{
				SystemFramework.DbFileMapDataSet dbds = new SystemFramework.DbFileMapDataSet(UploadPath,fileName,SystemFramework.DbFileMapDataSet.TableType.Dbase);
				ds = dbds.Convert();
			}
			if(fileExt=="XLS")
			{
				SystemFramework.DbFileMapDataSet xlsds = new SystemFramework.DbFileMapDataSet(UploadPath,fileName,SystemFramework.DbFileMapDataSet.TableType.Excel);
				ds = xlsds.Convert();
			}
			if(fileExt=="XML")
			{
				SystemFramework.DbFileMapDataSet xlsds = new SystemFramework.DbFileMapDataSet(UploadPath,fileName,SystemFramework.DbFileMapDataSet.TableType.XmlFild);
				ds = xlsds.Convert();
			}
			
			// n counts rows from 1 so that error messages can name the offending row.
			int n=0;
			string sKsbh="";
			Comm comm = new Comm();
			try
			{
				// The year's existing scores are deleted first, so an import replaces rather than
				// adds. A failed delete is recorded and the inserts still run.
				comm.ExecuteSql("delete from zs_ss_yytlcj where nd='"+drpnd.SelectedValue.Replace("'","''")+"'");    
			}
			catch(System.Exception ex)
			{
				errMsg+=Admissions5.SystemFramework.Tools.StringToAlert(ex.Message);
			}
			string sql;
			// Columns are read by the names ksbh and cj; the first column feeds only the error
			// text, as sKsbh.
			foreach(DataRow dr in ds.Tables[0].Rows )
			{
				n++;
				sql="";
				//第0列
				sKsbh=dr[0].ToString();

				sql+="insert into zs_ss_yytlcj(nd,ksbh,cj)";
	 			sql+="  values('"+this.drpnd.SelectedValue.Replace("'","''")+"','"+dr["ksbh"].ToString().Trim().Replace("'","''")+"','"+dr["cj"].ToString().Trim().Replace("'","''")+"')";
				try
				{
					// Each row is inserted on its own. A failure is appended with its row number
					// and key, and the loop continues, so earlier rows stay inserted.
					comm.ExecuteSql(sql);      
				}
				catch(System.Exception ex)
				{
					errMsg+=Admissions5.SystemFramework.Tools.StringToAlert(ex.Message)+ " 错误在第"+n.ToString()+"行,关键字："+sKsbh+"'<br>";
				}
			}
			// Collected errors are raised as one exception that this page does not catch, so the
			// caller's BindData is skipped. Without errors the result is always true.
			if(errMsg.Length==0)
				this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			else
				throw new System.Exception(errMsg);
			return true;
		}
		/// <summary>
		/// The client may send a full path with either slash, so only the last segment is kept.
		/// Example: "C:\data\score.xls" becomes "score.xls". The folder ./uploadfiles/ followed by
		/// the current year is created when missing.
		/// </summary>
		private string UploadFile()
		{
			if(upFile.PostedFile.ContentLength>0)
			{
				string filename=upFile.PostedFile.FileName;
				string[] sPath=filename.Split("\\/".ToCharArray());
				filename=sPath[sPath.Length-1];
				int filesize =upFile.PostedFile.ContentLength;
				string conttype=upFile.PostedFile.ContentType;
				string UploadPath="./uploadfiles/"+DateTime.Now.ToString("yyyy")+"/";
				sUploadPath=UploadPath;
				if(System.IO.Directory.Exists(Server.MapPath(UploadPath))==false)
					System.IO.Directory.CreateDirectory(Server.MapPath(UploadPath));
				UploadPath=Server.MapPath(UploadPath);
				upFile.PostedFile.SaveAs(UploadPath+"/"+filename);
				return filename;
			}
			return "";
		}
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A zero length covers both no file chosen and an empty file.
			if (upFile.PostedFile.ContentLength==0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return;
			}
			string FileName=upFile.PostedFile.FileName;
			// A file name shorter than three characters makes Substring throw before the extension
			// check.
			string fileExt=FileName.Substring(FileName.Length-3,3).ToUpper();		
			if(fileExt!="DBF" & fileExt!="XLS" & fileExt!="MDB" & fileExt!="XML")
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return;
			}
			// UploadFile must run before DataImp, because it sets sFileName and sUploadPath, which
			// DataImp reads.
			sFileName=UploadFile();
			if(DataImp())
			BindData();
		}
	}
}
