/*
 * Lists the rows of zs_dsxx, filtered by major, tutor type and a search prefix, and pages the grid
 * through a page index kept in Session. It also deletes single rows, runs a stored procedure that
 * regroups tutors, and replaces the contents of zs_bs_dsxx from an uploaded Access, Excel, DBF or
 * XML file. Every handler that changes data or filters calls BindData again so the grid shows the
 * new state. UploadFile must run before DataImp, because it sets sFileName and sUploadPath, which
 * DataImp reads in the same request.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
using SystemFramework;

namespace Web.SystemManage
{
	/// <summary>
	/// 导师信息维护页面。
	/// </summary>
	public class TutorInfoPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		/// <summary>
		/// Relative upload folder. UploadFile sets it and DataImp reads it during the same postback
		/// only.
		/// </summary>
		protected string sUploadPath;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.DropDownList TutorTypeDropDown;
		protected System.Web.UI.WebControls.TextBox SearchTextBox;
		protected System.Web.UI.WebControls.Button FetchTutorsButton;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected string sFileName;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binds only on the first request. Rebinding the dropdowns on postback would reset the
			// user's filter choices before the click handlers read them.
			if (!this.Page.IsPostBack)
			{
				BindZy();	//绑定专业
				BindDslb(); //绑定导师类别
				BindData();
			}
		}
		#region 绑定导师信息列表
		private void BindData()
		{
			Comm cm=new Comm();
			string strSQL;
			strSQL="select a.dsbh,a.dsxm,case when a.dslb='1' then '博士导师' else '硕士导师' end dslb,";
			strSQL+="zymc=(select mc from py_zy where zydm=a.zydm) ";
			strSQL+="from zs_dsxx a ";
			strSQL+="where 1=1";
			// An empty value comes from the inserted "--请选择--" item and means no major filter.
			if(this.MajorDropDown.SelectedValue!="")
			{
				// Assumes six-character major codes. When the last two characters are "00" it
				// matches the whole group by the first four, so "081200" becomes
				// left(zydm,4)='0812'; any other code must match exactly.
				if(this.MajorDropDown.SelectedValue.Substring(4,2).ToString()=="00")
					strSQL+=" and left(a.zydm,4)='"+this.MajorDropDown.SelectedValue.Substring(0,4).ToString().Replace("'","''")+"'";
				else
					strSQL+=" and a.zydm='" + this.MajorDropDown.SelectedValue.Replace("'","''") + "'";
			}
			if(TutorTypeDropDown.SelectedValue!="")
				strSQL+=" and a.dslb='" + TutorTypeDropDown.SelectedValue.Replace("'","''") + "'";
			if (SearchTextBox.Text !="")
				strSQL+=" and (a.dsbh like '"+SearchTextBox.Text.Trim().Replace("'","''")+"'+'%' or a.dsxm like '"+SearchTextBox.Text.Trim().Replace("'","''")+"'+'%')";
			strSQL +=" order by a.dsbh";
			DataSet ds=cm.GetList(strSQL);
			dgData.PageSize=15;
			pager.PageSize = 15;	
			// The DataGrid pages the full DataView itself, so the pager is only told the total row
			// count and the same page size of 15.
			pager.RecordCount = ds.Tables[0].Rows.Count;
			pager.CurrentPageIndex = Int32.Parse(Tools.IsNull(Session["Pagedmwh_dsxx"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>"; 
			pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize.ToString() +"</b></font>条记录";
			// When no sort is stored, the empty expression leaves the SQL order by a.dsbh in
			// place.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortdmwh_dsxx"],"").ToString();
			dgData.CurrentPageIndex=Int32.Parse(Tools.IsNull(Session["Pagedmwh_dsxx"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			// DataBind throws if the stored page is past the end. For example, 31 rows give 3
			// pages; after one delete leaves 30 rows and 2 pages, index 2 is invalid and the catch
			// binds index 1 instead.
			try
			{				
				dgData.DataBind();				
			}		
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		#endregion

		#region 绑定专业
		private void BindZy()
		{
			Comm cm = new Comm();
			MajorDropDown.DataSource = cm .GetList("select zydm,zydm+' '+mc as mc from py_zy where zydm in(select distinct zydm from zs_dsxx) order by zydm");
			MajorDropDown.DataTextField="mc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			// The first item has an empty value, which BindData treats as no filter.
			MajorDropDown.Items.Insert(0,new System.Web.UI.WebControls.ListItem("--请选择--",""));
		}
		#endregion

		#region 绑定导师类别
		private void BindDslb()
		{
			TutorTypeDropDown.Items.Insert(0,new System.Web.UI.WebControls.ListItem("--请选择--",""));
			// The values match the dslb codes. BindData's SQL shows '1' as 博士导师 and any other
			// value as 硕士导师.
			TutorTypeDropDown.Items.Insert(1,new System.Web.UI.WebControls.ListItem("硕士导师","2"));
			TutorTypeDropDown.Items.Insert(2,new System.Web.UI.WebControls.ListItem("博士导师","1"));
		}
		#endregion

		#region 删除导师
		/// <summary>
		/// Takes the key from the row's lbldsbh label, deletes the row, then rebinds. Any
		/// exception, not only a reference conflict, shows the same alert.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				System.Web.UI.WebControls.Label lbldsbh=(System.Web.UI.WebControls.Label) e.Item.FindControl("lbldsbh");
				string strSQL="delete zs_dsxx where dsbh='"+lbldsbh.Text.Replace("'","''")+"'";
				Comm cm=new Comm();
				cm.ExecuteSql(strSQL);
				BindData();
			}
			catch
			{
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
			}
		}
		#endregion

		#region DataGrid1_ItemCreated
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver",   "javascript:this.bgColor='#CBD5FF';");   
				e.Item.Attributes.Add("onMouseOut",   "javascript:this.bgColor='#ffffff';");  
			}
			// Only data rows contain LinkButton1. If the user cancels the confirm, false is
			// returned and no postback happens.
			LinkButton btn = (LinkButton)e.Item.FindControl("LinkButton1"); 
			if(btn!=null)		//首先判断是否是数据行
				btn.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')"); //js确认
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.FetchTutorsButton.Click += new System.EventHandler(this.btnhqds_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region dgData_PageIndexChanged
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid and the pager write the same Session key, so BindData restores whichever
			// page was chosen last.
			Session["Pagedmwh_dsxx"] = e.NewPageIndex;
			BindData();
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			//定义返回刷新当前页面
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		#region pager_PageChanged
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagedmwh_dsxx"] = e.NewPageIndex;
			BindData();
		}
		#endregion

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void btnhqds_Click(object sender, System.EventArgs e)
		{
			//自动归拢导师
			Comm cm = new Comm();
			// Exceptions from the procedure propagate, and the success message is shown only when
			// it completes.
			cm.ExecuteStored("p_zs_dshq_proc");
			BindData();
			PageCtrl.ShowMessage(this,"成功！");
		}

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//导入数据
			if (upFile.PostedFile.ContentLength<=0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return;
			}
			else
			{
				// The type comes from the last three characters of the client file name,
				// upper-cased, so "list.xls" gives "XLS".
				string FileType=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
				if (FileType!="DBF" & FileType!="XLS" & FileType!="MDB" & FileType!="XML")
				{
					PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
					return;
				}
				else
				{
					// Saves the file first; a true result from DataImp triggers the rebind.
					sFileName=UploadFile();
					if (DataImp())
						BindData();
				}
			}

		}
		#region DataImp
		private bool DataImp()
		{
			string sFile=sFileName;
			string FileType=sFile.Substring(sFile.Length-3,3).ToUpper();
			string UploadPath=Server.MapPath(sUploadPath);
			DataSet ds = new DataSet();
			string strErr ="";
			if (FileType=="MDB")
			{
				// For Access, the full file path is passed. The other types pass the folder and
				// the file name separately.
				DbFileMapDataSet dbMap = new DbFileMapDataSet(Server.MapPath(sUploadPath+sFile),sFile,DbFileMapDataSet.TableType.Access);
				ds = dbMap.Convert();
			}
			if (FileType=="DBF")
			{
				DbFileMapDataSet dbMap = new DbFileMapDataSet(UploadPath,sFile,DbFileMapDataSet.TableType.Dbf);
				ds = dbMap.Convert();
			}
			if (FileType=="XLS")
			{
				DbFileMapDataSet dbMap = new DbFileMapDataSet(UploadPath,sFile,DbFileMapDataSet.TableType.Excel);
				ds = dbMap.Convert();
			}
			if (FileType=="XML")
			{
				DbFileMapDataSet dbMap = new DbFileMapDataSet(UploadPath,sFile,DbFileMapDataSet.TableType.XML);
				ds = dbMap.Convert();
			}
			int i=0;
			string k="";
			Comm comm = new Comm();
			// A missing required column ends the import before any transaction begins, and no rows
			// are touched.
			foreach(string col in new string[]{"yxsh","zydm","dsbh","dsxm","dssx"})
			{
				if(!ds.Tables[0].Columns.Contains(col))
				{
					PageCtrl.ShowMessage(this,"导入文件缺少字段："+col);
					return false;
				}
			}
			//删除与导入在同一事务中，有一行出错则全部回滚
			SqlTransaction trans=comm.GetTran();
			// Keeps the connection so it can be closed after the commit or rollback.
			SqlConnection conn=trans.Connection;
			try
			{
				// Clears the table inside the transaction. A failure here is recorded and forces a
				// rollback.
				comm.ExecuteSql(trans,CommandType.Text,"delete from zs_bs_dsxx");
			}
			catch(Exception ex)
			{
				strErr+=Tools.StringToAlert(ex.Message);
			}
			foreach (DataRow dr in ds.Tables[0].Rows)
			{
				// i is the 1-based data row number and k is the row's first column; both are only
				// used in error text.
				i++;
				string sql ="";				
				k=dr[0].ToString();
				sql+="insert into zs_bs_dsxx(yxsh,zydm,dsbh,dsxm,dssx) values('"+dr["yxsh"].ToString().Trim().Replace("'","''")+"',";
				sql+="'"+dr["zydm"].ToString().Trim().Replace("'","''")+"','"+dr["dsbh"].ToString().Trim().Replace("'","''")+"','"+dr["dsxm"].ToString().Trim().Replace("'","''")+"','"+dr["dssx"].ToString().Trim().Replace("'","''")+"')";

				try
				{
					// A failed insert is recorded and the loop continues, so every bad row is
					// reported in one message.
					comm.ExecuteSql(trans,CommandType.Text,sql);
				}
				catch(Exception  eMsg)
				{
					strErr+=Tools.StringToAlert(eMsg.Message)+" 错误在第"+i.ToString()+"行,关键字："+k+"'<br>";
				}
			}
			// Any recorded error rolls back everything, including the delete, so the table keeps
			// its old rows.
			if(strErr.Length==0)
				trans.Commit();
			else
				trans.Rollback();
			comm.CloseConnection(conn);
			if (strErr.Length ==0)
			{
				this.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");		
			}
			else
			{				
				PageCtrl.ShowMessage(this,strErr);
			}
			// Returns true even after a rollback, so the caller still rebinds.
			return true;
		}
		#endregion
		#region UploadFile
		//加载文件
		private string UploadFile()
		{
			string FileName;
			if (upFile.PostedFile.ContentLength>0)
			{
				// Splitting on backslashes and then passing the last part to GetFileName reduces
				// both Windows-style and slash-separated client paths to a bare name.
				FileName = upFile.PostedFile.FileName;
				string[] upfiles= FileName.Split(new char[]{'\\'});
				FileName =System.IO.Path.GetFileName(upfiles[upfiles.Length-1].Replace('/','\\'));
				// Rejects names that would point at the folder itself or its parent.
				if (FileName.Length==0 || FileName=="." || FileName=="..")
					throw new ArgumentException("FileName");
				int FileSize = upFile.PostedFile.ContentLength;
				string FileType = upFile.PostedFile.ContentType;
				// Files go into a folder named for the current year, which is created if missing.
				string Path="./uploadfiles/"+DateTime.Now.ToString("yyyy")+"/";
				sUploadPath=Path;
				if (!System.IO.Directory.Exists(Server.MapPath(Path)))
					System.IO.Directory.CreateDirectory(Server.MapPath(Path));
				Path=Server.MapPath(Path);
				upFile.PostedFile.SaveAs(Path+'/'+FileName);
				return FileName;	
			}
			else
			{
				// The caller already rejects empty uploads, so this branch is not reached from
				// Imagebutton1_Click.
				return "";
			}
			
		}

		#endregion
	}
}
