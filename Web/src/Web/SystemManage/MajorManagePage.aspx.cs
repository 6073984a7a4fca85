/*
 * Lists, adds, edits and deletes zs_ss_zydm rows for the nd and yxsh chosen in the drpnd and drpyx
 * lists, bulk-imports rows from an uploaded file, runs a stored procedure and exports rows to a
 * DBF file. Page_Load fills both lists once, and every later change calls BindData to refill the
 * grid. SQL is built by string concatenation, with each value passed through SqlText. The grid
 * page index is kept in Session["page"], which BindData and dgData_PageIndexChanged share. An
 * import calls UploadFile first, which sets sUploadPath and sFileName, and then DataImp, which
 * reads them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text; 
using System.Security.Cryptography;  
using System.Security.Permissions;
using Admissions5.Component;
using Admissions5.SystemFramework;
using SystemFramework;

namespace Web.SystemManage
{
	public class MajorManagePage : Page
	{
   
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
            // The lists are bound only on the first request; on postback they keep their
            // view-state selections, which rebinding would reset.
            if (!this.IsPostBack)

			{
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			//获取年度
			drpnd.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();

			//获取院系
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// The session value is used as a LIKE pattern, so it can match several yxsh
				// values; drpnd.SelectedValue here is the first year item just bound, the highest,
				// because the query sorts descending.
				drpyx.DataSource=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' and nd='"+SqlText(drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlText(drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField="yxmc";
				drpyx.DataValueField="yxsh";
				drpyx.DataBind();
			}
			// The empty placeholder is added only for unrestricted users; while it is selected,
			// BindData filters on yxsh='' and so shows no rows.
			if(Session["Zsgl_LoginUserYx"].ToString()=="") drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
		}

		private void BindData()
		{
			string strSql="select zydm,zymc from zs_ss_zydm where nd='"+SqlText(drpnd.SelectedValue)+"' and yxsh='"+SqlText(drpyx.SelectedValue)+"'" ;
			DataView myDataView = new Comm().GetList(strSql).Tables[0].DefaultView;
			// The count is a separate query with the same filter as strSql.
			lblNum.Text = "院系信息共有：("+new Comm().ExecuteScalar("select count(*) from zs_ss_zydm where nd='"+SqlText(drpnd.SelectedValue)+"' and yxsh='"+SqlText(drpyx.SelectedValue)+"'")+")条";
			// A missing Session["page"] becomes "0".
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["page"],"0").ToString());
			dgData.DataSource=myDataView;
			// If the stored page is now past the end, for example page 3 when the new filter gives
			// only 2 pages, DataBind throws and the catch moves to the last page.
			try{dgData.DataBind();}
			catch{dgData.CurrentPageIndex=dgData.PageCount-1;dgData.DataBind();}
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

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) 
		{
			Label lbldm;
			TextBox txtmc,txtdm;
			// A non-negative EditItemIndex means an existing row is being edited and its code
			// comes from the lbldm1 label; otherwise the new code is read from txtdm.
			if (dgData.EditItemIndex >= 0)
			{
				// Returns silently for items outside the grid's data items.
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count ) return;
				lbldm= (Label) e.Item.FindControl("lbldm1");
				txtdm= (TextBox) e.Item.FindControl("txtdm");
				txtmc = (TextBox) e.Item.FindControl("txtmc1");	
			}
			else
			{
				lbldm= (Label) e.Item.FindControl("lbldm");
				txtdm= (TextBox) e.Item.FindControl("txtdm");
				txtmc = (TextBox) e.Item.FindControl("txtmc");	
				// A blank code is checked only when inserting, because an update keys on the
				// label.
				if(txtdm.Text=="") 
				{
					Response.Write("<script language=javascript>alert('专业代码不可为空!');</script>");
					return;
				}
			}
			if(txtmc.Text=="") Response.Write("<script language=javascript>alert('专业名称不可为空!');</script>");
			else
			{
				try
				{
					if (dgData.EditItemIndex >= 0)
					{
					    // Only zymc changes; the row is matched on zydm, nd and yxsh together.
					    string strSql="update zs_ss_zydm set zymc='" + SqlText(txtmc.Text) + "' where zydm='" + SqlText(lbldm.Text) + "' and nd='"+SqlText(drpnd.SelectedValue)+"' and yxsh='"+SqlText(drpyx.SelectedValue)+"'" ;
                        new Comm().ExecuteSql(strSql);
					}
					else
					{
						// Rejects a code that already exists for the same nd and yxsh before
						// inserting.
						string strSql="SELECT zydm FROM zs_ss_zydm Where zydm='" + SqlText(txtdm.Text) +"' and nd='"+SqlText(drpnd.SelectedValue)+"' and yxsh='"+SqlText(drpyx.SelectedValue)+"'";
						DataTable dtBval = new Comm().GetList(strSql).Tables[0];
						if (dtBval.Rows.Count>0)
						{
							Response.Write("<script language=javascript>alert('专业代码不可重复，请确定后输入!');</script>");
							return;
						}
						else
						{							
							strSql="Insert zs_ss_zydm (nd,yxsh,zydm,zymc) Values('" + SqlText(drpnd.SelectedValue) + "','" + SqlText(drpyx.SelectedValue) + "','" + SqlText(txtdm.Text) + "','" + SqlText(txtmc.Text) + "')";
						    new Comm().ExecuteSql(strSql);
						}

					}
				}
				catch(Exception e1)
				{
					// The error is shown as an alert and the method returns early, so the row
					// stays in edit mode.
					Response.Write("<script language=javascript>alert('"+Tools.StringToAlert(e1.Message)+"');</script>");
					return;
				}
				dgData.EditItemIndex =-1;
				BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) 
		{
			try
			{
				Label lbldm = (Label) e.Item.FindControl("lbldm");
                string Strdelsql;
				// Three deletes run as one batch: the zs_ss_zydm row, zsml_ss_kmdzb rows whose
				// zyyjfxid characters 11 to 16 (SQL substring is 1-based) equal the code, and
				// zs_ss_yjfx rows; the last two are not filtered by nd.
				Strdelsql="delete zs_ss_zydm where zydm='" + SqlText(lbldm.Text) + "' and nd='"+SqlText(drpnd.SelectedValue)+"' and yxsh='"+SqlText(drpyx.SelectedValue)+"' ";     
				Strdelsql+=" delete from zsml_ss_kmdzb where yxsh='"+SqlText(drpyx.SelectedValue)+"' " +
                           "and substring(zyyjfxid,11,6)='" + SqlText(lbldm.Text) + "'";
				Strdelsql+=" delete from zs_ss_yjfx where yxsh='"+SqlText(drpyx.SelectedValue)+"' and zydm='" + SqlText(lbldm.Text) + "'";
				new Comm().ExecuteSql(Strdelsql);
				BindData();
		     }
			catch
			{
				// Any exception, whatever its cause, shows the same "referenced, cannot delete"
				// alert.
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
			}
			// The grid is rebound whether or not the delete succeeded.
			BindData();
		}


		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton lnkBtn = (LinkButton) e.Item.FindControl("LinkButton1");
			// The delete confirmation is attached to any item that contains a LinkButton1.
			if (lnkBtn != null)	lnkBtn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// 创建 ASP.NET Web 窗体设计器所必需的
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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.btnhqzy.Click += new System.Web.UI.ImageClickEventHandler(this.btnhqzy_Click);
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
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The page index is stored so that BindData restores it on later requests.
			Session["page"]=e.NewPageIndex;
			BindData();
		}
		private void cmdRefresh_Click(object sender, EventArgs e)
		{
			// A client-side reload drops view state, so Page_Load runs as a first request and
			// rebinds the lists.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}		
		private void drpnd_SelectedIndexChanged(object sender, EventArgs e)
		{
			BindData();
		}
		private void drpyx_SelectedIndexChanged(object sender, EventArgs e)
		{
			BindData();
		}
		private static string SqlText(string value)
		{
			// Doubles single quotes so that a value such as O'Neil becomes O''Neil inside a quoted
			// literal; null is returned unchanged.
			return value == null ? value : value.Replace("'", "''");
		}
		private bool DataImp()
		{
			string name=sFileName;
			// The type comes from the last three characters, for example "zy.xls" gives "XLS"; a
			// name shorter than three characters throws.
			string strExt=name.Substring(name.Length-3,3).ToUpper(); 
			string sUploadFile ;
			sUploadFile=Server.MapPath(sUploadPath);
	
			//Excel赋值给DataSet
			string message="";
			DataSet myDataSet=new DataSet();
			if(strExt=="MDB")
			{
				// MDB is given the full file path, while the other types get the folder and the
				// name separately.
				DbFileMapDataSet df= new DbFileMapDataSet(sUploadFile+name,name,DbFileMapDataSet.TableType.ACCESS);
				myDataSet=df.Convert();
			}
			if(strExt=="DBF")
			{
				DbFileMapDataSet df=new DbFileMapDataSet(sUploadFile,name,DbFileMapDataSet.TableType.DBF);
				myDataSet=df.Convert();
			}
			if(strExt=="XLS")
			{
				DbFileMapDataSet df=new DbFileMapDataSet(sUploadFile,name,DbFileMapDataSet.TableType.xls);
				myDataSet=df.Convert();
			}
			if(strExt=="XML")
			{
				DbFileMapDataSet df=new DbFileMapDataSet(sUploadFile,name,DbFileMapDataSet.TableType.XML);
				myDataSet=df.Convert();
			}
			int n=0;
			string test="";
			//按行写入数据库
			Comm cm=new Comm();
			

			foreach(string col in new string[]{"yxsdm","zydm","zymc"})
			{
				// The required columns are checked before anything is deleted, so a file that
				// lacks one changes nothing.
				if(!myDataSet.Tables[0].Columns.Contains(col))
				{
					PageCtrl.ShowMessage(this,"导入文件缺少字段："+col);
					return false;
				}
			}

			//删除全部数据
			//删除与导入在同一事务中，有一行出错则全部回滚
			SqlTransaction trans=cm.GetTran();
			SqlConnection conn=trans.Connection;
			try
			{
				// Deletes every row for the selected nd, across all yxsh values, inside the same
				// transaction as the inserts.
				cm.ExecuteSql(trans,CommandType.Text,"delete from zs_ss_zydm where nd='"+SqlText(drpnd.SelectedValue)+"'");
			}
			catch(Exception e)
			{
				message+= Tools.StringToAlert(e.Message);
			}
			
			foreach(DataRow dr in myDataSet.Tables[0].Rows)
			{
				n++;
				string sql="";
				// The first column's value is kept only to identify the row in error messages.
				test=dr[0].ToString();
				// jc receives the same trimmed zymc value as zymc.
				sql+="insert into zs_ss_zydm(nd,yxsh,zydm,zymc,jc) values('"+SqlText(drpnd.SelectedValue)+"','"+SqlText(dr["yxsdm"].ToString().Trim())+"',";
				sql+="'"+SqlText(dr["zydm"].ToString().Trim())+"','"+SqlText(dr["zymc"].ToString().Trim())+"','"+SqlText(dr["zymc"].ToString().Trim())+"')";
				try
				{
					cm.ExecuteSql(trans,CommandType.Text,sql);
				}
				catch(Exception e)
				{
					// Errors are collected instead of stopping the loop, so every failing row is
					// reported, for example with its row number 3 and key.
					message+=Tools.StringToAlert(e.Message)+" 错误在第"+n.ToString()+"行,关键字："+test+"'<br>";
				}
			}
			// Any collected message rolls back both the delete and the inserts, leaving the old
			// rows in place.
			if(message.Length==0)
				trans.Commit();
			else
				trans.Rollback();
			cm.CloseConnection(conn);
			if(message.Length==0)
				this.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			else
				PageCtrl.ShowMessage(this,message);
			// Returns true even after a rollback, so the caller rebinds either way; false only for
			// missing columns.
			return true;
		}
		
		protected string sUploadPath;
		private string UploadFile()
		{
			// An empty upload returns "", and no path is set.
			if(upFile.PostedFile.ContentLength>0)
			{
				string strFileName=upFile.PostedFile.FileName;
				string[] f;
				char[] ch=new char[2];
				ch[0]='\\';
				ch[1]='/';
				// The posted name may contain a client path with either slash style, for example
				// "C:\data\zy.xls", which is cut to "zy.xls".
				f=strFileName.Split(ch);
				strFileName=f[f.Length-1];
				// Files go into a folder named after the current year; sUploadPath keeps the
				// virtual form, which DataImp maps again.
				string strUploadPath = "./uploadfiles/"+DateTime.Now.ToString("yyyy")+"/";
				sUploadPath=strUploadPath;
				if(!Directory.Exists(Server.MapPath(strUploadPath)))
					Directory.CreateDirectory(Server.MapPath(strUploadPath));
				strUploadPath=Server.MapPath(strUploadPath);

				upFile.PostedFile.SaveAs(strUploadPath+"/"+strFileName);
				return strFileName;
			}
			else
                return "";
		}

		protected System.Web.UI.WebControls.ImageButton btnhqzy;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected string sFileName;


		
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (upFile.PostedFile.ContentLength <= 0)			
                PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			else
			{
				string strUp ;
				strUp=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper(); 			
				// The non-short-circuit & chain passes only when the extension is DBF, XLS, MDB or
				// XML; a CSV file makes every clause true and is rejected.
				if((upFile.PostedFile.ContentType!="application/msaccess" || strUp!="MDB") & (strUp!="DBF") & (strUp!="XLS") & (strUp!="MDB") & (strUp!="XML"))	
                    PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				else
				{
					sFileName=UploadFile();
					//excel转换

					if(DataImp())
					BindData();
				}
			}
		}

		private void btnhqzy_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            SqlParameter[] parameters = {
					new SqlParameter("@lb", SqlDbType.VarChar),
					new SqlParameter("@yxsh", SqlDbType.VarChar)};
			parameters[0].Value = "1";
			// With the placeholder selected, "%" is sent as @yxsh.
			if(drpyx.SelectedValue!="") parameters[1].Value = drpyx.SelectedValue;
			else parameters[1].Value = "%";

			new Comm().ExecuteStored("p_zsml_cxhqzy_proc",parameters);
			BindData();
			PageCtrl.ShowMessage(this,"获取成功!");
        }

		private void lnkToExcel_Click(object sender, EventArgs e)
        //专业信息表导出成DBF文件
		{
			string DataBase="zyxx";

			// The grid is rebound before the export, so the page still shows current data after
			// the postback.
			BindData();
			DbFileMapDataSet DataMap=new DbFileMapDataSet(Server.MapPath("../dbf/"),DataBase,DbFileMapDataSet.TableType.DBF);
			// The export ignores nd and covers all years; yxsh is aliased yxsdm so that the
			// export's column names match what DataImp requires.
			string strSql="select nd,yxsh yxsdm,zydm,zymc from zs_ss_zydm where 1=1";
            if (drpyx.SelectedValue!="")strSql=strSql+" and yxsh='"+SqlText(drpyx.SelectedValue)+"'";
			DataSet ds=new Comm().GetList(strSql);
			string strFile="";

			//执行导出转换
			if(DataMap.Convert(ds))
			{
				// The generated file is opened in a new window through its relative path.
				strFile="../dbf/"+DataBase+".dbf";
				Response.Write("<script language=javascript>window.open('"+strFile+"')</script>");
			}
			else
                PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}
 
}
}
