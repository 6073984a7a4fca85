/*
 * Code-behind for a page that loads two uploaded data files, exam subjects and specialty research
 * directions, into the staging tables zs_ss_kskmk and zs_ss_zyyjfx, then rebuilds several
 * catalogue tables from those staging tables for the year picked in drpnd. The upload button
 * validates both files, saves each one through UploadFile or UploadFile1, and then runs DataImp
 * and DataImp1 in that order. The upload helpers leave the folder and file name in instance
 * fields, and the import methods read them back within the same request. The generate button,
 * Button1_Click, only reads the staging tables, so it reflects whatever the last import left
 * there.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using Admissions5.Component;
using Admissions5.SystemFramework;
namespace Web.Admissions2
{
	/// <summary>
	/// SubjectImportPage 的摘要说明。高级专业目录导入的类
	/// </summary>
	public class SubjectImportPage : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.CheckBox chkyx;
		protected System.Web.UI.WebControls.CheckBox chkzy;
		protected System.Web.UI.WebControls.CheckBox chkyjfx;
		protected System.Web.UI.WebControls.CheckBox chkkskm;
		protected System.Web.UI.WebControls.CheckBox chkzyyjfx;
		protected System.Web.UI.WebControls.CheckBox chkkmkm;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile1;

		/// <summary>
		/// Handles the Load event of the Page control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void Page_Load(object sender, System.EventArgs e)
		{

			if (!Page.IsPostBack)
			{
				BindDrop();
			}


		}
		/// <summary>
		/// Binds the drop.
		/// </summary>
		private void BindDrop()
		{
			this.BindNd();
		}
		/// <summary>
		/// Binds the nd.
		/// </summary>
		private void BindNd()
		{
              Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
              // The year list is the union of distinct years from zs_sbm and zs_dwxx, sorted
              // newest first, so the latest year is the default selection. BindNd runs only on the
              // first load, because the list keeps its items and selection across postbacks.
              drpnd.DataSource = comm.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
             drpnd.DataTextField = "nd";
		    drpnd.DataValueField="nd";
		    drpnd.DataBind();
		}
		/// <summary>
		/// Handles the Click event of the cmdRefresh control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Sends a script that reloads the page by its own path, so the browser fetches the
			// page again instead of reposting it.
			Response.Write("<script>location.href='" +Request.CurrentExecutionFilePath + "'</script>");
		}
		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string value)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g.
			// O'Brien becomes O''Brien; null becomes an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}
		#region 数据导入
		/// <summary>
		/// The folders are set by UploadFile and UploadFile1 and read by DataImp and DataImp1, so
		/// an upload has to run before its import in the same request.
		/// </summary>
		protected string sUploadPath="";
		protected string sUploadPath1="";
		/// <summary>
		/// 数据导入
		/// </summary>
		/// <returns></returns>
		private bool DataImp()
		{
			// The type is taken from the last three characters of the name, upper-cased, e.g.
			// km.xls gives XLS; only MDB, DBF, XLS and XML fill ds.
			string fileExtend=sFileName.Substring(sFileName.Length-3,3).ToUpper(),filePath=Server.MapPath(sUploadPath);
			string tmpMess="" ;
			System.Data.DataSet ds = new DataSet();
			if(fileExtend=="MDB"){//如果是Access文件
				// An Access file is opened by its full mapped file path, while the other three
				// formats get the mapped folder and the file name separately.
				SystemFramework.DbFileMapDataSet mySet=new SystemFramework.DbFileMapDataSet(Server.MapPath(sUploadPath+sFileName),sFileName,SystemFramework.DbFileMapDataSet.TableType.Access);
				ds=mySet.Convert();//取出数据
			}
			if(fileExtend=="DBF"){//如果是dBase文件
				SystemFramework.DbFileMapDataSet mySet=new SystemFramework.DbFileMapDataSet(filePath,sFileName,SystemFramework.DbFileMapDataSet.TableType.dBase);
				ds=mySet.Convert();//取出数据
			}
			if(fileExtend=="XLS"){//如果是Excel文件
				SystemFramework.DbFileMapDataSet mySet=new SystemFramework.DbFileMapDataSet(filePath,sFileName,SystemFramework.DbFileMapDataSet.TableType.Excel);
				ds=mySet.Convert();//取出数据
			}
			if(fileExtend=="XML"){//如果是XML文件
				SystemFramework.DbFileMapDataSet mySet=new SystemFramework.DbFileMapDataSet(filePath,sFileName,SystemFramework.DbFileMapDataSet.TableType.Xml);
				ds=mySet.Convert();//取出数据
			}
			int li_Count=0;
			string refStr="";
			Admissions5.Component.Comm comm =new Admissions5.Component.Comm();//声明一个通用类
			try
			{
				// The staging table is emptied first, so each import replaces its whole content. A
				// failed delete is only added to the message, and the inserts still run.
				comm.ExecuteSql("delete from zs_ss_kskmk  ");
			}
			catch(Exception mye)
			{
				tmpMess+=Admissions5.SystemFramework.Tools.StringToAlert(mye.Message);
			}
			// Each row is inserted on its own, so one bad row does not stop the rest. Every value
			// is trimmed and quote-escaped, and the source must have columns with the names used
			// here.
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				li_Count++;//行计数
				string sql="";
				// The first column's value is kept only to identify the row in an error message.
				refStr=row[0].ToString();//取操作索引值
				sql=sql+"insert into zs_ss_kskmk(zyyjfxid,kskmzbh,kskmdm,kskmdmys,kskmmc,cksm) values('" + SqlText(row["zyyjfxid"].ToString().Trim()) + "','" + SqlText(row["kskmzbh"].ToString().Trim()) + "'," ;
			      sql=sql+ "'"+SqlText(row["kskmdm"].ToString().Trim()) + "','" + SqlText(row["kskmdmys"].ToString().Trim()) + "','" + SqlText(row["kskmmc"].ToString().Trim()) +"','" + SqlText(row["cksm"].ToString().Trim()) + "' )";				
				try
				{
				comm.ExecuteSql(sql);
				}
				catch(Exception me)
				{
					// li_Count counts from 1, so a failure on the third data row reports row 3
					// together with that row's first-column value.
					tmpMess+=Admissions5.SystemFramework.Tools.StringToAlert(me.Message)+" 错误在第"+li_Count.ToString()+"行,关键字："+refStr+"'<br>";
				}
			}
			// An empty message means the delete and every insert succeeded. Otherwise all
			// collected errors are shown together.
			if(tmpMess.Length==0)
				Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			else
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,tmpMess);
			// Returns true in every case, and the caller does not read the result.
			return true;
		}
		/// <summary>
		/// 数据导入
		/// </summary>
		/// <returns></returns>
		private bool DataImp1()
		{

			// Same steps as DataImp, but it takes the second upload (sFileName1, sUploadPath1) and
			// fills zs_ss_zyyjfx.
			string fileExtend=sFileName1.Substring(sFileName1.Length-3,3).ToUpper(),filePath=Server.MapPath(sUploadPath1);
			string tmpMess="" ;
			System.Data.DataSet ds = new DataSet();
			if(fileExtend=="MDB"){//如果是Access文件
				SystemFramework.DbFileMapDataSet mySet=new SystemFramework.DbFileMapDataSet(Server.MapPath(sUploadPath1+sFileName1),sFileName1,SystemFramework.DbFileMapDataSet.TableType.Access);
				ds=mySet.Convert();//取出数据
			}
			if(fileExtend=="DBF"){//如果是dBase文件
				SystemFramework.DbFileMapDataSet mySet=new SystemFramework.DbFileMapDataSet(filePath,sFileName1,SystemFramework.DbFileMapDataSet.TableType.dBase);
				ds=mySet.Convert();//取出数据
			}
			if(fileExtend=="XLS"){//如果是Excel文件
				SystemFramework.DbFileMapDataSet mySet=new SystemFramework.DbFileMapDataSet(filePath,sFileName1,SystemFramework.DbFileMapDataSet.TableType.Excel);
				ds=mySet.Convert();//取出数据
			}
			if(fileExtend=="XML"){//如果是XML文件
				SystemFramework.DbFileMapDataSet mySet=new SystemFramework.DbFileMapDataSet(filePath,sFileName1,SystemFramework.DbFileMapDataSet.TableType.Xml);
				ds=mySet.Convert();//取出数据
			}
			int li_Count=0;
			string refStr="";
			Admissions5.Component.Comm comm =new Admissions5.Component.Comm();//声明一个通用类
			try
			{
				// The whole research-direction staging table is replaced here too. Button1_Click
				// later derives the department, specialty and direction catalogues from it.
				comm.ExecuteSql("delete from zs_ss_zyyjfx ");
			}
			catch(Exception mye)
			{
				tmpMess+=Admissions5.SystemFramework.Tools.StringToAlert(mye.Message);
			}
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				li_Count++;//行计数
				string sql="";
				refStr=row[0].ToString();//取操作索引值
				sql=sql+"insert into zs_ss_zyyjfx(id,dwdm,ksfsdm,yxsdm,yxsmc,zydm,zybz,yjfxdm,yjfxmc,zdjs,nzsrs,zymc) values('" + SqlText(row["id"].ToString().Trim()) + "','" + SqlText(row["dwdm"].ToString().Trim()) + "'," ;
				// Twelve columns are copied as quoted strings, numeric-looking ones such as zdjs
				// and nzsrs included, so any conversion is left to the database.
				sql=sql+ "'"+SqlText(row["ksfsdm"].ToString().Trim()) + "','" + SqlText(row["yxsdm"].ToString().Trim()) + "','" + SqlText(row["yxsmc"].ToString().Trim()) +"','" + SqlText(row["zydm"].ToString().Trim()) + "','"+SqlText(row["zybz"].ToString().Trim())+"','" + SqlText(row["yjfxdm"].ToString().Trim())+"','"+ SqlText(row["yjfxmc"].ToString().Trim())+"','"+SqlText(row["zdjs"].ToString().Trim())+"','"+SqlText(row["nzsrs"].ToString().Trim())+"','"+SqlText(row["zymc"].ToString().Trim())+"')";
				try
				{
				comm.ExecuteSql(sql);
				}
				catch(Exception me)
				{
					tmpMess+=Admissions5.SystemFramework.Tools.StringToAlert(me.Message)+" 错误在第"+li_Count.ToString()+"行,关键字："+refStr+"'<br>";
				}
			}
			if(tmpMess.Length==0)
				Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			else
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,tmpMess);
			return true;
	}
		#endregion 数据导入
		#region 上传
		/// <summary>
		/// 上传文件
		/// </summary>
		/// <returns></returns>
		private string UploadFile()
		{
			// An empty upload returns an empty name and writes nothing.
			if(upFile.PostedFile.ContentLength>0)
			{
				string fileName=upFile.PostedFile.FileName;
				// The name is split on both slash kinds and only the last part is kept, so a full
				// client path like C:\data\km.xls is reduced to km.xls.
				string[] filePath=fileName.Split('\\', '/');
				fileName=filePath[filePath.Length-1];
				
				// Subject files always go to this fixed folder under their own name, so a later
				// upload with the same name uses the same path.
				string tmpPath="./uploadfiles/10681a/";
				// The folder is stored before it is mapped, because DataImp maps it again itself.
				sUploadPath=tmpPath;
				if (!System.IO.Directory.Exists(Server.MapPath(tmpPath)))//查看目录是否存在
					System.IO.Directory.CreateDirectory(Server.MapPath(tmpPath));
				tmpPath=Server.MapPath(tmpPath);
				upFile.PostedFile.SaveAs(tmpPath+"/"+fileName);
				return fileName;
			}
			else
				return "";
		}
		/// <summary>
		/// Same as UploadFile, but for the research-direction input, with its own folder, stored in
		/// sUploadPath1.
		/// </summary>
		private string UploadFile1()
		{
			if(upFile1.PostedFile.ContentLength>0)
			{
				string fileName=upFile1.PostedFile.FileName;
				string[] filePath=fileName.Split('\\', '/');
				fileName=filePath[filePath.Length-1];
				
				string tmpPath="./uploadfiles/10681b/";
				sUploadPath1=tmpPath;
				if (!System.IO.Directory.Exists(Server.MapPath(tmpPath)))//查看目录是否存在
					System.IO.Directory.CreateDirectory(Server.MapPath(tmpPath));
				tmpPath=Server.MapPath(tmpPath);
				upFile1.PostedFile.SaveAs(tmpPath+"/"+fileName);
				return fileName;
			}
			else
				return "";
		}
		#endregion 上传
		/// <summary>
		/// File names passed from the upload helpers to the import methods. They are only set
		/// during the click that uses them.
		/// </summary>
		protected string sFileName="";
		protected string sFileName1="";
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Both files are checked before any import, so a missing or wrongly typed second file
			// stops the request before either staging table is touched. The first file may already
			// be saved by then.
			if (upFile.PostedFile.ContentLength<=0){
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择上传的考试科目数据文件!");
				return;
			}
			// The condition holds only when the last three characters match none of the four
			// accepted types, e.g. km.txt is rejected and km.Xls is accepted.
			if (upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper()!="DBF" & upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper()!="XLS" & upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper()!="MDB" & upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper()!="XML" )
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML考试科目文件!");
				return;
			}
			sFileName=this.UploadFile();

			if (upFile1.PostedFile.ContentLength<=0){
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择上传的专业研究方向数据文件!");
				return;
			}
			if (upFile1.PostedFile.FileName.Substring(upFile1.PostedFile.FileName.Length-3,3).ToUpper()!="DBF" & upFile1.PostedFile.FileName.Substring(upFile1.PostedFile.FileName.Length-3,3).ToUpper()!="XLS" & upFile1.PostedFile.FileName.Substring(upFile1.PostedFile.FileName.Length-3,3).ToUpper()!="MDB" & upFile1.PostedFile.FileName.Substring(upFile1.PostedFile.FileName.Length-3,3).ToUpper()!="XML" )
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML专业研究方向文件!");
				return;
			}
			sFileName1=this.UploadFile1();
			// Subjects are imported first and research directions second. Each shows its own
			// success or error message.
			this.DataImp();
			this.DataImp1();
			
		}



		protected void LinkButton6_Click(object sender, System.EventArgs e)
		{
			// Walks up from the link to its grid cell and then to its DataGridItem. This relies on
			// the link sitting directly inside a cell of a grid row that also holds the lblkskmdm
			// label.
			LinkButton thisbtn=(LinkButton)sender;
			TableCell thiscell=(TableCell)thisbtn.Parent;
			DataGridItem thisrow=(DataGridItem)thiscell.Parent;
			Label thislb=(Label)thisrow.FindControl("lblkskmdm");
			// The code is URL-encoded, and apostrophes become %27 so the value cannot end the
			// single-quoted string in the script.
			string scrpt="<script>window.open('yxkmView.aspx?kmdm="+HttpUtility.UrlEncode(thislb.Text).Replace("'","%27")+"');</script>";
			this.Response.Write(scrpt);
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load and Click handlers are
			// attached before those events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Each ticked box runs its own delete-then-insert batch against the staging tables;
		/// chkzyyjfx is not read here.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			//院校代码
			string strsql="";
			if(this.chkyx.Checked){
                // Departments are replaced only for the chosen year: that year's rows are deleted,
                // and the distinct departments in zs_ss_zyyjfx are inserted with the year.
                strsql = strsql + " delete from zs_ss_yxsh where nd='" + SqlText(drpnd.SelectedValue) + "' ";
                strsql = strsql  + " insert into zs_ss_Yxsh(yxsh,yxmc,nd) select  distinct yxsdm,yxsmc,'" + SqlText(drpnd.SelectedValue) + "'  from zs_ss_zyyjfx";
				
				Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
				comm.ExecuteSql(strsql);
			}
			
			//   专业代码
			if(this.chkzy.Checked){
                // Specialties are also replaced per year, taking distinct department, specialty
                // code and name from the research-direction staging table.
                strsql = " delete from zs_ss_zydm where nd='" + SqlText(drpnd.SelectedValue) + "' ";
				strsql = strsql  + " insert into zs_ss_zydm(yxsh,zydm,zymc,nd) select  distinct yxsdm,zydm,zymc,'" +SqlText(drpnd.SelectedValue) + "'  from zs_ss_zyyjfx";
				
				Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
				comm.ExecuteSql(strsql);

			}
			
			//研究方向
			if(this.chkyjfx.Checked){
				// Research directions have no year column, so the whole table is cleared and
				// rebuilt.
				strsql=" delete from zs_ss_yjfx ";
				strsql=strsql   +  " insert into zs_ss_yjfx(yxsh,zydm,yjfxm,yjfxmc) select  distinct yxsdm,zydm,yjfxdm,yjfxmc  from zs_ss_zyyjfx";
				Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
				comm.ExecuteSql(strsql);
			}
			if(this.chkkskm.Checked){
                strsql = " delete from zs_ss_kskm where nd='" + SqlText(drpnd.SelectedValue) + "' ";
                // Subjects get a fixed score of 150 and empty flags. Codes ending in a hyphen and
                // codes listed in zs_ss_tkkm for the same year are left out.
                strsql = strsql + " insert into zs_ss_kskm(nd,kskmdm,dydm,kskmmc,mfz,xzbj,dkbj) select distinct '" + SqlText(drpnd.SelectedValue) + "',kskmdm,kskmdmys,kskmmc,'150','','' "
                        + "  from zs_ss_kskmk where kskmdm not like '%-' and  kskmdm not in (select kskmdm from zs_ss_tkkm where nd='" + SqlText(drpnd.SelectedValue) + "')";
				Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
				comm.ExecuteSql(strsql);
			}
			if(this.chkkmkm.Checked){
				strsql=" delete from zsml_ss_kmdzb ";
				// The department code is cut from zyyjfxid as the three characters from position
				// 8, e.g. ABCDEFGHIJK gives HIJ; kmlb and tjbj are always set to 1.
				strsql=strsql + " insert into zsml_ss_kmdzb(zyyjfxid,yxsh,kskmzbh,kskmdm,kmlb,tjbj) select zyyjfxid,substring(zyyjfxid,8,3),kskmzbh,kskmdm,'1','1'  from zs_ss_kskmk";
				Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
				comm.ExecuteSql(strsql);
			}




			// The success message is shown even when no box was ticked.
			Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"生成成功!");
		}
	}
}
