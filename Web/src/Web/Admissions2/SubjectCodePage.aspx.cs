/*
 * Maintains the zs_bs_kskm table through a paged DataGrid. BindData queries every row, adds the
 * py_xs name for mtyx, shows the row count and restores the page index kept in Session. The grid's
 * edit, update, cancel and delete events build SQL text from the row's controls, run it through
 * Comm and then rebind; the update handler inserts a new record when no row is in edit mode. An
 * image button uploads an MDB, DBF, XLS or XML file into a yearly folder, and DataImp empties the
 * table and inserts each row of the file's first table. A link exports the same query to a dBase
 * file and opens it in a new window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using Admissions5.Component;
using Admissions5.SystemFramework;
using SystemFramework;

namespace Web.Admissions2
{
	public class SubjectCodePage : System.Web.UI.Page
	{

		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DataGrid dgData;

		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		/// <summary>
		/// Relative upload folder set by UploadFile and read by DataImp, so UploadFile must run
		/// first in the same request.
		/// </summary>
		protected string sUploadPath;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		/// <summary>
		/// Name of the saved upload, returned by UploadFile and read by DataImp.
		/// </summary>
		protected string sFileName;

		/// <summary>
		/// Binds only on the first request; postbacks keep the grid from view state, and each
		/// handler rebinds after it changes data.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)BindData();
		}

		private static string SqlText(string value)
		{
			// Doubles each single quote so the value fits inside a quoted SQL literal, e.g. a'b
			// becomes a''b; null becomes an empty string.
			return value==null ? "" : value.Replace("'","''");
		}

		private void BindData()
		{
			// The CASE turns sjkm '1' into the display text and every other value, null included,
			// into an empty string; dgData_EditCommand reads that text back to set the checkbox.
			string strSql=@"select kskmdm,dydm,kskmmc,cksm,case when isnull(sjkm,'0')='1' then '是' else '' end sjkm,";
            strSql+="mtyxmc=(select xsmc from py_xs where xsbh=mtyx),mtyx,mfz,";            
            strSql+="bz from zs_bs_kskm ";
			
			DataView dv=new Comm().GetList(strSql).Tables[0].DefaultView;
			lblNum.Text="信息共有：("+dv.Table.Rows.Count+")条";
			// The zs_bs_kskmpage Session key holds the page last chosen in dgData_PageIndexChanged
			// and defaults to 0 when absent.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["zs_bs_kskmpage"],"0").ToString());
			dgData.DataSource=dv;
			// DataBind throws when the stored page index lies past the current page count, e.g.
			// index 2 stored after deletes leave only 2 pages; the retry moves to the last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount -1;
				dgData.DataBind();
			}
		}


		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Clearing EditItemIndex before rebinding renders that row with its read-only template
			// again.
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// EditItemIndex must be set before BindData so the row is built from its edit
			// template; the loop below can find the edit controls only after that bind.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
			// 设置控件初始值
			foreach( DataGridItem ItemX in dgData.Items)
			{
				DropDownList mydrp1 = (DropDownList)ItemX.FindControl("drpmtyx1");
				Label mylbl1   = (Label)ItemX.FindControl("lblmtyx1");

				Label mysjlbl = (Label)ItemX.FindControl("lblsj1");
				CheckBox myschk =(CheckBox)ItemX.FindControl("chksj1");
                if (myschk!= null && mysjlbl!=null)
                {
                    // lblsj1 holds the display text produced by the CASE in BindData, so comparing
                    // it restores the checkbox state for sjkm.
                    if (mysjlbl.Text=="是") myschk.Checked =true;
                    else myschk.Checked =false;
                }

				if (mydrp1!= null && mylbl1!=null)
				{
					// Selects the item whose value equals the trimmed mtyx label; the list was
					// filled from py_xs in dgData_ItemDataBound during the bind above.
					for (int i=0;i<mydrp1.Items.Count;i++)
					{
						if (mydrp1.Items[i].Value==mylbl1.Text.Trim())
							mydrp1.Items[i].Selected =true;
					}
				}
			}
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox TKskmdm;
            TextBox Tkskmdm1;
			TextBox TKskmmc;
			TextBox TKsmf;
			DropDownList Ttmfl;
			TextBox TKsmc;



			CheckBox Tsj;


			// With a row in edit mode the controls ending in 1 are read from that row; otherwise
			// the controls without that suffix are read and the handler inserts a new record.
			if(dgData.EditItemIndex >=0)
			{
                // Header and footer items have a negative ItemIndex, so only data rows are handled
                // while a row is being edited.
                if(e.Item.ItemIndex <0||e.Item.ItemIndex>= dgData.Items.Count)
                    return;
                TKskmdm=(TextBox)e.Item.FindControl("txtkskmdm1");
                // txtkskmdm11 supplies the WHERE key of the update, so the kskmdm value itself can
                // be changed by the edit.
                Tkskmdm1 = (TextBox)e.Item.FindControl("txtkskmdm11");
                TKsmc=(TextBox)e.Item.FindControl("txtdydm1");
                Ttmfl=(DropDownList)e.Item.FindControl("drpmtyx1");
                TKskmmc=(TextBox)e.Item.FindControl("txtkskmmc1");
                TKsmf=(TextBox)e.Item.FindControl("txtmfz1");
				Tsj=(CheckBox)e.Item.FindControl("chksj1");
			}
			else
			{
				TKskmdm=(TextBox)e.Item.FindControl("txtkskmdm");
                Tkskmdm1 = (TextBox)e.Item.FindControl("txtkskmdm11");
                Ttmfl=(DropDownList)e.Item.FindControl("drpmtyx");
                TKsmc=(TextBox)e.Item.FindControl("txtdydm");
                TKskmmc=(TextBox)e.Item.FindControl("txtkskmmc");
                TKsmf=(TextBox)e.Item.FindControl("txtmfz");
				Tsj=(CheckBox)e.Item.FindControl("chksj1");
			}

			if (TKskmdm.Text=="") Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"科目代码不可为空!"); 
			else if (TKskmmc.Text=="") Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"科目名称不可为空!"); 
			else
			{
				try
				{
					// mysj stays empty when no chksj1 control is found, so sjkm is then written as
					// an empty string.
					string mysj ="";
					if (Tsj!=null)
						if (Tsj.Checked ) mysj="1";
						else mysj ="0";

					string strSql;
					if (dgData.EditItemIndex>=0)
					{
						strSql="update zs_bs_kskm set kskmdm='"+SqlText(TKskmdm.Text)+"',";
                        strSql += "dydm='" + SqlText(TKsmc.Text) + "',kskmmc='" + SqlText(TKskmmc.Text) + "',";
                        strSql += "mtyx='" + SqlText(Ttmfl.SelectedValue) + "',mfz='" + SqlText(TKsmf.Text) + "',";
						strSql+="sjkm='"+mysj+"'";
						strSql+=" where kskmdm='"+SqlText(Tkskmdm1.Text)+"'";
					}
					else
					{
						// Stops the insert when the kskmdm already exists; the count from
						// ExecuteScalar is parsed as an int.
						if(int.Parse(new Comm().ExecuteScalar("SELECT count(*) FROM zs_bs_kskm Where kskmdm='"+SqlText(TKskmdm.Text)+"'"))>0)
						{
							Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"科目代码不可重复，请确定后输入!");
							return;
						}
						// An insert with a select list fills columns by position: the literals
						// after mfz ('0', two nulls, '0') fill the columns in front of sjkm.
						strSql="Insert zs_bs_kskm select '"+SqlText(TKskmdm.Text)+"',";
						strSql+="'"+SqlText(TKskmmc.Text)+"','"+SqlText(TKsmc.Text)+"','"+SqlText(Ttmfl.SelectedValue)+"',";
						strSql+="'"+SqlText(TKsmf.Text)+"','0',null,null,'0','"+mysj+"'";

					}
					new Comm().ExecuteSql(strSql);
				}
				catch(Exception ex)
				{
					// After a database error the row stays in edit mode, because the reset and
					// rebind below are skipped.
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,ex.Message);	
					return;
				}
		

				dgData.EditItemIndex=-1;
				BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The key comes from the read-only label of the clicked row.
			Label Lkskmdm=(Label)e.Item.FindControl("lblkskmdm");
			string strSql="delete zs_bs_kskm where kskmdm='"+SqlText(Lkskmdm.Text)+"'";
			new Comm().ExecuteSql(strSql);

			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				// The hover colours are added only to data rows; header and pager items have a
				// negative ItemIndex.
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// The client confirm returns false when cancelled, which stops the postback of the
			// delete link.
			LinkButton DLBtn=(LinkButton)e.Item.FindControl("LinkButton1");
			if (DLBtn !=null)
				DLBtn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");	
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
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 改变页面记录数所触发事件
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Storing the page in Session before rebinding lets BindData pick it up and keeps it
			// for later binds in the same session.
			Session["zs_bs_kskmpage"]=e.NewPageIndex ;
			BindData();
		}


		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the page with a plain GET, so IsPostBack is false and Page_Load binds fresh
			// data.
			Response.Write("<script>location.href='"+this.Request.CurrentExecutionFilePath+"'</script>");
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
			DropDownList DrpMtyx =null;
			DropDownList DrpMtyx1=null;
			DrpMtyx=(DropDownList)e.Item.FindControl("drpmtyx");
			DrpMtyx1=(DropDownList)e.Item.FindControl("drpmtyx1");
			// Every bound item queries py_xs again; xsmc becomes the text and xsbh the value,
			// matching the mtyx column. Errors are swallowed, which leaves a list empty.
			try
			{
				if (DrpMtyx !=null)
				{
					DrpMtyx.DataSource=new Comm().GetList("select * from py_xs order by xsbh").Tables[0];
					DrpMtyx.DataTextField="xsmc";
					DrpMtyx.DataValueField="xsbh";
					DrpMtyx.DataBind();
				}

			
				if (DrpMtyx1 !=null)
				{
					DrpMtyx1.DataSource=new Comm().GetList("select * from py_xs order by xsbh").Tables[0];
					DrpMtyx1.DataTextField="xsmc";
					DrpMtyx1.DataValueField="xsbh";
					DrpMtyx1.DataBind();
				}

			}
			catch
			{}

		}

		private bool DataImp()
		{

			#region 定义变量
			string FileName=sFileName;
			// The type is the last three characters upper-cased, e.g. data.xls gives XLS; any
			// other ending leaves ds as an empty DataSet.
			string myType=FileName.Substring(FileName.Length-3,3).ToUpper();
			string sPath=Server.MapPath(sUploadPath);
			string strWrn="";
		
			DataSet ds= new DataSet();
			#endregion
			if (myType=="MDB")
			{
				// Access takes the full file path, while the other three types take the folder and
				// the file name separately.
				DbFileMapDataSet MyDb = new DbFileMapDataSet(Path.Combine(sPath, FileName),FileName,DbFileMapDataSet.TableType.Access);
				ds=MyDb.Convert();
			}
			if (myType=="DBF")
			{
				DbFileMapDataSet MyDb = new DbFileMapDataSet(sPath,FileName,DbFileMapDataSet.TableType.dBase);
				ds=MyDb.Convert();
			}
			if (myType=="XLS")
			{
				DbFileMapDataSet MyDb = new DbFileMapDataSet(sPath,FileName,DbFileMapDataSet.TableType.Excel);
				ds=MyDb.Convert();
			}
			if (myType=="XML")
			{
				DbFileMapDataSet MyDb = new DbFileMapDataSet(sPath,FileName,DbFileMapDataSet.TableType.Xml);
				ds=MyDb.Convert();
			}

			int myi=0;
			string sGjz="";
			string strInsert="";
			Comm myComm=new Comm();
			
			// 先将数据清空后再进行导入
			try
			{
				// A failure to clear the table is added to strWrn and does not stop the rows
				// below.
				myComm.ExecuteSql("delete from zs_bs_kskm");
			}
			catch (Exception e)
			{
				strWrn +=Tools.StringToAlert(e.Message);
			}

			foreach(DataRow myRow in ds.Tables[0].Rows )
			{
				myi=myi+1;
				strInsert="";
				// sGjz, the row's first column, and myi, counting from 1, locate the failing
				// record in the error text.
				sGjz=myRow[0].ToString();
                strInsert = strInsert + "insert into zs_bs_kskm(kskmdm,dydm,kskmmc,mtyx,mfz,xzbj) values('" + SqlText(myRow["kskmdm"].ToString().Trim()) + "',";
                // The CASE derives dydm from the first character of kskmdm: 1 gives 1, 2 or 4 give
                // 2, 3, 5, 6 or 7 give 3, and any other gives null; e.g. kskmdm 402 gets dydm 2.
                strInsert = strInsert + "case when left('" + SqlText(myRow["kskmdm"].ToString().Trim()) + "',1)='1' then '1' when left('" + SqlText(myRow["kskmdm"].ToString().Trim()) + "',1)='2' then '2'";
                strInsert = strInsert + " when left('" + SqlText(myRow["kskmdm"].ToString().Trim()) + "',1)='4' then '2' when left('" + SqlText(myRow["kskmdm"].ToString().Trim()) + "',1)='3' then '3' ";
                strInsert = strInsert + " when left('" + SqlText(myRow["kskmdm"].ToString().Trim()) + "',1)='5' then '3' when left('" + SqlText(myRow["kskmdm"].ToString().Trim()) + "',1)='6' then '3' ";
                strInsert = strInsert + " when left('" + SqlText(myRow["kskmdm"].ToString().Trim()) + "',1)='7' then '3' when left('" + SqlText(myRow["kskmdm"].ToString().Trim()) + "',1)='3' then '3' end, ";
                // Every imported row gets mfz 150 and xzbj 0.
                strInsert = strInsert + "'" + SqlText(myRow["kskmmc"].ToString().Trim()) + "','" + SqlText(myRow["mtyx"].ToString().Trim()) + "','150','0')";
				try
				{
					myComm.ExecuteSql(strInsert);
				}
				catch (Exception e)
				{
					strWrn +=Tools.StringToAlert(e.Message)+" 错误在第"+ myi.ToString()+"行,关键字："+sGjz+"'<br>";
				}
				
			}
            // Rows with dydm 1, 2 or 3 then get mfz 100, so only rows whose dydm came out null
            // keep 150.
            myComm.ExecuteSql("update zs_bs_kskm set mfz='100' where  (dydm='1' or dydm='2' or dydm='3')");
			// Success shows an alert through a startup script; collected errors are thrown so
			// Imagebutton1_Click shows them. The method returns true or throws.
			if (strWrn.Length==0) 
				Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			else throw new Exception(strWrn);
			return true;
		}

		private string UploadFile()
		{
			if (upFile.PostedFile.ContentLength >0)
			{
				string fileName=upFile.PostedFile.FileName;
				// Keeps the part after the last backslash, and Path.GetFileName then strips any
				// other directory part.
				string [] bb=fileName.Split('\\');
				fileName=Path.GetFileName(bb[bb.Length-1]);
				int fileSize;
				string fileType;
				string strUploadPath;
				fileSize=upFile.PostedFile.ContentLength;
				fileType=upFile.PostedFile.ContentType;

				// 检查文件目录是否存在,不存在则建立
				strUploadPath="./uploadfiles/" + System.DateTime.Now.ToString("yyyy") + "/" ;
				sUploadPath=strUploadPath;
				if (!Directory.Exists(Server.MapPath(strUploadPath)))
					Directory.CreateDirectory(Server.MapPath(strUploadPath));

				strUploadPath=Server.MapPath(strUploadPath);

				upFile.PostedFile.SaveAs(strUploadPath + "/" + fileName);

				return fileName;
			}
			else 
				return "";

		}

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//文件是否存在
			if (upFile.PostedFile.ContentLength <=0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return;
			}
			else
			{
				// Checks the last three characters of the client file name, upper-cased, against
				// the four types DataImp reads.
				string strMyt=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
				if (strMyt!="DBF" & strMyt!="XLS" & strMyt!="MDB" & strMyt!="XML")
				{
					PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
					return;
				}
			}

			// UploadFile sets sUploadPath and returns the saved name, which DataImp then reads
			// from sFileName.
			sFileName=UploadFile();
			try
			{
				if (DataImp())
				{
					BindData();
				}
			}
			catch (Exception ex)
			{
				PageCtrl.ShowMessage(this,ex.Message);
				BindData();
			}

		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string FileName="kskm";

			// Writes kskm.dbf into the dbf folder one level up; when Convert returns true, a
			// script opens that file's URL in a new window.
			DbFileMapDataSet MyDb = new DbFileMapDataSet(Server.MapPath("../dbf/"),FileName,DbFileMapDataSet.TableType.dBase);

			// The columns match BindData except that sjkm is left out.
			string strSql="select kskmdm,dydm,kskmmc,cksm,";
            strSql+="mtyxmc=(select xsmc from py_xs where xsbh=mtyx),mtyx,mfz,";
            strSql += "bz from zs_bs_kskm ";

			DataSet ds= new Comm().GetList(strSql);
			string sFilePath="";
			if (MyDb.Convert(ds))
			{
				sFilePath="../dbf/"+FileName+".dbf";
				Response.Write("<script language=javascript>window.open('"+sFilePath+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");

		
		}
	}
}
