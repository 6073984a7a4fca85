/*
 * Maintains a per-year list of retest subjects through an editable, paged DataGrid, and bulk-loads
 * the list from an uploaded MDB, DBF, XLS or XML file. The selected year in YearDropDown scopes
 * every query. BindData reloads the grid after each edit, delete, page change or import. Edits and
 * deletes write to zs_ss_jcfskm, the duplicate check reads zs_ss_fskm, and the grid, the import
 * and the export all use zs_ss_fskmtmp. The current grid page is kept in
 * Session["zs_ss_fskmpage"], so it persists across requests.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Admissions5.Component;
using Admissions5.SystemFramework;
using System.Data;
using System.IO;
namespace Web.Admissions2
{
	/// <summary>
	/// RetestSubjectPage2 - 复试科目录入
	/// </summary>
	public class RetestSubjectPage2 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;

		#region 页面事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding happens only on the first request; postbacks rely on ViewState, and each
			// handler rebinds itself. BindDrop must run before BindData because BindData filters
			// by the year selected in YearDropDown.
			if(!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}	
		}

		#endregion
		/// <summary>
		/// Set only by UploadFile during the same request, so DataImp can map the saved file; it is
		/// empty on any other request.
		/// </summary>
		protected string sUploadPath;

		#region 数据绑定
		/// <summary>
		/// comment：下拉框绑定
		/// </summary>
		private void BindDrop()
		{
			this.BindNd();
		}

		/// <summary>
		/// comment：绑日年度
		/// </summary>
		private void BindNd()
		{
			// The union merges the years from both tables and drops duplicates, and the descending
			// order puts the newest year first, which makes it the default selection on first
			// load.
			string strSql="select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
			YearDropDown.DataSource  = new Comm().GetList(strSql).Tables[0].DefaultView; 
			YearDropDown.DataTextField = "nd"; 
			YearDropDown.DataValueField = "nd"; 
			YearDropDown.DataBind();
		}

		/// <summary>
		/// comment：转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string value)
		{
			// A null value becomes an empty string; each single quote is doubled so the value
			// stays inside its quoted SQL literal, e.g. O'Neil becomes O''Neil.
			if(value==null)
				return "";
			return value.Replace("'","''");
		}

		/// <summary>
		/// comment：绑定数据
		/// </summary>
		private void BindData()
		{
			string strSql;
			DataView dvData ;

			// The two subqueries with top 1 turn yxsh and zydm codes into display names and yield
			// NULL when no match exists.
			strSql = "select nd,xsmc=(select top 1 xsmc from py_xs where xsbh=zs_ss_fskmtmp.yxsh),zymc=(select top 1 mc from py_zy where zydm=zs_ss_fskmtmp.zydm),fskmdm,fskmmc from zs_ss_fskmtmp ";
			strSql += " where nd='"
				+SqlText(YearDropDown.SelectedValue)
				+"'" ;

			Comm comm = new Comm();
			dvData = comm.GetList(strSql).Tables[0].DefaultView;

			// The count covers every row for the year, not just the current page.
			lblNum.Text = "信息共有：(" + dvData.Table.Rows.Count.ToString() + ")条";

			// Restores the page saved by dgData_PageIndexChanged, or 0 when the session holds
			// none.
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["zs_ss_fskmpage"],"0").ToString()) ;

			dgData.DataSource = dvData;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// DataBind throws when the saved index is at or past PageCount, for example page 3
				// when a smaller import leaves only 2 pages; the grid then falls back to the last
				// page, here index 1.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		#endregion

		#region 编辑DataGrid事件处理
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1;
			BindData();
		}
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Rebinding first creates the edit template, and ItemDataBound fills drpmtyx1 during
			// that bind; only then can the current value shown in lblmtyx1 be selected.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
			DropDownList drpyxshedit;
			foreach(DataGridItem dgi in dgData.Items)
			{
				drpyxshedit=(DropDownList)dgi.FindControl("drpmtyx1");
				Label lblyxsh=(Label)dgi.FindControl("lblmtyx1");
				if(drpyxshedit!=null && lblyxsh!=null )
				{
					for(int i=0;i<drpyxshedit.Items.Count;i++)
						if(drpyxshedit.Items[i].Value == lblyxsh.Text.Trim())
							drpyxshedit.Items[i].Selected = true;
				}

				CheckBox chkdkbj;
				Label lbldkbj;
				// The hidden label holds dkbj as text, and only "1" ticks the box.
				chkdkbj =(CheckBox)dgi.FindControl("chkdkbj1");
				lbldkbj =(Label)dgi.FindControl("lbldkbj1");
				if(chkdkbj!=null && lbldkbj!=null)
					if(lbldkbj.Text=="1") chkdkbj.Checked=true;else chkdkbj.Checked=false;
				
			}
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			#region 定义变量并赋初始值
			TextBox txtkskmdm;
			TextBox txtkskmdm11;
			DropDownList drpyxsh;
			TextBox txtkskmmc;
			TextBox txtmfz;
			int dkbjValue =0;
			CheckBox chkdkbj;

			// A non-negative EditItemIndex means an existing row is being updated, which uses the
			// edit template's controls with the "1" suffix; otherwise the item raising the command
			// supplies controls without the suffix and is handled as a new record.
			if(this.dgData.EditItemIndex>=0)
			{
				// Guards against a stale item index once the grid has been rebound.
				if(e.Item.ItemIndex<0 || e.Item.ItemIndex>=dgData.Items.Count)
					return;

				txtkskmdm =(TextBox)e.Item.FindControl("txtkskmdm1");
				txtkskmdm11 =(TextBox)e.Item.FindControl("txtkskmdm11");
				drpyxsh=(DropDownList)e.Item.FindControl("drpmtyx1");
				txtkskmmc =(TextBox)e.Item.FindControl("txtkskmmc1");
				txtmfz =(TextBox)e.Item.FindControl("txtmfz1");
				chkdkbj=(CheckBox)e.Item.FindControl("chkdkbj1");

			}
			else
			{
				txtkskmdm =(TextBox)e.Item.FindControl("txtkskmdm");
				txtkskmdm11 =(TextBox)e.Item.FindControl("txtkskmdm11");
				drpyxsh=(DropDownList)e.Item.FindControl("drpmtyx");
				txtkskmmc =(TextBox)e.Item.FindControl("txtkskmmc");
				txtmfz =(TextBox)e.Item.FindControl("txtmfz");
				chkdkbj=(CheckBox)e.Item.FindControl("chkdkbj");

			}
			#endregion

			#region 数据检验
			// Only the code and the name are required; mfz is saved as typed.
			if (txtkskmdm.Text=="")
				PageCtrl.ShowMessage(this,"复试科目代码不可为空!");
			else if (txtkskmmc.Text=="")
				PageCtrl.ShowMessage(this,"科目名称不可为空!");
			#endregion
			else
			{
				string strSql;
				string strSqlcheck;
				try
				{

					if(this.dgData.EditItemIndex>=0)
					{

						if(chkdkbj.Checked==true)
							dkbjValue=1;
						else
							dkbjValue=0;

						// The where clause matches the row by txtkskmdm11 and the year, so the set
						// clause can rewrite fskmdm itself.
						strSql="update zs_ss_jcfskm set fskmdm='"
							+SqlText(txtkskmdm.Text)
							+"',"
							+"fskmmc='"
							+SqlText(txtkskmmc.Text)
							+"',"
							+"mtyx='"
							+SqlText(drpyxsh.SelectedValue)
							+"',mfz='"
							+SqlText(txtmfz.Text)
							+"',"
							+"dkbj='"
							+dkbjValue
							+"'"
							+" where fskmdm='"
							+SqlText(txtkskmdm11.Text)
							+"' and nd='"
							+SqlText(YearDropDown.SelectedValue)
							+"'"
							;

						new Comm().ExecuteSql(strSql);
					}
					else
					{
						// A new code must not already exist for the selected year.
						strSqlcheck="SELECT count(*) FROM zs_ss_fskm Where fskmdm='" 
							+ SqlText(txtkskmdm.Text) 
							+ "' "
							+" and nd='"
							+SqlText(YearDropDown.SelectedValue)
							+"'"
							;
						// ExecuteScalar's result is parsed as an integer, so any count above zero
						// stops the insert.
						if(int.Parse(new Comm().ExecuteScalar(strSqlcheck))>0)
						{
							PageCtrl.ShowMessage(this,"复试科目代码不可重复，请确定后输入!");
							return;
						}

						if(chkdkbj.Checked==true)
							dkbjValue=1;
						else
							dkbjValue=0;

						// Insert without a column list depends on the table's column order: year,
						// code, name, mtyx, mfz, the constant '0', dkbj, then two nulls.
						strSql="Insert zs_ss_jcfskm select '"
							+SqlText(YearDropDown.SelectedValue)
							+"','"
							+SqlText(txtkskmdm.Text)
							+"',"
							+"'"
							+SqlText(txtkskmmc.Text)
							+"','"
							+SqlText(drpyxsh.SelectedValue)
							+"',"
							+"'"
							+SqlText(txtmfz.Text)
							+"','0','"
							+dkbjValue
							+"',null,null"
						;
						new Comm().ExecuteSql(strSql);

					}

				}
				catch(Exception ex)
				{
					// On failure the row stays in edit mode, so the user can correct the input and
					// resubmit.
					PageCtrl.ShowMessage(this,ex.Message);
					return;
				}
				// This is reached only on success; leaving edit mode before rebinding shows the
				// saved row as read-only.
				this.dgData.EditItemIndex=-1;
				this.BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lblkskmdm;
			// The subject code is read from the row's label; the delete then matches it together
			// with the selected year.
			lblkskmdm =(Label)e.Item.FindControl("lblkskmdm");	

			string strSqldelete;
			strSqldelete="delete zs_ss_jcfskm where fskmdm='"
				+SqlText(lblkskmdm.Text)
				+"' and nd='"
				+SqlText(this.YearDropDown.SelectedValue)
				+"'"
				;
			new Comm().ExecuteSql(strSqldelete);

			BindData();
			
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an index of -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton lb;
			lb=(LinkButton)e.Item.FindControl("LinkButton1");
			// Returning false from confirm cancels the postback, so the delete command never
			// reaches the server.
			if(lb!=null) lb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The index is stored in Session because BindData reads the page from there, not from
			// the event.
			this.Session["zs_ss_fskmpage"] = e.NewPageIndex;
			BindData();
		}

		#endregion



		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Redirecting through script issues a fresh GET, so IsPostBack is false and the year
			// list and grid rebuild from scratch; the saved page in Session is kept.
			Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			DropDownList drpyxsh=null;
			DropDownList drpyxshedit=null;
			// Each item holds at most one of these lists, depending on whether it is in edit mode.
			drpyxsh=(DropDownList)e.Item.FindControl("drpmtyx");
			drpyxshedit=(DropDownList)e.Item.FindControl("drpmtyx1");
			try
			{
				if(drpyxsh!=null)
				{
					// The department list is queried once per item that contains the drop-down;
					// any error is swallowed and leaves the list empty.
					drpyxsh.DataSource=new Comm().GetList("select * from py_xs order by xsbh").Tables[0];
					drpyxsh.DataTextField="xsmc";
					drpyxsh.DataValueField="xsbh";
					drpyxsh.DataBind();
				}

				if(drpyxshedit!=null)
				{
					drpyxshedit.DataSource=new Comm().GetList("select * from py_xs order by xsbh").Tables[0];
					drpyxshedit.DataTextField="xsmc";
					drpyxshedit.DataValueField="xsbh";
					drpyxshedit.DataBind();
				}
			}
			catch{}

		}

		#region 数据导入
		/// <summary>
		/// Holds the name of the saved upload, without its path, as returned by UploadFile.
		/// </summary>
		protected string sFileName;
		private bool DataImp()
		{
			string strFileName=this.sFileName;
			// The type comes from the last three characters of the name, e.g. km.xls gives XLS;
			// Imagebutton1_Click admits only the four handled types, so DS.Tables[0] exists below.
			string strType = strFileName.Substring(strFileName.Length-3,3).ToUpper();
			DataSet DS=new DataSet();

			//处理Mdb文件
			if(strType=="MDB")
			{
				// Only MDB is given the full file path; the other types get the folder and the
				// file name separately.
				SystemFramework.DbFileMapDataSet mp=new SystemFramework.DbFileMapDataSet(Server.MapPath(this.sUploadPath + strFileName),strFileName,SystemFramework.DbFileMapDataSet.TableType.MDB);
				DS=mp.Convert();
			}
			if(strType=="DBF")
			{
				SystemFramework.DbFileMapDataSet mp=new SystemFramework.DbFileMapDataSet(Server.MapPath(this.sUploadPath),strFileName,SystemFramework.DbFileMapDataSet.TableType.DBF);				
				DS=mp.Convert();
			}
			if(strType=="XLS")
			{
				SystemFramework.DbFileMapDataSet mp=new SystemFramework.DbFileMapDataSet(Server.MapPath(this.sUploadPath),strFileName,SystemFramework.DbFileMapDataSet.TableType.XLS);
				DS=mp.Convert();
			}
			if(strType=="XML")
			{
				SystemFramework.DbFileMapDataSet mp=new SystemFramework.DbFileMapDataSet(Server.MapPath(this.sUploadPath),strFileName,SystemFramework.DbFileMapDataSet.TableType.XML);
				DS=mp.Convert();
			}
			int i=0;
			string sCk_kh="";
			string err="";
			Comm comm;
			comm=new Comm();

			//清空表格
			try
			{
				// The import replaces the selected year's rows: they are deleted first, and a
				// failure here is recorded while the inserts still go ahead.
				comm.ExecuteSql("delete from zs_ss_fskmtmp where nd='" + SqlText(YearDropDown.SelectedValue) + "'");
			}
			catch(Exception ex)
			{
				err+=Tools.StringToAlert(ex.Message);
			}

			string strSql;
			foreach(DataRow dr in DS.Tables[0].Rows)
			{
				i++;
				strSql="";
				sCk_kh=dr[0].ToString();
				// Each source row must have yxsh, fskmdm, fskmmc and zydm columns; the constants
				// '', '100' and '1' go into mfz, mtyx and kmlb in that order.
				strSql="insert into zs_ss_fskmtmp(nd,yxsh,fskmdm,fskmmc,mfz,mtyx,kmlb ,zydm) values('"
					+SqlText(YearDropDown.SelectedValue) + "','"					
					+SqlText(dr["yxsh"].ToString().Trim())+"','"
					+SqlText(dr["fskmdm"].ToString().Trim())+"',"
					+"'"
					+SqlText(dr["fskmmc"].ToString().Trim())
					+"','','100','1','"
					+SqlText(dr["zydm"].ToString().Trim())
					+"' )";

				try
				{
					comm.ExecuteSql(strSql);
				}
				catch(Exception ex)
				{
					// A failing row is logged with its 1-based position and its first column as
					// the key, and the loop carries on, so the other rows are still inserted.
					err+=Tools.StringToAlert(ex.Message) +" 错误在第" + i.ToString() + "行,关键字：" + sCk_kh +"'<br>";
				}
			}

			// The method ends either with true or with an exception that carries every collected
			// error; the caller shows that message.
			if(err.Length ==0 )
				Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			else
				throw (new Exception(err));
				return true;
			}
		#endregion

		#region 上传文件
		//上传固定到特定的目录
		private string UploadFile()
		{
			if(upFile.PostedFile.ContentLength>0)
			{
				string filename = upFile.PostedFile.FileName;

				// Splitting on both separators keeps only the last segment of a name that includes
				// a client path, e.g. C:\data\km.xls becomes km.xls.
				string[] nameParts = filename.Split('\\', '/');
				filename= nameParts[nameParts.Length-1];
				int fileLength = upFile.PostedFile.ContentLength;
				string fileType = upFile.PostedFile.ContentType;
				// Uploads go to a folder named for the current year, which is created on first
				// use.
				string folder="./uploadfiles/" + System.DateTime.Now.ToString("yyyy") + "/";
				this.sUploadPath = folder;

				if(!Directory.Exists(Server.MapPath(folder)))
					Directory.CreateDirectory(Server.MapPath(folder));
				folder=Server.MapPath(folder);

				upFile.PostedFile.SaveAs(folder + "/" + filename);
				return filename;
			}
			else
				return "";
		}
		#endregion

		/// <summary>
		/// Validates the upload, saves it, imports it and rebinds, in that order; DataImp depends
		/// on sFileName and sUploadPath being set by UploadFile.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//判断是否存在文件
			if(upFile.PostedFile.ContentLength<=0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return;
			}
			else if (upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper()!="DBF"
				& upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper()!="XLS"
				& upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper()!="MDB"
				& upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper()!="XML")
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return;
			}
			else
			{
				this.sFileName = this.UploadFile();
				try
				{
					if(this.DataImp())
						this.BindData();
				}
				catch(Exception ex)
				{
					PageCtrl.ShowMessage(this,ex.Message);
					// The grid is rebound after an error too, because rows inserted before the
					// failure are already stored.
					this.BindData();
				}
			}
		}

		protected void LinkButton6_Click(object sender, System.EventArgs e)
		{
			LinkButton lb=(LinkButton)sender;
			// Assumes the button sits directly in a grid cell, so the cell's parent is the row
			// that holds lblkskmdm.
			TableCell tc=(TableCell)lb.Parent;
			DataGridItem dgi=(DataGridItem)tc.Parent;
			Label lblkskmdm;
			lblkskmdm =(Label)dgi.FindControl("lblkskmdm");	

			// UrlEncode leaves apostrophes as they are, so they are replaced with %27 to keep the
			// URL inside the single-quoted script string.
			string script="<script>window.open('yxkmView.aspx?kmdm=" + HttpUtility.UrlEncode(lblkskmdm.Text).Replace("'","%27") + "');</script>";
			Response.Write(script);
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string filename="fskm";
				// Writes the rows to fskm.dbf under ../dbf/; the columns are the same four that
				// DataImp reads, so the file can be imported again.
				SystemFramework.DbFileMapDataSet mp=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),filename,SystemFramework.DbFileMapDataSet.TableType.DBF);
				string strsql="select yxsh,fskmdm,fskmmc,zydm from zs_ss_fskmtmp ";
			strsql+=" where nd='" + SqlText(YearDropDown.SelectedValue) + "'";
				DataSet dataset=new Comm().GetList(strsql);

				string result="";
				// Convert reports success with a boolean, and only then is the file opened in a
				// new window.
				if(mp.Convert(dataset))
				{
					result="../dbf/" + filename +".dbf";
					Response.Write ("<script language=javascript>window.open('" + result + "')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");

		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers, including Page_Load, are attached here before base.OnInit runs, so they are in
		/// place before Load fires.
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
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
