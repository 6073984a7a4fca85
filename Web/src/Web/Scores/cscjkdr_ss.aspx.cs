/*
 * Imports, checks and loads a scores file for the selected nd into zs_ss_cscjtmp, and shows the
 * stored rows for that nd in a paged, sortable grid. Imagebutton1_Click saves the upload through
 * UploadFile and then calls DataImp. UploadFile must run first because DataImp reads the file name
 * and folder it leaves in sFileName and sUploadPath. btnSearch_Click passes the same nd to the
 * stored procedure p_ss_cscjdr_proc. The page number and sort order live in Session under
 * "Pagecscjkdr_ss" and "Sortcscjkdr_ss", which the paging and sort handlers write and BindData
 * reads on every rebind.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Admissions5.Component;

namespace Web.Scores
{
	public class cscjkdr_ss : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected string sFileName;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.ImageButton btnSearch;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// drpnd must be filled before BindData, because BindData filters the grid by its
				// selected value.
				BindNd();
				BindData();
			}
		}

		private static string SqlText(string value)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal, for
			// example O'Neil becomes O''Neil; null is returned unchanged.
			return value==null?value:value.Replace("'","''");
		}

		#region 绑定年度
		private void BindNd()
		{
			// The union removes duplicates across both tables and takes its column name nd from
			// the first select, which is why DataTextField and DataValueField both use nd.
			string strSql="select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
			Comm cm=new Comm();
			this.drpnd.DataSource=cm.GetList(strSql).Tables[0].DefaultView;
			this.drpnd.DataTextField="nd";
			this.drpnd.DataValueField="nd";
			this.drpnd.DataBind();

		}
		#endregion


		#region 数据绑定
		private  void BindData()
		{
			string strSql=@"select ksbh,ksfsm,zzll,wgy,ywk1,ywk2,zf";
			strSql+="  from  zs_ss_cscjtmp where 1=1 ";
			// An empty selection adds no filter, so every nd is listed.
			if(this.drpnd.SelectedValue!="")
				strSql+="and nd='"+SqlText(this.drpnd.SelectedValue)+"'";
			
			strSql+=" order by ksbh ";
			Comm cm=new Comm();
			DataSet ds=cm.GetList(strSql);
			// The grid and the pager both use 15, so the pager's page count matches the grid's
			// pages.
			this.dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// Session holds a 1-based page number and defaults to 1; the DataGrid below uses a
			// 0-based index, hence the minus one.
			pager.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagecscjkdr_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";	
		
		
			ds.Tables[0].DefaultView.Sort= Admissions5.SystemFramework.Tools.IsNull(Session["Sortcscjkdr_ss"],"").ToString(); 
			dgData.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagecscjkdr_ss"],"1").ToString())-1;
			dgData.DataSource = ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// DataBind throws when the stored page is past the end, for example page 5 after a
				// new nd leaves only 2 pages; the grid then falls back to its last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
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
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.dgData.ItemCreated+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand+=new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new PageChangedEventHandler(pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

			DropDownList  drSSYX=(DropDownList)(e.Item.FindControl("droSSYX1"));
			if(drSSYX!=null)
			{
				Comm cm=new Comm();
				drSSYX.DataSource=cm.GetList("select xsbh,xsmc from py_xs");
				drSSYX.DataTextField="xsmc";
				drSSYX.DataValueField="xsbh";
				drSSYX.DataBind();
			}
			drSSYX=(DropDownList)(e.Item.FindControl("droSSYX"));
			if(drSSYX!=null)
			{
				Comm cm=new Comm();
				drSSYX.DataSource=cm.GetList("select xsbh,xsmc from py_xs");
				drSSYX.DataTextField="xsmc";
				drSSYX.DataValueField="xsbh";
				drSSYX.DataBind();
			}

		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton DeleteMe = (LinkButton) e.Item.FindControl("LinkButton1");
			if(DeleteMe != null) 
				DeleteMe.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");		
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's index is 0-based but the session value is 1-based, so page index 2 is
			// stored as 3.
			Session["Pagecscjkdr_ss"]=e.NewPageIndex+1;
			BindData();
		}


		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SqlParameter[] parameter=new SqlParameter[1];
			parameter[0]=new SqlParameter("@nd",SqlDbType.VarChar);
			parameter[0].Value=this.drpnd.SelectedValue;
			Comm cm=new Comm();
			try
			{
				cm.ExecuteStored("p_ss_cscjdr_proc",parameter);
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"成绩转入成功！");
			}
			catch(Exception ep)
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,ep.Message);
			
			}
		
		}

	
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("UseEdit.aspx");
		}


		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// AspNetPager's NewPageIndex is already 1-based, so it is stored as it is.
			Session["Pagecscjkdr_ss"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
				// Removes both arrow images from every header first, so only the clicked column
				// shows an arrow afterwards.
				for(int i=0;i<dgData.Columns.Count;i++)
					dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
				// Clicking the same column twice gives "zf" and then "zf desc". A third click
				// compares "zf desc" with "zf", finds no match and returns to ascending.
				if(Admissions5.SystemFramework.Tools.IsNull(Session["Sortcscjkdr_ss"],"").ToString()==e.SortExpression)
				{
					Session["Sortcscjkdr_ss"]=Session["Sortcscjkdr_ss"]+" desc";
					for(int i=0;i<dgData.Columns.Count;i++)
						if(dgData.Columns[i].SortExpression==e.SortExpression)
						{
							dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
							break;
						}
				}
				else
				{
					Session["Sortcscjkdr_ss"]=e.SortExpression;
					for(int i=0;i<dgData.Columns.Count;i++)
						if(dgData.Columns[i].SortExpression==e.SortExpression)
						{
							dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
							break;
						}
				}
				BindData();
		}

	
		private	bool DataImp()
		{
			string strfilename=sFileName;
			string strnd=this.drpnd.SelectedValue;
			
			// The type comes only from the last three characters of the name, so "a.xls" gives XLS
			// and "a.xlsx" gives LSX, which matches no branch.
			string strtype=strfilename.Substring((strfilename.Length-3),3).ToUpper();
			string strserverpath=Server.MapPath(sUploadPath);
			string strmsg="";
			DataSet dataset=new DataSet();

			#region
			if(strtype=="MDB")
			{
				// Only the MDB reader is given the full file path; the other readers get the
				// folder and the file name separately.
				SystemFramework.DbFileMapDataSet  dbFileMapDataSet1 = new SystemFramework.DbFileMapDataSet(System.IO.Path.Combine(strserverpath,strfilename),strfilename,SystemFramework.DbFileMapDataSet.TableType.MDB);
				dataset=dbFileMapDataSet1.Convert();
			}
			if(strtype=="DBF")
			{
				SystemFramework.DbFileMapDataSet  dbFileMapDataSet3 = new SystemFramework.DbFileMapDataSet(strserverpath,strfilename,SystemFramework.DbFileMapDataSet.TableType.DBF);
				dataset=dbFileMapDataSet3.Convert();	
			}
			if(strtype=="XLS")
			{
				SystemFramework.DbFileMapDataSet  dbFileMapDataSet2 = new SystemFramework.DbFileMapDataSet(strserverpath,strfilename,SystemFramework.DbFileMapDataSet.TableType.XLS);
				dataset=dbFileMapDataSet2.Convert();	
			}
			if(strtype=="XML")
			{
				SystemFramework.DbFileMapDataSet dbFileMapDataSet4 = new SystemFramework.DbFileMapDataSet(strserverpath,strfilename,SystemFramework.DbFileMapDataSet.TableType.XML);
				dataset=dbFileMapDataSet4.Convert();	
			}
			#endregion
			// key counts rows from 1 for the error text, and strkey holds the first column of the
			// current row so a failing row can be named.
			int key=0;
			string strkey="";
			Comm cm=new Comm();
			// Every score is checked before the year's rows are deleted, so a file with a score
			// that is not a number leaves the saved rows as they are.
			foreach(DataRow dr in dataset.Tables[0].Rows)
			{
				foreach(string field in new string[]{"zzll","wgy","ywk1","ywk2"})
				{
					decimal score;
					if(dr[field].ToString().Trim()!=""&&!decimal.TryParse(dr[field].ToString().Trim(),out score))
						throw new Exception("成绩格式错误,关键字："+dr[0].ToString());
				}
			}
			//先清空成绩表
			
			try
			{
				// A failed delete is recorded in strmsg and the import still goes on, so the whole
				// batch then ends in an exception.
				cm.ExecuteSql("delete from zs_ss_cscjtmp where nd='"+SqlText(this.drpnd.SelectedValue)+"'");
			}
			catch(Exception ep)
			{
				strmsg+=Admissions5.SystemFramework.Tools.StringToAlert(ep.Message);
			}
			//处理新数据
			decimal fzz=0;
			string strSql="";
			foreach(DataRow dr in dataset.Tables[0].Rows)
			{
				key++;
				// fzz restarts for each row. It is the sum of the non-negative values among zzll,
				// wgy, ywk1 and ywk2, so blank or negative scores add nothing. Example: 60, 75, -1
				// and blank give 135.
				fzz=0;
				strSql="";
				strkey=dr[0].ToString();
				
				// The source row must have the columns ksbh, ksfsm, zzllm, wgym, ywk1m, ywk2m,
				// zzll, wgy, ywk1, ywk2 and zf; a missing one throws when it is read.
				strSql+=@"insert into zs_ss_cscjtmp(nd,ksbh,ksfsm,zzllm,wgym,ywk1m,ywk2m,zzll,wgy,ywk1,ywk2,zf)";
				if(dr["zzll"].ToString().Trim()=="")
				{
					strSql+="  values('"+SqlText(this.drpnd.SelectedValue)+"','"+SqlText(dr["ksbh"].ToString().Trim())+"','"+SqlText(dr["ksfsm"].ToString().Trim())+"','"+SqlText(dr["zzllm"].ToString().Trim())+"','"+SqlText(dr["wgym"].ToString().Trim())+"','"+SqlText(dr["ywk1m"].ToString().Trim())+"','"+SqlText(dr["ywk2m"].ToString().Trim())+"',null,";
				}
				else
				{
					//总分进行计算
					if(decimal.Parse(dr["zzll"].ToString().Trim())>=0)
						fzz+=decimal.Parse(dr["zzll"].ToString().Trim());
					strSql+="  values('"+SqlText(this.drpnd.SelectedValue)+"','"+SqlText(dr["ksbh"].ToString().Trim())+"','"+SqlText(dr["ksfsm"].ToString().Trim())+"','"+SqlText(dr["zzllm"].ToString().Trim())+"','"+SqlText(dr["wgym"].ToString().Trim())+"','"+SqlText(dr["ywk1m"].ToString().Trim())+"','"+SqlText(dr["ywk2m"].ToString().Trim())+"','"+SqlText(dr["zzll"].ToString().Trim())+"',";
				}
				if(dr["wgy"].ToString().Trim()=="")
					strSql+="null,";
				else
				{
					if(decimal.Parse(dr["wgy"].ToString().Trim())>=0)
						fzz+=decimal.Parse(dr["wgy"].ToString().Trim());
					strSql+="'"+SqlText(dr["wgy"].ToString().Trim())+"',";
				}
				if(dr["ywk1"].ToString().Trim()=="")
					strSql+="null,";
				else
				{
					if(decimal.Parse(dr["ywk1"].ToString().Trim())>=0)
						fzz+=decimal.Parse(dr["ywk1"].ToString().Trim());
					strSql+="'"+SqlText(dr["ywk1"].ToString().Trim())+"',";
				}
				if(dr["ywk2"].ToString().Trim()=="")
					strSql+="null,";
				else
				{
					if(decimal.Parse(dr["ywk2"].ToString().Trim())>=0)
						fzz+=decimal.Parse(dr["ywk2"].ToString().Trim());
					strSql+="'"+SqlText(dr["ywk2"].ToString().Trim())+"',";
				}
				// The zf column in the file only decides between null and a value; when it is not
				// blank, the computed fzz is stored in its place.
				if(dr["zf"].ToString().Trim()=="")
					strSql+="null)";
				else
					strSql+="'"+fzz+"')";
				

				try
				{
					// Each row is inserted on its own. A failing row adds its message and row
					// number to strmsg and the loop moves on, so the other rows are still
					// inserted.
					cm.ExecuteSql(strSql);
				}
				catch(Exception ep)
				{
					strmsg+=Admissions5.SystemFramework.Tools.StringToAlert(ep.Message)+" 错误在第"+key.ToString()+"行,关键字："+strkey+"'<br>";
				}
			}

			// Success is shown only when no delete or insert failed; otherwise all the collected
			// messages are thrown together to the caller.
			if(strmsg.Length==0)
				this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			else
				throw new Exception(strmsg);

			return true;
		}


		private string UploadFile()
		{
			if(upFile.PostedFile.ContentLength > 0)  //如果文件大小大于0
			{
				string uploadfilename=upFile.PostedFile.FileName; //客户端文件路径和文件名

				string filename=uploadfilename;
				string[] name ;
				// Some browsers send the whole client path, so the name is cut after the last
				// backslash to keep only the file name.
				name=filename.Split('\\');
				filename=System.IO.Path.GetFileName(name[name.Length-1]);

				int iWebPath=this.upFile.PostedFile.ContentLength; //文件尺寸
				string filesType = upFile.PostedFile.ContentType; //文件类型
				// Files go into a folder named after the current year, and the same relative path
				// is stored in sUploadPath for DataImp to map again.
				string rootPath="./uploadfiles/"+DateTime.Now.ToString("yyyy")+"/";
				sUploadPath=rootPath;
		
				//保存文件服务器上相对网站根路径的绝对路径

				//文件路径
				if(!System.IO.Directory.Exists(Server.MapPath(rootPath)))
				{
					System.IO.Directory.CreateDirectory(Server.MapPath(rootPath));
				}
				//文件路径
				rootPath=Server.MapPath(rootPath);

				upFile.PostedFile.SaveAs(rootPath+"/"+filename); //保存上传文件
				return filename;
			}
			// An empty upload returns an empty name.
			return "";
		}

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(upFile.PostedFile.ContentLength<=0)
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return;
			}
			// The check looks at the client file name; DataImp later checks the saved name with
			// the same three-character rule.
			String l_Extension = upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length - 3, 3).ToUpper();
			if(l_Extension!="DBF"&&l_Extension!="XLS"&&l_Extension!="MDB"&&l_Extension!="XML")
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return;
			}
			this.sFileName=UploadFile();
			
			try
			{
				if(DataImp())
					BindData();
			}
			catch(Exception ep)
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,ep.Message);
				// The grid is rebound after a failed import too, so it shows whatever rows the
				// import left in the table.
				BindData();
			}

		}




		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The stored page number is kept; if it is now past the end, BindData falls back to
			// the last page.
			BindData();
		}
	}
}
