/*
 * Code-table maintenance page for zs_dm_bmd: it lists rows in a paged, searchable DataGrid, edits,
 * inserts and deletes single rows, and can replace the whole table from an uploaded Access, DBF,
 * Excel or XML file. BindData is the one refresh path; every grid, pager, search and import
 * handler ends by calling it. The current page is kept one-based in Session["PageBmdsz"] so it
 * survives postbacks, and a sort expression is read from Session["SortBmdsz"]. An upload must run
 * UploadFile before DataImp, because UploadFile sets sUploadPath and sFileName, which DataImp
 * reads.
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

namespace Web.SystemManage
{
	public class RegistrationPointPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;		
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.DataGrid  dgData;		
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox SearchTextBox;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;

		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;

		/// <summary>
		/// Virtual upload folder, set by UploadFile and read by DataImp in the same request.
		/// </summary>
		protected string sUploadPath;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected string sFileName;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// Binding only on the first GET; on postbacks the grid keeps its view state until
				// a handler rebinds it.
				BindData();
			}
		}
		
		private void BindData()
		{
			Comm comm = new Comm();
			string sql = "select * from zs_dm_bmd where 1=1";
			if(SearchTextBox.Text!="")
			{
				// bmddm is matched as a prefix and bmdmc as a substring; for example, "12" finds
				// codes starting with 12 and any name containing 12.
				sql += " and (bmddm like '"+SqlText(SearchTextBox.Text.Trim())+"'+'%' or bmdmc like '%'+'"+SqlText(SearchTextBox.Text.Trim())+"'+'%')" ;
			}
			sql += " order by bmddm" ;
			DataSet ds = comm.GetList(sql);
			dgData.PageSize = 15;
			pager.PageSize = 15;
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// The session page number is one-based and defaults to 1 when unset.
			pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["PageBmdsz"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// An empty sort string leaves the rows in the SQL order by bmddm.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["SortBmdsz"],"").ToString();
			// DataGrid pages are zero-based, so session page 3 becomes grid index 2.
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["PageBmdsz"],"1").ToString()) - 1;
			dgData.DataSource  = ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// Binding throws when the stored page no longer exists, for example session page 5
				// after a search leaves 30 rows, which is 2 pages. The grid then falls back to its
				// last page, index 1.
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
		/// Saves either the row being edited or a new row. A non-negative EditItemIndex selects the
		/// edit-row controls (ids ending in 1) and an UPDATE; otherwise it uses the unsuffixed
		/// controls and an INSERT.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox txtbmddm;   //报名点代码
			TextBox txtbmddm1;   //报名点代码备份
			TextBox txtbmdmc;   //报名点名称
			TextBox txtlxbm;   //联系人单位
			TextBox txtdz;	  //地址
			TextBox txtyb;	  //邮编
			TextBox txtdh;	  //电话
			TextBox txtcz;	  //传真
			TextBox txtlxr;	  //联系人
			TextBox txtdzxx;	  //电子信箱
			if (dgData.EditItemIndex >=0)
			{   
				// Ignores events from items that are not data rows of the current page.
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count) 
					return;
				txtbmddm = (TextBox)e.Item.FindControl("txtbmddm1");      //报名点代码
				// This box holds the key the row had before editing; the UPDATE's WHERE uses it,
				// so the code itself can be changed.
				txtbmddm1 = (TextBox)e.Item.FindControl("txtbmddm11");      //报名点代码备份
				txtbmdmc = (TextBox)e.Item.FindControl("txtbmdmc1");      //报名点名称
				txtlxbm = (TextBox)e.Item.FindControl("txtlxbm1");      //联系人单位
				txtdz = (TextBox)e.Item.FindControl("txtdz1");			//地址
				txtyb = (TextBox)e.Item.FindControl("txtyb1");			//邮编
				txtdh = (TextBox)e.Item.FindControl("txtdh1");			//电话
				txtcz = (TextBox)e.Item.FindControl("txtcz1");			//传真
				txtlxr = (TextBox)e.Item.FindControl("txtlxr1");		  //联系人
				txtdzxx = (TextBox)e.Item.FindControl("txtdzxx1");		  //电子信箱
			}
			else
			{
				txtbmddm = (TextBox)e.Item.FindControl("txtbmddm");      //报名点代码
				txtbmddm1 = (TextBox)e.Item.FindControl("txtbmddm11");      //报名点代码备份
				txtbmdmc = (TextBox)e.Item.FindControl("txtbmdmc");      //报名点名称
				txtlxbm = (TextBox)e.Item.FindControl("txtlxbm");      //联系人单位
				txtdz = (TextBox)e.Item.FindControl("txtdz");			//地址
				txtyb = (TextBox)e.Item.FindControl("txtyb");			//邮编
				txtdh = (TextBox)e.Item.FindControl("txtdh");			//电话
				txtcz = (TextBox)e.Item.FindControl("txtcz");			//传真
				txtlxr = (TextBox)e.Item.FindControl("txtlxr");		  //联系人
				txtdzxx = (TextBox)e.Item.FindControl("txtdzxx");		  //电子信箱
			}
			// Code and name are required; the other fields may be saved empty.
			if (txtbmddm.Text=="")
			{
				PageCtrl.ShowMessage(this, "报名点代码不可为空!");
				return;
			}
			if (txtbmdmc.Text=="")
			{
				PageCtrl.ShowMessage(this, "报名点名称不可为空!");
				return;
			}

			try
			{
				if (dgData.EditItemIndex >= 0)
				{
					string fSQL;
					fSQL="update zs_dm_bmd set ";
					fSQL=fSQL+"bmddm='"+SqlText(txtbmddm.Text)+"'";
					fSQL=fSQL+",bmdmc='"+SqlText(txtbmdmc.Text)+"'";
					fSQL=fSQL+",lxbm='"+SqlText(txtlxbm.Text)+"'";
					fSQL=fSQL+",dz='"+SqlText(txtdz.Text)+"'";
					fSQL=fSQL+",yb='"+SqlText(txtyb.Text)+"'";
					fSQL=fSQL+",dh='"+SqlText(txtdh.Text)+"'";
					fSQL=fSQL+",cz='"+SqlText(txtcz.Text)+"'";
					fSQL=fSQL+",lxr='"+SqlText(txtlxr.Text)+"'";
					fSQL=fSQL+",dzxx='"+SqlText(txtdzxx.Text)+"'";
					fSQL=fSQL+" where bmddm='"+SqlText(txtbmddm1.Text)+"' ";
					Comm comm = new Comm();	
					comm.ExecuteSql(fSQL);	
				}
				else
				{
					Comm c1 = new Comm();
					// The duplicate check runs only for inserts; an UPDATE that sets a code
					// already in use is left to the database, whose error reaches the catch below.
					DataTable dt = c1.GetList("SELECT bmddm FROM zs_dm_bmd Where bmddm='"+SqlText(txtbmddm.Text)+"'").Tables[0];
					if (dt.Rows.Count>0)
					{
						PageCtrl.ShowMessage(this, "代码不可重复，请确定后输入!");
						return;
					}
					string fSQL;
					fSQL="Insert zs_dm_bmd ";
					fSQL=fSQL+"(bmddm,bmdmc,lxbm,dz,yb,dh,cz,lxr,dzxx) ";
					fSQL=fSQL+" values ('";
					fSQL=fSQL+SqlText(txtbmddm.Text)+"','";
					fSQL=fSQL+SqlText(txtbmdmc.Text)+"','";
					fSQL=fSQL+SqlText(txtlxbm.Text)+"','";
					fSQL=fSQL+SqlText(txtdz.Text)+"','";
					fSQL=fSQL+SqlText(txtyb.Text)+"','";
					fSQL=fSQL+SqlText(txtdh.Text)+"','";
					fSQL=fSQL+SqlText(txtcz.Text)+"','";
					fSQL=fSQL+SqlText(txtlxr.Text)+"','";
					fSQL=fSQL+SqlText(txtdzxx.Text)+"')";
					Comm comm = new Comm();	
					comm.ExecuteSql(fSQL);					
				}
			}
			catch
			{
				// Any database failure in either branch gives this one message and keeps the row
				// in edit mode.
				PageCtrl.ShowMessage(this, "代码已被引用，不可以修改！");
				return;
			}
			// Leaving edit mode before rebinding makes the grid render the saved row read-only.
			dgData.EditItemIndex = -1;
			// 刷新
			BindData();
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				// The key comes from the item's read-only label, so a delete sent from an item
				// without that label fails.
				Label lblCode = (Label)e.Item.FindControl("lblbmddm");
				string fSQL;
				fSQL="delete zs_dm_bmd where bmddm='"+SqlText(lblCode.Text)+"'";
				Comm comm = new Comm();	
				comm.ExecuteSql(fSQL);						
				//刷新
				BindData();
			}
			catch
			{
				// Written straight into the response, so the alert runs when the browser loads the
				// page.
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
			}
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover colour.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// Items without a delete link return null here and are skipped.
			LinkButton cmdDel = (LinkButton)e.Item.FindControl("LinkButton1");
			//将所有的cmdDel控件强制转换为LinkButton类型
				if(cmdDel!=null)
					cmdDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are wired before the base OnInit runs, so they are in place for the rest of
			// the page lifecycle.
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
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's new index is zero-based; adding 1 keeps the session value one-based, like
			// the pager's.
			Session["PageBmdsz"]=e.NewPageIndex+1;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Sends the browser to the page's own path, so the next request is a fresh GET that
			// rebinds from the first-load branch.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		//数据导入
		private bool DataImp()
		{
			string filename = sFileName;
			// The type comes from the last three characters of the name, so "data.xls" gives XLS;
			// "data.xlsx" gives LSX and matches no branch.
			string FExt = filename.Substring(filename.Length-3,3).ToUpper();
			string sUploadPath1 = Server.MapPath(sUploadPath);
			string sMsg="";
			DataSet ds = new DataSet() ;
			if(FExt=="MDB")
			{
				// Access files get a full path built with Path.Combine; the other types get the
				// folder and file name separately.
				SystemFramework.DbFileMapDataSet dbMap1 = new SystemFramework.DbFileMapDataSet(System.IO.Path.Combine(sUploadPath1,filename),filename,SystemFramework.DbFileMapDataSet.TableType.Access );
				ds = dbMap1.Convert() ;
			}
			if(FExt=="DBF")
			{
				SystemFramework.DbFileMapDataSet dbMap1 = new SystemFramework.DbFileMapDataSet(sUploadPath1,filename,SystemFramework.DbFileMapDataSet.TableType.Dbf );
				ds = dbMap1.Convert() ;
			}

			if(FExt=="XLS")
			{
				SystemFramework.DbFileMapDataSet dbMap1 = new SystemFramework.DbFileMapDataSet(sUploadPath1,filename,SystemFramework.DbFileMapDataSet.TableType.Excel );
				ds = dbMap1.Convert() ;
			}
			if(FExt=="XML")
			{
				SystemFramework.DbFileMapDataSet dbMap1 = new SystemFramework.DbFileMapDataSet(sUploadPath1,filename,SystemFramework.DbFileMapDataSet.TableType.Xml );
				ds = dbMap1.Convert() ;
			}
			
			int i = 0;
			string FKey="";
			Comm comm = new Comm();	
			//Delete Table
			foreach(string col in new string[]{"bmddm","bmdmc","lxbm","dz","yb","dh","cz","lxr","E_mail"})
			{
				// Every listed column must exist before anything is deleted. The file's E_mail
				// column is written into dzxx.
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
				comm.ExecuteSql(trans,CommandType.Text,"delete from zs_dm_bmd");			
			}
			catch(Exception ex)
			{
				// A failed delete is recorded but the inserts still run; the non-empty message
				// forces a rollback at the end.
				sMsg += Tools.StringToAlert(ex.Message)   ;
			}

			foreach(DataRow dr in ds.Tables[0].Rows)
			{
				i++;
				string fSQL="" ;
				// The first column's value identifies the row in error messages.
				FKey = dr[0].ToString() ;
						
				//data progress
				fSQL="insert into zs_dm_bmd(bmddm,bmdmc,lxbm,dz,yb,dh,cz,lxr,dzxx) values('"+SqlText(dr["bmddm"].ToString())+"','"+SqlText(dr["bmdmc"].ToString())+"',";
				fSQL+="'"+SqlText(dr["lxbm"].ToString())+"','"+SqlText(dr["dz"].ToString())+"','"+SqlText(dr["yb"].ToString())+"','";
				fSQL+=SqlText(dr["dh"].ToString())+"','"+SqlText(dr["cz"].ToString())+"',";
				fSQL+="'"+SqlText(dr["lxr"].ToString())+"','"+SqlText(dr["E_mail"].ToString())+"'";
				fSQL+=")";

				try
				{
					comm.ExecuteSql(trans,CommandType.Text,fSQL);			
				}
				catch(Exception ex)
				{
					// Row errors are collected rather than thrown, so a single import reports
					// every failing row with its one-based position.
					sMsg = sMsg+Tools.StringToAlert(ex.Message)+" 错误在第"+i.ToString()+"行,关键字："+FKey+"'<br>";
				}
			}
			if(sMsg.Length==0)
				trans.Commit();
			else
				trans.Rollback();
			comm.CloseConnection(conn);
			if(sMsg.Length==0)
				Page.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>") ;
			else
				PageCtrl.ShowMessage(this, sMsg);
			// True is also returned after a rollback; false only means a required column was
			// missing, so the caller rebinds either way.
			return true;
		}
		
		private string UploadFile()
		{
			// An empty upload returns an empty name and saves nothing.
			if(upFile.PostedFile.ContentLength > 0)
			{
				string sPath;
				string[] sPaths;
				int iLength;
				string sType;
				sPath = upFile.PostedFile.FileName;
				// Some browsers send the full client path, so only the part after the last slash
				// or backslash is kept.
				sPaths = sPath.Split('\\', '/');
				sPath =sPaths[sPaths.Length-1];
				iLength = upFile.PostedFile.ContentLength;
				sType = upFile.PostedFile.ContentType;
				// Files are grouped in one folder per year, created on first use.
				string sUploadPath1 = "./uploadfiles/"+System.DateTime.Now.ToString("yyyy")+"/";
				sUploadPath = sUploadPath1;
		
				if(!System.IO.Directory.Exists(Server.MapPath(sUploadPath1)))
				{
					System.IO.Directory.CreateDirectory(Server.MapPath(sUploadPath1));
				}

				sUploadPath1 = Server.MapPath(sUploadPath1);
				upFile.PostedFile.SaveAs(sUploadPath1+"/"+sPath);
				return sPath;
			}
			else
			{
				return "";
			}
		}

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Both checks run before anything is saved on the server.
			if(upFile.PostedFile.ContentLength <=0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return;
			}
			//向服务端上传
			string FExt = upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
			if(FExt!="DBF" && FExt!="XLS" && FExt!="MDB" && FExt!="XML")
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return;
			}
			sFileName = UploadFile();
			if(DataImp())
				BindData();
		}

		private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is already one-based and is stored unchanged.
			Session["PageBmdsz"]=e.NewPageIndex;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// BindData reads the search box itself, so a plain rebind applies the filter; the
			// stored page is not reset.
			BindData();
		}

		private static string SqlText(string value)
		{
			// Doubling single quotes keeps values inside their quoted SQL literals; null becomes
			// an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}
	}
}
