/*
 * Maintains one admissions year's exam subjects in the table zs_ss_kskm. The year list fills
 * DropYear, and that selection scopes every query, insert, update, delete, import and export. Grid
 * commands change rows by running SQL strings, then call BindData, which reloads the grid and
 * restores the page index kept in Session. A file import runs in a fixed order: Imagebutton1_Click
 * validates the file, UploadFile saves it and sets sUploadPath and sFileName, then DataImp reads
 * those fields and replaces the year's rows. Text values go into SQL through SqlText.
 */
namespace Web.Admissions2
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class SubjectPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.DropDownList DropYear;
		/// <summary>
		/// Set by UploadFile and read by DataImp in the same request. A new page instance serves
		/// each request, so this does not carry over to later postbacks.
		/// </summary>
		protected string sUploadPath;		//上传文件路径
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected string sFileName;		//上传文件名

		
		/// <summary>
		/// Fills the year list before the grid on the first request only, because BindData filters
		/// on DropYear.SelectedValue. On postbacks the grid and list come back from view state.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop ();
				BindData();
			}
		
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal; for example
		/// O'Neil becomes O''Neil. Null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			if (value == null)
				return "";
			return value.Replace("'", "''");
		}

		private void BindDrop()
		{
			BindNd();
		}

		private void BindNd()
		{
			// UNION removes years present in both tables, and the ORDER BY uses nd, the name the
			// first select gives the column. Newest comes first, so on the first load the newest
			// year is selected and shown.
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("select distinct nd from zs_sbm");
			strSql.Append(" union");
			strSql.Append(" select zsnd from zs_dwxx");
			strSql.Append(" order by nd desc");

			DropYear.DataSource = new  Admissions5.Component.Comm().GetList(strSql.ToString()).Tables[0].DefaultView;
			DropYear.DataTextField="nd";
			DropYear.DataValueField="nd";
			DropYear.DataBind();
		}

		private void BindData()
		{
			// Loads every subject of the selected year, with the name looked up from py_xs by mtyx
			// and the code dkbj='1' shown as a label.
			String strSql="select nd,kskmdm,dydm,kskmmc,cksm,";
			strSql+="mtyxmc=(select xsmc from py_xs where xsbh=mtyx),mtyx,mfz,";
			strSql+="case when dkbj='1' then '单考' else '' end dkbjmc,dkbj,bz from zs_ss_kskm ";
			strSql=strSql+" where nd='"+SqlText(DropYear.SelectedValue)+"'";

			DataView myView =new  Admissions5.Component.Comm().GetList(strSql).Tables[0].DefaultView;
			// Counts all rows of the year, not just the rows on the current page.
			lblNum.Text="信息共有：("+myView.Table.Rows.Count+")条";
			//注：下面的三个操作也只是对视图的管理，不执行数据库操作！
			dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session ["zs_ss_kskmpage"],"0").ToString ());
			dgData.DataSource = myView;

			try
			{
				dgData.DataBind(); /*这个已经绑定了数据库*/
			}
			catch
			{
				// A stored page index past the end makes DataBind throw, for example index 4 after
				// the year changes to data with only 3 pages. The grid then moves to the last page
				// (index 2) and binds again.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind(); /*这个已经绑定了数据*/
			}
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1;
			BindData();	
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// BindData has to run first. That step creates the edit template controls, and
			// ItemDataBound fills drpmtyx1 before the loop below selects from it.
			dgData.EditItemIndex = e.Item.ItemIndex;	
			BindData();

			DropDownList myddl;
			Label myLabel;
			CheckBox myCheckBox;
			Label myLabel2;

			// Rows that lack these controls are skipped by the null checks. In the edit row, the
			// list item whose value equals the row's mtyx label is selected, and the box is
			// checked only when dkbj is exactly "1".
			foreach (DataGridItem di in dgData.Items)
			{
				myddl=(DropDownList)di.FindControl("drpmtyx1");
				myLabel=(Label)di.FindControl("lblmtyx1");
				myCheckBox=(CheckBox)di.FindControl("chkdkbj1");
				myLabel2=(Label)di.FindControl("lbldkbj1");
				if(myddl!=null && myLabel != null)
				{
					for(int i=0;i<myddl.Items.Count;i++)
					{
						if(myddl.Items[i].Value==myLabel.Text.Trim())
							myddl.Items[i].Selected = true;
					}
				}
				if(myCheckBox!=null && myLabel2 != null)
				{
					if (myLabel2.Text == "1")
					{
						myCheckBox.Checked = true;
					}
					else
					{
						myCheckBox.Checked = false;
					}
				}
			
			}
	
		
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox txtkskmdm;
			TextBox txtkskmdm1;
			TextBox txtdydm;
			DropDownList drpmtyx;
			TextBox txtkskmmc;
			TextBox txtmfz;
			int NewJB=0;
			CheckBox chkdkbj;
			TextBox txtcksm;
			TextBox txtbz;

			// With a row in edit mode, the edit template controls with the suffix 1 are read.
			// Otherwise the unsuffixed controls of the item raising the command are used and the
			// save becomes an insert. The index check returns without saving when the item is not
			// a grid data row.
			if ( dgData.EditItemIndex >= 0 ){		
				if ( e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count ) return ;

				txtkskmdm=(TextBox) e.Item.FindControl("txtkskmdm1");
				txtkskmdm1=(TextBox) e.Item.FindControl("txtkskmdm11");
				txtdydm=(TextBox) e.Item.FindControl("txtdydm1");
				drpmtyx=(DropDownList) e.Item.FindControl("drpmtyx1");
				txtkskmmc=(TextBox) e.Item.FindControl("txtkskmmc1");
				txtmfz=(TextBox) e.Item.FindControl("txtmfz1");
				chkdkbj=(CheckBox) e.Item.FindControl("chkdkbj1");
				txtcksm=(TextBox) e.Item.FindControl("txtcksm1");
				txtbz=(TextBox) e.Item.FindControl("txtbz1");

			}else{
				txtkskmdm=(TextBox) e.Item.FindControl("txtkskmdm");
				txtkskmdm1=(TextBox) e.Item.FindControl("txtkskmdm11");
				drpmtyx=(DropDownList) e.Item.FindControl("drpmtyx");
				txtdydm=(TextBox) e.Item.FindControl("txtdydm");
				txtkskmmc=(TextBox) e.Item.FindControl("txtkskmmc");
				txtmfz=(TextBox) e.Item.FindControl("txtmfz");
				chkdkbj=(CheckBox) e.Item.FindControl("chkdkbj");
				txtcksm=(TextBox) e.Item.FindControl("txtcksm");
				txtbz=(TextBox) e.Item.FindControl("txtbz");

			}

			// An empty code or name shows a message, saves nothing, and leaves the grid as it is.
			if(txtkskmdm.Text=="")
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"科目代码不可为空!");
			else if (txtkskmmc.Text=="")
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"科目名称不可为空!");
			else
			{
				try
				{
					if ( dgData.EditItemIndex >= 0){
						if (chkdkbj.Checked == true )//判断是否被选中
							NewJB = 1;
						else
							NewJB = 0;

						string strSql ="update zs_ss_kskm set kskmdm='" + SqlText(txtkskmdm.Text) + "',";
						strSql+=" dydm='"+SqlText(txtdydm.Text)+"',kskmmc='"+SqlText(txtkskmmc.Text)+"',";
						strSql+=" mtyx='"+SqlText(drpmtyx.SelectedValue)+"',mfz='"+SqlText(txtmfz.Text)+"',";
						strSql+=" dkbj='"+NewJB+"',cksm='"+SqlText(txtcksm.Text)+"',bz='"+SqlText(txtbz.Text)+"'";
						// The WHERE clause uses txtkskmdm11, which holds the code as it was before
						// editing. This lets the edit change kskmdm itself.
						strSql+=" where kskmdm='"+SqlText(txtkskmdm1.Text)+"' and nd='"+SqlText(DropYear.SelectedValue)+"'";
	
						new  Admissions5.Component.Comm().ExecuteSql(strSql);
					}else{
						// Within the selected year, a code that already exists is rejected before
						// insert.
						if(int.Parse(new  Admissions5.Component.Comm().ExecuteScalar("SELECT count(*) "+
							"FROM zs_ss_kskm Where kskmdm='" + SqlText(txtkskmdm.Text)+"' and nd='"+SqlText(DropYear.SelectedValue)+"'")) >0)
						{
							Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"科目代码不可重复，请确定后输入!");
							return;
						}

						if (chkdkbj.Checked == true )//判断是否被选中
							NewJB = 1;
						else
							NewJB = 0;

						// The insert lists no columns, so the values must stay in the table's
						// column order: nd, kskmdm, dydm, kskmmc, mtyx, mfz, a fixed '0', dkbj,
						// cksm, bz.
						string strSql ="Insert zs_ss_kskm";
						strSql+=" select '"+SqlText(DropYear.SelectedValue)+"','"+SqlText(txtkskmdm.Text)+"',";
						strSql+="'"+SqlText(txtdydm.Text)+"','"+SqlText(txtkskmmc.Text)+"','"+SqlText(drpmtyx.SelectedValue)+"',";
						strSql+="'"+SqlText(txtmfz.Text)+"','0','"+NewJB+"','"+SqlText(txtcksm.Text)+"','"+SqlText(txtbz.Text)+"'";					
						new  Admissions5.Component.Comm().ExecuteSql(strSql);
					}
				}
				catch(Exception ex){
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,ex.Message);
					return;
				}

				dgData.EditItemIndex = -1;
				BindData();			
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label id;

			id = (Label)e.Item.FindControl("lblkskmdm");

			string strSql;
			// The subject row is removed for the selected year only. The second delete has no year
			// condition, so it removes zsml_ss_kmdzb rows for that code in every year.
			strSql="delete zs_ss_kskm where kskmdm='"+SqlText(id.Text)+"' and nd='"+SqlText(DropYear.SelectedValue)+"'";
			new  Admissions5.Component.Comm().ExecuteSql(strSql);
			strSql="delete from zsml_ss_kmdzb where kskmdm='"+SqlText(id.Text)+"'";
			new  Admissions5.Component.Comm().ExecuteSql(strSql);
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have index -1, so only data rows get the hover colour.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
			}

			LinkButton myButton;
			myButton=(LinkButton)e.Item.FindControl("LinkButton1");
			// The browser confirm runs first, and cancelling it stops the postback, so no delete
			// happens.
			if (myButton!=null)
				myButton.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the event handlers, including Page_Load,
		/// are attached before the page raises Load.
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
		/// 设计器支持所需的方法 - 不要使用修改器
		/// 将该方法的内容重新生成到代码编辑器中。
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
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stored so later BindData calls, such as after edits, deletes or imports, stay on
			// this page.
			Session ["zs_ss_kskmpage"]=e.NewPageIndex;
			BindData();
		}


		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Sends a plain GET for the same page, so view state is dropped. Page_Load then
			// rebuilds the year list with the newest year selected.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			DropDownList drpyx;
			DropDownList drpyx1;
			
			// A row template may hold either list, so each is looked for. Every row that has one
			// runs its own py_xs query. Errors from the query or the binding are caught and
			// ignored.
			drpyx=(DropDownList)e.Item.FindControl("drpmtyx");
			drpyx1=(DropDownList)e.Item.FindControl("drpmtyx1");

			try
			{
				if (drpyx != null)
				{
					drpyx.DataSource = new  Admissions5.Component.Comm().GetList("select * from py_xs order by xsbh").Tables[0];
					drpyx.DataTextField="xsmc";
					drpyx.DataValueField="xsbh";
					drpyx.DataBind();
				}
				if (drpyx1 != null)
				{
					drpyx1.DataSource = new  Admissions5.Component.Comm().GetList("select * from py_xs order by xsbh").Tables[0];
					drpyx1.DataTextField="xsmc";
					drpyx1.DataValueField="xsbh";
					drpyx1.DataBind();
				}
			}
			catch {}
		}

		
		/// <summary>
		/// 执行导入
		/// </summary>
		private bool DataImp()
		{
			//判断文件类型
			string s_fname = sFileName;
			// The type comes from the last three characters of the saved name, for example
			// "kskm.xls" gives "XLS". Imagebutton1_Click has already limited it to the four types
			// handled here.
			string s_type = s_fname.Substring(s_fname.Length-3,3).ToUpper();
			string FilePath = Server.MapPath(sUploadPath);
			//记录错误的地方
			string errStr = "";

			DataSet Ds = new DataSet();
			SystemFramework.DbFileMapDataSet dfmds;	
			//ACCESS类型的文件
			if (s_type == "MDB")
			{
				// Only the ACCESS case passes the full file path. The other types pass the folder
				// and the file name separately.
				dfmds = new SystemFramework.DbFileMapDataSet(FilePath+s_fname,s_fname, SystemFramework.DbFileMapDataSet.TableType.ACCESS);	 	
				Ds = dfmds.Convert();		
			}
							
			//DBF类型的文件
			if (s_type == "DBF")
			{
				dfmds = new SystemFramework.DbFileMapDataSet(FilePath, s_fname, SystemFramework.DbFileMapDataSet.TableType.DBF);	 	
				Ds = dfmds.Convert();		
			}
								
			//EXCEL类型的文件
			if (s_type == "XLS")
			{
				dfmds = new SystemFramework.DbFileMapDataSet(FilePath, s_fname, SystemFramework.DbFileMapDataSet.TableType.EXCEL);	 	
				Ds = dfmds.Convert();		
			}
				
			//XML类型的文件
			if (s_type == "XML") 
			{
				dfmds = new SystemFramework.DbFileMapDataSet(FilePath, s_fname, SystemFramework.DbFileMapDataSet.TableType.XML);	 	
				Ds = dfmds.Convert();		
			}
			// Conversion has already run by now. If it throws, the exception leaves the method
			// before the delete, and the year's existing rows stay.
			int counts = 0;
			string keyID = ""; //用于定位当前处理的“关键字”
			//删除原有数据
			Admissions5.Component.Comm zsgl = new  Admissions5.Component.Comm();

			try
			{
				// The whole year is cleared before the rows are inserted. A failure here is
				// recorded and the inserts still run.
				zsgl.ExecuteSql("delete from zs_ss_kskm where nd='"+SqlText(DropYear.SelectedValue)+"'");
			}
			catch(Exception ex)
			{
				errStr += Admissions5.SystemFramework.Tools.StringToAlert(ex.Message) ;
			}
			string dc;
			
			//加入数据
			foreach(DataRow dr in Ds.Tables[0].Rows)	
			{
				counts++;
				dc="";
				
				keyID = dr[0].ToString();
				// dydm is derived from the code. 502, 503 and 401 give '4'. Otherwise the first
				// digit maps as 1→1, 2→2, 3→3, 4→4, 5→5, 6→3, 7→3, 8→4, 9→4, and any other first
				// character gives NULL. Example: '612' gives '3', and '105' gives '1'. Every row
				// starts with mfz '150'.
				dc="insert into zs_ss_kskm(nd,kskmdm,dydm,kskmmc,mtyx,mfz)" +	//执行插入
					" values('"+SqlText(DropYear.SelectedValue)+"','"+SqlText(dr["kskmdm"].ToString().Trim())+"'," +
					"case  when '"+SqlText(dr["kskmdm"].ToString().Trim())+"'='502' or '"+SqlText(dr["kskmdm"].ToString().Trim())+"'='503' or '"+SqlText(dr["kskmdm"].ToString().Trim())+"'='401' then '4' else case left('"+SqlText(dr["kskmdm"].ToString().Trim())+"',1) when '2' then '2' when '1' then '1' when '6' then '3' when '8'  then '4' when '4' then '4' when '3' then '3' when '7' then '3' when '9' then '4' when '5' then '5' end end,"+
					"'"+SqlText(dr["kskmmc"].ToString().Trim())+"','"+SqlText(dr["mtyx"].ToString().Trim())+"','150')";
				
				try
				{
					zsgl.ExecuteSql(dc);
				}
				catch(Exception ex)
				{
					// A failed row does not stop the loop. The message records the 1-based row
					// count and the row's first column.
					errStr += Admissions5.SystemFramework.Tools.StringToAlert(ex.Message) +  " 错误在第"+counts.ToString()+"行,关键字：" + keyID + "'<br>";
				}
			}
			
			//修改满分值
			dc="update zs_ss_kskm set mfz='100' where nd='"+SqlText(DropYear.SelectedValue)+"' and (dydm='1' or dydm='2')";

			// This runs outside any try, so an error here propagates. A row imported with dydm '1'
			// or '2', such as '105', ends with mfz '100', while '612' keeps '150'.
			zsgl.ExecuteSql(dc);
			//成绩更新成功
			if (errStr.Length ==0)
				this.RegisterStartupScript("1","<script language=javascript>" +
					"alert('导入成功');" +
					"</script>");
			else
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,errStr);
		
			// The method always returns true, so the caller rebinds the grid even when errors were
			// reported.
			return true;	
		}
	
		/// <summary>
		/// 上传文件
		/// </summary>
		/// <returns></returns>
		private string UploadFile()
		{
			if (upFile.PostedFile.ContentLength > 0)
			{
				string sFullPathName = upFile.PostedFile.FileName; //全路径文件名
                    
				//单文件情况下上传文件名
				string[] sSplitEd;				
				char[]  cSpliT=new char [2]{'\\','/'};; 
				// Splitting on both separators keeps only the last segment whether the browser
				// sends a bare name or a full Windows or Unix path.
				sSplitEd = sFullPathName.Split(cSpliT); 
				sFileName = sSplitEd[sSplitEd.Length-1];

				int iFileLength = upFile.PostedFile.ContentLength;	//取得文件的长度
				string sFileContentType = upFile.PostedFile.ContentType;	//取得文件的MIME类型

				//建立上传文件目录
				string sUploadPath = "./uploadfiles/" + DateTime.Now.ToString("yyyy") + "/";; 
				// Uploads go to one folder per current calendar year, created on first use.
				if(!System.IO.Directory.Exists(Server.MapPath(sUploadPath)))	//判断上传目录是否存在
					System.IO.Directory.CreateDirectory(Server.MapPath(sUploadPath));			//创建上传目录

				// The field keeps the relative path, which DataImp maps again. The local is then
				// replaced by the physical path used for saving.
				this.sUploadPath = sUploadPath;
				sUploadPath = Server.MapPath(sUploadPath);	//上传文件所在路径

				upFile.PostedFile.SaveAs( sUploadPath + "/" + sFileName);		//将客户端上传文件保存到指定的服务器文件中
				return sFileName;
			}
			else
				return "";
		}
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//检查文件是否有效
			if (upFile.PostedFile.ContentLength <= 0)
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
					//判断是否为有效EXCEL或者ACCESS类型
			else if (upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper() != "DBF" 
				&& upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper() != "XLS" 
				&& upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper() != "MDB"
				&& upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper() != "XML")
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
			else
			{
				// UploadFile must come before DataImp because it sets sFileName and sUploadPath,
				// which DataImp reads.
				sFileName = UploadFile();
				if(DataImp())
					BindData ();
			}
		}

		protected void LinkButton6_Click(object sender, System.EventArgs e)
		{
			LinkButton lbt=((LinkButton)sender ); 
			// The button sits in a TableCell inside the DataGridItem, so two Parent steps reach
			// the row that holds lblkskmdm.
			TableCell oCell=(TableCell)lbt.Parent;      
			DataGridItem oItem=(DataGridItem)oCell.Parent;
			Label id;
			id = (Label)oItem.FindControl("lblkskmdm");

			// The code is URL-encoded and any apostrophe becomes %27, so the value cannot end the
			// single-quoted script string.
			string winopen ="<script>window.open('yxkmView.aspx?kmdm="+HttpUtility.UrlEncode(id.Text).Replace("'","%27")+"');</script>";
			Response.Write(winopen);
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string filename="kskm";
			Admissions5.Component.Comm comm=new  Admissions5.Component.Comm();
			string sqlStr="select kskmdm,kskmmc,";
			sqlStr+="mtyxmc=(select xsmc from py_xs where xsbh=mtyx),mtyx from zs_ss_kskm ";
			sqlStr=sqlStr+" where nd='"+SqlText(DropYear.SelectedValue)+"'";

			// Writes the selected year's codes, names and mtyx to a DBF file named kskm under
			// ../dbf/. Each export overwrites the same file name.
			SystemFramework.DbFileMapDataSet dbMap=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),filename,SystemFramework.DbFileMapDataSet.TableType.DBF);	 	
			DataSet Ds=new  Admissions5.Component.Comm().GetList(sqlStr);

			string pathname="";
			// Convert returns whether the file was written. Only on success does the browser open
			// the .dbf file.
			if (dbMap.Convert(Ds))
			{
				pathname="../dbf/"+filename+".dbf";
				Response.Write("<script language=javascript>window.open('"+pathname+"')</script>");
			}
			else
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}
		}
	}
}
