/*
 * Lets users maintain the dm_gdyxdw table of university codes (yxdm) and names (yxmc) through a
 * paged DataGrid with in-grid edit, add and delete, or replace the whole table from an uploaded
 * MDB, DBF, XLS or XML file. Every grid command changes the database and then calls BindData,
 * which reloads all rows, recounts them and restores the page index kept in Session["pageyzdwsz"].
 * The import button calls UploadFile first, which saves the file and sets sUploadPath, then
 * DataImp, which reads that file through sUploadPath and sFileName, so these two calls must stay
 * in that order. User text is passed through SqlText before it is concatenated into SQL.
 */
using System; 
using System.Data; 
using System.Data.SqlClient;
using System.Web;
using System.Web.UI; 
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.SystemManage
{
	public class UniversityCodePage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		/// <summary>
		/// Set by the upload during the same request and read by DataImp, since fields are not kept
		/// between postbacks.
		/// </summary>
		protected string sUploadPath;
		protected string sFileName;

		#region 页面
		private void Page_Load(object sender, System.EventArgs e)
		{  
			if (!Page.IsPostBack)
			{
				BindData();
			}
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. a'b
		/// becomes a''b; null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void BindData()
		{
			string strSql = "select * from dm_gdyxdw";
			DataView myDataView = new Admissions5.Component.Comm().GetList(strSql).Tables[0].DefaultView;
			lblNum.Text = "信息共有：(" + new Admissions5.Component.Comm().ExecuteScalar("select count(*) from dm_gdyxdw") + ")条";
			// Restores the page chosen in dgData_PageIndexChanged; when the session key is absent
			// the fallback "0" selects the first page.
			dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["pageyzdwsz"],"0").ToString()); 
			dgData.DataSource = myDataView; 
			// A stored index can exceed the page count after rows are removed, e.g. index 2 with
			// only 2 pages, so DataBind throws and the catch binds again at the last page (index
			// 1).
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		   dgData.EditItemIndex = -1; 
           BindData();  
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = e.Item.ItemIndex; 
			BindData();
		}

		/// <summary>
		/// Serves both saving an edited row and adding a new one: in edit mode the edit-template
		/// boxes txtdwdm1, txtdwdm11 and txtdwmc1 are read, otherwise txtdwdm, txtdwdm12 and
		/// txtdwmc from the item that raised the command.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{ 
			TextBox TxtdwText1,TextBox12,TxtdwText2;
			if (dgData.EditItemIndex >= 0)
			{
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count) return;
				TxtdwText1 = (TextBox)e.Item.FindControl("txtdwdm1");
				TextBox12 = (TextBox)e.Item.FindControl("txtdwdm11");
				TxtdwText2 = (TextBox)e.Item.FindControl("txtdwmc1");
			}
			else
			{
				TxtdwText1 = (TextBox)e.Item.FindControl("txtdwdm");
				TextBox12 = (TextBox)e.Item.FindControl("txtdwdm12");
				TxtdwText2 = (TextBox)e.Item.FindControl("txtdwmc");
			}
			if (TxtdwText1.Text == "")
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "高校代码不可为空!");
			}
			else if (TxtdwText2.Text == "")
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "高校名称不可为空!");
			}
			else
			{
				try
				{
					string sqlString ;
					if (dgData.EditItemIndex >= 0) //修改
					{ 
						sqlString= "update dm_gdyxdw set yxdm='"+SqlText(TxtdwText1.Text)+"',yxmc='"+SqlText(TxtdwText2.Text)+"'" ;
						// The where clause uses the code held in TextBox12 rather than the new
						// code, so the code itself can be changed along with the name.
						sqlString = sqlString+ "  where yxdm='" + SqlText(TextBox12.Text) + "' ";
						new Admissions5.Component.Comm().ExecuteSql(sqlString);
					}
					else
					{//增加
						// The duplicate check looks up the value of the txtdwdm12 box; any match
						// stops the insert with a message.
						DataTable tmp = new Admissions5.Component.Comm().GetList("SELECT yxdm FROM dm_gdyxdw Where yxdm='"+SqlText(TextBox12.Text)+"'").Tables[0];
						if (tmp.Rows.Count>0)
						{
							Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"代码不可重复，请确定后输入!");
							return;
						}
						sqlString = "Insert into dm_gdyxdw(yxdm,yxmc)";
						sqlString = sqlString+" values ('"+SqlText(TxtdwText1.Text)+"','"+SqlText(TxtdwText2.Text)+"')";
						new Admissions5.Component.Comm().ExecuteSql(sqlString); 
					}
					
				}
				catch
				{
					// Any exception from the update or insert shows this message and returns
					// early, leaving the row in edit mode without rebinding.
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "代码已被引用，不可以修改！");
					return;
				}
				dgData.EditItemIndex = -1;
				BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{ 
			try
			{
				Label L = (Label)e.Item.FindControl("lbldwdm");
				// The code to delete comes from the row's lbldwdm label; on failure only an alert
				// script is written and the grid is not rebound.
				string SqlString = "delete dm_gdyxdw where yxdm='" + SqlText(L.Text) + "'" ;
				new Admissions5.Component.Comm().ExecuteSql(SqlString);
				BindData();
			}
			catch
			{
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
			}
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have index -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';"); 					
			}
			LinkButton db = (LinkButton)e.Item.FindControl("LinkButton1");
			if (db!=null)
			{
				// Returning false from confirm cancels the postback, so Cancel in the dialog skips
				// the delete.
				db.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
			}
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
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// Kept in session so BindData on this and later requests opens the same page.
			Session["pageyzdwsz"]=e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The script reloads the page by a plain GET, so IsPostBack is false and Page_Load
			// binds fresh data.
			Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");			
		}

		private bool DataImp()
		{
			string strFile = sFileName;
			// The type comes from the last three characters of the name, e.g. list.xls gives XLS;
			// the MDB branch passes the full path, the others pass folder and file name
			// separately.
			string strFileType = strFile.Substring(strFile.Length-3,3).ToUpper();
			string strPath=Server.MapPath(sUploadPath);
			string strRet="";
			System.Data.DataSet dsFile = new System.Data.DataSet();
			
			if (strFileType =="MDB") 
			{
				SystemFramework.DbFileMapDataSet MyFileMapDataSet = new SystemFramework.DbFileMapDataSet(strPath+strFile,strFile,SystemFramework.DbFileMapDataSet.TableType.MDB);
				dsFile = MyFileMapDataSet.Convert();
			}
			if (strFileType =="DBF") 
			{
				SystemFramework.DbFileMapDataSet MyFileMapDataSet = new SystemFramework.DbFileMapDataSet(strPath,strFile,SystemFramework.DbFileMapDataSet.TableType.DBF);
				dsFile = MyFileMapDataSet.Convert();
			}
			if (strFileType =="XLS") 
			{
				SystemFramework.DbFileMapDataSet MyFileMapDataSet = new SystemFramework.DbFileMapDataSet(strPath,strFile,SystemFramework.DbFileMapDataSet.TableType.XLS);
				dsFile = MyFileMapDataSet.Convert();
			}
			if (strFileType =="XML") 
			{
				SystemFramework.DbFileMapDataSet MyFileMapDataSet = new SystemFramework.DbFileMapDataSet(strPath,strFile,SystemFramework.DbFileMapDataSet.TableType.XML);
				dsFile = MyFileMapDataSet.Convert();
			}
			int iItemNum=0;
			string strItem="";
			Admissions5.Component.Comm MyDataClass = new Admissions5.Component.Comm();

			// A missing column returns false before anything is deleted, so the caller does not
			// rebind.
			foreach(string col in new string[]{"dwdm","dwmc"})
			{
				if(!dsFile.Tables[0].Columns.Contains(col))
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"导入文件缺少字段："+col);
					return false;
				}
			}
			//删除与导入在同一事务中，有一行出错则全部回滚
			SqlTransaction trans=MyDataClass.GetTran();
			SqlConnection conn=trans.Connection;
			try
			{
				// The delete and all inserts share one transaction; errors are collected in strRet
				// instead of stopping the loop.
				MyDataClass.ExecuteSql(trans,CommandType.Text,"delete from dm_gdyxdw");
			}
			catch (Exception ert)
			{
				strRet+=Admissions5.SystemFramework.Tools.StringToAlert(ert.Message);
			}

			foreach(DataRow myRow in dsFile.Tables[0].Rows)
			{
				iItemNum++;
				string strInsert ="";
				// The first column is only used to identify the failing row in the error text.
				strItem=myRow[0].ToString();
				strInsert="insert into dm_gdyxdw(yxdm,yxmc) values('"+SqlText(myRow["dwdm"].ToString())+"','"+SqlText(myRow["dwmc"].ToString())+"')";
				try
				{
					MyDataClass.ExecuteSql(trans,CommandType.Text,strInsert);			
				}
				catch (Exception et)
				{
					strRet+=Admissions5.SystemFramework.Tools.StringToAlert(et.Message)+" 错误在第"+iItemNum.ToString()+"行,关键字："+strItem+"'<br>";
				}		
			}

			// Commits only if neither the delete nor any insert failed; otherwise the rollback
			// keeps the previous rows, e.g. if row 37 of 100 fails, the message names 第37行 and the
			// table is unchanged.
			if(strRet.Length==0)
				trans.Commit();
			else
				trans.Rollback();
			MyDataClass.CloseConnection(conn);
			if (strRet.Length==0) 
				this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			else
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,strRet);
			// Returns true after a rollback as well, so the caller still rebinds the grid.
			return true;
		}

		private string UploadFile()
		{
			if(upFile.PostedFile.ContentLength >0)
			{
				string strFileName=upFile.PostedFile.FileName;
                // Splitting on both separators keeps just the last segment, e.g. C:\data\list.xls
                // gives list.xls.
                string[] Tname = strFileName.Split('\\', '/');
				strFileName=Tname[Tname.Length-1];
				int iFileLength=upFile.PostedFile.ContentLength;
				string strFileType=upFile.PostedFile.ContentType;

				// Files go into a folder per year under uploadfiles, created on first use.
				string strUploadPath ="./uploadfiles/"+System.DateTime.Now.ToString("yyyy")+"/";
				sUploadPath =strUploadPath;

				if(!System.IO.Directory.Exists(Server.MapPath(strUploadPath)))
					System.IO.Directory.CreateDirectory(Server.MapPath(strUploadPath));

				strUploadPath=Server.MapPath(strUploadPath);

				upFile.PostedFile.SaveAs(strUploadPath+"/"+strFileName);
				return strFileName ;
			}
			// An empty post returns an empty name, which the click handler already prevents by
			// checking ContentLength.
			return "";
		}
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (upFile.PostedFile.ContentLength <=0)
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			else
			{
				string WJLX =upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
				// The non-short-circuit & terms reject the file only when the extension is none of
				// MDB, DBF, XLS or XML; the content-type test cannot change the result because the
				// separate MDB check already settles that case.
				if (((upFile.PostedFile.ContentType != "application/msaccess" || WJLX != "MDB") &
					(WJLX !="DBF") )&
					(WJLX !="XLS") &
					(WJLX !="MDB") &
					(WJLX !="XML") 
					)
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				else 
				{					
					sFileName = UploadFile();		
					if (DataImp())
					{ 
						BindData();
					}
				}
			}
		}
	}
}
