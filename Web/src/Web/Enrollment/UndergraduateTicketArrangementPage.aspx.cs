/*
 * Lists zs_bbk records for the current zs_bszsbmsz period, filtered by college, major and whether
 * ksbh is empty, and fills ksbh either by generating 15-character values or by importing them from
 * an uploaded file. Dropdowns are bound first, and then the grid is built from their selections.
 * The grid's 1-based page number and its sort expression are kept in Session, so every rebind
 * restores them. Generation and import both write straight to zs_bbk and then call BindGrid to
 * show the result. The upload handler sets sUploadPath and sFileName, which DataImp then reads.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using DbFileMapDataSet = SystemFramework.DbFileMapDataSet;

namespace Web.Enrollment
{
	public class UndergraduateTicketArrangementPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.HyperLink lnkExit;

		private void Page_Load(object sender, System.EventArgs e)
		{
		
			if (!Page.IsPostBack)
			{
				
				// The browser confirm returns false on cancel, so no postback happens and ksbh
				// stays untouched.
				AutoArrangeImage.Attributes.Add("onclick","return confirm(' 确认编排准考证吗?')");
				
				// Runs only on first load; on postbacks the dropdowns keep their view state, so
				// the user's filter choices survive.
				BindDrop();

				BindGrid();

			}
		}

		private void BindDrop()
		{
		   
			// Order matters: BindZy reads CollegeDropDown.SelectedValue, so colleges must be bound
			// first.
			BindYx();
			BindZy();

		}
	
		
		private void BindYx()
		{
			// A non-empty session value limits the list to colleges matching it through LIKE, and
			// the placeholder is left out, so the first match is preselected.
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CollegeDropDown.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh where yxsh like '" + EscapeSql(Session["Zsgl_LoginUserYx"].ToString()) +"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			else
			   {
				CollegeDropDown.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh  order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			   }
			// Only the unrestricted list gets an empty "--请选择--" entry, whose empty value later
			// means no college filter.
			if (Session["Zsgl_LoginUserYx"].ToString()=="") CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));

		}

		private void BindZy()
		{
			MajorDropDown.DataSource=new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_bs_zydm where  yxsh='" + EscapeSql(CollegeDropDown.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			// The empty placeholder value makes BindGrid and btnzdbpzh_ServerClick skip the major
			// filter.
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));

		}
		
		private void BindGrid()
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("select a.userid,a.xm,case when a.xbm='1' then  '男' else '女' end  as xb ,");
			strSql.Append("a.zjhm,a.ksbh,a.bkyxsm,a.bkyxsmc,ksly=(select ksly from dm_ksly_bs where kslym=a.kslym),");
			strSql.Append("bklb=(select bklb from dm_bklbm_bs where bklbm=a.bklbm),a.bkzymc,bkbdxm ds,");
			strSql.Append("ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm)");
			// The period comes from the zs_bszsbmsz row with currentxq='1': its rxjj must match,
			// and sqrq must lie between wbksrq and wbjzrq.
			strSql.Append(" from zs_bbk a  where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ");

			if(CollegeDropDown.SelectedValue !="") strSql.Append(" and a.bkyxsm='" + EscapeSql(CollegeDropDown.SelectedValue) + "'");
			if(MajorDropDown.SelectedValue !="") strSql.Append(" and a.bkzydm='" + EscapeSql(MajorDropDown.SelectedValue) + "'");
			// With rdowp checked, only rows whose ksbh is null or empty are listed.
			if(rdowp.Checked)strSql.Append(" and isnull(a.ksbh,'')=''");
			strSql.Append("  order by a.bkyxsm,a.bkzydm,a.userid ");

	
			DataSet ds=new Admissions5.Component.Comm().GetList(strSql.ToString());

			dgData.PageSize=15;
			
			//分页设置
			
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// Session holds a 1-based page number and defaults to 1 when unset.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagebzzkzh_bs"],"1").ToString());

			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			
			//分页设置
			
			ds.Tables[0].DefaultView.Sort =Tools.IsNull(Session["Sortbzzkzh_bs"],"").ToString();
			// DataGrid indexes pages from 0, so stored page 3 becomes index 2.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagebzzkzh_bs"],"1").ToString())-1;

			dgData.DataSource=ds.Tables[0].DefaultView;

			try
			{
				dgData.DataBind();

			}
			catch
			{
				// If the stored page no longer exists, for example after a filter leaves fewer
				// rows, binding is retried on the last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;

				dgData.DataBind();
				
			}
		}

		#region GetMaxZkzh15(string yxsh) 生成15位考试号 尚未写入数据库
		/// <summary>
		/// Builds dwdm + last character of zsnd + "1" + yxsh + "9" and pads the rest up to 15
		/// characters with a sequence number. With an 11-character prefix, i=4; if the largest
		/// right-4 ksbh in zs_bbk is 37, con becomes 38, temp is "00038", and the appended part is
		/// "0038".
		/// </summary>
		private string GetMaxZkzh15(string yxsh)
		{
	
			string dwdm=new Admissions5.Component.Comm().ExecuteScalar("select dwdm from zs_dwxx");
			string n=new Admissions5.Component.Comm().ExecuteScalar("select right(zsnd,1) from zs_dwxx");
			dwdm=dwdm+ n + "1" + yxsh +"9";
			int i=0,con=0;
			string temp="";
			try 
			{
				i=15-dwdm.Length;
				// The maximum is taken over every zs_bbk row, not only rows sharing this prefix,
				// so the sequence is shared across colleges.
				con=int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select isnull(max(right(ksbh," + i.ToString() + ")),0) from zs_bbk "));	
				con+=1;
				temp="000" + con.ToString();
				dwdm+=temp.Substring(temp.Length -i,i);
			}
			catch 
			{
			}
			
			return dwdm;
				
		}
		#endregion

		private static string EscapeSql(string value)
		{
			// Doubles single quotes so values can sit inside quoted SQL literals; null becomes an
			// empty string.
			return value==null ? "" : value.Replace("'","''");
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SelectedIndexChanged += new System.EventHandler(this.dgData_SelectedIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.rdowp.CheckedChanged += new System.EventHandler(this.rdowp_CheckedChanged);
			this.AllRadio.CheckedChanged += new System.EventHandler(this.rdoqb_CheckedChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.AutoArrangeImage.ServerClick += new System.Web.UI.ImageClickEventHandler(this.btnzdbpzh_ServerClick);
			this.Imagebutton3.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton3_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		protected System.Web.UI.WebControls.TextBox SerialNumberTextBox;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.Button btnDel1;
		protected System.Web.UI.WebControls.Button btnDelXs1;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.RadioButton AllRadio;
		protected System.Web.UI.WebControls.RadioButton rdowp;

		#region Button

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindGrid();
		}
		
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have negative ItemIndex, so only data rows get the hover
			// highlight.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		protected System.Web.UI.HtmlControls.HtmlInputImage AutoArrangeImage;

		private void btnzdbpzh_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			// With AllRadio checked, every ksbh in zs_bbk is cleared before regeneration, not only
			// rows in the current filter.
			if (AllRadio.Checked) 
				new Admissions5.Component.Comm().ExecuteSql("Update zs_bbk set ksbh=null");
			else
				new Admissions5.Component.Comm().ExecuteSql("Update zs_bbk set ksbh=null where isnull(ksbh,'')=''");
			
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("select a.userid,a.xm,case when a.xbm='1' then  '男' else '女' end  as xb ,");
			strSql.Append("a.zjhm,a.ksbh,a.bkyxsm,a.bkyxsmc,a.bkzymc from zs_bbk a  where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')");

			if(CollegeDropDown.SelectedValue !="") strSql.Append(" and a.bkyxsm='" + EscapeSql(CollegeDropDown.SelectedValue) + "'");
			if(MajorDropDown.SelectedValue !="") strSql.Append(" and a.bkzydm='" + EscapeSql(MajorDropDown.SelectedValue) + "'");
			if(rdowp.Checked)strSql.Append(" and isnull(a.ksbh,'')=''");
			// Sorting by bkbdxm inside each college and major sets the order in which new values
			// are handed out.
			strSql.Append("  order by a.bkyxsm,a.bkzydm,a.bkbdxm,a.userid ");

			DataSet ds=new Admissions5.Component.Comm().GetList(strSql.ToString());

			for(int i=0 ;i<ds.Tables[0].Rows.Count;i++) 
				
			{
				// GetMaxZkzh15 reads the current maximum again on each pass, so each update must
				// be written before the next row is processed; that is how consecutive rows get
				// increasing sequence numbers.
				new Admissions5.Component.Comm().ExecuteSql("Update zs_bbk set ksbh='" + EscapeSql(GetMaxZkzh15(ds.Tables[0].Rows[i]["bkyxsm"].ToString())) +"' where userid='" + EscapeSql(ds.Tables[0].Rows[i]["userid"].ToString()) + "'");
			}

			BindGrid();

		}
		#region Events

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}


		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
		
		}
		
		#endregion

		#region 分页

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
		 
			// DataGrid's NewPageIndex is 0-based, so 1 is added to match the 1-based session
			// value.
			Session["Pagebzzkzh_bs"]=e.NewPageIndex+1;

			BindGrid();
		}	
	
		#endregion

		#region AspNetPager 控件分页
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stored unchanged, since BindGrid treats this value as the 1-based page number.
			Session["Pagebzzkzh_bs"]=e.NewPageIndex;
			BindGrid();
		}
		#endregion

		private void rdowp_CheckedChanged(object sender, System.EventArgs e)
		{
			BindGrid();
		}

		private void rdoqb_CheckedChanged(object sender, System.EventArgs e)
		{
			BindGrid();
		}

		private void dgData_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		protected Wuqi.Webdiyer.AspNetPager pager;
		/// <summary>
		/// Set by UploadFile and read by DataImp; they hold the relative upload folder and the bare
		/// file name.
		/// </summary>
		protected string sUploadPath;
		protected string sFileName;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.ImageButton Imagebutton3;

		private void Imagebutton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (upFile.PostedFile.ContentLength <= 0)
			{
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			}
			else
			{
				// The type is taken from the last three characters of the client file name,
				// upper-cased, so "list.xls" gives "XLS".
				String FileExtName = upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length - 3, 3).ToUpper();

				if(FileExtName != "DBF" & FileExtName != "XLS" & FileExtName != "MDB" & FileExtName != "XML")
				{
					Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
					
				}
				else
					{
						// UploadFile must run first, because DataImp reads the sFileName and
						// sUploadPath it sets.
						sFileName=UploadFile();
						if (DataImp())
						{
							BindGrid();
						}
					}
			}
		}

		private string UploadFile()
		{
			//上传文件到服务器
			if (upFile.PostedFile.ContentLength > 0)
			{
				string FilePath = upFile.PostedFile.FileName;
				// Client paths may use either separator; only the last segment is kept as the
				// stored file name.
				string[] tempfilename = ( FilePath.Split(System.Convert.ToChar(@"\"), '/' ) );
				FilePath = tempfilename[tempfilename.Length-1];
				int FileLen = upFile.PostedFile.ContentLength;
				string FileMIME = upFile.PostedFile.ContentType;
				// Files go into a per-year subfolder, which is created on first use.
				string sysPath = "./uploadfiles/" + System.DateTime.Now.ToString("yyyy") + "/";
				sUploadPath=sysPath;
				
				if (System.IO.Directory.Exists(Server.MapPath(sysPath)) == false) 
				{
					System.IO.Directory.CreateDirectory(Server.MapPath(sysPath));
				}
				sysPath = Server.MapPath(sysPath);
				upFile.PostedFile.SaveAs(sysPath + "/" + FilePath);
				return FilePath;
			}
			else
				return "";
		}


		private bool DataImp()
		{
			string FilePath=sFileName;
			string FileExtName=FilePath.Substring(FilePath.Length-3,3).ToUpper();
			string uploadpath=Server.MapPath(sUploadPath);
			string strMessage="";
			//获取文件类型
			DataSet res=new DataSet();
			if (FileExtName=="MDB") 
			{
				// Each branch passes the upload folder, the file name and a table type to
				// DbFileMapDataSet, and the first table of the result supplies the rows.
				DbFileMapDataSet dbmap=new DbFileMapDataSet(Server.MapPath(uploadpath +FilePath),FilePath,SystemFramework.DbFileMapDataSet.TableType.Access);
				res=dbmap.Convert();
			}
			if (FileExtName=="DBF") 
			{
				DbFileMapDataSet dbmap=new DbFileMapDataSet(uploadpath,FilePath,SystemFramework.DbFileMapDataSet.TableType.DBase);
				res=dbmap.Convert();
			}
			if (FileExtName=="XLS") 
			{
				DbFileMapDataSet dbmap=new DbFileMapDataSet(uploadpath,FilePath,SystemFramework.DbFileMapDataSet.TableType.Excel);
				res=dbmap.Convert();
			}
			if(FileExtName=="XML")
			{
				DbFileMapDataSet dbmap=new DbFileMapDataSet(uploadpath,FilePath,SystemFramework.DbFileMapDataSet.TableType.XML);
				res=dbmap.Convert();
			}
		
			int l=0;
			string Key="";

			Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
			//将该表中的考试号更新到zs_bbk表中
			foreach(DataRow dr in res.Tables[0].Rows)
			{
				l++;
				Key="";
				// The first column is kept only as the key shown in error messages.
				Key= dr[0].ToString();
		         
				
				string strSQL="";
				
				// The imported table must have ksbh and userid columns; values are trimmed, and
				// each row updates the zs_bbk record with that userid.
				strSQL+="  update zs_bbk set ksbh= '"+EscapeSql(dr["ksbh"].ToString().Trim())+"' where userid='"+EscapeSql(dr["userid"].ToString().Trim())+"' ";
				

				try
				{
					comm.ExecuteSql(strSQL);
				}

				catch(Exception ee)
				{
					// A failed row does not stop the loop; its error, 1-based row number and key
					// are collected, and earlier updates stay in place.
					strMessage+=Tools.StringToAlert(ee.Message)+" 错误在第"+l.ToString()+"行,关键字："+Key+"'<br>";
				}
			}

			// With no errors a success alert is registered; otherwise all collected messages are
			// thrown together as one exception, so the method returns true only when every row
			// succeeded.
			if (strMessage.Length==0)
				
				Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			else
				throw new Exception(strMessage);

			return true;
		}


	}
}
