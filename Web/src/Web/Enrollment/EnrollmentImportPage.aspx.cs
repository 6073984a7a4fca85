/*
 * Lists the zs_sbm rows for the year picked in YearList in a paged, sortable grid, and replaces
 * that year's rows from an uploaded MDB, DBF, XLS or XML file. The grid's and the pager's paging
 * handlers store a 1-based page number in Session["Pagebmkdr_ss"], and the sort handler stores the
 * sort expression in Session["Sortbmkdr_ss"]. Each of these handlers then calls BindData, which
 * reloads the whole result and applies both session values. An import runs Imagebutton1_Click,
 * then UploadFile, then DataImp, then BindData. UploadFile must run first because DataImp reads
 * the sUploadPath and sFileName fields that the upload step sets during the same request.
 */
namespace Web.Enrollment
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Admissions5.Component;
	using Admissions5.SystemFramework;
	using Wuqi.Webdiyer;

	public class EnrollmentImportPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.DataGrid dgData;
		/// <summary>
		/// Virtual folder that UploadFile sets and DataImp maps to a disk path. It is empty in any
		/// request where no upload has run.
		/// </summary>
		protected string sUploadPath;
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		/// <summary>
		/// Saved file name returned by UploadFile, assigned in Imagebutton1_Click before DataImp
		/// reads it.
		/// </summary>
		protected string sFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first request keeps the user's YearList choice across postbacks
			// instead of resetting it.
			if(!Page.IsPostBack)
			{
				BindNd();
				BindData();
			}
		}

		private void BindNd()
		{
			Comm MyComm=new Comm();
			// The UNION merges years from both tables without duplicates, and the result column is
			// named nd after the first select. Descending order makes the newest year the first
			// item, which is the default SelectedValue that BindData filters on.
			this.YearList.DataSource =MyComm.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			this.YearList.DataTextField="nd";
			this.YearList.DataValueField="nd";
			this.YearList.DataBind();
		}
		private void BindData()
		{ 
            // Lookup columns come from correlated subqueries on the code tables. An xbm of '1'
            // gives one label and any other value, including null, gives the other.
            string strSel = "select a.bmh,a.xm,mz=(select mz from dm_mz where mzm=a.mzm ),case when xbm='1' then '男' else '女' end  xb,yxmc=(select xsmc from py_xs where xsbh=a.yxsm ),";
			// The zymc lookup is matched against the year stored in zs_dwxx, not the selected
			// year. "where 1=1" lets every later condition start with "and".
			strSel+="zymc=(select zymc from zs_ss_zydm where zydm=a.bkzydm AND yxsh=a.yxsm AND nd=(SELECT zsnd FROM zs_dwxx)),ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm)  from  zs_sbm a where 1=1 ";
            // Doubling apostrophes keeps the year value inside its SQL string literal.
            strSel +=" and a.nd='"+this.YearList.SelectedValue.Replace("'","''")+"'";
			strSel += " order by a.bmh ";
			System.Data.DataSet ds =new Comm().GetList(strSel);
			// All rows are loaded and paged in memory. Both page sizes must stay equal so that the
			// pager's page numbers point at the grid's pages.
			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The session page is 1-based and defaults to 1. For example, a stored 3 sets the
			// pager to 3 and the grid to index 2.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagebmkdr_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";			
			// Holds a column expression, optionally followed by " desc". An empty value leaves the
			// view unsorted.
			ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortbmkdr_ss"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagebmkdr_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			// A stored page can fall past the end, for example after switching to a year with
			// fewer rows. Binding then throws, and the catch moves to the last page and binds
			// again.
			try{
				dgData.DataBind();}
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
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Imagebutton1.Click+=new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged+=new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand+=new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged+=new PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

	
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			Comm MyComm=new Comm();
			DropDownList droSSYX1=(DropDownList)e.Item.FindControl("droSSYX1");
			// Items without this control, such as header or footer rows, return null from
			// FindControl and are skipped.
			if (droSSYX1!=null)
			{
				droSSYX1.DataSource =MyComm.GetList("select xsbh,xsmc from py_xs");
				droSSYX1.DataTextField="xsmc";
				droSSYX1.DataValueField="xsbh";
				droSSYX1.DataBind();
			}
			DropDownList droSSYX=(DropDownList)e.Item.FindControl("droSSYX");
			if (droSSYX!=null)
			{
				droSSYX.DataSource =MyComm.GetList("select xsbh,xsmc from py_xs");
				droSSYX.DataTextField="xsmc";
				droSSYX.DataValueField="xsbh";
				droSSYX.DataBind();
			}

		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			LinkButton MyLink=(LinkButton)e.Item.FindControl("LinkButton1");
			// When the user cancels the confirm dialog, the onclick returns false and no postback
			// is sent.
			if (MyLink!=null)MyLink.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid page indexes start at 0, so 1 is added to match the 1-based session value.
			Session["Pagebmkdr_ss"]=e.NewPageIndex+1;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("UseEdit.aspx");
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stored unchanged, because BindData assigns this value directly to
			// pager.CurrentPageIndex.
			Session["Pagebmkdr_ss"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrow images are removed from every header first, so at most one column shows an
			// arrow afterwards.
			for(int i=0;i<dgData.Columns.Count;i++)dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			// Clicking the column already stored as the sort appends " desc". For example, "bmh"
			// becomes "bmh desc"; a further click no longer matches "bmh", so the sort goes back
			// to plain "bmh" ascending.
			if(Tools.IsNull(Session["Sortbmkdr_ss"],"").ToString()==e.SortExpression)
			{
				Session["Sortbmkdr_ss"]=Session["Sortbmkdr_ss"] + " desc";
				for(int i=0;i<dgData.Columns.Count;i++)if(dgData.Columns[i].SortExpression==e.SortExpression)
														   {
															   dgData.Columns[i].HeaderText+="<img src='../images/down_arrow.gif' border=0>";break;}
			}
			else 
			{
				Session["Sortbmkdr_ss"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)if(dgData.Columns[i].SortExpression==e.SortExpression)
														   {
															   dgData.Columns[i].HeaderText+="<img src='../images/up_arrow.gif' border=0>";break;}
			}
			BindData();
		}




		#region 附件上传

		/// <summary>
		/// Reads the uploaded file into a DataSet, deletes the selected year's rows, then inserts
		/// one row per source row. It returns true only when every statement succeeds and throws
		/// with all collected messages otherwise.
		/// </summary>
		private bool DataImp()
		{
			string sFile = sFileName;
			string Nd=this.YearList.SelectedValue;
			// The type is taken from the last three characters, upper-cased. Imagebutton1_Click
			// has already limited these to the four handled values.
			string ExtensionName = sFile.Substring(sFile.Length-3,3).ToUpper();
			string UploadPath = Server.MapPath(sUploadPath);

			string sErr="";

			System.Data.DataSet ds=new DataSet();    
			if (ExtensionName=="MDB")
			{ 
				// The Access reader receives the combined full path, while the other three readers
				// receive the folder and the file name separately.
				SystemFramework.DbFileMapDataSet MyExcel = new SystemFramework.DbFileMapDataSet(System.IO.Path.Combine(UploadPath, sFile), sFile, SystemFramework.DbFileMapDataSet.TableType.Access);
				ds = MyExcel.Convert();
			}
			if (ExtensionName=="DBF") 
			{  
				SystemFramework.DbFileMapDataSet MyExcel = new SystemFramework.DbFileMapDataSet(UploadPath, sFile, SystemFramework.DbFileMapDataSet.TableType.DBF);
				ds = MyExcel.Convert();

			}
			
			if (ExtensionName=="XLS")
			{
				SystemFramework.DbFileMapDataSet MyExcel = new SystemFramework.DbFileMapDataSet(UploadPath, sFile, SystemFramework.DbFileMapDataSet.TableType.Excel);
				ds = MyExcel.Convert();
			}
			if (ExtensionName=="XML")
			{
				SystemFramework.DbFileMapDataSet MyExcel = new SystemFramework.DbFileMapDataSet(UploadPath, sFile, SystemFramework.DbFileMapDataSet.TableType.Xml);
				ds = MyExcel.Convert();
			}
			
			int ii=0;
			string sKey="";
			Comm MyComm=new Comm();
			try{
				   // The delete makes the import replace the whole year. A failed delete is only
				   // recorded, and the inserts still run.
				   MyComm.ExecuteSql("delete from zs_sbm where nd='"+this.YearList.SelectedValue.Replace("'","''")+"'");
			   }catch(Exception err){sErr+=Tools.StringToAlert(err.Message);}
			// ii counts rows from 1 and sKey holds the first column, both used to locate failures
			// in the error text.
			foreach (DataRow Rs in ds.Tables[0].Rows)
			{	
				ii+=1;
				string sSql="";
                sKey = Rs[0].ToString();
				// Values follow this column order. nd comes from YearList; csdxxdz, bydwmc,
				// daszdwssm and byxx4 get ''; yxsm is filled from the source column bkyxsm; and
				// the last four flag columns get '0'. Every source column named below must exist,
				// because indexing a missing one throws before the per-row try is reached.
				sSql+="insert into zs_sbm(nd,bmh,bmddm,ksbh,xm,xmpy,zjlx,zjhm,csrq,mzm,jgszdm,xbm,hfm,zzmmm,hkszdm,hkszdxxdz,csdm,csdxxdz,xxgzdw,txdz,yzbm,lxdh,dzxx,byny,xlm,xlzsbh,xwm,xwzsbh,bydwm,bydwmc,byzydm,byzymc,kslym,bklbm,daszdwssm,daszdw,daszdwdz,daszdwyzbm,jlcf,byxx,byxx1,byxx2,byxx3,byxx4,yddh,xxxs,zcxh,dxwpdwszdm,dxwpdw,jtcy,xxgzjl,bkdwdm,bkzydm,ksfsm,yxsm,yjfxm,zzllm,zzllmc,wgym,wgymc,ywk1m,ywk1mc,ywk2m,ywk2mc,xyjrm,zxjh,kzyxx,jfbz,zxbz,bmsj,xgsj,qrsj,sxbj,fsbj,lqbj,pgbj)";
				sSql+="  values('"+this.YearList.SelectedValue.Replace("'","''")+"','"+
					Tools.StringToAlert(Rs["bmh"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["bmddm"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["ksbh"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["xm"].ToString().Trim())+"',"+
 
					"'"+
					Tools.StringToAlert(Rs["xmpy"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["zjlx"].ToString())+"','"+
					Tools.StringToAlert(Rs["zjhm"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["csrq"].ToString())+"',"+
 
					"'"+
					Tools.StringToAlert(Rs["mzm"].ToString().Trim())+"','"+					
					Tools.StringToAlert(Rs["jgszdm"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["xbm"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["hfm"].ToString().Trim())+"',"+
 
					"'"+
					Tools.StringToAlert(Rs["zzmmm"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["hkszdm"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["hkszdxxdz"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["csdm"].ToString().Trim())+"',"+

					"'','"+					
					Tools.StringToAlert(Rs["xxgzdw"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["txdz"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["yzbm"].ToString())+"',"+
														  
					"'"+
					Tools.StringToAlert(Rs["lxdh"].ToString())+"','"+			
					Tools.StringToAlert(Rs["dzxx"].ToString())+"','"+
					Tools.StringToAlert(Rs["byny"].ToString())+"','"+
					Tools.StringToAlert(Rs["xlm"].ToString().Trim())+"',"+
 
					"'"+		
					Rs["xlzsbh"].ToString().Replace("'","''")+"','"+
					Rs["xwm"].ToString().Trim().Replace("'","''")+"','"+
					Rs["xwzsbh"].ToString().Replace("'","''")+"','"+
					Tools.StringToAlert(Rs["bydwm"].ToString().Trim())+"',"+
				
					"'','"+
					Tools.StringToAlert(Rs["byzydm"].ToString())+"','"+		
					Tools.StringToAlert(Rs["byzymc"].ToString())+"','"+
					Tools.StringToAlert(Rs["kslym"].ToString())+"',"+

					"'"+					
					Tools.StringToAlert(Rs["bklbm"].ToString().Trim())+"','','"+
					Tools.StringToAlert(Rs["daszdw"].ToString())+"','"+
					Tools.StringToAlert(Rs["daszdwdz"].ToString())+"',"+

					"'"+
					Tools.StringToAlert(Rs["daszdwyzbm"].ToString().Trim())+"','"+			
					Tools.StringToAlert(Rs["jlcf"].ToString())+"','"+
					Tools.StringToAlert(Rs["byxx"].ToString())+"','"+
					Tools.StringToAlert(Rs["byxx1"].ToString())+"',"+

					"'"+
					Tools.StringToAlert(Rs["byxx2"].ToString())+"','"+
					Tools.StringToAlert(Rs["byxx3"].ToString())+"','','"+
					Tools.StringToAlert(Rs["yddh"].ToString())+"',"+
					
					"'"+			
					Tools.StringToAlert(Rs["xxxs"].ToString())+"','"+
					Tools.StringToAlert(Rs["zcxh"].ToString())+"','"+
					Tools.StringToAlert(Rs["dxwpdwszdm"].ToString())+"','"+
					Tools.StringToAlert(Rs["dxwpdw"].ToString())+"',"+
 
					"'"+
					Tools.StringToAlert(Rs["jtcy"].ToString())+"','"+
					Tools.StringToAlert(Rs["xxgzjl"].ToString())+"','"+					
					Tools.StringToAlert(Rs["bkdwdm"].ToString().Trim())+"','"+
 
					Tools.StringToAlert(Rs["bkzydm"].ToString().Trim())+"',"+
 
					"'"+					
					Tools.StringToAlert(Rs["ksfsm"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["bkyxsm"].ToString().Trim())+"','"+					
					Tools.StringToAlert(Rs["yjfxm"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["zzllm"].ToString().Trim())+"',"+
 
					"'"+						
					Tools.StringToAlert(Rs["zzllmc"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["wgym"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["wgymc"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["ywk1m"].ToString().Trim())+"',"+
							
					"'"+									
					Tools.StringToAlert(Rs["ywk1mc"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["ywk2m"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["ywk2mc"].ToString().Trim())+"','"+
					Tools.StringToAlert(Rs["xyjrm"].ToString())+"',"+

					"'"+							
					Tools.StringToAlert(Rs["zxjh"].ToString())+"','"+
					Tools.StringToAlert(Rs["kzyxx"].ToString())+"','"+
					Tools.StringToAlert(Rs["jfbz"].ToString())+"','"+
					Tools.StringToAlert(Rs["zxbz"].ToString())+"',"+
 
					"'"+						
					Tools.StringToAlert(Rs["bmsj"].ToString())+"','"+
					Tools.StringToAlert(Rs["xgsj"].ToString())+"','"+
					Tools.StringToAlert(Rs["qrsj"].ToString())+"',"+
 
					"'0','0','0','0' )";



        			// Each row is its own statement, so one failing row adds a message with its
        			// row number and key while the other rows still insert.
        			try
				   {
					     MyComm.ExecuteSql(sSql);
				   }
				   catch(Exception r)
				   {
					   sErr +=Tools.StringToAlert(r.Message)+" 错误在第"+ii.ToString()+"行,关键字："+sKey+"'<br>";
				   };
			}

			// Rows that inserted stay in the table even when the collected errors are thrown.
			if (sErr.Length==0)
			{
				this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			}
			else
				throw new System.Exception (sErr);
			return true;

		}
		/// <summary>
		/// 上传文件
		/// </summary>
		private string UploadFile()
		{	
			// An empty post returns "" and saves nothing.
			if(upFile.PostedFile.ContentLength > 0)
			{ 
				string sFileName = upFile.PostedFile.FileName;		
				// Splitting on both slash kinds keeps only the last segment when the browser sends
				// a full client path.
				string[] TempFile=sFileName.Split('\\','/');
				sFileName=TempFile[TempFile.Length-1];
				int iFileSize = upFile.PostedFile.ContentLength;
				string sContentType = upFile.PostedFile.ContentType;	
				// Files are grouped into one folder per current year, and the folder is created on
				// first use.
				sUploadPath =@"./uploadfiles/" +System.DateTime.Now.ToString("yyyy")+"/";
				
				if (!System.IO.Directory.Exists(Server.MapPath(sUploadPath)))
					System.IO.Directory.CreateDirectory(Server.MapPath(sUploadPath));

				string sPath = Server.MapPath(sUploadPath); //获取上传所存放的指定目录
				// A later upload with the same name in the same year replaces the earlier file.
				upFile.PostedFile.SaveAs(sPath + @"/" + sFileName); 
				return sFileName;
			}
			else
				return "";

		}

		#endregion

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// This runs before any file is written or rows are deleted, so an empty selection
			// changes nothing.
			if (upFile.PostedFile.ContentLength <= 0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return;
			}
			string ExtensionName = upFile.PostedFile.FileName.Substring( upFile.PostedFile.FileName.Length-3,3).ToUpper();
			// The same three-character test as in DataImp. Any other ending stops here before
			// UploadFile runs.
			if (ExtensionName!="DBF" & ExtensionName!="XLS" & ExtensionName!="MDB" & ExtensionName!="XML")
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return;
			}
			// This assignment must come before DataImp, which reads sFileName and the sUploadPath
			// set inside UploadFile.
			sFileName =UploadFile();
			if( DataImp())
			{
				BindData();
			}
			return;
		}

	}
}
