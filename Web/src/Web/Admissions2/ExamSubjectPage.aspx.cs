/*
 * Runs a page for viewing, editing, adding, deleting and bulk-importing rows of zs_ss_fskm,
 * filtered by the drpnd and drpyx drop-downs. On first load drpnd is bound, then drpyx, which
 * depends on drpnd's selection, then the grid, which reads both selections. The grid's page index
 * is kept in Session["Fskmwhpage"] so that every rebind can restore it. Import runs in two steps
 * in one request: UploadFile saves the posted file and sets sUploadPath, then DataImp reads that
 * file, replaces the rows for the selected drpnd value, and reports errors by throwing.
 */
using System;
using System.ComponentModel;
using System.Data;

using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Admissions2
{
	/// <summary>
	/// Most handlers end by calling BindData, because the grid is rebound from the database after
	/// every change rather than updated in place.
	/// </summary>
	public class ExamSubjectPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.DropDownList drpnd;

		/// <summary>
		/// Binding happens only on the first request; postbacks keep the drop-downs and grid from
		/// view state until a handler rebinds them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// BindDrop must run first, because BindData filters on the selections it produces.
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			// After DataBind, drpnd selects its first item, which is the largest value because of
			// the descending sort; BindYx filters on that value.
			BindNd();
			BindYx();
		}
		/// <summary>
		/// Set by UploadFile and read by DataImp within the same request; it is not kept across
		/// postbacks.
		/// </summary>
		protected string sUploadPath;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected string sFileName;

		/// <summary>
		/// Doubles single quotes so a value can sit inside a '...' SQL literal, for example O'Neil
		/// becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlEscape(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void BindNd()
		{
			// The union merges the values from both tables without duplicates before sorting.
			string s = "select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
			Comm cm=new Comm();
			drpnd.DataSource = cm.GetList(s).Tables[0].DefaultView;
			drpnd.DataTextField = "nd";
			drpnd.DataValueField = "nd";
			drpnd.DataBind();
		}

		private void BindYx()
		{
			// The session key must be present. A non-empty value limits drpyx to matching yxsh
			// rows, and it is used as a LIKE pattern, so % or _ in it act as wildcards.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				string sql = "select * from zs_ss_yxsh where yxsh like '"+
					SqlEscape(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlEscape(drpnd.SelectedValue)+"' order by yxsh";
				Comm cm=new Comm();
				drpyx.DataSource = cm.GetList(sql).Tables[0].DefaultView;
				drpyx.DataTextField = "yxmc";
				drpyx.DataValueField = "yxsh";
				drpyx.DataBind();
			}
			else
			{
				string sql = "select * from zs_ss_yxsh where nd='"+SqlEscape(drpnd.SelectedValue)+"' order by yxsh";
				Comm cm2=new Comm();
				drpyx.DataSource = cm2.GetList(sql).Tables[0].DefaultView;
				drpyx.DataTextField = "yxmc";
				drpyx.DataValueField = "yxsh";
				drpyx.DataBind();
			}
			// Only unrestricted users get the empty placeholder, so they can leave drpyx blank;
			// BindData then skips the yxsh filter, and update and delete refuse to run.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindData()
		{
			// kmlb '1' maps to one label and every other value to the second; mtyxmc comes from a
			// correlated lookup; the "1=1" lets each optional filter be appended with " and".
			string sql = "select fskmdm,fskmmc,mfz,kmlb,case when kmlb='1' then '复试科目' else '加试科目' end kmlb1,bz,mtyx," +
				"mtyxmc=(select xsmc from py_xs where xsbh=mtyx) "+
				" from zs_ss_fskm " +
				" where 1=1";
			if(drpnd.SelectedValue!="")
				sql = sql + " and nd='" + SqlEscape(drpnd.SelectedValue) + "'";
			if(drpyx.SelectedValue!="")
				sql = sql + " and yxsh='" + SqlEscape(drpyx.SelectedValue) + "' ";

			Comm cm=new Comm();
			DataView dv = cm.GetList(sql).Tables[0].DefaultView;
			// Shows the total number of matching rows, not the number on the current page.
			lblNum.Text = "信息共有：(" + dv.Table.Rows.Count + ")条";
			// Restores the page saved by dgData_PageIndexChanged, or page 0 when none is saved.
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Fskmwhpage"],"0").ToString());
			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// Reached when the saved index is past the end after the data shrinks; for
				// example, a saved page 5 with only 3 pages falls back to index 2.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}

		/// <summary>
		/// The grid is rebound first so the edit template's controls exist; they are then filled
		/// from the row's hidden labels.
		/// </summary>
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex  = e.Item.ItemIndex;
			BindData();
			DropDownList drpmtyx=(DropDownList)dgData.Items[dgData.EditItemIndex].FindControl("drpmtyx1");
			Label lblmtyx1 = (Label)dgData.Items[dgData.EditItemIndex].FindControl("lblmtyx1");
			if(drpmtyx!=null&&lblmtyx1!=null)
			{
				drpmtyx.DataSource=new Admissions5.Component.Comm().GetList("select xsbh,xsmc from py_xs").Tables[0].DefaultView;
				drpmtyx.DataTextField="xsmc";
				drpmtyx.DataValueField="xsbh";
				drpmtyx.DataBind();
				// Preselects the row's current mtyx value, which is held in lblmtyx1.
				PageCtrl.SetDrpValue(drpmtyx,lblmtyx1.Text);
			}
			DropDownList drpkmlb=(DropDownList)dgData.Items[dgData.EditItemIndex].FindControl("drpkmlb1");
			Label lblkmlb1 = (Label)dgData.Items[dgData.EditItemIndex].FindControl("lblkmlb1");
			if(drpkmlb!=null&&lblkmlb1!=null)
			{
				// drpkmlb1's items come from the markup; the item whose trimmed value matches the
				// row's kmlb is selected.
				for(int i=0;i<drpkmlb.Items.Count;i++)
					if(lblkmlb1.Text.Trim()==drpkmlb.Items[i].Value.Trim())
						drpkmlb.Items[i].Selected=true;
			}
		}

		/// <summary>
		/// Serves both editing an existing row (EditItemIndex &gt;= 0) and adding a new one from
		/// the other input controls.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//验证信息
			if(drpyx.SelectedValue=="")
			{
				PageCtrl.ShowMessage(this,"请选择院系！");
				return;
			}
			TextBox txtkh;
			TextBox txtkh1;
			TextBox txtxm;
			TextBox txtbz;
			TextBox txtmfz;
			DropDownList drpkmlb;
			DropDownList drpmtyx;
			if(this.dgData.EditItemIndex>=0)
			{
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;
				// txtdm11 holds the row's original code, which identifies the row in the WHERE
				// clause so the code itself can be changed.
				txtkh = (TextBox)e.Item.FindControl("txtdm1");
				txtkh1 = (TextBox)e.Item.FindControl("txtdm11");
				txtxm = (TextBox)e.Item.FindControl("txtmc1");
				txtbz = (TextBox)e.Item.FindControl("txtbz1");
				txtmfz = (TextBox)e.Item.FindControl("txtmfz1");
				drpkmlb = (DropDownList)e.Item.FindControl("drpkmlb1");
				drpmtyx = (DropDownList)e.Item.FindControl("drpmtyx1");
			}
			else
			{
				txtkh = (TextBox)e.Item.FindControl("txtdm");
				// A new row has no original code, so both variables point to the same control.
				txtkh1 = (TextBox)e.Item.FindControl("txtdm");
				txtxm = (TextBox)e.Item.FindControl("txtmc");
				txtbz = (TextBox)e.Item.FindControl("txtbz");
				txtmfz = (TextBox)e.Item.FindControl("txtmfz");
				drpkmlb = (DropDownList)e.Item.FindControl("drpkmlb");
				drpmtyx = (DropDownList)e.Item.FindControl("drpmtyx");
			}

			// Only the code and name are required; mfz, bz and the drop-downs may be empty.
			if(txtkh.Text=="")
			{
				PageCtrl.ShowMessage(this,"复试科目代码不可为空!");
				return;
			}
			if(txtxm.Text=="")
			{
				PageCtrl.ShowMessage(this,"复试科目名称不可为空!");
				return;
			}
			
			try
			{
				if(this.dgData.EditItemIndex>=0)
				{
					// The row's stored kmlb from lblkmlb1 locates the row, so a changed drpkmlb
					// value still finds it; without the label, the new value is used.
					Label lblkmlb1 = (Label)e.Item.FindControl("lblkmlb1");
					string sql = "update zs_ss_fskm set fskmdm='"+SqlEscape(txtkh.Text)+"',fskmmc='"+SqlEscape(txtxm.Text)+
								 "',mfz='"+SqlEscape(txtmfz.Text)+"',kmlb='"+SqlEscape(drpkmlb.SelectedValue)+"',mtyx='"+SqlEscape(drpmtyx.SelectedValue)+"' where fskmdm='"+SqlEscape(txtkh1.Text)+"'"+
								 " and nd='"+SqlEscape(drpnd.SelectedValue)+"' and yxsh='"+SqlEscape(drpyx.SelectedValue)+"'"+
								 " and kmlb='"+SqlEscape(lblkmlb1!=null?lblkmlb1.Text.Trim():drpkmlb.SelectedValue)+"'";
					Comm cm1=new Comm();
					cm1.ExecuteSql(sql);
				}
				else
				{
					Comm cmcx = new Comm();
					// Duplicates are judged on fskmdm plus nd, yxsh and kmlb together, so one code
					// may appear once under each kmlb.
					string sql = "SELECT count(*) FROM zs_ss_fskm Where fskmdm='"+SqlEscape(txtkh.Text)+"'"+
						" and nd='"+SqlEscape(drpnd.SelectedValue)+"'"+
						" and yxsh='"+SqlEscape(drpyx.SelectedValue)+"' "+
						" and kmlb='"+SqlEscape(drpkmlb.SelectedValue)+"'";
					int i = int.Parse(cmcx.ExecuteScalar(sql));
					if(i>0)
					{
						PageCtrl.ShowMessage(this,"代码不可重复，请确定后输入!");
						return;
					}
					// INSERT ... SELECT with only literal values inserts exactly one row.
					sql = "Insert zs_ss_fskm(nd,yxsh,fskmdm,fskmmc,mfz,kmlb,bz,mtyx) select '"+SqlEscape(drpnd.SelectedValue)+
						"','"+SqlEscape(drpyx.SelectedValue)+"','"+SqlEscape(txtkh.Text)+"','"+SqlEscape(txtxm.Text)+
						  "','"+ SqlEscape(txtmfz.Text.Trim()) +"','"+SqlEscape(drpkmlb.SelectedValue)+"','"+SqlEscape(txtbz.Text)+"','"+SqlEscape(drpmtyx.SelectedValue)+"'";
					Comm cm2=new Comm();
					cm2.ExecuteSql(sql);
				}
			}
			catch(Exception err)
			{
				// On failure the return skips the reset below, so the grid stays in edit mode with
				// the user's input.
				PageCtrl.ShowMessage(this,err.Message);
				return;
			}
			
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//验证信息
			if(drpyx.SelectedValue=="")
			{
				PageCtrl.ShowMessage(this,"请选择院系！");
				return;
			}
			Label lbldm = (Label)e.Item.FindControl("lbldm");
			Label lblkmlb1 = (Label)e.Item.FindControl("lblkmlb1");
			// The row is identified by its code and kmlb labels together with the current drpnd
			// and drpyx selections.
			String sql = "delete zs_ss_fskm where fskmdm='"+SqlEscape(lbldm.Text)+"'"+
					" and nd='"+SqlEscape(drpnd.SelectedValue)+"' and yxsh='"+SqlEscape(drpyx.SelectedValue)+"'"+
					" and kmlb='"+SqlEscape(lblkmlb1.Text)+"'";
			Comm cm=new Comm();
			cm.ExecuteSql(sql);

			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours. ItemCreated also runs when rows are rebuilt from view state, so these
			// attributes survive postbacks.
			if (e.Item.ItemIndex >= 0)
			{ 
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");  
			} 
			LinkButton lbDel = (LinkButton)e.Item.FindControl("LinkButton1");
			if(lbDel!=null)
				lbDel.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound+=new DataGridItemEventHandler(dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Kept in the session so that BindData can restore the page on every rebind.
			Session["Fskmwhpage"] = e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the same path with a fresh GET, so Page_Load binds everything again; the
			// saved page index stays in the session.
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

		
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only drpyx is rebound here; the grid keeps its rows until an event that calls
			// BindData.
			BindYx();
		}

		private bool DataImp()
		{
			string FileName = sFileName;
			// The last three characters, upper-cased, choose the reader; for example "subj.xls"
			// gives "XLS". The MDB reader gets the full file path, and the others get the
			// directory and file name.
			string SheetName = FileName.Substring(FileName.Length-3,3).ToUpper();
			string sAppPath = Server.MapPath(sUploadPath);
			string sRetMess = "";
			DataSet ds = new DataSet();
			if(SheetName=="MDB")
			{
				SystemFramework.DbFileMapDataSet dss = new SystemFramework.DbFileMapDataSet(System.IO.Path.Combine(sAppPath,FileName), FileName, SystemFramework.DbFileMapDataSet.TableType.MSAccess);
				ds = dss.Convert();
			}
			if(SheetName=="DBF")
			{
				SystemFramework.DbFileMapDataSet dss = new SystemFramework.DbFileMapDataSet(sAppPath, FileName, SystemFramework.DbFileMapDataSet.TableType.DBF);
				ds = dss.Convert();
			}
			if(SheetName=="XLS")
			{
				SystemFramework.DbFileMapDataSet dss = new SystemFramework.DbFileMapDataSet(sAppPath, FileName, SystemFramework.DbFileMapDataSet.TableType.Excel);
				ds = dss.Convert();
			}
			if(SheetName=="XML")
			{
				SystemFramework.DbFileMapDataSet dss = new SystemFramework.DbFileMapDataSet(sAppPath, FileName, SystemFramework.DbFileMapDataSet.TableType.XML);
				ds = dss.Convert();
			}
			int iRecCount = 0;
			//先清除原有中的数据2004年11月26
			Comm cmdel = new Comm();
			try
			{
				// Every existing row for the selected drpnd value is removed before the import,
				// whatever its yxsh.
				cmdel.ExecuteSql("delete from zs_ss_fskm where nd='"+SqlEscape(drpnd.SelectedValue)+"'");
			}
			catch(Exception e)
			{
				sRetMess = sRetMess + Tools.StringToAlert(e.Message);
			}
			string skey = "";
			// Each row must provide syyx, mtyx, kskmdm and kskmmc; column 0 is used only as the
			// key in error text, and mfz and kmlb are always '150' and '1'.
			foreach(DataRow dr in ds.Tables[0].Rows)
			{
				iRecCount++;
				string sqlIns = "";
				//取关键字
				skey = dr[0].ToString();
				sqlIns = sqlIns + "insert into zs_ss_fskm(nd,yxsh,mtyx,fskmdm,fskmmc,mfz,kmlb) values('";
				sqlIns = sqlIns + SqlEscape(drpnd.SelectedValue) + "','";
				sqlIns = sqlIns + SqlEscape(dr["syyx"].ToString().Trim()) + "','";
				sqlIns = sqlIns + SqlEscape(dr["mtyx"].ToString().Trim()) + "',";
				
				//添加数据字段
				sqlIns = sqlIns+"'"+SqlEscape(dr["kskmdm"].ToString().Trim())+"',";
				sqlIns = sqlIns+"'"+SqlEscape(dr["kskmmc"].ToString().Trim())+"','150','1')";

				//执行数据处理
				try
				{
					cmdel.ExecuteSql(sqlIns);
				}
				catch(Exception e)
				{
					// A failed insert does not stop the loop; its message is collected with the
					// row count, so the third row reports 第3行.
					sRetMess = sRetMess + Tools.StringToAlert(e.Message) + " 错误在第" + iRecCount.ToString() + "行,关键字：" + skey+ "'<br>";
				}
			}
			if(sRetMess.Length == 0)
				this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			else
				throw new Exception(sRetMess);

			return true;
		}

		private string UploadFile()
		{
			if(upFile.PostedFile.ContentLength > 0)
			{
				string fullpath = upFile.PostedFile.FileName;
				// The posted name may include a directory, so it is split on both separator kinds
				// and only the last part is kept.
				string[] path = fullpath.Split('\\', '/');
				//原文件名
				string sFilename = path[path.Length - 1];
				//得到大小
				int iFileSize = upFile.PostedFile.ContentLength;
				//文件数据类型
				string sContentType = upFile.PostedFile.ContentType;
				//得到上文件目录
				string sPath = "./uploadfiles/"+DateTime.Now.ToString("yyyy") + "/";
				this.sUploadPath = sPath;
				//不存在该目录则新建该目录
				if(!System.IO.Directory.Exists(Server.MapPath(sPath)))
					System.IO.Directory.CreateDirectory(Server.MapPath(sPath));
				sPath = Server.MapPath(sPath);
				upFile.PostedFile.SaveAs(sPath+"/"+sFilename);
			
				// Returns the bare file name, which DataImp combines with sUploadPath; an empty
				// upload returns "".
				return sFilename;
			}
			else
				return "";
		}

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//验证信息
			if(upFile.PostedFile.ContentLength<=0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return;
			}

			// Checks the same three-character extension that DataImp later uses; "x.xlsx" gives
			// "LSX" and is rejected.
			string SheetName = upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
			if(SheetName!="DBF"&&SheetName!="XLS"&&SheetName!="MDB"&&SheetName!="XML")
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return;
			}
			//上传文件
			sFileName = UploadFile();
			try
			{
				if(DataImp())
					BindData();
			}
			catch(Exception err)
			{
				PageCtrl.ShowMessage(this,err.Message);
				// The grid is rebound even after a failed import, because the delete may already
				// have removed rows.
				BindData();
			}
		}

		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// Only items whose template contains drpmtyx, which is the add row rather than the
			// edit row, get the py_xs list bound here.
			DropDownList drpmtyx=(DropDownList)e.Item.FindControl("drpmtyx");
			if(drpmtyx!=null)
			{
				drpmtyx.DataSource=new Admissions5.Component.Comm().GetList("select * from py_xs").Tables[0].DefaultView;
				drpmtyx.DataTextField="xsmc";
				drpmtyx.DataValueField="xsbh";
				drpmtyx.DataBind();
			}
		}
	}
}
