/*
 * Lists records from zs_sbm joined to v_zs_ss_cjk in a paged, sortable DataGrid, filtered by the
 * drpyx, drpzy and drpksfs drop-downs, and exports a wider set of columns from a similar query to
 * a .dbf file. On the first request BindDrop fills the lists and BindData runs the grid query.
 * Postback handlers change a filter, the page or the sort and then call BindData again. Page
 * number and sort expression are kept in Session under PageFsmdcx_ss and SortFsmdcx_ss, so they
 * persist across postbacks and also across a refresh. Every query is built as a string, with
 * SqlText quoting each selected value.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Retest
{
    /// <summary>
    /// Code-behind for the list page; the protected fields are matched to server controls in the
    /// markup by their IDs.
    /// </summary>
    public class RetestListPage2 : Page
    {
        protected DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
        protected System.Web.UI.WebControls.DropDownList drpyx;
        protected System.Web.UI.WebControls.DropDownList drpzy;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
        protected System.Web.UI.WebControls.TextBox txtbszf;
        protected System.Web.UI.WebControls.TextBox txtbsxs;
        protected System.Web.UI.WebControls.TextBox txtmszf;
        protected System.Web.UI.WebControls.TextBox txtmsxs;
        protected System.Web.UI.WebControls.TextBox txtzsfs;
        protected System.Web.UI.WebControls.TextBox txtkyzff;
        protected System.Web.UI.WebControls.TextBox txtkyxss;
        protected System.Web.UI.WebControls.TextBox txtkyzf;
        protected System.Web.UI.WebControls.TextBox txtkyxs;
        protected System.Web.UI.WebControls.TextBox txttlxss;
        protected System.Web.UI.WebControls.TextBox txtbzz;
        protected System.Web.UI.WebControls.TextBox txttlxs;
        protected System.Web.UI.WebControls.TextBox txtbz;
        protected Button btnGx;
        protected System.Web.UI.WebControls.TextBox txttlzf;
        protected Wuqi.Webdiyer.AspNetPager pager1;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        /// <summary>
        /// The pager shows the record count and the info text, while dgData does the actual paging.
        /// Both get a PageSize of 15 in BindData, so their page numbers line up.
        /// </summary>
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.DropDownList drpnd;
        protected System.Web.UI.WebControls.CheckBox chksftms;
        protected System.Web.UI.WebControls.DropDownList drpksfs;
        protected LinkButton lnkToExcel;
    
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Binding only on the first request keeps the posted selections. Rebinding the
            // drop-downs on a postback would reset them to their first items before the change
            // handlers run.
            if(!Page.IsPostBack)
            {
                BindDrop();
                BindData();
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubling each apostrophe keeps the value inside a single-quoted SQL literal, so
            // O'Neil becomes O''Neil. Null becomes an empty literal.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 生成打开考生报名信息的链接
        /// </summary>
        private static string CandidateLink(object bmh, object xm)
        {
            // After URL encoding, any remaining apostrophe is turned into %27. The id sits inside
            // a single-quoted JavaScript string in the onclick attribute, so an apostrophe there
            // would end the string.
            string id = HttpUtility.UrlEncode(Convert.ToString(bmh)).Replace("'", "%27");
            // The name is HTML-encoded and the href uses &amp; because the whole result is
            // injected as markup into the grid's xm cell.
            return "<a href=# onclick=\"javascript:window.open('../fsgl/ksbmxx_ss.aspx?id=" + id + "&amp;Action=view','','')\" >"
                + HttpUtility.HtmlEncode(Convert.ToString(xm)) + "</a>";
        }

        /// <summary>
        /// 绑定任何下拉控件
        /// </summary>
        private void BindDrop()
        {
            // The order matters. BindYx reads drpnd.SelectedValue and BindZy reads both drpnd and
            // drpyx. Right after DataBind, the selected value of each list is its first item.
            BindNd();
            BindYx();
            BindZy();
            drpksfs.DataSource=new Comm().GetList("select ksfsm,ksfs from dm_ksfs");
            drpksfs.DataTextField="ksfs";
            drpksfs.DataValueField="ksfsm";
            drpksfs.DataBind();
            // "全部" carries an empty value, and BindData skips the ksfsm condition when the value
            // is empty.
            drpksfs.Items.Insert(0,new ListItem("全部",""));
        }


        private void BindNd()
        {
            // UNION merges the years from both tables without duplicates. Ordering by nd desc
            // makes the newest year the first item, so it is selected by default. No blank item is
            // added, so a year is selected whenever any rows exist.
            drpnd.DataSource = new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            drpnd.DataTextField="nd";
            drpnd.DataValueField="nd";
            drpnd.DataBind();

        }


        private void BindYx()
        {
            // Session["Zsgl_LoginUserYx"] must be set before this page runs. An empty value lists
            // every yxsh row for the selected year.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                // The session value is matched with LIKE. Any % or _ it contains works as a
                // wildcard; without them it matches a single yxsh exactly. No blank item is added
                // here, so the first match stays selected and narrows BindZy and BindData.
                drpyx.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" +SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='" + SqlText(drpnd.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField="yxmc";
                drpyx.DataValueField="yxsh";
                drpyx.DataBind();
            }
            else
            {
                drpyx.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='" + SqlText(drpnd.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField="yxmc";
                drpyx.DataValueField="yxsh";
                drpyx.DataBind();
            }
            // The "--请选择--" entry with an empty value is added only for an unrestricted login.
            // Selecting it removes the yxsh filter from BindData.
            if (Session["Zsgl_LoginUserYx"].ToString()=="")
                drpyx.Items.Insert(0,new ListItem("--请选择--",""));
        }


        private void BindZy()
        {
            // This filters by the current drpyx value. When the blank yx entry is selected,
            // yxsh='' matches only rows with an empty yxsh, so usually just the blank zy item
            // remains.
            drpzy.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='" + SqlText(drpnd.SelectedValue) + "' and yxsh='" + SqlText(drpyx.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
            drpzy.DataTextField="zymc";
            drpzy.DataValueField="zydm";
            drpzy.DataBind();
            drpzy.Items.Insert(0,new ListItem("--请选择--",""));
        }

        /// <summary>
        /// Builds one statement from two unioned branches, wrapped as derived table c. The first
        /// branch takes ksfsm&lt;&gt;'22' rows with sxbj='1' and sets px to '1' and px1 to the last
        /// five characters of ksbh. The second branch takes the ksfsm '22' rows and sets px to '0'
        /// and px1 to '1' plus the last four characters. For example, ksbh 1000012345 gives px1
        /// '12345' in both branches.
        /// </summary>
        private void BindData()
        {
            string sql4;
            sql4="select * from((select a.ksbh,";
            sql4 += "a.xm,yxsm,bkzydm,xsmc=(select top 1  xsmc from py_xs where xsbh=a.yxsm),bkzy=(select top 1 mc from py_zy where zydm=a.bkzydm),";
            sql4 += "b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf, ";
            sql4 += "'1' px,right(a.ksbh,5) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,a.bmh,";
            sql4 += "ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),a.zxjh,bklb=(select bklb from dm_bklbm where bklbm=a.bklbm) ";
            sql4 += " from zs_sbm a,v_zs_ss_cjk b ";
            // *= is SQL Server's old outer join syntax, so zs_sbm rows without scores are kept
            // with null score columns. The year comes from zs_dwxx, not from drpnd, and that
            // subquery must return a single row.
            sql4 += "where a.ksbh*=b.ksbh and a.nd=(select zsnd from zs_dwxx) and sxbj='1'";
            if(this.drpyx.SelectedValue!="")
                sql4+=" and a.yxsm='"+SqlText(this.drpyx.SelectedValue)+"'";
            if(this.drpzy.SelectedValue!="")
                sql4+=" and a.bkzydm='"+SqlText(this.drpzy.SelectedValue)+"'";
            sql4 += " and a.ksfsm<>'22')";
            sql4 += " union ";
            sql4 += "(select a.ksbh,";
            sql4 += "a.xm,yxsm,bkzydm,xsmc=(select top 1 xsmc from py_xs where xsbh=a.yxsm),bkzy=(select top 1 mc from py_zy where zydm=a.bkzydm),";
            sql4 += "b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf,";
            sql4 += "'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,a.bmh,";
            sql4 += "ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),a.zxjh,bklb=(select bklb from dm_bklbm where bklbm=a.bklbm)";
            sql4 += " from zs_sbm a,v_zs_ss_cjk b ";
            sql4 += "where a.ksbh*=b.ksbh";
            if (this.drpyx.SelectedValue!="")
                sql4+=" and a.yxsm='"+SqlText(this.drpyx.SelectedValue)+"'";
            if(this.drpzy.SelectedValue!="")
                sql4+=" and a.bkzydm='"+SqlText(this.drpzy.SelectedValue)+"'";
            // "where 1=1" lets the optional ksfsm condition below be appended with a plain " and
            // ".
            sql4 += " and a.nd=(select zsnd from zs_dwxx) and  a.ksfsm='22')) c where 1=1";
            if (this.drpksfs.SelectedValue!="")
                sql4+=" and c.ksfsm='"+SqlText(this.drpksfs.SelectedValue)+"'";
            // The finished statement is stored in Session["sql"] before it runs, so later requests
            // in the same session can reach it.
            Session["sql"]=sql4;
            DataSet ds=new Comm().GetList(sql4) ;
            // Each xm value is replaced by link markup built from bmh. The xm1 column still holds
            // the plain name.
            foreach (DataRow row in ds.Tables[0].Rows)
                row["xm"]=CandidateLink(row["bmh"],row["xm"]);

            dgData.PageSize=15;
            pager.PageSize=15;
            pager.RecordCount = ds.Tables[0].Rows.Count;
            // The session page is 1-based and defaults to "1".
            pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["PageFsmdcx_ss"], "1").ToString());
            pager.CustomInfoText ="记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() +@"</b></font>";
            pager.CustomInfoText +=" 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + @"</b></font>";
            pager.CustomInfoText +=" 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + @"</b></font>";
            pager.CustomInfoText +=" 每页：<font color='blue'><b>" + pager.PageSize.ToString() +@"</b></font>条记录";
            // An empty sort leaves the DataView unsorted. Otherwise the value is a column name
            // with an optional " desc", as set by dgData_SortCommand.
            ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["SortFsmdcx_ss"],"").ToString();
            // DataGrid page indexes are zero-based, so a stored page of 3 becomes index 2.
            dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["PageFsmdcx_ss"],"1").ToString())-1;
            dgData.DataSource =ds.Tables[0].DefaultView;
            // DataBind throws when the stored page lies beyond the new page count. For example,
            // page 5 is stored and a narrower filter now yields 2 pages. The retry binds the
            // grid's last page instead.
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
        //鼠标移动表格颜色变化
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager rows have ItemIndex -1. Only data rows get the hover colour
            // change.
            if (e.Item.ItemIndex>=0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // NewPageIndex here is zero-based. Adding 1 keeps the 1-based convention that BindData
            // and the pager share.
            Session["PageFsmdcx_ss"]=e.NewPageIndex+1;
            BindData();
        }

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            // The script sends the browser to the same path with a plain GET. IsPostBack is then
            // false and the drop-downs rebind to their defaults, while the session page and sort
            // are kept.
            Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
        }

        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The zy list depends on the new yx, so it is rebuilt first. After the rebuild the
            // blank zy item is selected, and BindData then applies no bkzydm filter.
            this.BindZy();
            BindData();
        }

        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's NewPageIndex is stored unchanged, matching the 1-based value that
            // BindData reads.
            Session["PageFsmdcx_ss"]=e.NewPageIndex;
            BindData();
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Arrows from the previous sort are removed from every header before one arrow is
            // added to the clicked column.
            for (int i=0;i<dgData.Columns.Count;i++)
            {
                dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","");
                dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/up_arrow.gif' border=0>","");
            }
            // Toggle trace: stored "zf" plus a click on zf becomes "zf desc" with a down arrow. A
            // further click compares "zf desc" with "zf", so the sort resets to "zf" with an up
            // arrow. Clicking a different column always starts ascending.
            if (Tools.IsNull(Session["SortFsmdcx_ss"],"").ToString()==e.SortExpression)
            {
                Session["SortFsmdcx_ss"]=Session["SortFsmdcx_ss"]+" desc";
                for (int i=0;i<dgData.Columns.Count;i++)
                {
                    if (dgData.Columns[i].SortExpression==e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            else
            {
                Session["SortFsmdcx_ss"]=e.SortExpression;
                for (int i=0;i<dgData.Columns.Count;i++)
                {
                    if (dgData.Columns[i].SortExpression==e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            BindData();
        }

        /// <summary>
        /// Only the yx and zy lists are rebuilt. The grid is not refreshed, and its query takes the
        /// year from zs_dwxx anyway.
        /// </summary>
        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindYx();
            BindZy();
        }

        private void rdo3_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdo4_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void cmdPint_Click(object sender, System.EventArgs e)
        {
            // The title is stored in Session["zsnd"] as the year plus the selected yx text plus
            // "复试名单", or a general title when no yx is chosen.
            BindData();
            if (drpyx.SelectedValue!="")
                Session["zsnd"]=drpnd.SelectedValue+"年"+drpyx.SelectedItem.Text.Trim()+"复试名单";
            else
                Session["zsnd"]=drpnd.SelectedValue+"年各院系复试名单";
            // A startup script opens the print page in a new window once this response loads. The
            // key "1" keeps it from being registered twice in one request.
            this.Page.RegisterStartupScript("1", @"<script language=javascript>window.open('dyyxfsmd_ss_print.aspx')</script>");
        }

        /// <summary>
        /// Exports through a query shaped like BindData's but with Chinese column aliases. Its
        /// first branch uses an inner join (=) and fsbj='1' rather than sxbj. Missing scores come
        /// out as '0' through isnull. The outer select lists named columns only, so the px, px1 and
        /// code columns do not reach the file.
        /// </summary>
        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            string name="fsmdcx";
            string sql4;
            sql4="select 年度,考生报名号,考生编号,考生姓名,证件类型,证件号码,出生日期,民族,籍贯所在地,性别,婚否,";
            sql4+="政治面貌,户口所在地,户口地址,工作单位,通迅地址,邮政编码,联系电话,电子信箱,毕业年月,最后学历,";
            sql4+="最后学位,毕业学校,毕业专业,考生来源,报考类别,档案单位,档案地址,档案邮编,报考单位,报考专业码,";
            sql4+="报考专业,研究方向码,研究方向,考试方式,报考院系,现役军人码,专项计划,政治理论,成绩1,外国语名称,";
            sql4+="成绩2,业务课一,成绩3,业务课二,成绩4,总分 ";
            sql4+="from((select a.nd as '年度',a.bmh as '考生报名号',a.ksbh as '考生编号',a.xm '考生姓名',";
            sql4+="证件类型=(select zjlx from dm_zjlxm where zjlxm=a.zjlx),a.zjhm as '证件号码',a.csrq as '出生日期',";
            sql4+="民族=(select mz from dm_mz where mzm=a.mzm ),籍贯所在地=(select dmmc from dm_jg where dm=a.jgszdm),";
            sql4+="case when a.xbm='1' then '男' when a.xbm='2' then '女' end 性别,";
            sql4+="case when a.hfm='0' then '未婚' when a.hfm='1' then '己婚' end 婚否,";
            sql4+="政治面貌=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),户口所在地=(select dmmc from dm_jg where dm=a.hkszdm),";
            sql4+="a.hkszdxxdz as '户口地址',";
            sql4+="a.xxgzdw as '工作单位',a.txdz as '通迅地址',a.yzbm as '邮政编码',";
            sql4+="a.lxdh as '联系电话',a.dzxx as '电子信箱',a.byny as '毕业年月',最后学历=(select xl from dm_zhxl where xlm=a.xlm),";
            sql4+="最后学位=(select xw from dm_zhxw where xwm=a.xwm),a.bydwmc as '毕业学校',a.byzymc as '毕业专业',";
            sql4+="考生来源=(select ksly from dm_ksly where kslym=a.kslym),";
            sql4+="报考类别=(select bklb from dm_bklbm where bklbm=a.bklbm),a.daszdw as '档案单位',a.daszdwdz '档案地址',";
            sql4+="a.daszdwyzbm as '档案邮编',报考单位=(select yxmc from dm_gdyxdw where yxdm=a.bkdwdm),";
            sql4+="a.bkzydm as '报考专业码',";
            sql4+="报考专业=(select mc from py_zy where zydm=a.bkzydm),";
            sql4+="a.yjfxm as 研究方向码,研究方向=(select yjfxmc from zs_ss_yjfx where yjfxm=a.yjfxm and yxsh=a.yxsm and zydm=a.bkzydm),";
            sql4+="考试方式=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
            sql4+="报考院系=(select xsmc from py_xs where xsbh=a.yxsm),";
            sql4+="case when isnull(a.xyjrm,'0')='1' then '是' else '否' end '现役军人码',";
            sql4+="专项计划=(select zxjh from dm_zxjh where zxjhm=a.zxjh),";
            sql4+="a.zzllmc as '政治理论',isnull(b.zzllcj,'0') as '成绩1',a.wgymc as '外国语名称',";
            sql4+="isnull(b.wgycj,'0') as '成绩2',a.ywk1mc as '业务课一',isnull(b.ywk1cj,'0') as '成绩3',";
            sql4+="a.ywk2mc as '业务课二',isnull(b.ywk2cj,'0') as '成绩4',isnull(b.zf,'0') as '总分',";
            sql4+="'1' px,right(a.ksbh,5) px1,a.ksfsm,a.xlm,a.kslym,a.yxsm,a.bkzydm";
            sql4 += " from zs_sbm a,v_zs_ss_cjk b ";
            sql4 += "where a.ksbh=b.ksbh and a.nd=(select zsnd from zs_dwxx) and fsbj='1'";
            if(this.drpyx.SelectedValue!="")
                sql4+=" and a.yxsm='"+SqlText(this.drpyx.SelectedValue)+"'";
            if(this.drpzy.SelectedValue!="")
                sql4+=" and a.bkzydm='"+SqlText(this.drpzy.SelectedValue)+"'";
            sql4 += " and a.ksfsm<>'22')";
            sql4 += " union ";
            sql4+="(select a.nd as '年度',a.bmh as '考生报名号',a.ksbh as '考生编号',a.xm '考生姓名',";
            sql4+="证件类型=(select zjlx from dm_zjlxm where zjlxm=a.zjlx),a.zjhm as '证件号码',a.csrq as '出生日期',";
            sql4+="民族=(select mz from dm_mz where mzm=a.mzm ),籍贯所在地=(select dmmc from dm_jg where dm=a.jgszdm),";
            sql4+="case when a.xbm='1' then '男' when a.xbm='2' then '女' end 性别,";
            sql4+="case when a.hfm='0' then '未婚' when a.hfm='1' then '己婚' end 婚否,";
            sql4+="政治面貌=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),户口所在地=(select dmmc from dm_jg where dm=a.hkszdm),";
            sql4+="a.hkszdxxdz as '户口地址',";
            sql4+="a.xxgzdw as '工作单位',a.txdz as '通迅地址',a.yzbm as '邮政编码',";
            sql4+="a.lxdh as '联系电话',a.dzxx as '电子信箱',a.byny as '毕业年月',最后学历=(select xl from dm_zhxl where xlm=a.xlm),";
            sql4+="最后学位=(select xw from dm_zhxw where xwm=a.xwm),a.bydwmc as '毕业学校',a.byzymc as '毕业专业',";
            sql4+="考生来源=(select ksly from dm_ksly where kslym=a.kslym),";
            sql4+="报考类别=(select bklb from dm_bklbm where bklbm=a.bklbm),a.daszdw as '档案单位',a.daszdwdz '档案地址',";
            sql4+="a.daszdwyzbm as '档案邮编',报考单位=(select yxmc from dm_gdyxdw where yxdm=a.bkdwdm),";
            sql4+="a.bkzydm as '报考专业码',";
            sql4+="报考专业=(select mc from py_zy where zydm=a.bkzydm),";
            sql4+="a.yjfxm as 研究方向码,研究方向=(select yjfxmc from zs_ss_yjfx where yjfxm=a.yjfxm and yxsh=a.yxsm and zydm=a.bkzydm),";
            sql4+="考试方式=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
            sql4+="报考院系=(select xsmc from py_xs where xsbh=a.yxsm),";
            sql4+="case when isnull(a.xyjrm,'0')='1' then '是' else '否' end '现役军人码',";
            sql4+="专项计划=(select zxjh from dm_zxjh where zxjhm=a.zxjh),";
            sql4+="a.zzllmc as '政治理论',isnull(b.zzllcj,'0') as '成绩1',a.wgymc as '外国语名称',";
            sql4+="isnull(b.wgycj,'0') as '成绩2',a.ywk1mc as '业务课一',isnull(b.ywk1cj,'0') as '成绩3',";
            sql4+="a.ywk2mc as '业务课二',isnull(b.ywk2cj,'0') as '成绩4',isnull(b.zf,'0') as '总分',";
            sql4+="'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.xlm,a.kslym,a.yxsm,a.bkzydm";
            sql4+=" from zs_sbm a,v_zs_ss_cjk b ";
            sql4+="where a.ksbh*=b.ksbh";
            if(this.drpyx.SelectedValue!="")
                sql4+=" and a.yxsm='"+SqlText(this.drpyx.SelectedValue)+"'";
            if(this.drpzy.SelectedValue!="")
                sql4+=" and a.bkzydm='"+SqlText(this.drpzy.SelectedValue)+"'";
            sql4+=" and a.nd=(select zsnd from zs_dwxx) and  a.ksfsm='22')) c where 1=1";
            if (this.drpksfs.SelectedValue!="")
                sql4+=" and c.ksfsm='"+SqlText(this.drpksfs.SelectedValue)+"'";
            // The file is named fsmdcx.dbf in a folder of its own under ../dbf/, so no export
            // replaces another.
            string sSubDir=Guid.NewGuid().ToString("N");
            // The file name comes from name, and the folder path includes the new GUID directory.
            SystemFramework.DbFileMapDataSet dbf=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"+sSubDir+"/"),name,SystemFramework.DbFileMapDataSet.TableType.KS);
            DataSet ds=new Comm().GetList(sql4);
            string fileName="";
            // Convert reports success as a bool. Only on success is the file opened in a new
            // window through a script written to the response. Otherwise an error message is
            // shown.
            if (dbf.Convert(ds))
            {
                fileName="../dbf/"+sSubDir+"/"+name+".dbf";
                Response. Write("<script language=javascript>window.open('"+fileName+"')</script>");
            }
            else
                PageCtrl.ShowMessage(this ,"导出失败，请联系管理员!");
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches every handler, including Page_Load, during Init, before
        /// Load and the postback events are raised.
        /// </summary>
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
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
            this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
            this.drpksfs.SelectedIndexChanged += new System.EventHandler(this.drpksfs_SelectedIndexChanged);
            this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// The handler has an empty body. A new drpksfs choice takes effect at the next BindData
        /// call, for example from Image3 or a page change.
        /// </summary>
        private void drpksfs_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

     
    }
}
