/*
 * Lets a user keep the list of majors for one department: pick the department, page through its
 * majors, edit names, add, delete, bulk import from an uploaded file, run a stored procedure that
 * fills the list, and export the list to a DBF file. Page_Load fills DepartmentDropDown first,
 * because BindData and every command filter by its SelectedValue. The grid's page index is kept in
 * Session["page"] across requests. Import needs UploadFile to run before DataImp in the same
 * request, since they pass the saved path and name through the sUploadPath and sFileName fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;

using System.IO;

namespace  Web.SystemManage
{
	/// <summary>
	/// 动态维护--招生专业设置
	/// </summary>
	public class MajorManagePage2 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DropDownList DepartmentDropDown;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.DataGrid dgData;
		/// <summary>
		/// Folder of the last upload, relative to the site, set by UploadFile and read by DataImp;
		/// like sFileName it is not kept between requests.
		/// </summary>
		protected string  sUploadPath;

		#region 页面载入处理

		protected System.Web.UI.WebControls.ImageButton FetchMajorsButton;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected string  sFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindDrop()
		{
            // A non-empty Session["Zsgl_LoginUserYx"] limits the list to rows whose yxsh matches
            // it through LIKE; an empty one lists every row.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                Comm comm = new Comm();
                DepartmentDropDown.DataSource = comm.GetList("select * from zs_bs_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString().Replace("'", "''") + "' order by yxsh").Tables[0].DefaultView;
                DepartmentDropDown.DataTextField = "yxmc";
                DepartmentDropDown.DataValueField = "yxsh";
                DepartmentDropDown.DataBind();
            }
            else
            {
                Comm comm = new Comm();
                DepartmentDropDown.DataSource = comm.GetList("select * from zs_bs_yxsh  order by yxsh").Tables[0].DefaultView;
                DepartmentDropDown.DataTextField = "yxmc";
                DepartmentDropDown.DataValueField = "yxsh";
                DepartmentDropDown.DataBind();

            }
            // Only the unrestricted list gets the empty-valued first item, so such a user starts
            // on a department value of "", and BindData then shows rows with yxsh equal to "".
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                DepartmentDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
		}

		private void BindData()
		{
           
			//绑定数据
			string strTemp;
            // Single quotes are doubled so a quote in the selected value stays inside the SQL
            // string literal.
            strTemp = "select zydm,zymc from zs_bs_zydm where  yxsh='"+DepartmentDropDown.SelectedValue.Replace("'", "''")+"'";

			Comm myComm = new Comm();
			DataView dv = myComm.GetList(strTemp).Tables[0].DefaultView;

            lblNum.Text = "院系信息共有：(" + myComm.ExecuteScalar("select count(*) from zs_bs_zydm where yxsh='" + DepartmentDropDown.SelectedValue.Replace("'", "''") + "'")+")条";

           
			// Restores the page the user last moved to, which dgData_PageIndexChanged stores in
			// Session.
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["page"],"0").ToString());

			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch//可能删除等原因，当前页已不存在
			{
				// When the stored index points past the last page, for example index 2 after
				// deletes leave 2 pages (0 and 1), the grid moves to PageCount-1 = 1 and binds
				// again.
				dgData.CurrentPageIndex = dgData.PageCount -1;
				dgData.DataBind();
			}
		}
		#endregion

		#region 编辑域

		/// <summary>
		/// 中断编辑
		/// </summary>
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1;
			BindData();
		}

		/// <summary>
		/// 进入编辑模式
		/// </summary>
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Binding again after setting EditItemIndex is what makes the grid render that row
			// with its edit template.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
		}

		/// <summary>
		/// 保存更改
		/// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            Label checkdm;
            TextBox txtmc;
            TextBox checkdm1;

            // Handles two cases. With a row in edit mode, it renames the major named by label
            // lbldm1. With no row in edit mode, the item's txtdm and txtmc boxes supply a new
            // major to insert.
            if (dgData.EditItemIndex >= 0)
            {
                // Drops an update raised from an item that is not a data row of the current page.
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
                    return;
                checkdm = (Label)e.Item.FindControl("lbldm1");
                checkdm1 = (TextBox)e.Item.FindControl("txtdm");
                txtmc = (TextBox)e.Item.FindControl("txtmc1");
            }
            else
            {
                checkdm = (Label)e.Item.FindControl("lbldm");
                checkdm1 = (TextBox)e.Item.FindControl("txtdm");
                txtmc = (TextBox)e.Item.FindControl("txtmc");
                if (checkdm1.Text == "")
                {
                    Response.Write("<script language=javascript>alert('专业代码不可为空!');</script>");
                    return;

                }
            }
            if (txtmc.Text == "")
                Response.Write("<script language=javascript>alert('专业名称不可为空!');</script>");
            else
            {
                try
                {
                    string sSql;
                    // An update changes only zymc; the code, read from the label, and the
                    // department stay fixed.
                    if (dgData.EditItemIndex >= 0)
                        sSql = "update zs_bs_zydm set zymc='" + txtmc.Text.Replace("'", "''") + "' where zydm='" + checkdm.Text.Replace("'", "''") + "' and  yxsh='" + DepartmentDropDown.SelectedValue.Replace("'", "''") + "'";
                    else
                    {
                        Comm comm = new Comm();
                        // Checks for an existing row with the same zydm and yxsh, so the same code
                        // can be reused only under another department.
                        DataTable dt = comm.GetList("SELECT zydm FROM zs_bs_zydm Where zydm='" + checkdm1.Text.Replace("'", "''") + "' and yxsh='" + DepartmentDropDown.SelectedValue.Replace("'", "''") + "'").Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            Response.Write("<script language=javascript>alert('专业代码不可重复，请确定后输入!');</script>");
                            return;
                        }
                        else
                            sSql = "Insert zs_bs_zydm (yxsh,zydm,zymc) Values('" + DepartmentDropDown.SelectedValue.Replace("'", "''") + "','" + checkdm1.Text.Replace("'", "''") + "','" + txtmc.Text.Replace("'", "''") + "')";
                    }
                    Comm myComm = new Comm();
                    myComm.ExecuteSql(sSql);
                }
                catch (Exception ec)
                {
                    // Any database error is shown as an alert and the grid stays in its current
                    // edit state.
                    Response.Write("<script language=javascript>alert('" + Tools.StringToAlert(ec.Message) + "');</script>");
                    return;
                }

                // Leaves edit mode only after a successful write.
                dgData.EditItemIndex = -1;
                BindData();
            }
		}

		/// <summary>
		/// 删除
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				Label dm = (Label) e.Item.FindControl("lbldm");
                string sSql;
                // One batch removes the major and the zs_bs_kmcj and zs_bs_yjfx rows with the same
                // yxsh and zydm; an error in the batch lands in the catch below.
                sSql = "delete zs_bs_zydm where zydm='" + dm.Text.Replace("'", "''") + "' and yxsh='" + DepartmentDropDown.SelectedValue.Replace("'", "''") + "' ";
                sSql = sSql + " delete from zs_bs_kmcj where yxsh='" + DepartmentDropDown.SelectedValue.Replace("'", "''") + "' and zydm='"+dm.Text.Replace("'", "''")+"'";
                sSql = sSql + " delete from zs_bs_yjfx where yxsh='" + DepartmentDropDown.SelectedValue.Replace("'", "''") + "' and zydm='"+dm.Text.Replace("'", "''")+"'";
                Comm myComm = new Comm();
                myComm.ExecuteSql(sSql);
				BindData();
			}
			catch//外键错误
			{
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
			}
			BindData();
		}
		#endregion

		#region 绑定明细列表

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}

			//在此订阅客户端事件
			LinkButton btn = (LinkButton) e.Item.FindControl("LinkButton1");
			// Only items whose template holds LinkButton1 get the delete confirmation; returning
			// false from confirm stops the postback.
			if (btn != null)
				btn.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
		}
		#endregion



		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.DepartmentDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.FetchMajorsButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnhqzy_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Loads the page again through a script redirect to its own path, without the query
			// string; the page index in Session is kept.
			Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// 批量导入
		/// </summary>
		/// <returns></returns>
		private bool DataImp()
		{
			string filename = sFileName;

			// Picks the reader by the last three letters of the name, upper-cased, for example
			// "majors.xls" gives "XLS".
			string kzm=filename.Substring(filename.Length-3,3).ToUpper();
			string uploadpath=Server.MapPath(sUploadPath);

			string strErr="";
			DataSet objSet=new DataSet();
			
			if (kzm=="MDB")
			{
				// Access files get the full file path, while the other three types get the folder
				// and the file name as separate arguments.
				SystemFramework.DbFileMapDataSet dbFile = new SystemFramework.DbFileMapDataSet(uploadpath+filename,filename,SystemFramework.DbFileMapDataSet.TableType.AccessTable);
				objSet=dbFile.Convert();
			}
			if (kzm=="DBF")      
			{
				SystemFramework.DbFileMapDataSet dbFile = new SystemFramework.DbFileMapDataSet(uploadpath,filename,SystemFramework.DbFileMapDataSet.TableType.DbaseTable);
				objSet=dbFile.Convert();
			}
			if (kzm=="XLS")      
			{
				SystemFramework.DbFileMapDataSet dbFile = new SystemFramework.DbFileMapDataSet(uploadpath,filename,SystemFramework.DbFileMapDataSet.TableType.ExcelTable);
				objSet=dbFile.Convert();
			}
			if (kzm=="XML")      
			{
				SystemFramework.DbFileMapDataSet dbFile = new SystemFramework.DbFileMapDataSet(uploadpath,filename,SystemFramework.DbFileMapDataSet.TableType.XML);
				objSet=dbFile.Convert();
			}

			//插入数据库
			int i=0;
			string strkeyfield="";
			string fieldstring="";
			Comm objdata = new Comm();
            // The import needs the columns yxsdm, zydm and zymc; a missing one stops it before
            // anything is deleted.
            foreach(string col in new string[]{"yxsdm","zydm","zymc"})
            {
                if(!objSet.Tables[0].Columns.Contains(col))
                {
                    PageCtrl.ShowMessage(this,"导入文件缺少字段："+col);
                    return false;
                }
            }
            //删除与导入在同一事务中，有一行出错则全部回滚
            SqlTransaction trans=objdata.GetTran();
            SqlConnection conn=trans.Connection;
            try
            {
                // Existing rows are deleted inside the same transaction as the inserts: all of
                // them, or only those whose yxsh is LIKE the user's department value. A failed
                // delete adds to strErr, so the work is rolled back.
                Comm.ExecuteNonQuery(trans,CommandType.Text,"delete from zs_bs_zydm"+(Session["Zsgl_LoginUserYx"].ToString()!=""?" where yxsh like @yxsh":""),new SqlParameter("@yxsh",Session["Zsgl_LoginUserYx"].ToString()));
            }
            catch (Exception e1)
            {
                strErr +=  Tools.StringToAlert(e1.Message);
            }

			foreach(DataRow dr in objSet.Tables[0].Rows)
			{
				i=i+1;
				fieldstring="";
				// The first column's value only labels error messages for this row.
				strkeyfield=dr[0].ToString();
				// The jc column gets the same text as zymc.
				fieldstring=fieldstring+ "insert into zs_bs_zydm(yxsh,zydm,zymc,jc) values('"+dr["yxsdm"].ToString().Trim().Replace("'", "''")+"',";
			
				fieldstring=fieldstring+"'"+dr["zydm"].ToString().Trim().Replace("'", "''") + "','" +
					dr["zymc"].ToString().Trim().Replace("'", "''")+"','"+
                    dr["zymc"].ToString().Trim().Replace("'", "''")+"')";
	
				try
				{
					objdata.ExecuteSql(trans,CommandType.Text,fieldstring);
				}
				catch(Exception e2)
				{
					// Errors are collected rather than thrown, so every row is tried and each
					// failure is reported with its row number starting at 1.
					strErr=strErr + Admissions5.SystemFramework.Tools.StringToAlert(e2.Message)+" 错误在第"+i.ToString()+"行,关键字："+strkeyfield+"'<br>";
				}
			}
            // Any collected error, from the delete or any row, rolls back the whole batch, which
            // leaves the earlier rows in place.
            if(strErr.Length==0)
                trans.Commit();
            else
                trans.Rollback();
            objdata.CloseConnection(conn);
			if(strErr.Length==0)
                this.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");
			else
			{
				this.RegisterStartupScript("1", "<script language=javascript>alert('" + Tools.StringToAlert(strErr) + "');</script>");
				return false;
			}
			return true;
		}
		/// <summary>
		/// 上载文件
		/// </summary>
		/// <returns></returns>
		private string UploadFile()
		{
			if (upFile.PostedFile.ContentLength > 0)
			{
				string fn = upFile.PostedFile.FileName;
				string[] fnt;
				fnt=fn.Split('\\');
				// Keeps only the file name from a client path, for example "C:\data\zy.xls" gives
				// "zy.xls". Splitting on backslashes comes first because Path.GetFileName on the
				// server may not treat "\" as a separator.
				fn=Path.GetFileName(fnt[fnt.Length-1]);
				int size = upFile.PostedFile.ContentLength;
				string contype = upFile.PostedFile.ContentType;
				// Files go into a folder named for the current four-digit year, created when it
				// does not exist. A file with the same name there is overwritten.
				string strdir="./uploadfiles/"+DateTime.Now.ToString("yyyy")+"/";
				sUploadPath=strdir;
				if (!Directory.Exists(Server.MapPath(strdir)))
					Directory.CreateDirectory(Server.MapPath(strdir));
				strdir=Server.MapPath(strdir);
				upFile.PostedFile.SaveAs(strdir+"/"+fn);
				return fn;
			}
			else
				return "";
		}
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (upFile.PostedFile.ContentLength<=0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return;
			}
			// Same three-letter extension test that DataImp relies on, so only the four types
			// DataImp can read reach it.
			string kzm=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
			if (kzm !="DBF" & kzm!="XLS" & kzm!="MDB" & kzm!="XML")
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return;
			}
			else
			{
				//导入
				sFileName=UploadFile();
				// The grid is bound again only after a successful import; on failure DataImp has
				// already queued the error alert.
				if (DataImp()) BindData();
			}
		}
		//获取专业
		private void btnhqzy_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SqlParameter [] parm=new SqlParameter[2];
			parm[0]=new SqlParameter("@lb",SqlDbType.VarChar);
			parm[1]=new SqlParameter("@yxsh",SqlDbType.VarChar);
			// The procedure gets @lb "2" and the selected department, or "%" when no department is
			// selected.
			parm[0].Value="2";
			if (DepartmentDropDown.SelectedValue!="")
				parm[1].Value=DepartmentDropDown.SelectedValue;
			else
				parm[1].Value="%";
			Comm comm=new Comm();
			comm.ExecuteStored("p_zsml_cxhqzy_proc",parm);
			BindData();
			PageCtrl.ShowMessage(this,"获取成功!");
		}
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			BindData();
			SystemFramework.DbFileMapDataSet dbFile;
			string strFileName="zyxx";
			dbFile = new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),strFileName,SystemFramework.DbFileMapDataSet.TableType.DbaseTable);

            // Renames yxsh to yxsdm so the exported columns carry the same names the import
            // requires. "1=1" lets the department filter be added with a plain " and ".
            string strsql = "select yxsh yxsdm,zydm,zymc from zs_bs_zydm where 1=1";
			if (DepartmentDropDown.SelectedValue!="") strsql=strsql+" and yxsh='"+DepartmentDropDown.SelectedValue.Replace("'", "''")+"'";
			Comm comm=new Comm();
			DataSet ds=comm.GetList(strsql);

			string dpath="";
			// Writes zyxx.dbf under ../dbf/ and, on success, opens it in a new browser window.
			// Later exports overwrite the same file.
			if (dbFile.Convert(ds))
			{
				dpath="../dbf/" + strFileName + ".dbf";
				Response.Write("<script language=javascript>window.open('"+ dpath + "')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
				return;
			}
		}
	}
}
