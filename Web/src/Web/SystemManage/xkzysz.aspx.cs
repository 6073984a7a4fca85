/*
 * Lists, filters, edits and bulk-imports rows of the zs_zyk table in a paged grid. Three cascading
 * drop-downs narrow the grid query and also each other. The CategoryList value filters
 * DisciplineList by the first two characters of yjxkdm, and the DisciplineList value filters
 * MajorList by the first four characters of zydm. Grid commands build SQL text, run it through
 * Comm and then call BindData again. BindData reads the page number and sort order from Session,
 * so the DataGrid and the AspNetPager stay on the same page. An upload saves a file under a year
 * folder, and DataImp then replaces the whole table with the file's rows in one transaction.
 */
namespace Web.SystemManage
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.IO;
    using Admissions5.SystemFramework;


	public class MajorSettingPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		/// <summary>
		/// Set by UploadFile and read by DataImp in the same request to find the saved file.
		/// </summary>
		protected string  sUploadPath;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList CategoryList;
		protected System.Web.UI.WebControls.DropDownList DisciplineList;
		protected System.Web.UI.WebControls.DropDownList MajorList;
		/// <summary>
		/// File name without its client path, as returned by UploadFile.
		/// </summary>
		protected string  sFileName;


		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{	
				// Order matters: each later list filters on the SelectedValue of the list bound
				// just before it, which on first load is the empty placeholder value.
				BindMl();
				BindYjxk();
				BindZy();
				BindData();
			}
		}

		/// <summary>
		/// Doubles single quotes so the value stays inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlStr(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		/// <summary>
		/// Runs the filtered query, sets up both pagers from the total row count and binds the
		/// chosen page of rows to the grid.
		/// </summary>
		private void BindData()
		{
			// "1=1" lets each filter be appended with " and ..." whether or not an earlier one was
			// added; an empty SelectedValue means the placeholder is chosen, so that filter is
			// skipped.
			string strSQL="select * from zs_zyk where 1=1";
			if (CategoryList.SelectedValue!="")
				strSQL+=" and mldm='"+SqlStr(CategoryList.SelectedValue)+"'";
			if (DisciplineList.SelectedValue!="")
				strSQL+=" and yjxkdm='"+SqlStr(DisciplineList.SelectedValue)+"'";
			if (MajorList.SelectedValue!="")
				strSQL+=" and zydm='"+SqlStr(MajorList.SelectedValue)+"'";
			strSQL+=" order by zydm";
			Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
			DataSet ds=comm.GetList(strSQL);
             
			dgData.PageSize=15;
			pager.PageSize=dgData.PageSize;
			// The AspNetPager derives its page count from this, e.g. 40 rows at 15 per page give 3
			// pages.
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// Session holds a 1-based page number; when it is missing, the first page is used.
			pager.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagexkzysz"],"1").ToString());
			pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数："+"<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页："+"<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// An empty sort string keeps the query's zydm order.
			ds.Tables[0].DefaultView.Sort =Admissions5.SystemFramework.Tools.IsNull(Session["Sortxkzysz"],"").ToString();
            
			// The DataGrid is 0-based, so the stored page 3 becomes index 2.
			dgData.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagexkzysz"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page is out of range, e.g. after a filter shrinks the result,
				// binding throws and the grid drops to the last page it reports.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}




		private void BindMl()
		{
			// Distinct pairs give one item per mldm/mlmc combination; a placeholder with an empty
			// value is added first so "no filter" can be chosen.
			CategoryList.DataSource=new Admissions5.Component.Comm().GetList("select distinct mldm,mlmc from zs_zyk");
			CategoryList.DataTextField="mlmc";
			CategoryList.DataValueField="mldm";
			CategoryList.DataBind();
			CategoryList.Items.Insert(0,new ListItem("--请选择--",""));
		}


		private void BindYjxk()
		{
			// Only disciplines whose yjxkdm starts with the two-character category value are
			// listed.
			DisciplineList.DataSource=new Admissions5.Component.Comm().GetList("select distinct yjxkmc,yjxkdm from zs_zyk where left(yjxkdm,2)='"+SqlStr(CategoryList.SelectedValue)+"'");
			DisciplineList.DataTextField="yjxkmc";
			DisciplineList.DataValueField="yjxkdm";
			DisciplineList.DataBind();
			DisciplineList.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindZy()
		{
			// Only majors whose zydm starts with the four-character discipline value are listed.
			MajorList.DataSource=new Admissions5.Component.Comm().GetList("select distinct zymc,zydm from zs_zyk where left(zydm,4)='"+SqlStr(DisciplineList.SelectedValue)+"'");
			MajorList.DataTextField="zymc";
			MajorList.DataValueField="zydm";
			MajorList.DataBind();
			MajorList.Items.Insert(0,new ListItem("--请选择--",""));
		}


		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}

		/// <summary>
		/// Saves either an edited row or a new row. The mode is chosen by whether a grid row is in
		/// edit mode, and each mode reads differently named text boxes.
		/// </summary>
		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			TextBox txtzydm,txtzydm1,txtzymc,txtyzydm,txtyjxkdm,txtyjxkmc,txtmldm,txtmlmc;
			if (dgData.EditItemIndex>=0)
			{
				// Guards against an event index that no longer matches the rows that are bound.
				if((e.Item.ItemIndex >= dgData.Items.Count) || (e.Item.ItemIndex <0))
					return;
				txtzydm=(TextBox)e.Item.FindControl("txtzydm1");
				// The second code box holds the row's existing zydm, which the update's WHERE
				// clause uses to find the row even if the code itself was changed.
				txtzydm1=(TextBox)e.Item.FindControl("txtzydm11");
				txtzymc=(TextBox)e.Item.FindControl("txtzymc1");
				txtyzydm=(TextBox)e.Item.FindControl("txtyzydm1");
				txtyjxkdm=(TextBox)e.Item.FindControl("txtyjxkdm1");
				txtyjxkmc=(TextBox)e.Item.FindControl("txtyjxkmc1");
				txtmldm=(TextBox)e.Item.FindControl("txtmldm1");
				txtmlmc=(TextBox)e.Item.FindControl("txtmlmc1");
			}
			else
			{
				// With no row in edit mode, the values come from text boxes without the "1"
				// suffix, used for adding a new row.
				txtzydm=(TextBox)e.Item.FindControl("txtzydm");
				txtzydm1=(TextBox)e.Item.FindControl("txtzydm12");
				txtzymc=(TextBox)e.Item.FindControl("txtzymc");
				txtyzydm=(TextBox)e.Item.FindControl("txtyzydm");
				txtyjxkdm=(TextBox)e.Item.FindControl("txtyjxkdm");
				txtyjxkmc=(TextBox)e.Item.FindControl("txtyjxkmc");
				txtmldm=(TextBox)e.Item.FindControl("txtmldm");
				txtmlmc=(TextBox)e.Item.FindControl("txtmlmc");
			}
			// Code and name are required; the other fields may be empty.
			if(txtzydm.Text=="")
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"专业代码不可为空!");
				return;
			}
			else if(txtzymc.Text=="")
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"专业名称不可为空!");
				return;
			}
			try
			{
				string wheresql;
				if (dgData.EditItemIndex>=0)
				{
					wheresql = "update zs_zyk set "+
						"zydm='"+SqlStr(txtzydm.Text)+"',"+
						"zymc='"+SqlStr(txtzymc.Text)+"',"+
						"yzydm='"+SqlStr(txtyzydm.Text)+"',"+
						"yjxkdm='"+SqlStr(txtyjxkdm.Text)+"'"+
						",yjxkmc='"+SqlStr(txtyjxkmc.Text)+"',"+
						"mldm='"+SqlStr(txtmldm.Text)+"',"+
						"mlmc='"+SqlStr(txtmlmc.Text)+"' where zydm='"+SqlStr(txtzydm1.Text)+"' ";
					new Admissions5.Component.Comm().ExecuteSql(wheresql);
				}
				else
				{
					// Rejects the insert if the value in the second code box already exists in the
					// table.
					DataTable dt=new Admissions5.Component.Comm().GetList("SELECT zydm FROM zs_zyk Where zydm='"+SqlStr(txtzydm1.Text)+"'").Tables[0];
					if(dt.Rows.Count>0)
					{
						Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"代码不可重复，请确定后输入!");
						return;
					}
                     
					wheresql="Insert into zs_zyk(zydm,zymc,yzydm,yjxkdm,yjxkmc,mldm,mlmc)";
					wheresql=wheresql+" values ('"+SqlStr(txtzydm.Text)+"','"+SqlStr(txtzymc.Text)+"','"+SqlStr(txtyzydm.Text)+"'"+
						",'"+SqlStr(txtyjxkdm.Text)+"','"+SqlStr(txtyjxkmc.Text)+"','"+SqlStr(txtmldm.Text)+"','"+SqlStr(txtmlmc.Text)+"')";
					new Admissions5.Component.Comm().ExecuteSql(wheresql);
				}
			}
			catch
			{
				// Any database failure is reported with this one message, and the return keeps the
				// row in edit mode.
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"代码已被引用，不可以修改！");
				return;
			}
			dgData.EditItemIndex=-1;
			BindData();
		}

		/// <summary>
		/// Deletes by the zydm shown in the row's label; if the statement fails, a script alert is
		/// written to the response instead.
		/// </summary>
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			try
			{
				Label lblzydm=(Label)e.Item.FindControl("lblzydm");
				string sql="delete zs_zyk where zydm='"+SqlStr(lblzydm.Text)+"'";
				new Admissions5.Component.Comm().ExecuteSql(sql);
				BindData();
			}
			catch
			{
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
			}
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover highlight.
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton l=(LinkButton)e.Item.FindControl("LinkButton1");
			// The browser asks for confirmation, and cancelling stops the delete postback.
			if (l!=null)
				l.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			
			// Handlers are wired here, before the base OnInit, so they are attached before Load
			// and the postback events fire.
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
			this.CategoryList.SelectedIndexChanged+=new System.EventHandler(this.CategoryList_SelectedIndexChanged);
			this.DisciplineList.SelectedIndexChanged+=new System.EventHandler(this.DisciplineList_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged +=new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The DataGrid reports a 0-based index, so one is added to match the 1-based value the
			// AspNetPager stores.
			Session["Pagexkzysz"] = e.NewPageIndex+1;
            BindData();
		}


		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The client-side redirect makes a fresh GET, so Page_Load rebinds all the lists; the
			// stored page and sort remain in Session.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		/// <summary>
		/// Returns false only when a required column is missing; import errors are shown as a
		/// message but still return true.
		/// </summary>
		private bool DataImp()
		{
			string fname=sFileName;
			// The type is taken from the last three characters, e.g. "data.xls" gives "XLS".
			string ext=fname.Substring(fname.Length-3,3).ToUpper();
			string sUploadLocationPath=Server.MapPath(this.sUploadPath);
			//执行读取导入,支持ACCESS/EXCEL/DBF/XML文件格式
			string strErr="";
			DataSet ds=new DataSet();
			if(ext=="MDB")
			{
				// For Access, the full file path is passed; the other formats pass the folder and
				// the file name separately.
				SystemFramework.DbFileMapDataSet dbfilemap=new SystemFramework.DbFileMapDataSet(sUploadLocationPath+fname,fname,SystemFramework.DbFileMapDataSet.TableType.Access);
				ds=dbfilemap.Convert();
			}

			if(ext=="DBF")
			{
				SystemFramework.DbFileMapDataSet dbfilemap=new SystemFramework.DbFileMapDataSet(sUploadLocationPath,fname,SystemFramework.DbFileMapDataSet.TableType.DBF);
				ds=dbfilemap.Convert();
			}
			if(ext=="XLS")
			{
				SystemFramework.DbFileMapDataSet dbfilemap=new SystemFramework.DbFileMapDataSet(sUploadLocationPath,fname,SystemFramework.DbFileMapDataSet.TableType.Excel);
				ds=dbfilemap.Convert();
			}
			if(ext=="XML")
			{
				SystemFramework.DbFileMapDataSet dbfilemap=new SystemFramework.DbFileMapDataSet(sUploadLocationPath,fname,SystemFramework.DbFileMapDataSet.TableType.Xml);
				ds=dbfilemap.Convert();
			}

			int i=0;
			string strWatchKey="";
			Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
			// Every one of these seven columns must exist in the first table before anything is
			// deleted.
			foreach(string col in new string[]{"zydm","zymc","yzydm","yjxkdm","yjxkmc","mldm","mlmc"})
			{
				if(!ds.Tables[0].Columns.Contains(col))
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
				comm.ExecuteSql(trans,CommandType.Text,"delete from zs_zyk");
			}
			catch(Exception er)
			{
				strErr+=Admissions5.SystemFramework.Tools.StringToAlert(er.Message);
			}
			// Errors are collected per row instead of stopping, so the message can list each
			// failing row by number and first-column value.
			foreach(DataRow dr in ds.Tables[0].Rows)
			{
				i++;
				string strSql="";
				strWatchKey=dr[0].ToString(); //一般为第一字段，为关键字
				strSql+="insert into zs_zyk(zydm,zymc,yzydm,yjxkdm,yjxkmc,mldm,mlmc) values('";
				strSql+=SqlStr(dr["zydm"].ToString())+"','";
				strSql+=SqlStr(dr["zymc"].ToString())+"',";
				strSql+="'"+SqlStr(dr["yzydm"].ToString())+"','"+SqlStr(dr["yjxkdm"].ToString())+"','";
				strSql+=SqlStr(dr["yjxkmc"].ToString())+"','"+SqlStr(dr["mldm"].ToString())+"','";
				strSql+=SqlStr(dr["mlmc"].ToString())+"')";
				try
				{
					comm.ExecuteSql(trans,CommandType.Text,strSql);
				}
				catch(Exception er)
				{
					strErr+=Admissions5.SystemFramework.Tools.StringToAlert(er.Message)+" 错误在第"+i.ToString()+"行,关键字："+strWatchKey+"'<br>";
				}
			}
			// Any collected error, including one from the delete, rolls back everything and leaves
			// the old rows in place.
			if(strErr.Length==0)
				trans.Commit();
			else
				trans.Rollback();
			comm.CloseConnection(conn);
			if(strErr.Length==0)
			{
				Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this,strErr);
			}
			return true;
		}


		private string UploadFile()
		{    
			if(upFile.PostedFile.ContentLength>0)
			{   //取得文件名
				string path=upFile.PostedFile.FileName;
				// Splitting on both separators strips a client path, e.g. "C:\data\zy.xls" becomes
				// "zy.xls".
				string[] pathArray=path.Split('\\','/');
				path=pathArray[pathArray.Length-1];
			             
				//取得文件类型与大小
				int ContentLength=upFile.PostedFile.ContentLength;
				string ContentType=upFile.PostedFile.ContentType;
                 
				// Files go into a folder named after the current year, which is created on first
				// use.
				this.sUploadPath="./uploadfiles/"+DateTime.Now.ToString("yyyy")+"/";
				if(!Directory.Exists(Server.MapPath(this.sUploadPath))) 
				{
					//服务器上没有该目录，则创建之
					Directory.CreateDirectory(Server.MapPath(this.sUploadPath));  
				}
				upFile.PostedFile.SaveAs(Server.MapPath(this.sUploadPath)+"/"+path);
				return path;
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Checks that a file is present and has one of the four accepted extensions, then saves
		/// it, imports it and rebinds the grid.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(upFile.PostedFile.ContentLength<=0)
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			}
			else
			{
				//判断文件类型
				string extname=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
				if(extname!="DBF" && extname!="XLS" && extname !="MDB" && extname !="XML")
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				}
				else
				{
					sFileName=UploadFile();
					if(this.DataImp())
						BindData();
				}
			}
		}


		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{	
			// The AspNetPager page index is already 1-based, so it is stored as is.
			Session["Pagexkzysz"] = e.NewPageIndex;
            BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Rebinds both dependent lists, so the major list follows the newly bound discipline list
		/// instead of a stale selection.
		/// </summary>
		private void CategoryList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindYjxk();
			this.BindZy();
		}

		private void DisciplineList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindZy();
		}
	}
}
