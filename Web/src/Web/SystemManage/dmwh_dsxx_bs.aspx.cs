/*
 * Lists, filters, edits, deletes, bulk-imports and exports rows of zs_bs_dsxx through a paged
 * DataGrid. Page_Load fills the drpyx and drpzy dropdowns on the first request and then BindData;
 * every later event that changes data or filters ends by calling BindData again. The current page
 * number and a sort expression live in Session, so they survive postbacks and reloads. An import
 * runs UploadFile first, which sets sUploadPath, then DataImp, which reads that path and replaces
 * the whole table inside one transaction.
 */
namespace Web.SystemManage
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Admissions5.Component;
	
	/// <summary>
	/// 博士生导师信息管理
	/// </summary>
	public class dmwh_dsxx_bs : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		/// <summary>
		/// Set by UploadFile to the yearly upload folder and read by DataImp, so it is null until a
		/// file has been uploaded in the same request.
		/// </summary>
		protected string sUploadPath	= null;  //上传路径
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox txtdsbhxm;
		protected System.Web.UI.WebControls.Button btnhqds ;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.DropDownList drpcszy;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected string sFileName;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				BindYx();
				BindZy();
				BindData();
			}
		}
		/// <summary>
		/// SQL字符串转义
		/// </summary>
		private static string SafeSql(string value)
		{
			// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Neil
			// becomes O''Neil; null becomes an empty string.
			return value==null ? "" : value.Replace("'","''");
		}
		private void BindYx()
		{
			drpyx.DataSource=new Comm().GetList("select yxmc,yxsh from zs_bs_yxsh order by yxsh");
			drpyx.DataTextField="yxmc";
			drpyx.DataValueField="yxsh";
			drpyx.DataBind();
			drpyx.Items.Insert(0,new ListItem("--请选择--", ""));
		}
		private void BindZy()
		{
			// The "1=1" lets the optional yxsh filter be appended with " and" whether or not it is
			// used.
			string sql="select distinct zydm,zydm+' '+zymc as mc from zs_bs_zydm where 1=1  ";
			if (drpyx.SelectedValue!="")
				sql=sql+" and yxsh='"+SafeSql(drpyx.SelectedValue)+"'";
			sql=sql + "order by zydm";
			drpzy.DataSource=new Comm().GetList(sql);
			drpzy.DataTextField="mc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
			drpzy.Items.Insert(0,new ListItem("--请选择--", ""));
		}
		private void BindData()
		{
			string strSql="select a.dsbh,a.dsxm,a.zydm,dssx,";
			// zymc is looked up per row with top 1, so a zydm listed more than once in zs_bs_zydm
			// still yields one name.
			strSql=strSql+ "zymc=(select top 1 zymc from zs_bs_zydm where zydm=a.zydm) from zs_bs_dsxx a where 1=1";
			if (drpzy.SelectedValue != "")
				strSql=strSql+" and a.zydm='"+SafeSql(drpzy.SelectedValue)+"'";
			if (drpyx.SelectedValue != "")
				strSql=strSql+" and a.yxsh='"+SafeSql(drpyx.SelectedValue)+"'";
			DataSet ds;
			if (txtdsbhxm.Text !="")
				strSql=strSql+" and (a.dsbh like '"+SafeSql(this.txtdsbhxm.Text.Trim())+"'+'%' or a.dsxm like '"+SafeSql(this.txtdsbhxm.Text.Trim())+"'+'%')";
			strSql =strSql +" order by a.zydm";
			ds = new Comm().GetList(strSql);
			//--分页控件
			dgData.PageSize = 15;
			pager.PageSize = 15;
			pager.RecordCount= ds.Tables[0].Rows.Count;
			// Session holds the 1-based page number, defaulting to 1 when unset.
			pager.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagedmwh_dsxx"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText +=" 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText +=" 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText +=" 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
			//--end
			ds.Tables[0].DefaultView.Sort=Admissions5.SystemFramework.Tools.IsNull(Session["Sortdmwh_dsxx"],"").ToString();
			// The grid index is zero-based, so a stored page of 3 becomes index 2, showing rows 30
			// to 44 at 15 per page.
			dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagedmwh_dsxx"],"1").ToString())-1; 
			dgData.DataSource = ds.Tables[0].DefaultView;
			// If filtering shrinks the result, say to 20 rows (2 pages) while the stored page is
			// 3, index 2 is out of range and DataBind throws; the catch moves to the last page
			// (index 1) and binds again.
			try{dgData.DataBind();}catch{dgData.CurrentPageIndex = dgData.PageCount -1;dgData.DataBind();}
		}
		
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.btnhqds.Click+= new System.EventHandler(this.btnhqds_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.UpdateCommand += new DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand+= new DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound +=new DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion		
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			Session["Pagedmwh_dsxx"]= e.NewPageIndex;
			BindData();
		}
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Sends a script that reloads the page by plain URL, so the next request is not a
			// postback and Page_Load rebinds the dropdowns with no selection; the Session page and
			// sort stay as they were.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>"); 
		}
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagedmwh_dsxx"]= e.NewPageIndex;//当前页
			BindData();
		}
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		private void btnhqds_Click(object sender, System.EventArgs e)
		{
			// Runs the stored procedure p_zs_dshq_bs_proc, then rebinds so the grid shows whatever
			// it changed.
			new Comm().ExecuteStored("p_zs_dshq_bs_proc");
			BindData();
			Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"成功！");
		}
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Accepts a file only by its last three characters, uppercased, e.g. data.xls gives
			// XLS.
			if (this.upFile.PostedFile.ContentLength<=0) 
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			else if (this.upFile.PostedFile.FileName.Substring(this.upFile.PostedFile.FileName.Length -3,3).ToUpper()!="DBF"
					& this.upFile.PostedFile.FileName.Substring(this.upFile.PostedFile.FileName.Length -3,3).ToUpper()!="XLS"
					& this.upFile.PostedFile.FileName.Substring(this.upFile.PostedFile.FileName.Length -3,3).ToUpper()!="MDB"
					& this.upFile.PostedFile.FileName.Substring(this.upFile.PostedFile.FileName.Length -3,3).ToUpper()!="XML")
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
			else
			{
				// UploadFile must run before DataImp because it stores the file and sets
				// sUploadPath, which DataImp maps to a folder.
				sFileName=UploadFile();
				if (DataImp()==true)
					BindData();
			}
		}

		/// <summary>
		/// 数据导入
		/// </summary>
		private bool DataImp()
		{
			string FileName =sFileName;
			// Chooses the reader from the same three-character extension checked before upload.
			string fileType=FileName.Substring(FileName.Length-3,3).ToUpper();
			string Path=Server.MapPath(sUploadPath);
			string errmssage=""; //错误提示
			DataSet ds=new DataSet();
			if (fileType=="MDB")
			{
				// The Access reader is given the full file path, while the DBF, Excel and XML
				// readers get the folder and file name separately.
				SystemFramework.DbFileMapDataSet imp=new SystemFramework.DbFileMapDataSet(Server.MapPath(sUploadPath + FileName),FileName,SystemFramework.DbFileMapDataSet.TableType.ACCESS);
				ds=imp.Convert();
			}
			if (fileType=="DBF")
			{
				SystemFramework.DbFileMapDataSet imp=new SystemFramework.DbFileMapDataSet(Path,FileName,SystemFramework.DbFileMapDataSet.TableType.DBF);
				ds=imp.Convert();
			}
			if (fileType=="XLS")
			{
				SystemFramework.DbFileMapDataSet imp=new SystemFramework.DbFileMapDataSet(Path,FileName,SystemFramework.DbFileMapDataSet.TableType.EXCLE);
				ds=imp.Convert();
			}
			if (fileType=="XML")
			{
				SystemFramework.DbFileMapDataSet imp=new SystemFramework.DbFileMapDataSet(Path,FileName,SystemFramework.DbFileMapDataSet.TableType.XML);
				ds=imp.Convert();
			}
			//---数据库操作
			int num =0;
			string m="";
			Comm comm =new Comm();
			// Checks that the first table has all five columns the insert uses, and stops before
			// touching the database if any is missing.
			foreach(string col in new string[]{"yxsh","zydm","dsbh","dsxm","dssx"})
			{
				if(!ds.Tables[0].Columns.Contains(col))
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"导入文件缺少字段："+col);
					return false;
				}
			}
			//删除与导入在同一事务中，有一行出错则全部回滚
			SqlTransaction trans=comm.GetTran();
			SqlConnection conn=trans.Connection;
			try
			{
				// Clears the whole table first; because this runs in the transaction, a later
				// rollback restores the old rows.
				comm.ExecuteSql(trans,CommandType.Text,"delete from zs_bs_dsxx");
			}
			catch(Exception ex)
			{
				errmssage =errmssage+Admissions5.SystemFramework.Tools.StringToAlert(ex.Message);
			}
			foreach (DataRow tblRow in ds.Tables[0].Rows)
			{
				num=num+1;
				string str="";
				// The first column's value is kept only to name the failing row in error messages.
				m=tblRow[0].ToString();
				str=str+"insert into zs_bs_dsxx(yxsh,zydm,dsbh,dsxm,dssx) values('"+
					SafeSql(tblRow["yxsh"].ToString().Trim())+"',";
				str=str+"'"+SafeSql(tblRow["zydm"].ToString().Trim())+"','"+SafeSql(tblRow["dsbh"].ToString().Trim())+"','"+
					SafeSql(tblRow["dsxm"].ToString().Trim())+"','"+SafeSql(tblRow["dssx"].ToString().Trim())+"')";
				try
				{
					comm.ExecuteSql(trans,CommandType.Text,str);
                }
				catch(Exception ex)
				{
					// Errors are collected rather than thrown so every bad row is reported; num
					// counts from 1, so a failure on the third data row reads 第3行.
					errmssage =errmssage+Admissions5.SystemFramework.Tools.StringToAlert(ex.Message)+" 错误在第"+num.ToString()+"行,关键字："+m+"'<br>";
				}
			}
			// Any collected error rolls back both the delete and all inserts, leaving the table as
			// it was before the import.
			if(errmssage.Length==0)
				trans.Commit();
			else
				trans.Rollback();
			comm.CloseConnection(conn);
			if (errmssage.Length==0)
				this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			else
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,errmssage);
			// Returns true once the column check has passed, so the caller rebinds the grid
			// whether the import was committed or rolled back.
			return true;
		}
		/// <summary>
		/// 文件上传
		/// </summary>
		private string UploadFile()
		{
			if (upFile.PostedFile.ContentLength > 0)
			{
				string FileName=upFile.PostedFile.FileName;
				string[] path=FileName.Split(new char[]{'\\'});
				// Splitting on backslash keeps only the last segment when the browser sends a full
				// client path; GetFileName then strips any forward-slash path.
				FileName=System.IO.Path.GetFileName(path[path.Length-1]);
				// Files go into a folder named for the current year, created if absent; a file of
				// the same name in that folder is overwritten.
				string FilePath="./uploadfiles/"+System.DateTime.Now.ToString("yyyy")+"/";
				sUploadPath=FilePath;
				if (!System.IO.Directory.Exists(Server.MapPath(FilePath)))
				{
					System.IO.Directory.CreateDirectory(Server.MapPath(FilePath));
				}
				/*文件上传*/
				FilePath=Server.MapPath(FilePath);//得到路径
				upFile.PostedFile.SaveAs(FilePath+"/"+FileName);
				return FileName;				
			}
			return "";
		}

		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			DropDownList drpcszy=(DropDownList)e.Item.FindControl("drpcszy");
			DropDownList drpdssx=(DropDownList)e.Item.FindControl("drpdssx");
			// Cells 4 and 5 carry the row's current zydm and dssx text, used to preselect the two
			// edit dropdowns.
			string drpzydm= e.Item.Cells[4].Text;
			string drpusx= e.Item.Cells[5].Text;
			if (drpcszy!=null && drpdssx!=null)
			{
				// Runs one query per bound row that has both dropdowns, filling the choices with
				// every zydm and its name.
				drpcszy.DataSource=new Comm().GetList("select distinct zydm,zydm+' '+zymc zymc from zs_bs_zydm order by zydm").Tables[0].DefaultView;
				drpcszy.DataTextField="zymc";
				drpcszy.DataValueField="zydm";
				drpcszy.DataBind();
				Admissions5.SystemFramework.PageCtrl.SetDrpValue(drpcszy,drpzydm);
				Admissions5.SystemFramework.PageCtrl.SetDrpValue(drpdssx,drpusx);
			}
		}

		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			DropDownList drpcszy=(DropDownList)e.Item.FindControl("drpcszy");
			DropDownList drpdssx=(DropDownList)e.Item.FindControl("drpdssx");
			Label dsbh =(Label)e.Item.FindControl("lbldsbh");
            // The update filters on the selected drpyx value, so nothing is saved until one is
            // chosen.
            if (drpyx.SelectedValue=="")
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择导师所在院系!");
			else
			{
			if (drpzy!=null && dsbh!=null)
			{
				Comm comm=new Comm();
				// Matches the row by yxsh, the old zydm from cell 4 and dsbh, then writes the
				// newly chosen zydm and dssx.
				comm.ExecuteSql("update zs_bs_dsxx set zydm='"+SafeSql(drpcszy.SelectedValue)+"',dssx='"+SafeSql(drpdssx.SelectedValue)+
					"' where yxsh='"+SafeSql(drpyx.SelectedValue)+"' and zydm='"+SafeSql(e.Item.Cells[4].Text)+"' and dsbh='"+SafeSql(dsbh.Text)+"'");
				
			}
			BindData();
			Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"保存成功!");
			}
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		BindData();
		}
		/// <summary>
		/// 数据删除
		/// </summary>
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			try
			{
				Label dsbh =(Label)e.Item.FindControl("lbldsbh");
				// Deletes every row with this dsbh, whatever its zydm or yxsh.
				string strSql="delete zs_bs_dsxx where dsbh='"+SafeSql(dsbh.Text)+"'";
				new Comm().ExecuteSql(strSql);
				BindData();
			}
			catch
			{
				// Any failure of the delete is reported to the user as the record being referenced
				// elsewhere.
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
			}
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// ItemIndex is negative for header, footer and pager rows, so only data rows get the
			// hover colouring.
			if ((e.Item.ItemIndex >= 0)) {
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			//删除按钮添加客户端确认信息
			LinkButton oDel=((LinkButton)e.Item.FindControl("LinkButton1"));
			if (oDel!=null)
				oDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string filename="dsxx";
			// Writes all rows of zs_bs_dsxx, with the same five columns the import expects, to
			// ../dbf/dsxx.dbf, replacing the previous export of that name, and opens that file in
			// a new browser window on success.
			SystemFramework.DbFileMapDataSet dbMap=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),filename,SystemFramework.DbFileMapDataSet.TableType.DBF);
			string detaliSql="select yxsh,zydm,dsbh,dsxm,dssx from zs_bs_dsxx";
			DataSet detalids=new Comm().GetList(detaliSql);
			if (dbMap.Convert(detalids)==true)
			{
				string fileurl="../dbf/"+filename+".dbf";
				Response.Write("<script language=javascript>window.open('"+fileurl+"')</script>");
			}
			else
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}
	}
}
