/*
 * Lets a user pick a value in YearDropDown, upload an Access, dBase, Excel or XML file, and
 * replace every zs_sstjk row for that value with the file's rows. The main grid lists those rows
 * with search, paging and sorting. An upload goes Imagebutton1_Click → UploadFile → DataImp →
 * BindData. UploadFile fills the sUploadPath and sFileName fields that DataImp reads, so it must
 * run first in the same request. Paging and sort state live in session keys so they survive
 * postbacks. Three buttons call p_ss_gjtjkgxcl_proc with @lb set to "1", "2" or "3".
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;
using System.Data.OleDb;
using Admissions5.Component;
using Admissions5.SystemFramework;


namespace Web.Retest
{
	/// <summary>
	/// 考生统计库数据的导入、查询与更新。
	/// </summary>
	public class ExamStatsImportPage : System.Web.UI.Page
	{

		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected DataGrid dgData;
		

		/// <summary>
		/// Relative upload folder, set by UploadFile and mapped to a physical path in DataImp. A
		/// new page instance serves each request, so the value only exists within the upload click.
		/// </summary>
		protected string sUploadPath ;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox ExamNumberTextBox;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.ImageButton BatchUpdateButton;
		protected System.Web.UI.WebControls.ImageButton Imagebutton2;
		protected System.Web.UI.WebControls.ImageButton Imagebutton3;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		/// <summary>
		/// Bare file name returned by UploadFile. DataImp appends it to the mapped upload folder
		/// and reads its type from the last three characters.
		/// </summary>
		protected string sFileName;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// First-request setup only. Later postbacks rebind through the event handlers.
			if(!Page.IsPostBack)
			{
				// When the confirm dialog returns false, the browser cancels the postback, so the
				// stored procedure never runs.
				BatchUpdateButton.Attributes.Add("onclick","return confirm('确定更新学生的报考信息吗？')");
				BindNd();	
				dgData.Visible=true;
				pager.Visible =true;
				dgData1.Visible=false;
				pager1.Visible =false;
				BindData();
			}
		}
		private void BindNd()
		{
			Comm myComm = new Comm();
			
			// Distinct values from two tables, sorted descending. The largest value comes first
			// and is selected by default after binding, and every query on the page filters by it.
			this.YearDropDown.DataSource=myComm.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";	
			YearDropDown.DataBind();
		}

		private void BindData()
		{
			// mz and ksfs come from correlated lookups on dm_mz and dm_ksfs. xb maps xbm '1' to
			// one label and any other value, null included, to the other.
			string sSql="select a.bmh,a.ksbh,a.xm,mz=(select mz from dm_mz where mzm=a.mzm ),case when xbm='1' then '男' else '女' end  xb,a.tj_yxsmc,";
			// "1=1" lets the optional filter below start with "and". SqlText doubles single quotes
			// so the value stays inside its literal.
			sSql +="a.tj_zymc,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm)  from  zs_sstjk a where 1=1 and a.nd='"+SqlText(this.YearDropDown.SelectedValue)+"'";

			// A substring match on either ksbh or xm. Whitespace-only input passes this check and
			// trims to '%%', which matches every non-null value.
			if (ExamNumberTextBox.Text!="")
				sSql+=" and (a.ksbh like '%"+SqlText(ExamNumberTextBox.Text.Trim())+"%' or a.xm like '%"+SqlText(ExamNumberTextBox.Text.Trim())+"%')";


			sSql +=" order by a.bmh ";
                        

			Comm myComm = new Comm();
			
			DataSet myDataSet = myComm.GetList(sSql);
			
			dgData.PageSize = 15;
			this.pager.PageSize = 15;
			// Every matching row is loaded, and the grid pages in memory. The count is the full
			// result size.
			this.pager.RecordCount = myDataSet.Tables[0].Rows.Count;
			// The session page is 1-based for the pager and reduced by one for the grid below.
			// Example: a stored 3 gives pager page 3, grid index 2, which shows rows 31 to 45 at
			// 15 per page.
			this.pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["PageTjkskdr_ss"],"1").ToString());
			this.pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+this.pager.RecordCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 总页数："+"<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 当前页："+"<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 每页："+"<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>"+"条记录";


			// Sort text such as "bmh desc" comes from dgData_SortCommand. An empty string keeps
			// the query's bmh order.
			myDataSet.Tables[0].DefaultView.Sort=Tools.IsNull(Session["SortTjkskdr_ss"],"").ToString();
			dgData.CurrentPageIndex =int.Parse(Tools.IsNull(Session["PageTjkskdr_ss"],"1").ToString())-1;
			dgData.DataSource = myDataSet.Tables[0].DefaultView;
			// A stored page can lie beyond the current page count, for example after a narrower
			// search. The bind then throws, and the retry shows the last page instead.
			try{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind(); 
			}
	}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{

			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so all handlers, Load included, are
			// attached before the page raises those events.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.BatchUpdateButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnplgx_Click);
			this.Imagebutton2.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton2_Click);
			this.Imagebutton3.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton3_Click);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
        

		}
		#endregion

		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
		
		}

		/// <summary>
		/// ItemCreated also fires for header, footer and pager items, whose ItemIndex is negative.
		/// Only data rows get the hover colours. Items without LinkButton1 return null and are
		/// skipped.
		/// </summary>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}		

			LinkButton lb = (LinkButton)e.Item.FindControl("LinkButton1");
			if(lb!=null)
				lb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// Writes the same session key that pager_PageChanged writes and BindData reads.
			Session["PageTjkskdr_ss"]=e.NewPageIndex;
			BindData();	
		}

		/// <summary>
		/// Switches back from the dgData1 view to the main grid. The stored page is not reset, so
		/// BindData's retry covers a page past the end.
		/// </summary>
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	
			dgData.Visible=true;
			pager.Visible =true;
			dgData1.Visible=false;
			pager1.Visible =false;
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("UseEdit.aspx");		
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["PageTjkskdr_ss"]=e.NewPageIndex;
			BindData();	
		}

		/// <summary>
		/// Both arrow images are first stripped from every header, so at most one column shows an
		/// arrow after this method runs.
		/// </summary>
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{

			for(int i=0;i<this.dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","");
			for(int i=0;i<this.dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/up_arrow.gif' border=0>","");

			// Clicking the stored column again appends " desc". Trace: the first click on bmh
			// stores "bmh", the second stores "bmh desc", and a third compares "bmh desc" to
			// "bmh", finds them different, and stores "bmh" again.
			if (Tools.IsNull(Session["SortTjkskdr_ss"],"").ToString() ==e.SortExpression )
			{
				Session["SortTjkskdr_ss"]=Session["SortTjkskdr_ss"]+" desc";
				for(int i=0;i<this.dgData.Columns.Count;i++)
					if (dgData.Columns[i].SortExpression==e.SortExpression)
				{
					dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
					break;
				}
			}
			else
			{
				Session["SortTjkskdr_ss"]=e.SortExpression;
				for(int i=0;i<this.dgData.Columns.Count;i++)
					if (dgData.Columns[i].SortExpression==e.SortExpression)
				{
					dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
					break;
				}
			}
			BindData();
		}

		/// <summary>
		/// Doubles single quotes so a value can be embedded in a '...' SQL literal. Null becomes an
		/// empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null?"":value.Replace("'","''");
		}

		/// <summary>
		/// Expects UploadFile to have set sFileName and sUploadPath in this request. It is only
		/// reached with the four extensions Imagebutton1_Click accepts, so one of the branches
		/// below fills ds.
		/// </summary>
		private bool DataImp()
		{			
			string sFilePath = sFileName;
			string nd=this.YearDropDown.SelectedValue;
			string sFileType=sFilePath.Substring(sFilePath.Length-3,3).ToUpper();
			
			string strUploadPath =Server.MapPath(sUploadPath);
			string strerr="";
			DataSet ds=new DataSet();
            
			//数据库结构转换
			if(sFileType=="MDB")
			{
				// Access receives the full file path as its first argument, while the other three
				// types receive the folder and the file name separately.
				SystemFramework.DbFileMapDataSet mdb=new SystemFramework.DbFileMapDataSet(strUploadPath+sFilePath ,sFilePath,SystemFramework.DbFileMapDataSet.TableType.Access);   
				ds=mdb.Convert();
			}
			if(sFileType=="DBF")
			{
				SystemFramework.DbFileMapDataSet dbf=new SystemFramework.DbFileMapDataSet(strUploadPath,sFilePath,SystemFramework.DbFileMapDataSet.TableType.DBASE);   //数据目录名，DBF文件名
				ds=dbf.Convert();
			}
			if(sFileType=="XLS")
			{
				SystemFramework.DbFileMapDataSet dbf=new SystemFramework.DbFileMapDataSet(strUploadPath,sFilePath,SystemFramework.DbFileMapDataSet.TableType.Excel);
				ds=dbf.Convert();
			}
			if(sFileType=="XML")
			{
				SystemFramework.DbFileMapDataSet dbf=new SystemFramework.DbFileMapDataSet(strUploadPath,sFilePath,SystemFramework.DbFileMapDataSet.TableType.XML);
				ds=dbf.Convert();
			}


			int intCount=0;
			string xm="";
			Comm MyComm = new Comm();
			
			try
			{
				// All existing rows for the selected value are removed before any insert. A delete
				// failure is recorded, but the inserts still run.
				MyComm.ExecuteSql("delete from zs_sstjk where nd='"+SqlText(this.YearDropDown.SelectedValue)+"'");
			}
			catch(Exception err)
			{strerr+=Tools.StringToAlert(err.Message);}


			string sSql;
			// Only the first converted table is read. Each row is its own statement, so rows
			// inserted before a failing row stay in the table.
			foreach(DataRow myRow in ds.Tables[0].Rows)
			{          
				intCount=intCount+1;

				sSql="";
				// Column 0 of the source row is kept only to identify the row in error messages.
				xm=myRow[0].ToString();
				
				// The column list must line up one-to-one with the values below. Note the
				// mismatches: bydwmc takes source bydw, yxsm takes source bkyxsm, and daszdwssm
				// always gets an empty string.
				sSql+=" insert into zs_sstjk(nd,bmh,bmddm,ksbh,xm,xmpy,zjlx,zjhm,csrq,mzm,jgszdm,";  
				sSql+="xbm,hfm,zzmmm,hkszdm,hkszdxxdz,csdm,xxgzdw,txdz,yzbm,lxdh,";
				sSql+="dzxx,byny,xlm,xlzsbh,xwm,xwzsbh,bydwm,bydwmc,byzydm,byzymc,kslym,bklbm,daszdwssm,daszdw,daszdwdz,daszdwyzbm,jlcf,byxx,byxx1,byxx2,byxx3,";
				sSql+="jtcy,xxgzjl,bkdwdm,bkzydm,ksfsm,yxsm,yjfxm,zzllm,zzllmc,wgym,wgymc,ywk1m,ywk1mc,ywk2m,ywk2mc,xyjrm,zxjh,kzyxx,jfbz,zxbz,bmsj,wgy,zzll,";
				sSql+="ywk1,ywk2,zf,tj_dwdm,tj_dwmc,tj_yxsm,tj_yxsmc,tj_zydm,tj_zymc,yddh,zcxh,xxxs,dxwpdwszdm,dxwpdw)";
                sSql+="  values('"+SqlText(this.YearDropDown.SelectedValue)+"','"+SqlText(myRow["bmh"].ToString().Trim())+"','"+SqlText(myRow["bmddm"].ToString().Trim())+"','"+SqlText(myRow["ksbh"].ToString().Trim())+"','"+SqlText(myRow["xm"].ToString().Trim())+"',";
				sSql+="'"+SqlText(myRow["xmpy"].ToString().Trim())+"','"+SqlText(myRow["zjlx"].ToString())+"','"+SqlText(myRow["zjhm"].ToString().Trim())+"','"+SqlText(myRow["csrq"].ToString())+"',";
				sSql+="'"+SqlText(myRow["mzm"].ToString().Trim())+"','"+SqlText(myRow["jgszdm"].ToString().Trim())+"','"+SqlText(myRow["xbm"].ToString().Trim())+"',";
				sSql+="'"+SqlText(myRow["hfm"].ToString().Trim())+"','"+SqlText(myRow["zzmmm"].ToString().Trim())+"','"+SqlText(myRow["hkszdm"].ToString().Trim())+"',";
				sSql+="'"+SqlText(myRow["hkszdxxdz"].ToString().Trim())+"','"+SqlText(myRow["csdm"].ToString().Trim())+"',";
				sSql+="'"+SqlText(myRow["xxgzdw"].ToString().Trim())+"','"+SqlText(myRow["txdz"].ToString().Trim())+"',";
				sSql+="'"+SqlText(myRow["yzbm"].ToString())+"','"+SqlText(myRow["lxdh"].ToString())+"',";								


				sSql+="'"+SqlText(myRow["dzxx"].ToString())+"','"+SqlText(myRow["byny"].ToString())+"',";
				sSql+="'"+SqlText(myRow["xlm"].ToString().Trim())+"','"+SqlText(myRow["xlzsbh"].ToString())+"','"+SqlText(myRow["xwm"].ToString().Trim())+"',";
				sSql+="'"+SqlText(myRow["xwzsbh"].ToString())+"',";							
				sSql+="'"+SqlText(myRow["bydwm"].ToString().Trim())+"','"+SqlText(myRow["bydw"].ToString().Trim())+"'," ;
				sSql+=" '"+SqlText(myRow["byzydm"].ToString())+"','"+SqlText(myRow["byzymc"].ToString())+"','"+SqlText(myRow["kslym"].ToString())+"',";					
				sSql+="'"+SqlText(myRow["bklbm"].ToString().Trim())+"','','"+SqlText(myRow["daszdw"].ToString())+"','"+SqlText(myRow["daszdwdz"].ToString())+"',";  
				// jlcf skips SqlText. Its single quotes are replaced with the character ‘ instead
				// of being doubled.
				sSql+="'"+SqlText(myRow["daszdwyzbm"].ToString().Trim())+"','"+myRow["jlcf"].ToString().Replace("'","‘")+"','"+SqlText(myRow["byxx"].ToString())+"','"+SqlText(myRow["byxx1"].ToString())+"',";  
				sSql+="'"+SqlText(myRow["byxx2"].ToString())+"','"+SqlText(myRow["byxx3"].ToString())+"','"+SqlText(myRow["jtcy"].ToString())+"',";
				sSql+="'"+SqlText(myRow["xxgzjl"].ToString())+"','"+SqlText(myRow["bkdwdm"].ToString().Trim())+"','"+ SqlText(myRow["bkzydm"].ToString().Trim())+"',";
				sSql+="'"+SqlText(myRow["ksfsm"].ToString().Trim())+"','"+SqlText(myRow["bkyxsm"].ToString().Trim())+"',";
				sSql+="'"+SqlText(myRow["yjfxm"].ToString().Trim())+"','"+SqlText(myRow["zzllm"].ToString().Trim())+"','"+SqlText(myRow["zzllmc"].ToString().Trim())+"',";							
                sSql+="'"+SqlText(myRow["wgym"].ToString().Trim())+"','"+SqlText(myRow["wgymc"].ToString().Trim())+"','"+SqlText(myRow["ywk1m"].ToString().Trim())+"','"+SqlText(myRow["ywk1mc"].ToString().Trim())+"',";
				sSql+="'"+SqlText(myRow["ywk2m"].ToString().Trim())+"','"+SqlText(myRow["ywk2mc"].ToString().Trim())+"','"+SqlText(myRow["xyjrm"].ToString())+"',";
				sSql+="'"+SqlText(myRow["zxjh"].ToString())+"','"+SqlText(myRow["kzyxx"].ToString())+"','"+SqlText(myRow["jfbz"].ToString())+"','"+SqlText(myRow["zxbz"].ToString())+"',";
				sSql+="'"+SqlText(myRow["bmsj"].ToString())+"','"+SqlText(myRow["wgy"].ToString())+"','"+SqlText(myRow["zzll"].ToString())+"',";
				sSql+="'"+SqlText(myRow["ywk1"].ToString())+"','"+SqlText(myRow["ywk2"].ToString())+"','"+SqlText(myRow["zf"].ToString())+"',";
				sSql+="'"+SqlText(myRow["tj_dwdm"].ToString())+"','"+SqlText(myRow["tj_dwmc"].ToString())+"','"+SqlText(myRow["tj_yxsm"].ToString())+"','"+SqlText(myRow["tj_yxsmc"].ToString())+"',";
				sSql+="'"+SqlText(myRow["tj_zydm"].ToString())+"','"+SqlText(myRow["tj_zymc"].ToString())+"','"+SqlText(myRow["yddh"].ToString())+"','"+SqlText(myRow["zcxh"].ToString())+"',";
				sSql+="'"+SqlText(myRow["xxxs"].ToString())+"','"+SqlText(myRow["dxwpdwszdm"].ToString())+"','"+SqlText(myRow["dxwpdw"].ToString())+"')";



				// A failing row appends its message, its 1-based row number and the xm value, and
				// the loop moves on to the next row.
				try
				{
					MyComm.ExecuteSql(sSql);
				}
				catch(Exception err)
				{strerr+=Tools.StringToAlert(err.Message)+" 错误在第"+	intCount.ToString()+"行,关键字："+xm+"'<br>";}

			}	
			
			// Any collected error is thrown as one exception carrying all messages. That exception
			// leaves Imagebutton1_Click, so BindData does not run. When the method does return,
			// the value is always true.
			if (strerr.Length==0)
				Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			else
				throw new Exception(strerr);
			return true;
		}
	
		/// <summary>
		/// Returns the bare name of the saved file, or "" when nothing was posted. Backslashes
		/// become slashes before GetFileName, so a full client path keeps only its last segment.
		/// </summary>
		private string UploadFile()
		{
			if (upFile.PostedFile.ContentLength>0)
			{
				//取得文件名
				string filename=upFile.PostedFile.FileName;
				
				//取得文件类型，大小
				filename=Path.GetFileName(filename.Replace('\\','/'));
				int filesize=upFile.PostedFile.ContentLength;
				string filetype=upFile.PostedFile.ContentType;

				//定义上传路径
				string filepath="./uploadfiles/"+DateTime.Now.ToString("yyyy")+"/";
				// The folder is named after the current year and is created on first use. DataImp
				// later maps this relative path again.
				this.sUploadPath=filepath;
				if (!Directory.Exists(Server.MapPath(filepath)))
					Directory.CreateDirectory(Server.MapPath(filepath));
				filepath=Server.MapPath(filepath);

				upFile.PostedFile.SaveAs(filepath+"/"+filename);

				return filename;
			}
			else
			{
				return "";
			}

		}

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// An empty or missing upload shows a message, and nothing is deleted.
			if(this.upFile.PostedFile.ContentLength<=0)
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			else
			{
				// The type is the last three characters, upper-cased, so "a.dbf" and "A.DBF" both
				// pass.
				string filetype=this.upFile.PostedFile.FileName.Substring(this.upFile.PostedFile.FileName.Length-3,3).ToUpper();
				if (filetype!="DBF"&filetype!="XLS"&filetype!="MDB"&filetype!="XML")
					PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				else
				{
					sFileName=UploadFile();
					
					// DataImp throws on any row error, so the grid only refreshes after a clean
					// import.
					if(DataImp())
						BindData();
				}
			}
		}

		private void btnplgx_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// @lb "1" selects the procedure's batch update mode.
			SqlParameter[] parameters = {					
										 new SqlParameter("@nd",SqlDbType.NVarChar),
										new SqlParameter("@lb",SqlDbType.NVarChar)
										};     
			parameters[0].Value=this.YearDropDown.SelectedValue;
			parameters[1].Value="1";
			
			try
			{
				DataSet ds=new Comm().ExecuteStored("p_ss_gjtjkgxcl_proc",parameters);

				// Counts zs_sstjk rows whose ksbh+xm concatenation is absent from zs_ss_tjxxb.
				// Under standard NOT IN rules, a null in the subquery makes the count 0.
				string strSql="select count(ksbh) from zs_sstjk where ksbh+xm not in(select ksbh+xm from zs_ss_tjxxb)";
				
				// A non-zero count opens info.aspx in a new window. Otherwise a success message
				// asks the user to verify.
				if(new Admissions5.Component.Comm().ExecuteScalar(strSql).ToString() !="0")
					Page.RegisterStartupScript("1","<script language=javascript>window.open('info.aspx')</script>");
				else
					PageCtrl.ShowMessage(this,"更新成功,请核实！");
			}
			catch
			{
				PageCtrl.ShowMessage(this,"更新出错!");
			}
		}

		private void Imagebutton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dgData.Visible=false;
			pager.Visible =false;
			dgData1.Visible=true;
			pager1.Visible =true;

			DataSet ds;
			SqlParameter[] parameters = {					
											new SqlParameter("@nd",SqlDbType.NVarChar),
											new SqlParameter("@lb",SqlDbType.NVarChar)
			};     
			parameters[0].Value=this.YearDropDown.SelectedValue;
			parameters[1].Value="2";
			
				ds=new Comm().ExecuteStored("p_ss_gjtjkgxcl_proc",parameters);

			dgData1.PageSize = 15;
			this.pager1.PageSize = 15;
			this.pager1.RecordCount = ds.Tables[0].Rows.Count;
			this.pager1.CurrentPageIndex=int.Parse(Tools.IsNull(Session["PageTjkskdr_ss1"],"1").ToString());
			this.pager1.CustomInfoText="记录总数："+"<font color='blue'><b>"+this.pager1.RecordCount.ToString()+"</b></font>";
			this.pager1.CustomInfoText+=" 总页数："+"<font color='blue'><b>"+this.pager1.PageCount.ToString()+"</b></font>";
			this.pager1.CustomInfoText+=" 当前页："+"<font color='red'><b>"+this.pager1.CurrentPageIndex.ToString()+"</b></font>";
			this.pager1.CustomInfoText+=" 每页："+"<font color='blue'><b>"+this.pager1.PageSize.ToString()+"</b></font>"+"条记录";


			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["SortTjkskdr_ss1"],"").ToString();
			dgData1.CurrentPageIndex =int.Parse(Tools.IsNull(Session["PageTjkskdr_ss1"],"1").ToString())-1;
			dgData1.DataSource = ds.Tables[0].DefaultView;
			try{
				dgData1.DataBind();
			}
			catch
			{
				dgData1.CurrentPageIndex=dgData.PageCount-1;
				dgData1.DataBind(); 
			}
		}

		private void Imagebutton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SqlParameter[] parameters = {					
											new SqlParameter("@nd",SqlDbType.NVarChar),
											new SqlParameter("@lb",SqlDbType.NVarChar)
										};     
			parameters[0].Value=this.YearDropDown.SelectedValue;
			parameters[1].Value="3";
			
			try
			{
				DataSet ds=new Comm().ExecuteStored("p_ss_gjtjkgxcl_proc",parameters);
				PageCtrl.ShowMessage(this,"追加成功,请核实！");
			}
			catch
			{
			}
		}
    
	}
}
