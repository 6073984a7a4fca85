/*
 * Shows the exam rooms from zs_bs_kcap with address, capacity, candidate count and room number,
 * optionally filtered to one room. The user ticks rows, and GetChkID reads the ticks and cell 1
 * from the grid as restored on postback. Print passes the ticked values to kcqkxxb_bs_print
 * through Session["kcqkxxb_bs"]. Export queries candidate details for the ticked rooms and
 * converts them into a dBase file built from the kcqkb template under ../dbf/, then opens that
 * file in a new window. Neither action rebinds, so both act on the rows currently shown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using Admissions5.Component;
using Admissions5.SystemFramework;
namespace Web.Admissions3
{
    public class ExamRoomStatusList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;		
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected string sUploadPath;	
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.DropDownList drpkc;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected string sFileName;

		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}

		}		
		private void BindDrop()
		{
            DataSet ds = new Comm().GetList("select jsdm,dz from zs_jsjbxx where jsdm in(select jsbh from zs_bs_kcap)  order by dz");
			drpkc.DataSource=ds.Tables[0].DefaultView;
			drpkc.DataTextField="dz";
			drpkc.DataValueField="jsdm";
			drpkc.DataBind();
			drpkc.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindData()
		{
			// Candidate count (yprs) is the number of distinct candidate numbers arranged in the
			// room.
			string strsql="select jsdm,dz,ksrl,yprs=(select count(distinct ksbh) from zs_bs_kcap where jsbh=zs_jsjbxx.jsdm),";
				strsql+="kch=(select distinct kch from zs_bs_kcap where  jsbh=zs_jsjbxx.jsdm) from zs_jsjbxx";
			strsql+=" where jsdm in(select jsbh from zs_bs_kcap)";
			if(drpkc.SelectedValue!="")
			{
				// Quotes are doubled to keep the selected value inside the SQL literal.
				strsql=strsql+" and jsdm='"+drpkc.SelectedValue.Replace("'","''")+"'";
			}
			strsql+=" order by kch";
            DataSet ds = new Comm().GetList(strsql);
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
 
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut",

					"javascript:this.bgColor='#ffffff';");

			}
		}
		/// <summary>
		/// For example, ticking two rows whose cell 1 reads '01' and '03' gives '01,03'. No ticks
		/// give an empty string, which both callers treat as "nothing selected".
		/// </summary>
		private string GetChkID()
		{
			int i=0; string sReturn="";
			for(i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem dggoods=dgData.Items[i];
				CheckBox cb=(CheckBox)dggoods.FindControl("chkSel");
				if(cb.Checked)
				{
					sReturn=sReturn+dggoods.Cells[1].Text+",";
				}
			}
			if(sReturn!="")
                sReturn = sReturn.Substring(0, sReturn.Length - 1);
			return sReturn;
		}
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			string sIDs="";
			sIDs=GetChkID();
			if(sIDs=="")
			{
				// Written straight into the response, so the alert runs when the browser loads the
				// reply.
				Response.Write("<SCRIPT>alert('请选择要打印的项!')</SCRIPT>");
			}
			else
			{
				// The print page splits this list on commas and matches each item against kch.
				Session["kcqkxxb_bs"]=sIDs.ToString();
                Page.RegisterStartupScript("1", "<script language=javascript>window.open('kcqkxxb_bs_print.aspx')</script>");

			
			}
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string sIDs="";
			sIDs=GetChkID();
			if(sIDs=="")
			{
				Response.Write("<SCRIPT>alert('请选择要导出考场!')</SCRIPT>");
			}
			else
			{
				
				string sTemplateFile="kcqkb";
                // The map is pointed at the ../dbf/ folder and the kcqkb template and produces
                // dBase III output. Convert below fills it from the query result.
                SystemFramework.DbFileMapDataSet dbMap = new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"), sTemplateFile, SystemFramework.DbFileMapDataSet.TableType.dBase3);
                string[] arrIDs = sIDs.Split(',');
                // Each id is quoted and its quotes doubled. For example, '01,03' becomes '01','03'
                // for the IN list.
                for (int x = 0; x < arrIDs.Length; x++)
                    arrIDs[x] = "'" + arrIDs[x].Replace("'", "''") + "'";
                string sInList = string.Join(",", arrIDs);
                string sSql = "select distinct kch as 考场号,a.bz as 座位号,a.ksbh as 考生编号,b.xm 考生姓名,case when isnull(b.xbm,'0')='1' then '男' else '女' end 性别,";
                sSql = sSql +"b.zjhm as 证件号码,b.bkyxsmc 报考院系,b.bkzymc 报考专业,b.bkbdxm 报考导师,b.wgym+b.wgymc 外国语,b.ywk1m+b.ywk1mc 业务课一,";
                sSql = sSql + "b.ywk2m+b.ywk2mc 业务课二 from zs_bs_kcap a,zs_bbk b";
                // Rows are limited to the rxjj of the zs_bszsbmsz row with currentxq='1', and to
                // sqrq values between that row's wbksrq and wbjzrq.
                sSql = sSql + " where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1')  and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1') " +
                              " and (select wbjzrq from zs_bszsbmsz where currentxq='1') and a.ksbh=b.ksbh and a.kch in(" + sInList + ")";

                DataSet ds = new Comm().GetList(sSql);
				string sReturnFile="";
                // Convert returns false on failure, in which case no file is opened and a message
                // is shown instead.
                if (dbMap.Convert(ds))
                {
                    sReturnFile = "../dbf/" + sTemplateFile + ".dbf";
                    Response.Write("<script language=javascript>window.open('" + sReturnFile + "')</script>");
                }
                else
                    PageCtrl.ShowMessage(this, "导出失败，请联系管理员!.");
			}
		}
	}
}
