/*
 * Lists the subject rows stored in zs_ss_yxcskm, filtered by the year and faculty dropdowns, and
 * lets a user delete a row or replace a whole year's rows from an uploaded MDB, DBF, XLS or XML
 * file. On first load the year list is filled before the faculty list, because the faculty query
 * reads the selected year; the grid is bound after both. The grid's page index lives in
 * Session["Fskmwhpage"], so it carries across postbacks and filter changes. An import runs in this
 * order: the extension is checked, UploadFile saves the file and sets sUploadPath, its returned
 * name goes into sFileName, and DataImp reads both.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer; 
using Admissions5.Component;
using Admissions5.SystemFramework;
namespace Web.Admissions2
{
	public class CourseSubjectPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.DropDownList DropYear;
		protected  string sUploadPath;
		protected System.Web.UI.WebControls.DropDownList DropFaculty;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox TxtCourseName;
		protected System.Web.UI.WebControls.TextBox TxtCourseCode;
		protected System.Web.UI.WebControls.Button btnSave;
		protected  string sFileName;

	
		private void Page_Load(object sender, System.EventArgs e)
		{       
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, so O'Neil
		/// becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			if(value==null)
				return "";
			return value.Replace("'","''");
		}
	
		private void  BindDrop()
		{
			BindNd();
			BindYx();
		}
		/// <summary>
		/// The union merges years from two tables and drops duplicates, newest first, so the latest
		/// year is the default selection.
		/// </summary>
		private void  BindNd()
		{
			Comm comm=new Comm();
			string sql="select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
			DropYear.DataSource=comm.GetList(sql).Tables[0].DefaultView;
			DropYear.DataTextField="nd";
			DropYear.DataValueField="nd";
			DropYear.DataBind();
		}
		/// <summary>
		/// Reads Session["Zsgl_LoginUserYx"] with ToString, so the key must be set. A non-empty
		/// value limits the list to faculties matching it through LIKE; an empty one lists every
		/// faculty for the year.
		/// </summary>
		private void  BindYx()
		{
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				DropFaculty.DataSource=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlText(DropYear.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				DropFaculty.DataTextField="yxmc";
				DropFaculty.DataValueField="yxsh";
				DropFaculty.DataBind();
			}	
			else
			{
				DropFaculty.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlText(DropYear.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				DropFaculty.DataTextField="yxmc";
				DropFaculty.DataValueField="yxsh";
				DropFaculty.DataBind();
			}
            // The prompt item has an empty value, which BindData reads as "no faculty filter".
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                DropFaculty.Items.Insert(0, new ListItem("--请选择--", ""));
		}

		/// <summary>
		/// Adds a filter only for a non-empty year or faculty. The mtyxmc subquery looks up the
		/// name for mtyx in py_xs. The count label shows all matching rows, not just the current
		/// page.
		/// </summary>
		private void  BindData()
		{
			Comm comm=new Comm();
			
			string sql="select kmdm,kmmc,mfz,";
			sql+="mtyx,mtyxmc=(select xsmc from py_xs where xsbh=mtyx) from zs_ss_yxcskm  where 1=1";
			if(DropYear.SelectedValue!="")
				sql=sql+" and nd='"+SqlText(DropYear.SelectedValue)+"'";
			if(DropFaculty.SelectedValue!="")
				sql=sql+" and yxsh='"+SqlText(DropFaculty.SelectedValue)+"'";
			DataView dataView=comm.GetList(sql).Tables[0].DefaultView;
			lblNum.Text="信息共有：("+dataView.Table.Rows.Count+")条";

			// Restores the saved page index, or 0 when none is stored.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Fskmwhpage"],"0").ToString());
			dgData.DataSource=dataView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the saved index is past the end of the new data, binding throws and the grid
				// moves to the last page; a saved index of 5 with 3 pages becomes 2.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		/// <summary>
		/// Needs a faculty to be selected. The row is found by the subject code in the row's lbldm
		/// label, together with the current year and faculty.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(DropFaculty.SelectedValue=="")
				PageCtrl.ShowMessage(this,"请选择院系！");
			else
			{
				Label lblCode=(Label)e.Item.FindControl("lbldm");
				Label lblkmlb=(Label)e.Item.FindControl("lblkmlb1");

				string sql="delete zs_ss_yxcskm where kmdm='"+SqlText(lblCode.Text)+"' and nd='"+SqlText(DropYear.SelectedValue)+"' and yxsh='"+SqlText(DropFaculty.SelectedValue)+"'";
				
				Admissions5.Component.Comm comm=new Comm();
				comm.ExecuteSql(sql);
				BindData();
			}
       
		}


		
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex> -1)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			
			LinkButton linkButton=(LinkButton)e.Item.FindControl("LinkButton1");
			if(linkButton!=null)
				linkButton.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so every handler, Page_Load included, is
		/// attached before the Load event fires.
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
			this.DropYear.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.DropFaculty.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Saving the index in session lets BindData and later postbacks reuse it.
			Session["Fskmwhpage"]=e.NewPageIndex;
			BindData();
		}

	
		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
	
		/// <summary>
		/// Only the faculty list is rebuilt here; the grid is not rebound.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
		}
		#region 导入部分
		/// <summary>
		/// Takes the type from the last three characters of the name, so "data.xls" gives "XLS".
		/// MDB gets the full path, while the other types get the folder and name separately. It
		/// returns false only when a required column is missing, which skips the grid refresh.
		/// After a rollback it still returns true.
		/// </summary>
		private bool DataImp()
		{
			string fileName=sFileName;
			string fileType=fileName.Substring(fileName.Length-3,3).ToUpper();
			string path=Server.MapPath(sUploadPath);
			string strMessage="";
			DataSet DatasourceTable=new DataSet();
			if(fileType=="MDB")
			{				
				SystemFramework.DbFileMapDataSet dbFile=new SystemFramework.DbFileMapDataSet(path+fileName,fileName,SystemFramework.DbFileMapDataSet.TableType.ACCESS);
				DatasourceTable=dbFile.Convert();
			}
			if(fileType=="DBF")
			{					
				SystemFramework.DbFileMapDataSet dbFile=new SystemFramework.DbFileMapDataSet(path,fileName,SystemFramework.DbFileMapDataSet.TableType.DBF);
				DatasourceTable=dbFile.Convert();
			}
			if(fileType=="XLS")
			{					
				SystemFramework.DbFileMapDataSet excelFile=new SystemFramework.DbFileMapDataSet(path,fileName,SystemFramework.DbFileMapDataSet.TableType.EXCEL);
				DatasourceTable=excelFile.Convert();
			}
			if(fileType=="XML")
			{
				SystemFramework.DbFileMapDataSet xmlFile=new SystemFramework.DbFileMapDataSet(path,fileName,SystemFramework.DbFileMapDataSet.TableType.XML);
				DatasourceTable=xmlFile.Convert();
			}
			int k=0;
			string temp="";
			Comm comm=new Comm();
			// Checks only the first table of the converted data set.
			foreach(string col in new string[]{"syyx","kskmdm","kskmmc","mtyx"})
			{
				if(!DatasourceTable.Tables[0].Columns.Contains(col))
				{
					PageCtrl.ShowMessage(this,"导入文件缺少字段："+col);
					return false;
				}
			}
			//删除与导入在同一事务中，有一行出错则全部回滚
			SqlTransaction trans=comm.GetTran();
			SqlConnection conn=trans.Connection;
			try
			{
				// Clears the selected year for every faculty, not only the selected one, before
				// the inserts.
				comm.ExecuteSql(trans,CommandType.Text,"delete from zs_ss_yxcskm where nd='"+SqlText(DropYear.SelectedValue)+"'");
			}
			catch(Exception ex)
			{
				strMessage+=Tools.StringToAlert(ex.Message);
			}
			foreach(DataRow dr in DatasourceTable.Tables[0].Rows)
			{
				k++;
				string s="";
				temp=dr[0].ToString();
				// Each row is inserted under the selected year with mfz fixed at 150. k counts
				// rows from 1, and temp holds the first column's value for error messages.
				s=s+"insert into zs_ss_yxcskm(nd,yxsh,kmdm,kmmc,mfz,mtyx) values('"+SqlText(DropYear.SelectedValue)+"','"+SqlText(dr["syyx"].ToString().Trim())+"',";
				s=s+"'"+SqlText(dr["kskmdm"].ToString().Trim())+"',";
				s=s+"'"+SqlText(dr["kskmmc"].ToString().Trim())+"','150','"+SqlText(dr["mtyx"].ToString().Trim())+"')";
				try
				{
					comm.ExecuteSql(trans,CommandType.Text,s);
				}
				catch(Exception ex)
				{
					// Failures are collected instead of stopping the loop, so a single message can
					// report every bad row.
					strMessage=strMessage+(Tools.StringToAlert(ex.Message)+" 错误在第"+k+"行,关键字："+temp)+"'<br>";
				}
			}
			// Any error, in the delete or in an insert, rolls back the delete and all inserts
			// together.
			if(strMessage.Length==0)
				trans.Commit();
			else
				trans.Rollback();
			comm.CloseConnection(conn);
			if(strMessage.Length==0)
				RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			else
				PageCtrl.ShowMessage(this,strMessage);
			return true;
		}
		//处理上传文件
		private string UploadFile()
		{
			// The upload is saved only when its content is non-empty. The client's folder part is
			// cut from the name, and the file goes under ./uploadfiles/<current year>/, which is
			// created if it does not exist. sUploadPath is set here for DataImp.
			if(upFile.PostedFile.ContentLength>0)
			{
				string fileName=upFile.PostedFile.FileName;
				fileName=fileName.Split('\\')[fileName.Split('\\').Length-1];
				fileName=System.IO.Path.GetFileName(fileName);
				int fileSize=upFile.PostedFile.ContentLength;
				string fileType=upFile.PostedFile.ContentType;
				string savePath="./uploadfiles/"+DateTime.Now.ToString("yyyy")+"/";
				sUploadPath=savePath;
				if(!System.IO.Directory.Exists(Server.MapPath(savePath)))
					System.IO.Directory.CreateDirectory(Server.MapPath(savePath));
				savePath=Server.MapPath(savePath);
				upFile.PostedFile.SaveAs(savePath+"/"+fileName);
				return fileName; 
			}
			return "";
		}

		#endregion

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(upFile.PostedFile.ContentLength>0)
			{
				// Checks the extension of the posted name before anything is saved; an empty
				// upload gets its own message.
				string tp=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
				if(tp!="DBF" && tp!="XLS" && tp!="MDB" && tp!="XML")
				{
					PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
					return;
				}
				else
				{
					sFileName=UploadFile();
					if(DataImp())
						BindData();
				}
			}
			else
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return;
			}
		}
	}

}
