/*
 * Maintains the zs_ss_yxsh rows that belong to the value picked in drpnd. A paged DataGrid shows
 * these rows, and its edit, update, cancel and delete commands change one row at a time. An upload
 * replaces the whole set from an MDB, DBF, XLS or XML file, and lnkToExcel writes the set out as a
 * DBF file. Every handler that changes data ends by calling BindData, which re-reads the rows and
 * their count for the current drpnd value. The grid page index lives in Session["page"], and
 * UploadFile must run before DataImp because DataImp reads the sUploadPath and sFileName fields
 * that this step sets.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.SystemManage
{
	public class dmwh_yx : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;		
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.DataGrid dgData;
		/// <summary>
		/// Relative upload folder set by UploadFile and mapped to a physical path in DataImp; page
		/// fields last one request, so it is only set on a request where UploadFile ran.
		/// </summary>
		protected string sUploadPath;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		/// <summary>
		/// Bare name of the saved upload; DataImp takes its last three characters, upper-cased, as
		/// the file type.
		/// </summary>
		protected string sFileName;

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null becomes an empty string. All SQL here is built by concatenation,
		/// so every user or file value passes through this.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binds only on the first request; postbacks keep drpnd's items and selection from
			// view state and rebind the grid through the event handlers.
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			Comm comm = new Comm();
			// UNION merges and de-duplicates the values of both tables, and the result column
			// takes the first SELECT's name nd, which the text and value fields rely on;
			// descending order makes the largest value the first, default selection.
			drpnd.DataSource = comm.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}
		
		private void BindData()
		{
			string strSql;
			Comm comm = new Comm();
			strSql = "select yxsh,yxmc from zs_ss_yxsh where nd='"+SqlText(drpnd.SelectedValue)+"'";
			DataView dataView = comm.GetList(strSql).Tables[0].DefaultView;
			// A separate COUNT query with the same filter as strSql supplies the total shown in
			// lblNum.
			lblNum.Text = "院系信息共有："+"("+comm.ExecuteScalar("select count(*) from zs_ss_yxsh where nd='"+SqlText(drpnd.SelectedValue)+"'")+")条";
			// Restores the page saved by dgData_PageIndexChanged, with "0" passed as the fallback
			// when the session holds nothing.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["page"],"0").ToString());
			dgData.DataSource=dataView;
			// The saved index can exceed the pages now available, e.g. saved index 3 after a drpnd
			// change leaves 3 pages; DataBind then throws and the retry binds page 2
			// (PageCount-1).
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = (dgData.PageCount-1);
				dgData.DataBind();
			}
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// -1 leaves edit mode; the rebind redraws the row read-only.
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The rebind is needed for the row's edit-template controls to be created.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}

		/// <summary>
		/// With a row in edit mode it renames that row, keyed by label lbldm1 with the name from
		/// txtmc1. Otherwise it inserts a new row under the selected drpnd value, reading lbldm,
		/// txtdm and txtmc. Validation failures, a duplicate code or a database error return early
		/// and keep the grid as it is.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lbldm;
			TextBox txtmc;
			TextBox txtdm;
			if(dgData.EditItemIndex>=0)
			{
				// Header and footer items have index -1, so an item outside the current rows is
				// ignored.
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;
				lbldm=(Label)e.Item.FindControl("lbldm1");
				txtdm=(TextBox)e.Item.FindControl("txtdm");
				txtmc=(TextBox)e.Item.FindControl("txtmc1");
			}
			else
			{
				lbldm=(Label)e.Item.FindControl("lbldm");
				txtdm=(TextBox)e.Item.FindControl("txtdm");
				txtmc=(TextBox)e.Item.FindControl("txtmc");
				// Only the insert path needs a code; the update path keys on a label the user
				// cannot edit.
				if (txtdm.Text == "") 
				{
					Response.Write("<script language=javascript>alert('院系代码不可为空!');</script>");
					return;
				}
			}
			if (txtmc.Text == "")
				Response.Write("<script language=javascript>alert('院系名称不可为空!');</script>");
			else
			{
				try
				{
					string strSql;
					DataTable dt;
					string strSql1;
					if (dgData.EditItemIndex>=0) 
					{
						strSql="update zs_ss_yxsh set yxmc='"+SqlText(txtmc.Text)+"' where yxsh='"+SqlText(lbldm.Text)+"' and nd='"+SqlText(drpnd.SelectedValue)+"'";
						new Comm().ExecuteSql(strSql);
					}
					else
					{
						// Duplicates are checked only within the selected drpnd value, so the same
						// code may exist under other values.
						dt = new Comm().GetList("SELECT yxsh FROM zs_ss_yxsh Where yxsh='"+SqlText(txtdm.Text)+"' and nd='"+SqlText(drpnd.SelectedValue)+"'").Tables[0];
						if (dt.Rows.Count>0)
						{
							Response.Write("<script language=javascript>alert('院系编码不可重复，请确定后输入!');</script>");
							return;
						}
						strSql1 = "Insert zs_ss_yxsh (nd,yxsh,yxmc) Values('"+SqlText(drpnd.SelectedValue)+"','"+SqlText(txtdm.Text)+"','"+SqlText(txtmc.Text)+"')";
						new Comm().ExecuteSql(strSql1);
						// The stored procedure runs after an insert but not after an update.
						new Comm().ExecuteStored("p_zsgl_zykfszproc");
					}
				}
				catch(Exception ex)
				{
					// The message is passed through Tools.StringToAlert before being placed in the
					// script string; no rebind follows, so edit mode stays as it was.
					Response.Write("<script language=javascript>alert('"+Tools.StringToAlert(ex.Message)+"');</script>");
					return;
				}
				dgData.EditItemIndex=-1;
				BindData();
			}
		}

		/// <summary>
		/// Deletes by the code in label lbldm within the selected drpnd value; the confirm added in
		/// dgData_ItemCreated runs in the browser first.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lbldm;
			string strSql;
			lbldm=(Label)e.Item.FindControl("lbldm");
			strSql = "delete zs_ss_yxsh where yxsh='"+SqlText(lbldm.Text)+"' and nd='"+SqlText(drpnd.SelectedValue)+"'";
			new Comm().ExecuteSql(strSql);
			BindData();
		}

		/// <summary>
		/// Runs for every item, header and footer included: data rows (index 0 or more) get a hover
		/// colour, and any item holding LinkButton1 gets a confirm whose false return cancels the
		/// postback.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			LinkButton lbtDel = (LinkButton)e.Item.FindControl("LinkButton1");
			if (lbtDel != null)
				lbtDel.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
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
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// BindData reads this key on every bind, so the new index takes effect there.
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Client-side redirect to the page's own path; the resulting request is not a
			// postback, so Page_Load binds afresh, while Session["page"] is kept.
			Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Replaces every zs_ss_yxsh row for the selected drpnd value with the uploaded file's
		/// rows. DbFileMapDataSet converts the file, taking the full path for MDB and folder plus
		/// name for the other types. The columns yxsdm and yxsmc are checked first. The delete and
		/// all inserts then share one transaction, committed only when ErrInfo stays empty.
		/// </summary>
		private bool DataImp()
		{
			//取得文件的后缀类型
			string sFileType = sFileName.Substring(sFileName.Length-3,3).ToUpper();
			string sPath = Server.MapPath(sUploadPath);
			string ErrInfo = "";
			DataSet ds= new DataSet();
			if(sFileType=="MDB")
			{
				SystemFramework.DbFileMapDataSet dbMap = new SystemFramework.DbFileMapDataSet(sPath+sFileName,sFileName,SystemFramework.DbFileMapDataSet.TableType.Access);
				ds = dbMap.Convert();
			}
			if(sFileType=="DBF")
			{
				SystemFramework.DbFileMapDataSet dbMap = new SystemFramework.DbFileMapDataSet(sPath,sFileName,SystemFramework.DbFileMapDataSet.TableType.DBF);
				ds = dbMap.Convert();
			}
			if(sFileType=="XLS")
			{
				SystemFramework.DbFileMapDataSet dbMap = new SystemFramework.DbFileMapDataSet(sPath,sFileName,SystemFramework.DbFileMapDataSet.TableType.XLS);
				ds = dbMap.Convert();
			}
			if(sFileType=="XML")
			{
				SystemFramework.DbFileMapDataSet dbMap = new SystemFramework.DbFileMapDataSet(sPath,sFileName,SystemFramework.DbFileMapDataSet.TableType.XML);
				ds = dbMap.Convert();
			}

			int i=0;
			string tmpErr="";
			Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
			//添加数据到相应表中
			foreach(string col in new string[]{"yxsdm","yxsmc"})
			{
				// A missing column returns false before anything is deleted, so the caller skips
				// the stored procedure and rebind.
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
				// A failed delete is recorded instead of thrown, and the non-empty ErrInfo later
				// forces a rollback.
				comm.ExecuteSql(trans,CommandType.Text,"delete from zs_ss_yxsh where nd='"+SqlText(drpnd.SelectedValue)+"'");
			}catch(Exception ex)
			{
				ErrInfo+=Tools.StringToAlert(ex.Message);
			}
			// Every row is tried even after a failure so ErrInfo lists all bad rows with their
			// 1-based position and first-column value, e.g. a failing third row is reported with i
			// = 3.
			foreach (DataRow drlist in ds.Tables[0].Rows)
			{
				i++;
				string strSql="";
				tmpErr = drlist[0].ToString(); //获取关键字
				strSql = strSql+ "insert into zs_ss_yxsh(nd,yxsh,yxmc) values('"+SqlText(drpnd.SelectedValue)+"','"+SqlText(drlist["yxsdm"].ToString().Trim())+"',";
				strSql = strSql+ "'"+SqlText(drlist["yxsmc"].ToString().Trim())+"')";
				try
				{
					comm.ExecuteSql(trans,CommandType.Text,strSql);
				}
				catch(Exception ex)
				{
					ErrInfo+=Tools.StringToAlert(ex.Message) + " 错误在第" +i.ToString() + "行,关键字："+tmpErr+"'<br>";
				}
			}
			if(ErrInfo.Length==0)
				trans.Commit();
			else
				trans.Rollback();
			// The connection comes from the transaction, so it is closed only after commit or
			// rollback.
			comm.CloseConnection(conn);
			if(ErrInfo.Length==0)
				Page.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");
			else
				PageCtrl.ShowMessage(this,ErrInfo);
			// Also true after a rollback; the caller then runs p_zsgl_zykfszproc and rebinds
			// either way.
			return true;
		}

		/// <summary>
		/// Saves the posted file under ./uploadfiles/ plus the current four-digit year, creating
		/// the folder when absent, and returns the bare name; an empty post returns "" and leaves
		/// sUploadPath unset.
		/// </summary>
		private string UploadFile()
		{
			//保存上传文件
			if (upFile.PostedFile.ContentLength > 0)
			{
				//取文件名
				string strFileName = upFile.PostedFile.FileName;
				// Keeps the text after the last \ or /, e.g. C:\data\a.xls becomes a.xls.
				strFileName = strFileName.Split('\\', '/')[strFileName.Split('\\', '/').Length-1];
				//文件大小
				int iSize = upFile.PostedFile.ContentLength;

				//文件类型
				string sType = upFile.PostedFile.ContentType;
				//新路径
				string newPath="./uploadfiles/"+DateTime.Now.ToString("yyyy")+"/";
				sUploadPath=newPath;
				if (!System.IO.Directory.Exists(Server.MapPath(newPath)))
					System.IO.Directory.CreateDirectory(Server.MapPath(newPath));
				newPath = Server.MapPath(newPath);
                
				//保存
				upFile.PostedFile.SaveAs(newPath+"/"+strFileName);
				return strFileName;
			}
			else
				return "";
		}
		/// <summary>
		/// Checks that a file was posted and that its last three characters, upper-cased, are DBF,
		/// XLS, MDB or XML (Data.Xls gives XLS). It then saves and imports the file, and on a true
		/// result runs p_zsgl_zykfszproc and rebinds.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (upFile.PostedFile.ContentLength <= 0)
			{
				PageCtrl.ShowMessage(this, "请选择上传的数据文件!");
				return;
			}
			string sFile=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
			if (sFile!="DBF" && sFile!="XLS" && sFile!="MDB" && sFile!="XML")
			{
				PageCtrl.ShowMessage(this, "请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return;//只接受EXCEL、ACCESS、DBF、XML结构文件
			}
			sFileName=UploadFile();

			//处理上传文件中的记录
			if (DataImp())
			{
				new Admissions5.Component.Comm().ExecuteStored("p_zsgl_zykfszproc");
				BindData();
			}
		}

		/// <summary>
		/// Writes nd, yxsh and yxmc for the selected drpnd value into the DBF file yxxx under
		/// ../dbf/, then opens ../dbf/yxxx.dbf in a new window when the conversion succeeds.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string dbfFileName="yxxx";
			BindData();
			//生成DBF文件
			SystemFramework.DbFileMapDataSet dbMap = new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),dbfFileName,SystemFramework.DbFileMapDataSet.TableType.DBF);
			string sSql = "select nd,yxsh,yxmc from zs_ss_yxsh where nd='"+SqlText(drpnd.SelectedValue)+"'";
			DataSet ds = new Admissions5.Component.Comm().GetList(sSql);
			string sFileUrl="";
			if (dbMap.Convert(ds))
			{
				sFileUrl="../dbf/"+dbfFileName+".dbf";
				Response.Write("<script language=javascript>window.open('"+sFileUrl+"')</script>");
			}
			else
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}
	}
}
