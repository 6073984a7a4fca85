/*
 * Imports student records for a year from an uploaded Access, dBase, Excel or XML file into table
 * zs_ssxs and shows the stored rows in a paged, sortable grid. The upload button validates the
 * input, saves the file (UploadFile), then runs DataImp, which reads the file through
 * DbFileMapDataSet and replaces that year's rows inside a single transaction. BindData queries the
 * year picked in ImportYearDropDown and applies the page number and sort expression kept in
 * Session under "zs_ssxs" and "sortzs_ssxs". UploadFile must run before DataImp, because it sets
 * sUploadPath, and the caller stores its return value in sFileName; DataImp reads both.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Admissions
{
	public class StudentDataImportPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		#region 分页控件
		protected Wuqi.Webdiyer.AspNetPager pager;
		#endregion
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.DataGrid dgData;
		/// <summary>
		/// Set by UploadFile within the current request only; DataImp joins it with sFileName to
		/// locate the saved file.
		/// </summary>
		protected string sUploadPath;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.DropDownList ImportYearDropDown;
		protected System.Web.UI.WebControls.TextBox ImportYearTextBox;
		protected string sFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// The year list is bound first, because BindData filters on its selected value.
				BindNd1();
				BindData();
			}
		}
		#region 绑定特殊生导入年度

		private void BindNd1()
		{
			string strSql="select distinct nd from zs_ssxs ";
			Comm comm= new Comm();
			this.ImportYearDropDown.DataSource=comm.GetList(strSql).Tables[0].DefaultView;
			this.ImportYearDropDown.DataTextField="nd";
			this.ImportYearDropDown.DataValueField="nd";
			this.ImportYearDropDown.DataBind();
		}

		#endregion
		#region DataGrid列表数据绑定
		private void BindData()
		{
			// Session "zs_ssxs" holds a 1-based page number, so page 3 sets the pager to 3 and the
			// DataGrid index to 2.
			string strSql=" select * from zs_ssxs where nd='"+this.ImportYearDropDown.SelectedValue.Replace("'","''")+"' order by xh ";
			Comm comm = new Comm();
			DataSet ds = comm.GetList(strSql);

			dgData.PageSize=15;
			this.pager.PageSize=15;
			this.pager.RecordCount=ds.Tables[0].Rows.Count;
			this.pager.CurrentPageIndex=Int32.Parse(Tools.IsNull(Session["zs_ssxs"],"1").ToString());
			this.pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+this.pager.RecordCount.ToString()+"</b></font>";
			this.pager.CustomInfoText=this.pager.CustomInfoText+" 总页数："+"<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>";
			this.pager.CustomInfoText=this.pager.CustomInfoText+" 当前页："+"<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>";
			this.pager.CustomInfoText=this.pager.CustomInfoText+" 每页："+"<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>"+"条记录";

			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["sortzs_ssxs"],"").ToString();
			dgData.CurrentPageIndex = Int32.Parse(Tools.IsNull(Session["zs_ssxs"],"1").ToString())-1;
			dgData.DataSource = ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page no longer exists, for example after an import with fewer
				// rows, the grid is rebound on its last page.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colour.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid index is 0-based, so 1 is added to keep the session value 1-based; the
			// pager handler below stores its index unchanged.
			Session["zs_ssxs"]=e.NewPageIndex+1;
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["zs_ssxs"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for (int i= 0; i< dgData.Columns.Count; i++)
			{
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
			}
			// Clicking the same column twice turns "xh" into "xh desc"; a third click no longer
			// matches "xh" and resets the sort to ascending "xh".
			if (Tools.IsNull(Session["sortzs_ssxs"],"").ToString() == e.SortExpression)
			{
				Session["sortzs_ssxs"]+=" desc";
				for (int i= 0; i< dgData.Columns.Count; i++)
				{
					if (dgData.Columns[i].SortExpression == e.SortExpression)
					{
						dgData.Columns[i].HeaderText +="<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["sortzs_ssxs"]=e.SortExpression;
				for (int i= 0; i< dgData.Columns.Count; i++)
				{
					if (dgData.Columns[i].SortExpression == e.SortExpression)
					{
						dgData.Columns[i].HeaderText +="<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			this.BindData();
		}
		#endregion

		#region 处理上传的文件

		private bool DataImp()
		{
			string strFileName=sFileName;
			// The type comes from the last three characters, upper-cased, so "data.xls" gives
			// "XLS"; the click handler has already limited this to the four types below.
			string strEx=strFileName.Substring(strFileName.Length-3,3).ToUpper();
			string sTempFilePath=Server.MapPath(sUploadPath);
			string strErr="";
			DataSet ds=new DataSet();
			if(strEx=="MDB")
			{
				// Only the Access branch passes the full file path; the other types pass the
				// folder and the file name separately.
				SystemFramework.DbFileMapDataSet DbMap=new SystemFramework.DbFileMapDataSet(sTempFilePath+strFileName,strFileName, SystemFramework.DbFileMapDataSet.TableType.Access);
				ds=DbMap.Convert();
			}

			if(strEx=="DBF")
			{
				SystemFramework.DbFileMapDataSet DbMap=new SystemFramework.DbFileMapDataSet(sTempFilePath,strFileName, SystemFramework.DbFileMapDataSet.TableType.DBF);               
				ds=DbMap.Convert();
			}
			if (strEx=="XLS")
			{
				SystemFramework.DbFileMapDataSet DbMap=new SystemFramework.DbFileMapDataSet(sTempFilePath,strFileName,SystemFramework.DbFileMapDataSet.TableType.Excel);               
				ds=DbMap.Convert();
			}
			if (strEx=="XML")
			{
				//以XML文件转换返回数据集
				SystemFramework.DbFileMapDataSet DbMap=new SystemFramework.DbFileMapDataSet(sTempFilePath,strFileName,SystemFramework.DbFileMapDataSet.TableType.XML);
				ds=DbMap.Convert();
			}

			Comm comm=new Comm();
			// Every required column is checked before any delete, so a file with a missing column
			// leaves the table unchanged.
			foreach(string col in new string[]{"xh","xm","zjhm","yxsmc","zydm","zymc","lqlb","jxjdj"})
			{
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
				// The year comes from the text box, not the dropdown, so the import replaces the
				// rows of the year that was typed in.
				comm.ExecuteSql(trans,CommandType.Text,"delete from zs_ssxs where nd='"+this.ImportYearTextBox.Text.Replace("'","''")+"' ");
			}
			catch(Exception exp)
			{
				strErr+=Tools.StringToAlert(exp.Message);
			}
			int i=0;
			string key="";
			Comm com=new Comm();
			foreach(System.Data.DataRow row in ds.Tables[0].Rows)
			{
				i++;
				string strSql="";
				// The key is the first column of the row and is used only in the error message; i
				// gives a 1-based row number.
				key=row[0].ToString();
				strSql+=" insert into zs_ssxs(nd,xh,xm,zjhm,yxsmc,zydm,zymc,lqlb,jxjdj) ";
				strSql+=" select '"+this.ImportYearTextBox.Text.Replace("'","''")+"','"+row["xh"].ToString().Replace("'","''")+"','"+row["xm"].ToString().Replace("'","''")+"'";
				strSql+=" ,'"+row["zjhm"].ToString().Replace("'","''")+"','"+row["yxsmc"].ToString().Replace("'","''")+"','"+row["zydm"].ToString().Replace("'","''")+"'";
				strSql+=" ,'"+row["zymc"].ToString().Replace("'","''")+"', '"+row["lqlb"].ToString().Replace("'","''")+"' , '"+row["jxjdj"].ToString().Replace("'","''")+"' " ;
				try
				{
					com.ExecuteSql(trans,CommandType.Text,strSql);
				}
				catch(Exception exp)
				{
					// Errors are collected rather than thrown, so every row is tried and the user
					// sees all failures together.
					strErr+=Tools.StringToAlert(exp.Message)+" 错误在第"+i.ToString()+"行,关键字："+key+"'<br>" ;
				}
			}
			// The commit happens only if the delete and every insert succeeded; a single failure
			// rolls the whole year back to its earlier rows.
			if(strErr.Length==0)
				trans.Commit();
			else
				trans.Rollback();
			comm.CloseConnection(conn);
			if(strErr.Length>0)
			{
				PageCtrl.ShowMessage(this,strErr);
				return false;
			}
			else
			{
				this.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>" );
			}
			return true;
		}


		private string UploadFile()
		{
			if( upFile.PostedFile.ContentLength>0)
			{			
				// A client path such as C:\data\s.xls is split on backslashes, so only s.xls is
				// kept as the stored name.
				string sFileName=upFile.PostedFile.FileName;
                 
				string[] temp=sFileName.Split('\\');

				sFileName=System.IO.Path.GetFileName(temp[temp.Length-1]);
                 
				int iFileSize=upFile.PostedFile.ContentLength;
                 
				string sContentType=upFile.PostedFile.ContentType;
                 
				string sPath="./uploadfiles/";
				// This sets the field that DataImp later reads to find the uploaded file.
				sUploadPath=sPath;
				if (!System.IO.Directory.Exists(Server.MapPath(sPath)))
					System.IO.Directory.CreateDirectory(Server.MapPath(sPath));//创建该路径 
				sPath=Server.MapPath(sPath);
				upFile.PostedFile.SaveAs(sPath+"/"+sFileName);
            
				return sFileName;
			}
			else 
				return "";
		}
		#endregion

		#region Button Click
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.ImportYearTextBox.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"请输入年度!");
				return;
			}
			else
			{
				if(upFile.PostedFile.ContentLength<=0)
				{
					PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
					return;
				}
				else
				{
					// The same three-character rule as in DataImp, so no file gets past this check
					// that DataImp cannot read.
					string strEx=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
					if(strEx!="DBF" & strEx!="XLS" & strEx!="MDB" & strEx!="XML")
					{
						PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
						return;
					}
					else
					{
						sFileName = UploadFile();
						bool succ = DataImp();
						if(succ)
						{
							// After a successful import the year list is rebound so that a new
							// year shows up; the grid is rebound in either case.
							BindNd1();
						}
						BindData();					
					}
				}
			}

		}

		#endregion

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinds the grid after a new year has been picked in the dropdown.
			this.BindData();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// Handlers, Load among them, are attached before base.OnInit, so they are in place
			// before the page raises those events.
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
