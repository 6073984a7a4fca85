/*
 * Shows the rows of table zs_yzdw in a paged DataGrid and lets the user edit, insert or delete
 * them through grid commands. It can also replace the contents of zs_yzdw or dm_xxfl from an
 * uploaded MDB, DBF, XLS or XML file. Every path that changes data ends by calling BindData, which
 * requeries the whole table and restores the page index kept in Session["pageyzdwsz"]. For an
 * import, a button handler first checks the file, then calls an upload method that sets
 * sUploadPath, then stores the returned name in sFileName. Only after that does the import method
 * read both fields, so this order is required.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;
namespace Web.SystemManage
{
	public class PostalUnitSettings : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		/// <summary>
		/// Virtual folder for the current upload, written by UploadFile or UploadFilexxfl and
		/// mapped with Server.MapPath by the import methods; it holds a value only after an upload
		/// in the same request.
		/// </summary>
		protected string sUploadPath;
		protected System.Web.UI.WebControls.ImageButton Imagebutton2;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first request lets the grid rebuild its rows from view state on
			// postback, so command events can find their controls; handlers that change data
			// rebind themselves.
			if(!Page.IsPostBack)
				BindData();
		}

		/// <summary>
		/// Doubles every single quote so the value can sit inside a '...' SQL literal, e.g. O'Neil
		/// becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlStr(string value)
		{
			if (value == null)
				return "";
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Requeries all of zs_yzdw on every call and fills lblNum from a separate count(*) query.
		/// The page index comes from the session, with "0" passed to Tools.IsNull as the fallback.
		/// </summary>
		private void BindData()
		{
			string myField;
			myField = "select * from zs_yzdw";
			DataView myDataView = new Comm().GetList(myField).Tables[0].DefaultView;
			this.lblNum.Text="信息共有：("+new Comm().ExecuteScalar("select count(*) from zs_yzdw")+")条";
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["pageyzdwsz"], "0").ToString());
			dgData.DataSource = myDataView;
			// DataBind throws when the stored page index is past the end, e.g. index 5 after
			// deletes leave 3 pages. The catch binds again on PageCount - 1, here 2, but leaves
			// the session value unchanged.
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

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// -1 leaves edit mode, and rebinding drops the edit template without saving anything.
			dgData.EditItemIndex = -1;
			BindData();
		}
		
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The grid must be rebound for the clicked row to render its edit template.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();           
		}		

		/// <summary>
		/// Handles two cases. When a row is in edit mode, it updates that row from the
		/// edit-template controls whose IDs end in 1. Otherwise it inserts a new row from the
		/// unsuffixed controls of the item that raised the command. Every ID looked up below must
		/// exist in the matching template, or the later .Text reads fail.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			System.Web.UI.WebControls.TextBox txtdwdm;
			System.Web.UI.WebControls.TextBox txtdwdm1;
			System.Web.UI.WebControls.TextBox txtdwmc;
			System.Web.UI.WebControls.TextBox txtzgbmm;
			System.Web.UI.WebControls.TextBox txtzgbm;
			System.Web.UI.WebControls.TextBox txtxzlbm;
			System.Web.UI.WebControls.TextBox txtxzlb;
			System.Web.UI.WebControls.TextBox txtcclbm;
			System.Web.UI.WebControls.TextBox txtcclb;
			System.Web.UI.WebControls.TextBox txtszssm;
			System.Web.UI.WebControls.TextBox txtszss;
			if (dgData.EditItemIndex >= 0)
			{
				// Header, footer and pager items have index -1, so this stops any item that isn't
				// a rendered data row from running an update.
				if (e.Item.ItemIndex<0 || e.Item.ItemIndex>=dgData.Items.Count)
					return;
				// txtdwdm1 holds the original key, which the update uses to find the row while
				// txtdwdm carries the possibly changed new value.
				txtdwdm = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtdwdm1");
				txtdwdm1 = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtdwdm11");
				txtdwmc = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtdwmc1");				
				txtzgbmm = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtzgbmm1");				
				txtzgbm = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtzgbm1");				
				txtxzlbm = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtxzlbm1");				
				txtxzlb = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtxzlb1");				
				txtcclbm = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtcclbm1");				
				txtcclb = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtcclb1");				
				txtszssm = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtszssm1");				
				txtszss = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtszss1");				
			}
			else
			{
				txtdwdm = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtdwdm");
				txtdwdm1 = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtdwdm12");
				txtdwmc = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtdwmc");				
				txtzgbmm = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtzgbmm");				
				txtzgbm = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtzgbm");				
				txtxzlbm = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtxzlbm");				
				txtxzlb = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtxzlb");				
				txtcclbm = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtcclbm");				
				txtcclb = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtcclb");				
				txtszssm = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtszssm");				
				txtszss = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtszss");				
			}
			// 验证脚本代码
			if (txtdwdm.Text=="")
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"单位代码不可为空!");
			}
			else
			{
				if (txtdwmc.Text=="")
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"单位名称不可为空!");
				}
				else
				{				
					try
					{
						string cmd;
						if (dgData.EditItemIndex >= 0)
						{
							// The WHERE clause uses the old key from txtdwdm1, so dwdm itself can
							// be changed, e.g. old A01 edited to A02 updates the row found by A01.
							cmd="update zs_yzdw set "
								+ "dwdm='"            + SqlStr(txtdwdm.Text)				+ "',"
								+ "dwmc='"            + SqlStr(txtdwmc.Text)				+ "',"
								+ "zgbmm='"            + SqlStr(txtzgbmm.Text)				+ "',"
								+ "zgbm='"            + SqlStr(txtzgbm.Text)				+ "',"
								+ "xzlbm='"            + SqlStr(txtxzlbm.Text)				+ "',"
								+ "xzlb='"            + SqlStr(txtxzlb.Text)				+ "',"
								+ "cclbm='"            + SqlStr(txtcclbm.Text)				+ "',"
								+ "cclb='"            + SqlStr(txtcclb.Text)				+ "',"
								+ "szssm='"            + SqlStr(txtszssm.Text)				+ "',"
								+ "szss='"            + SqlStr(txtszss.Text)				+ "'"
								+ "  where dwdm='"			  + SqlStr(txtdwdm1.Text)		+ "' ";
							Comm myComm=new Comm();
							myComm.ExecuteSql(cmd);
						}
						else
						{
							//判断重复			
							DataTable dt = new Comm().GetList("SELECT dwdm FROM zs_yzdw Where dwdm='"+SqlStr(txtdwdm1.Text)+"'").Tables[0];
							// If a row already has the dwdm read from txtdwdm1, the method shows a
							// message and returns before inserting or rebinding.
							if (dt.Rows.Count>0)
							{
								Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"代码不可重复，请确定后输入!");
								return;
							}   
							cmd="Insert into zs_yzdw(dwdm,dwmc,zgbmm,zgbm,xzlbm,xzlb,cclbm,cclb ,szssm,szss)"
								+ " values ('" + SqlStr(txtdwdm.Text) + "','" + SqlStr(txtdwmc.Text) + "','" + SqlStr(txtzgbmm.Text)
								+ "','" + SqlStr(txtzgbm.Text) + "','" + SqlStr(txtxzlbm.Text) + "','" + SqlStr(txtxzlb.Text) + "','"
								+ SqlStr(txtcclbm.Text) + "','" + SqlStr(txtcclb.Text) + "','" + SqlStr(txtszssm.Text) + "','" + SqlStr(txtszss.Text) + "')";
							Comm myComm=new Comm();
							myComm.ExecuteSql(cmd);
						}
					}
					catch
					{
						// Any exception from the update or the insert shows this same message.
						// Edit mode is kept so the user can correct the values.
						Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"代码已被引用，不可以修改！");
						return ;
					}
					// Edit mode ends and the grid rebinds only after the write succeeded.
					dgData.EditItemIndex = -1;
					BindData();
				}
			}											
		}
		
		/// <summary>
		/// Deletes every zs_yzdw row whose dwdm equals the text of the row's lbldwdm label. On any
		/// exception it writes an alert script into the response and skips rebinding.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				Label lbl;
				// code for deleting a record from the database
				lbl = (Label)e.Item.FindControl("lbldwdm");
				string cmdSql;
				cmdSql = "delete zs_yzdw where dwdm='" + SqlStr(lbl.Text) + "'";
				Comm myComm=new Comm();
				myComm.ExecuteSql(cmdSql);
				BindData();
			}
			catch
			{
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
			}						
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemCreated runs for header, footer and pager items too, so the hover colours are
			// limited to data rows, whose index is 0 or more.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}			
			LinkButton mybutton;
			mybutton =(LinkButton)e.Item.FindControl("LinkButton1");
			// When the user cancels the confirm dialog it returns false, which stops the postback,
			// so no DeleteCommand is raised.
			if (mybutton != null)
				mybutton.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");

		}


		#region Web 窗体设计器生成的代码
		protected override void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so all handlers, Page_Load included,
			// are attached before Load fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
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
			this.Imagebutton2.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton2_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

	
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is stored in the session rather than set on the grid, because BindData
			// reads the page index from there.
			Session["pageyzdwsz"] = e.NewPageIndex;
			BindData();
		}
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Sends a client-side redirect to this same path. The fresh GET rebinds from scratch
			// and drops edit mode, while the session page index stays.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

	
		/// <summary>
		/// Name of the saved upload, set by a button handler from the upload method's return value
		/// before the import runs.
		/// </summary>
		protected string sFileName;
		/// <summary>
		/// The file type comes from the last three characters of sFileName, uppercased, e.g.
		/// "units.xls" gives "XLS". The MDB reader gets the full file path, while the others get
		/// the folder and the file name separately.
		/// </summary>
		private bool DataImp()
		{
			string Extension=sFileName;
			Extension=Extension.Substring(Extension.Length-3,3).ToUpper();
			string strPath;
			strPath=Server.MapPath(sUploadPath);
			
			string myShow;
			myShow="";
			DataSet myDataSet=new DataSet();
			if (Extension=="MDB")
			{					
				SystemFramework.DbFileMapDataSet myData = new SystemFramework.DbFileMapDataSet(System.IO.Path.Combine(strPath, sFileName), sFileName, SystemFramework.DbFileMapDataSet.TableType.Access);					
				myDataSet = myData.Convert();
			}
			
			if (Extension=="DBF")
			{					
				SystemFramework.DbFileMapDataSet myData = new SystemFramework.DbFileMapDataSet(strPath, sFileName, SystemFramework.DbFileMapDataSet.TableType.Dbase);					
				myDataSet= myData.Convert();
			}
			
			if (Extension=="XLS")
			{					
				SystemFramework.DbFileMapDataSet myData = new SystemFramework.DbFileMapDataSet(strPath, sFileName, SystemFramework.DbFileMapDataSet.TableType.Excel);					
				myDataSet= myData.Convert();
			}
			if (Extension=="XML")
			{					
				SystemFramework.DbFileMapDataSet myData = new SystemFramework.DbFileMapDataSet(strPath, sFileName, SystemFramework.DbFileMapDataSet.TableType.Dataset);					
				myDataSet= myData.Convert();
			}
			int i=0;
			string key="";
			string cmdSql;
			Comm myComm=new Comm();

			// All ten columns must be present before the table is emptied. Returning false here
			// keeps the caller from rebinding.
			foreach (string col in new string[] {"dwdm","dwmc","zgbmm","zgbm","xzlbm","xzlb","cclbm","cclb","szssm","szss"})
			{
				if (!myDataSet.Tables[0].Columns.Contains(col))
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"数据文件缺少列：" + col);
					return false;
				}
			}
			// zs_yzdw is emptied before any insert. If the delete fails, the error is recorded and
			// the import still goes on.
			try
			{
				myComm.ExecuteSql("delete from zs_yzdw");
			}
			catch(Exception e)
			{
				myShow+=Tools.StringToAlert(e.Message);

			}
			// Each row is inserted on its own, so a failing row is recorded and the loop
			// continues. i is the 1-based row number and key is the row's first column.
			foreach (DataRow row in myDataSet.Tables[0].Rows)
			{
				i++;
				cmdSql="";
				key=row[0].ToString();
				cmdSql="insert into zs_yzdw(dwdm,dwmc,zgbmm,zgbm,xzlbm,xzlb,cclbm,cclb,szssm,szss) values('"
					+ SqlStr(row["dwdm"].ToString()) + "','" + SqlStr(row["dwmc"].ToString()) + "',"
					+ "'" + SqlStr(row["zgbmm"].ToString())
					+ "','" + SqlStr(row["zgbm"].ToString()) + "','" + SqlStr(row["xzlbm"].ToString())
					+ "','" + SqlStr(row["xzlb"].ToString()) + "','" + SqlStr(row["cclbm"].ToString()) + "',"
					+ "'" + SqlStr(row["cclb"].ToString())				
					+ "','" + SqlStr(row["szssm"].ToString()) + "','" + SqlStr(row["szss"].ToString()) 
					+ "')";
				try
				{
					myComm.ExecuteSql(cmdSql);
				}
				catch(Exception e)
				{
					// For the third row with first column B07, the added text names row 3 and key
					// B07 after the escaped error message.
					myShow+=Tools.StringToAlert(e.Message) + " 错误在第"+ i.ToString() +"行,关键字：" + key + "'<br>";
				}
			}

			// Errors are gathered across all rows and shown together at the end. The success
			// alert shows only when none occurred.
			if (myShow.Length==0)
				this.Page.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");
			else
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,myShow);

			// Returns true even when some rows failed, so the caller rebinds and the grid shows
			// what was imported.
			return true;
		}
		
		/// <summary>
		/// Same steps as DataImp, but it empties and refills dm_xxfl using only the columns dwdm
		/// and gxxz. The grid shows zs_yzdw, so the rebind afterwards doesn't show these rows.
		/// </summary>
		private bool DataImpxxfl()
		{
			string Extension=sFileName;
			Extension=Extension.Substring(Extension.Length-3,3).ToUpper();
			string strPath;
			strPath=Server.MapPath(sUploadPath);
			
			string myShow;
			myShow="";
			DataSet myDataSet=new DataSet();
			if (Extension=="MDB")
			{					
				SystemFramework.DbFileMapDataSet myData = new SystemFramework.DbFileMapDataSet(System.IO.Path.Combine(strPath, sFileName), sFileName, SystemFramework.DbFileMapDataSet.TableType.Access);					
				myDataSet = myData.Convert();
			}
			
			if (Extension=="DBF")
			{					
				SystemFramework.DbFileMapDataSet myData = new SystemFramework.DbFileMapDataSet(strPath, sFileName, SystemFramework.DbFileMapDataSet.TableType.Dbase);					
				myDataSet= myData.Convert();
			}
			
			if (Extension=="XLS")
			{					
				SystemFramework.DbFileMapDataSet myData = new SystemFramework.DbFileMapDataSet(strPath, sFileName, SystemFramework.DbFileMapDataSet.TableType.Excel);					
				myDataSet= myData.Convert();
			}
			if (Extension=="XML")
			{					
				SystemFramework.DbFileMapDataSet myData = new SystemFramework.DbFileMapDataSet(strPath, sFileName, SystemFramework.DbFileMapDataSet.TableType.Dataset);					
				myDataSet= myData.Convert();
			}
			int i=0;
			string key="";
			string cmdSql;
			Comm myComm=new Comm();

			foreach (string col in new string[] {"dwdm","gxxz"})
			{
				if (!myDataSet.Tables[0].Columns.Contains(col))
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"数据文件缺少列：" + col);
					return false;
				}
			}
			try
			{
				myComm.ExecuteSql("delete from dm_xxfl");
			}
			catch(Exception e)
			{
				myShow+=Tools.StringToAlert(e.Message);

			}
			foreach (DataRow row in myDataSet.Tables[0].Rows)
			{
				i++;
				cmdSql="";
				key=row[0].ToString();
				cmdSql="insert into dm_xxfl(dwdm,gxxz) values('"
					+ SqlStr(row["dwdm"].ToString()) + "','" + SqlStr(row["gxxz"].ToString()) + "')";
				try
				{
					myComm.ExecuteSql(cmdSql);
				}
				catch(Exception e)
				{
					myShow+=Tools.StringToAlert(e.Message) + " 错误在第"+ i.ToString() +"行,关键字：" + key + "'<br>";
				}
			}

			// Errors are gathered across all rows and shown together at the end. The success
			// alert shows only when none occurred.
			if (myShow.Length==0)
				this.Page.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");
			else
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,myShow);

			return true;
		}


		/// <summary>
		/// Saves the posted file under ./uploadfiles/&lt;current year&gt;/ relative to the page,
		/// creating the folder if needed. It returns the bare file name, or "" when nothing was
		/// posted.
		/// </summary>
		private string UploadFile()
		{				
			if(upFile.PostedFile.ContentLength > 0)
			{
				string fileName= upFile.PostedFile.FileName;
                string[] filePath = fileName.Split('\\', '/');
                fileName = filePath[filePath.Length - 1];
				int fileSize = upFile.PostedFile.ContentLength;
				string fileType = upFile.PostedFile.ContentType;
				string filepath="./uploadfiles/"
					+System.DateTime.Now.ToString("yyyy")+"/";
				
				// Keeps the virtual folder, not the mapped one, because the import methods map it
				// themselves.
				sUploadPath	=filepath;
				if(!System.IO.Directory.Exists(Server.MapPath(filepath)))
					System.IO.Directory.CreateDirectory(Server.MapPath(filepath));
				filepath=Server.MapPath(filepath);
				upFile.PostedFile.SaveAs(filepath + "/" + fileName);
				return fileName;
			}
			else
				return "";
		}

		/// <summary>
		/// Same as UploadFile, but for the second file input, upFile1.
		/// </summary>
		private string UploadFilexxfl()
		{				
			if(upFile1.PostedFile.ContentLength > 0)
			{
				string fileName= upFile1.PostedFile.FileName;
                string[] filePath = fileName.Split('\\', '/');
                fileName = filePath[filePath.Length - 1];
				int fileSize = upFile1.PostedFile.ContentLength;
				string fileType = upFile1.PostedFile.ContentType;
				string filepath="./uploadfiles/"
					+System.DateTime.Now.ToString("yyyy") +"/";
				
				sUploadPath	=filepath;
				if(!System.IO.Directory.Exists(Server.MapPath(filepath)))
					System.IO.Directory.CreateDirectory(Server.MapPath(filepath));
				filepath=Server.MapPath(filepath);
				upFile1.PostedFile.SaveAs(filepath + "/" + fileName);
				return fileName;
			}
			else
				return "";
		}
	

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{   
			// An empty post is rejected before any file is saved.
			if (upFile.PostedFile.ContentLength<=0)
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择上传的数据文件!"); 
					return;
				}
			// 取得后缀
			string myFileName =upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
			//判断文件类型
			if (myFileName !="DBF" & myFileName !="XLS" & myFileName !="MDB" & myFileName !="XML")
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!"); 
				return;
			}
			// Because the extension check above used the same client name, sFileName ends with one
			// of the four accepted types when DataImp reads it.
			sFileName=UploadFile();
			if (DataImp()) BindData();   
		}
		

			private void Imagebutton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{   
			// Same flow as Imagebutton1_Click, but it uploads through upFile1 and imports into
			// dm_xxfl.
			if (upFile1.PostedFile.ContentLength<=0)
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择上传的数据文件!"); 
					return;
				}
			// 取得后缀
			string myFileName =upFile1.PostedFile.FileName.Substring(upFile1.PostedFile.FileName.Length-3,3).ToUpper();
			//判断文件类型
			if (myFileName !="DBF" & myFileName !="XLS" & myFileName !="MDB" & myFileName !="XML")
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!"); 
				return;
			}
			sFileName=UploadFilexxfl();
			if (DataImpxxfl()) BindData();   
		}
	}
}
