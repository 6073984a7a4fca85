/*
 * A postback-driven edit form for one applicant's registration record, selected by the userid
 * query value. On first load it fills the drop-down lists from code tables, then copies the stored
 * record into the controls. Four multi-row sections are stored as single strings, with fields
 * joined by "|" and rows ended by "#". BindData splits these strings back into row text boxes, and
 * the Get* helpers rebuild them. On save, btnSave_Click checks the ID number against the birth
 * date and runs per-section length and at-least-one-row checks. It then writes the record back and
 * redirects to bmxxedit1_xg.aspx with the same userid.
 */
namespace Web.Bswb
{
    using Microsoft.Web.UI.WebControls;
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Admissions5.Common;
    using Admissions5.Component;
    using Admissions5.SystemFramework;

    public class bmxxedit_xg : Page
    {
        /// <summary>
        /// Shared helper used both for the code-table lists bound in BindDrop and for the
        /// single-value name lookups in BindData.
        /// </summary>
        private Comm comm = new Comm();
        protected TextBox txtksxm;
        protected TextBox txtksxmpy;
        protected DropDownList drpzjlx;
        protected TextBox txtzjhm;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
        protected DropDownList drpmz;
        protected DropDownList drpxb;
        protected DropDownList drphf;
        protected DropDownList drpzzmm;
        protected DropDownList drpxyjr;
        protected TextBox txtdaszdw;
        protected TextBox txtdaszdwdz;
        protected TextBox txtdaszdwyzbm;
        protected DropDownList drpksly;
        protected DropDownList drpxxhgzdwxz;
        protected TextBox txtxxxgzdw;
        protected TextBox txtny1;
        protected TextBox txtrhzw1;
        protected TextBox txtny2;
        protected TextBox txtrhzw2;
        protected TextBox txtny3;
        protected TextBox txtzhdw3;
        protected TextBox txtrhzw3;
        protected TextBox txtny4;
        protected TextBox txtzhdw4;
        protected TextBox txtrhzw4;
        protected TextBox txtjlcfsj3;
        protected TextBox txtjlcfdw3;
        protected TextBox txtjlcf3;
        protected TextBox txtjlcfsj4;
        protected TextBox txtjlcfdw4;
        protected TextBox txtjlcf4;
        protected TextBox txtgzdw2;
        protected TextBox txtlxdh2;
        protected TextBox txtgzdw3;
        protected TextBox txtlxdh3;
        protected TextBox txtgzdw4;
        protected TextBox txtlxdh4;
        protected Button btnSave;
        protected ValidationSummary valSum;
        protected HtmlTable tab1;
        /// <summary>
        /// Rows 1 to 5 of this table hold the txtny, txtzhdw and txtrhzw boxes with suffixes 0 to
        /// 4; row 0 carries no inputs, which is why both reading and writing start at row 1.
        /// </summary>
        protected HtmlTable Htmlxxgzjl;
        /// <summary>
        /// Rows 1 to 5 hold txtjlcfsj, txtjlcfdw and txtjlcf with suffixes 0 to 4, read and written
        /// in that row order.
        /// </summary>
        protected HtmlTable Htmljlcf;
        /// <summary>
        /// Rows 1 to 5 hold four boxes each, txtxm, txtybrgx, txtgzdw and txtlxdh with suffixes 0
        /// to 4.
        /// </summary>
        protected HtmlTable Htmljtzycy;
        protected TextBox txtcsd;
        protected TextBox txtcsdm;
        protected TextBox txtjgd;
        protected TextBox txtjgdm;
        protected TextBox txthkszd;
        protected TextBox txthkszdm;
        protected TextBox txtdaszdm;
        protected TextBox txtdaszd;
        protected RequiredFieldValidator RequiredFieldValidator16;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected RequiredFieldValidator RequiredFieldValidator5;
        protected RequiredFieldValidator RequiredFieldValidator6;
        protected RequiredFieldValidator RequiredFieldValidator7;
        protected RequiredFieldValidator RequiredFieldValidator8;
        protected RequiredFieldValidator RequiredFieldValidator9;
        protected RequiredFieldValidator RequiredFieldValidator10;
        protected RequiredFieldValidator RequiredFieldValidator11;
        protected RequiredFieldValidator RequiredFieldValidator12;
        protected RequiredFieldValidator RequiredFieldValidator13;
        protected RegularExpressionValidator RegularExpressionValidator2;
        protected TextBox txtny0;
        protected TextBox txtzhdw0;
        protected TextBox txtzhdw1;
        protected TextBox txtjlcfsj0;
        protected TextBox txtjlcfdw0;
        protected TextBox txtjlcf0;
        protected TextBox txtjlcfsj1;
        protected TextBox txtjlcfdw1;
        protected TextBox txtjlcf1;
        protected TextBox txtrhzw0;
        protected TextBox txtzhdw2;
        protected TextBox txtjlcfsj2;
        protected TextBox txtjlcfdw2;
        protected TextBox txtjlcf2;
        protected TextBox txtxm0;
        protected TextBox txtybrgx0;
        protected TextBox txtgzdw0;
        protected TextBox txtlxdh0;
        protected TextBox txtxm1;
        protected TextBox txtybrgx1;
        protected TextBox txtxm2;
        protected TextBox txtybrgx2;
        protected TextBox txtxm3;
        protected TextBox txtybrgx3;
        protected TextBox txtxm4;
        protected TextBox txtybrgx4;
        protected TextBox txtkw0;
        protected TextBox txtlwzzmc0;
        protected TextBox txtkw1;
        protected TextBox txtlwzzmc1;
        protected TextBox txtkw2;
        protected TextBox txtlwzzmc2;
        protected TextBox txtkw3;
        protected TextBox txtlwzzmc3;
        protected TextBox txtkw4;
        protected TextBox txtlwzzmc4;
        /// <summary>
        /// Rows 1 to 9 hold the txtkw and txtlwzzmc pairs with suffixes 0 to 8, the largest of the
        /// four sections.
        /// </summary>
        protected HtmlTable Htmllwzz;
        protected TextBox txtgzdw1;
        protected TextBox txtlxdh1;
        protected Button btn1;
        protected Button btn2;
        protected Button btn3;
        protected Button btn4;
        protected RequiredFieldValidator Requiredfieldvalidator4;
        protected TextBox txtkw5;
        protected TextBox txtlwzzmc5;
        protected TextBox txtkw6;
        protected TextBox txtlwzzmc6;
        protected TextBox txtkw7;
        protected TextBox txtlwzzmc7;
        protected TextBox txtkw8;
        protected TextBox txtlwzzmc8;
        /// <summary>
        /// Runs on every request, postbacks included, so the userid check below guards the save and
        /// clear handlers as well as the first render.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // The page continues only when the userid query value equals the session's loginuserid
            // as strings. A missing query value is turned into "" before comparing. On a mismatch
            // the response ends with status 403, and no data is bound or saved.
            if (Tools.IsNull(Request.QueryString["userid"], "").ToString() != Convert.ToString(Session["loginuserid"]))
            {
                Response.StatusCode = 403;
                Response.End();
                return;
            }
            // Binding only on the first request lets view state carry the user's edits across
            // postbacks. Rebinding here would overwrite the typed values with the stored ones
            // before btnSave_Click reads them.
            if (!Page.IsPostBack)
            {
                this.BindDrop();
                BindData();
            }
        }
        /// <summary>
        /// //绑定下拉列表框
        /// </summary>
        private void BindDrop()
        {
            // Every list follows the same steps: bind the query result with one column as the
            // shown text and one as the stored value, then add a placeholder. DataBind must run
            // before the placeholder insert, because binding replaces the item list.
            drpzjlx.DataSource = comm.GetList("select zjlx,zjlxm from dm_zjlxm order by zjlxm");
            drpzjlx.DataTextField = "zjlx";
            drpzjlx.DataValueField = "zjlxm";
            drpzjlx.DataBind();
            // The placeholder has an empty value, so an untouched list posts "" as its
            // SelectedValue, and that is what gets saved for it.
            drpzjlx.Items.Insert(0, new ListItem("--请选择--", ""));

            drpmz.DataSource = comm.GetList("select mz,mzm from dm_mz order by mzm");
            drpmz.DataTextField = "mz";
            drpmz.DataValueField = "mzm";
            drpmz.DataBind();
            drpmz.Items.Insert(0, new ListItem("--请选择--", ""));

            this.drpzzmm.DataSource = comm.GetList("select zzmm,zzmmm from dm_zzmm order by zzmmm");
            this.drpzzmm.DataTextField = "zzmm";
            this.drpzzmm.DataValueField = "zzmmm";
            this.drpzzmm.DataBind();
            this.drpzzmm.Items.Insert(0, new ListItem("--请选择--", ""));

            // This query selects all columns, so the table must expose ksly and kslym columns for
            // the text and value fields set below.
            this.drpksly.DataSource = comm.GetList("select * from dm_ksly_bs");
            this.drpksly.DataTextField = "ksly";
            this.drpksly.DataValueField = "kslym";
            this.drpksly.DataBind();
            this.drpksly.Items.Insert(0, new ListItem("--请选择--", ""));

            this.drpxxhgzdwxz.DataSource = comm.GetList("select * from dm_dwxz_bs");
            this.drpxxhgzdwxz.DataTextField = "dwxz";
            this.drpxxhgzdwxz.DataValueField = "dwxzm";
            this.drpxxhgzdwxz.DataBind();
            this.drpxxhgzdwxz.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; for example
        /// a'b becomes a''b. A null value yields "", so the lookup then searches for an empty code.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// //绑定数据
        /// </summary>
        private void BindData()
        {
            zs_bswbxxbData bswbxxbData = new zs_bswbxxbData();
            zs_bswbxxb bswbxxb = new zs_bswbxxb();

            // Loads the existing record for the userid in the query string, the same key that
            // Page_Load has already matched against the session.
            bswbxxbData = bswbxxb.GetDetails(Tools.IsNull(Request.QueryString["userid"], "").ToString());
            txtksxm.Text = bswbxxbData.xm;
            txtksxmpy.Text = bswbxxbData.xmpy;
            PageCtrl.SetDrpValue(drpzjlx, bswbxxbData.zjlx);
            txtzjhm.Text = bswbxxbData.zjhm;
            // The stored birth date goes through its string form and DateTime.Parse, then is shown
            // as yyyy-MM-dd. That is the same text that btnSave_Click parses back for the
            // ID-number check.
            txtcsrq.Text = DateTime.Parse(bswbxxbData.csrq.ToString()).ToString("yyyy-MM-dd");
            PageCtrl.SetDrpValue(drpmz, bswbxxbData.mzm);
            PageCtrl.SetDrpValue(drpxb, bswbxxbData.xbm);
            PageCtrl.SetDrpValue(drphf, bswbxxbData.hfm);
            PageCtrl.SetDrpValue(drpzzmm, bswbxxbData.zzmmm);
            PageCtrl.SetDrpValue(drpxyjr, bswbxxbData.xyjrm);
            // Each place code is shown twice: its name, looked up in dm_jg by code, in the display
            // box, and the raw code in the paired box. Only the code boxes are read back on save.
            txtcsd.Text = comm.ExecuteScalar("select dmmc from dm_jg where dm='" + EscapeSql(bswbxxbData.csdm) + "'").ToString();
            txtcsdm.Text = bswbxxbData.csdm;
            txtjgd.Text = comm.ExecuteScalar("select dmmc from dm_jg where dm='" + EscapeSql(bswbxxbData.jgdm) + "'").ToString();
            txtjgdm.Text = bswbxxbData.jgdm;
            txthkszd.Text = comm.ExecuteScalar("select dmmc from dm_jg where dm='" + EscapeSql(bswbxxbData.hkszdm) + "'").ToString();
            txthkszdm.Text = bswbxxbData.hkszdm;
            txtdaszd.Text = comm.ExecuteScalar("select dmmc from dm_jg where dm='" + EscapeSql(bswbxxbData.daszdm) + "'").ToString();
            txtdaszdm.Text = bswbxxbData.daszdm;
            txtdaszdw.Text = bswbxxbData.daszdw;
            txtdaszdwdz.Text = bswbxxbData.daszdwdz;
            txtdaszdwyzbm.Text = bswbxxbData.daszdwyzbm;
            PageCtrl.SetDrpValue(drpksly, bswbxxbData.kslym);
            PageCtrl.SetDrpValue(drpxxhgzdwxz, bswbxxbData.xxgzdwxz);
            txtxxxgzdw.Text = bswbxxbData.xxgzdw;

            // Turning every "#" into "|" flattens rows into one field list, so row k's three
            // fields sit at indexes 3k, 3k+1 and 3k+2. For example, "2001|A|B#2005|C|D#" becomes
            // seven items, the last one empty after the trailing separator.
            string xxgzjl = bswbxxbData.xxgzjl.Replace("#", "|");
            string[] splits;
            splits = xxgzjl.Split('|');
            // An empty stored string splits into a single empty item, so this test skips filling
            // the section when nothing was saved.
            if (splits.Length > 1)
            {
                // Rows are filled in order until an index runs past the array. For the seven-item
                // example, row 2 asks for index 6..8 and throws at index 7. The empty catch then
                // stops the filling, so row 0 and row 1 hold the stored values and the later rows
                // keep their markup values.
                try
                {
                    // FindControl is called on a cell that is not a naming container, so the
                    // lookup is by control ID within the page's naming scope. The row index
                    // therefore does not limit which control is found.
                    TextBox txtny = (TextBox)Htmlxxgzjl.Rows[1].Cells[0].FindControl("txtny0");
                    TextBox txtzhdw = (TextBox)Htmlxxgzjl.Rows[1].Cells[0].FindControl("txtzhdw0");
                    TextBox txtrhzw = (TextBox)Htmlxxgzjl.Rows[1].Cells[0].FindControl("txtrhzw0");
                    txtny.Text = splits[0].ToString();
                    txtzhdw.Text = splits[1].ToString();
                    txtrhzw.Text = splits[2].ToString();

                    txtny = (TextBox)Htmlxxgzjl.Rows[2].Cells[0].FindControl("txtny1");
                    txtzhdw = (TextBox)Htmlxxgzjl.Rows[2].Cells[0].FindControl("txtzhdw1");
                    txtrhzw = (TextBox)Htmlxxgzjl.Rows[2].Cells[0].FindControl("txtrhzw1");
                    txtny.Text = splits[3].ToString();
                    txtzhdw.Text = splits[4].ToString();
                    txtrhzw.Text = splits[5].ToString();

                    txtny = (TextBox)Htmlxxgzjl.Rows[3].Cells[0].FindControl("txtny2");
                    txtzhdw = (TextBox)Htmlxxgzjl.Rows[3].Cells[0].FindControl("txtzhdw2");
                    txtrhzw = (TextBox)Htmlxxgzjl.Rows[3].Cells[0].FindControl("txtrhzw2");
                    txtny.Text = splits[6].ToString();
                    txtzhdw.Text = splits[7].ToString();
                    txtrhzw.Text = splits[8].ToString();

                    txtny = (TextBox)Htmlxxgzjl.Rows[4].Cells[0].FindControl("txtny3");
                    txtzhdw = (TextBox)Htmlxxgzjl.Rows[4].Cells[0].FindControl("txtzhdw3");
                    txtrhzw = (TextBox)Htmlxxgzjl.Rows[4].Cells[0].FindControl("txtrhzw3");
                    txtny.Text = splits[9].ToString();
                    txtzhdw.Text = splits[10].ToString();
                    txtrhzw.Text = splits[11].ToString();

                    txtny = (TextBox)Htmlxxgzjl.Rows[5].Cells[0].FindControl("txtny4");
                    txtzhdw = (TextBox)Htmlxxgzjl.Rows[5].Cells[0].FindControl("txtzhdw4");
                    txtrhzw = (TextBox)Htmlxxgzjl.Rows[5].Cells[0].FindControl("txtrhzw4");
                    txtny.Text = splits[12].ToString();
                    txtzhdw.Text = splits[13].ToString();
                    txtrhzw.Text = splits[14].ToString();
                }
                catch { }
            }
            // The awards and penalties section uses the same three-field layout and the same
            // stop-at-first-missing-index behaviour as the section above, with row k at indexes 3k
            // to 3k+2.
            string jlcf = bswbxxbData.jlcf.Replace("#", "|");
            string[] splitjlcf;
            splitjlcf = jlcf.Split('|');
            if (splitjlcf.Length > 1)
            {
                try
                {
                    TextBox txtjlcfsj = (TextBox)Htmljlcf.Rows[1].Cells[0].FindControl("txtjlcfsj0");
                    TextBox txtjlcfdw = (TextBox)Htmljlcf.Rows[1].Cells[0].FindControl("txtjlcfdw0");
                    TextBox txtjlcfnr = (TextBox)Htmljlcf.Rows[1].Cells[0].FindControl("txtjlcf0");
                    txtjlcfsj.Text = splitjlcf[0].ToString();
                    txtjlcfdw.Text = splitjlcf[1].ToString();
                    txtjlcfnr.Text = splitjlcf[2].ToString();

                    txtjlcfsj = (TextBox)Htmljlcf.Rows[2].Cells[0].FindControl("txtjlcfsj1");
                    txtjlcfdw = (TextBox)Htmljlcf.Rows[2].Cells[0].FindControl("txtjlcfdw1");
                    txtjlcfnr = (TextBox)Htmljlcf.Rows[2].Cells[0].FindControl("txtjlcf1");
                    txtjlcfsj.Text = splitjlcf[3].ToString();
                    txtjlcfdw.Text = splitjlcf[4].ToString();
                    txtjlcfnr.Text = splitjlcf[5].ToString();

                    txtjlcfsj = (TextBox)Htmljlcf.Rows[3].Cells[0].FindControl("txtjlcfsj2");
                    txtjlcfdw = (TextBox)Htmljlcf.Rows[3].Cells[0].FindControl("txtjlcfdw2");
                    txtjlcfnr = (TextBox)Htmljlcf.Rows[3].Cells[0].FindControl("txtjlcf2");
                    txtjlcfsj.Text = splitjlcf[6].ToString();
                    txtjlcfdw.Text = splitjlcf[7].ToString();
                    txtjlcfnr.Text = splitjlcf[8].ToString();

                    txtjlcfsj = (TextBox)Htmljlcf.Rows[4].Cells[0].FindControl("txtjlcfsj3");
                    txtjlcfdw = (TextBox)Htmljlcf.Rows[4].Cells[0].FindControl("txtjlcfdw3");
                    txtjlcfnr = (TextBox)Htmljlcf.Rows[4].Cells[0].FindControl("txtjlcf3");
                    txtjlcfsj.Text = splitjlcf[9].ToString();
                    txtjlcfdw.Text = splitjlcf[10].ToString();
                    txtjlcfnr.Text = splitjlcf[11].ToString();

                    txtjlcfsj = (TextBox)Htmljlcf.Rows[5].Cells[0].FindControl("txtjlcfsj4");
                    txtjlcfdw = (TextBox)Htmljlcf.Rows[5].Cells[0].FindControl("txtjlcfdw4");
                    txtjlcfnr = (TextBox)Htmljlcf.Rows[5].Cells[0].FindControl("txtjlcf4");
                    txtjlcfsj.Text = splitjlcf[12].ToString();
                    txtjlcfdw.Text = splitjlcf[13].ToString();
                    txtjlcfnr.Text = splitjlcf[14].ToString();
                }
                catch { }
            }

            // Family members have four fields per row, so row k occupies indexes 4k to 4k+3. Row 4
            // needs all 20 items, indexes 0 to 19.
            string jtzycy = bswbxxbData.jtcy.Replace("#", "|");
            string[] splitjtzycy;
            splitjtzycy = jtzycy.Split('|');
            if (splitjtzycy.Length > 1)
            {
                try
                {
                    TextBox txtxmjt = (TextBox)Htmljtzycy.Rows[1].Cells[0].FindControl("txtxm0");
                    TextBox txtybrgxjt = (TextBox)Htmljtzycy.Rows[1].Cells[0].FindControl("txtybrgx0");
                    TextBox txtgzdwjt = (TextBox)Htmljtzycy.Rows[1].Cells[0].FindControl("txtgzdw0");
                    TextBox txtlxdhjt = (TextBox)Htmljtzycy.Rows[1].Cells[0].FindControl("txtlxdh0");
                    txtxmjt.Text = splitjtzycy[0].ToString();
                    txtybrgxjt.Text = splitjtzycy[1].ToString();
                    txtgzdwjt.Text = splitjtzycy[2].ToString();
                    txtlxdhjt.Text = splitjtzycy[3].ToString();

                    txtxmjt = (TextBox)Htmljtzycy.Rows[2].Cells[0].FindControl("txtxm1");
                    txtybrgxjt = (TextBox)Htmljtzycy.Rows[2].Cells[0].FindControl("txtybrgx1");
                    txtgzdwjt = (TextBox)Htmljtzycy.Rows[2].Cells[0].FindControl("txtgzdw1");
                    txtlxdhjt = (TextBox)Htmljtzycy.Rows[2].Cells[0].FindControl("txtlxdh1");
                    txtxmjt.Text = splitjtzycy[4].ToString();
                    txtybrgxjt.Text = splitjtzycy[5].ToString();
                    txtgzdwjt.Text = splitjtzycy[6].ToString();
                    txtlxdhjt.Text = splitjtzycy[7].ToString();

                    txtxmjt = (TextBox)Htmljtzycy.Rows[3].Cells[0].FindControl("txtxm2");
                    txtybrgxjt = (TextBox)Htmljtzycy.Rows[3].Cells[0].FindControl("txtybrgx2");
                    txtgzdwjt = (TextBox)Htmljtzycy.Rows[3].Cells[0].FindControl("txtgzdw2");
                    txtlxdhjt = (TextBox)Htmljtzycy.Rows[3].Cells[0].FindControl("txtlxdh2");
                    txtxmjt.Text = splitjtzycy[8].ToString();
                    txtybrgxjt.Text = splitjtzycy[9].ToString();
                    txtgzdwjt.Text = splitjtzycy[10].ToString();
                    txtlxdhjt.Text = splitjtzycy[11].ToString();

                    txtxmjt = (TextBox)Htmljtzycy.Rows[4].Cells[0].FindControl("txtxm3");
                    txtybrgxjt = (TextBox)Htmljtzycy.Rows[4].Cells[0].FindControl("txtybrgx3");
                    txtgzdwjt = (TextBox)Htmljtzycy.Rows[4].Cells[0].FindControl("txtgzdw3");
                    txtlxdhjt = (TextBox)Htmljtzycy.Rows[4].Cells[0].FindControl("txtlxdh3");
                    txtxmjt.Text = splitjtzycy[12].ToString();
                    txtybrgxjt.Text = splitjtzycy[13].ToString();
                    txtgzdwjt.Text = splitjtzycy[14].ToString();
                    txtlxdhjt.Text = splitjtzycy[15].ToString();

                    txtxmjt = (TextBox)Htmljtzycy.Rows[5].Cells[0].FindControl("txtxm4");
                    txtybrgxjt = (TextBox)Htmljtzycy.Rows[5].Cells[0].FindControl("txtybrgx4");
                    txtgzdwjt = (TextBox)Htmljtzycy.Rows[5].Cells[0].FindControl("txtgzdw4");
                    txtlxdhjt = (TextBox)Htmljtzycy.Rows[5].Cells[0].FindControl("txtlxdh4");
                    txtxmjt.Text = splitjtzycy[16].ToString();
                    txtybrgxjt.Text = splitjtzycy[17].ToString();
                    txtgzdwjt.Text = splitjtzycy[18].ToString();
                    txtlxdhjt.Text = splitjtzycy[19].ToString();

                }
                catch { }
            }
            //绑定发表的主要学术论文和著作
            string fblwzz = bswbxxbData.fblwzz.Replace("#", "|");
            // Publications have two fields per row across nine rows, so row k uses indexes 2k and
            // 2k+1, and a complete string yields at least 18 items.
            string[] splitfblwzz;
            splitfblwzz = fblwzz.Split('|');
            if (splitfblwzz.Length > 1)
            {
                try
                {
                    TextBox txtkw = (TextBox)Htmllwzz.Rows[1].Cells[0].FindControl("txtkw0");
                    TextBox txtlwzzmc = (TextBox)Htmllwzz.Rows[1].Cells[0].FindControl("txtlwzzmc0");
                    txtkw.Text = splitfblwzz[0].ToString();
                    txtlwzzmc.Text = splitfblwzz[1].ToString();

                    txtkw = (TextBox)Htmllwzz.Rows[2].Cells[0].FindControl("txtkw1");
                    txtlwzzmc = (TextBox)Htmllwzz.Rows[2].Cells[0].FindControl("txtlwzzmc1");
                    txtkw.Text = splitfblwzz[2].ToString();
                    txtlwzzmc.Text = splitfblwzz[3].ToString();

                    txtkw = (TextBox)Htmllwzz.Rows[3].Cells[0].FindControl("txtkw2");
                    txtlwzzmc = (TextBox)Htmllwzz.Rows[3].Cells[0].FindControl("txtlwzzmc2");
                    txtkw.Text = splitfblwzz[4].ToString();
                    txtlwzzmc.Text = splitfblwzz[5].ToString();

                    txtkw = (TextBox)Htmllwzz.Rows[4].Cells[0].FindControl("txtkw3");
                    txtlwzzmc = (TextBox)Htmllwzz.Rows[4].Cells[0].FindControl("txtlwzzmc3");
                    txtkw.Text = splitfblwzz[6].ToString();
                    txtlwzzmc.Text = splitfblwzz[7].ToString();

                    txtkw = (TextBox)Htmllwzz.Rows[5].Cells[0].FindControl("txtkw4");
                    txtlwzzmc = (TextBox)Htmllwzz.Rows[5].Cells[0].FindControl("txtlwzzmc4");
                    txtkw.Text = splitfblwzz[8].ToString();
                    txtlwzzmc.Text = splitfblwzz[9].ToString();

                    txtkw = (TextBox)Htmllwzz.Rows[6].Cells[0].FindControl("txtkw5");
                    txtlwzzmc = (TextBox)Htmllwzz.Rows[6].Cells[0].FindControl("txtlwzzmc5");
                    txtkw.Text = splitfblwzz[10].ToString();
                    txtlwzzmc.Text = splitfblwzz[11].ToString();

                    txtkw = (TextBox)Htmllwzz.Rows[7].Cells[0].FindControl("txtkw6");
                    txtlwzzmc = (TextBox)Htmllwzz.Rows[7].Cells[0].FindControl("txtlwzzmc6");
                    txtkw.Text = splitfblwzz[12].ToString();
                    txtlwzzmc.Text = splitfblwzz[13].ToString();

                    txtkw = (TextBox)Htmllwzz.Rows[8].Cells[0].FindControl("txtkw7");
                    txtlwzzmc = (TextBox)Htmllwzz.Rows[8].Cells[0].FindControl("txtlwzzmc7");
                    txtkw.Text = splitfblwzz[14].ToString();
                    txtlwzzmc.Text = splitfblwzz[15].ToString();

                    txtkw = (TextBox)Htmllwzz.Rows[9].Cells[0].FindControl("txtkw8");
                    txtlwzzmc = (TextBox)Htmllwzz.Rows[9].Cells[0].FindControl("txtlwzzmc8");
                    txtkw.Text = splitfblwzz[16].ToString();
                    txtlwzzmc.Text = splitfblwzz[17].ToString();
                }
                catch { }
            }
        }
        //学习或工作经历构造返回值
        //学习或工作经历
        private string Getxxgzjl(HtmlTable tb)
        {
            // Builds the section string in the layout that BindData parses. Each of the three
            // boxes in a row adds its text and "|", except the last, which adds its text and "#".
            // The loop uses row i+1 with suffix i, because row 0 carries no inputs.
            HtmlTable a = tb;
            string res = "";
            // An exception in a pass, such as indexing past the last row when i+1 equals
            // Rows.Count, is dropped by the empty catch. That pass then adds nothing to the
            // result.
            for (int i = 0; i < a.Rows.Count; i++)
            {
                try
                {
                    TextBox txtny = (TextBox)a.Rows[i + 1].Cells[0].FindControl("txtny" + i);
                    TextBox txtzhdw = (TextBox)a.Rows[i + 1].Cells[0].FindControl("txtzhdw" + i);
                    TextBox txtrhzw = (TextBox)a.Rows[i + 1].Cells[0].FindControl("txtrhzw" + i);
                    // A row is written only when all three of its boxes are found, so an index
                    // with no matching controls adds nothing.
                    if (txtny != null && txtzhdw != null && txtrhzw != null)
                    {
                        // An empty box is written as a single space before its separator, so every
                        // stored field is non-empty. Five blank rows still give " | | #" five
                        // times, which is 30 characters.
                        if (txtny.Text != "")
                            res += txtny.Text + "|";
                        else
                            res += txtny.Text + " |";
                        if (txtzhdw.Text != "")
                            res += txtzhdw.Text + "|";
                        else
                            res += txtzhdw.Text + " |";
                        if (txtrhzw.Text != "")
                            res += txtrhzw.Text + "#";
                        else
                            res += txtrhzw.Text + " #";
                    }
                }
                catch { }
            }
            // The result is passed through Tools.StringToAlert before it is returned.
            // btnSave_Click measures the length of this returned string against its 220-character
            // limit.
            return Tools.StringToAlert(res);
        }
        //奖惩处分
        private string Getjlcf(HtmlTable tb)
        {
            HtmlTable a = tb;
            string res = "";
            // This loop runs i from 0 to Rows.Count - 1 and searches the row's naming scope for
            // the controls with suffix i. An i with no such controls produces nulls, and that i is
            // skipped.
            for (int i = 0; i < a.Rows.Count; i++)
            {
                try
                {
                    // FindControl on an HtmlTableRow resolves IDs within the page's naming scope,
                    // so using Rows[i] rather than Rows[i+1] still finds the boxes with suffix i.
                    TextBox txtjlcfsj = (TextBox)a.Rows[i].FindControl("txtjlcfsj" + i);
                    TextBox txtjlcfdw = (TextBox)a.Rows[i].FindControl("txtjlcfdw" + i);
                    TextBox txtjlcfnr = (TextBox)a.Rows[i].FindControl("txtjlcf" + i);
                    // The guard decides whether a row is written, and the "|", "|", "#" ordering
                    // matches the three indexes per row that BindData reads back.
                    if (txtjlcfsj != null && txtjlcfdw != null && txtjlcfdw != null)
                    {
                        if (txtjlcfsj.Text != "")
                            res += txtjlcfsj.Text + "|";
                        else
                            res += txtjlcfsj.Text + " |";
                        if (txtjlcfdw.Text != "")
                            res += txtjlcfdw.Text + "|";
                        else
                            res += txtjlcfdw.Text + " |";
                        if (txtjlcfnr.Text != "")
                            res += txtjlcfnr.Text + "#";
                        else
                            res += txtjlcfnr.Text + " #";
                    }
                }
                catch { }
            }
            return Tools.StringToAlert(res);
        }
        //家庭主要成员
        private string Getjtzycy(HtmlTable tb)
        {
            HtmlTable a = tb;
            string res = "";
            // Same pattern as the other sections, with four boxes per row. The first three end
            // with "|" and the fourth with "#", matching the 4k to 4k+3 indexing in BindData.
            for (int i = 0; i < a.Rows.Count; i++)
            {
                try
                {
                    // A row is emitted only when all four boxes are found; blank boxes become a
                    // single space, so a blank row contributes " | | | #", eight characters.
                    TextBox txtxm = (TextBox)a.Rows[i].FindControl("txtxm" + i);
                    TextBox txtybrgx = (TextBox)a.Rows[i].FindControl("txtybrgx" + i);
                    TextBox txtgzdw = (TextBox)a.Rows[i].FindControl("txtgzdw" + i);
                    TextBox txtlxdh = (TextBox)a.Rows[i].FindControl("txtlxdh" + i);
                    if (txtxm != null && txtybrgx != null && txtgzdw != null && txtlxdh != null)
                    {
                        if (txtxm.Text != "")
                            res += txtxm.Text + "|";
                        else
                            res += txtxm.Text + " |";
                        if (txtybrgx.Text != "")
                            res += txtybrgx.Text + "|";
                        else
                            res += txtybrgx.Text + " |";
                        if (txtgzdw.Text != "")
                            res += txtgzdw.Text + "|";
                        else
                            res += txtgzdw.Text + " |";
                        if (txtlxdh.Text != "")
                            res += txtlxdh.Text + "#";
                        else
                            res += txtlxdh.Text + " #";
                    }
                }
                catch { }
            }
            return Tools.StringToAlert(res);
        }
        //发表的主要论文和著作构造函数
        private string Getzwzz(HtmlTable tb)
        {
            HtmlTable a = tb;
            string res = "";
            // Two fields per row: the txtkw text plus "|", then the txtlwzzmc text plus "#".
            // Suffixes 0 to 8 correspond to rows 1 to 9 of Htmllwzz.
            for (int i = 0; i < a.Rows.Count; i++)
            {
                try
                {
                    // As in the other helpers, the IDs are resolved within the page's naming
                    // scope, and an i with no matching pair adds nothing.
                    TextBox txtkw = (TextBox)a.Rows[i].FindControl("txtkw" + i);
                    TextBox txtlwzzmc = (TextBox)a.Rows[i].FindControl("txtlwzzmc" + i);
                    if (txtkw != null && txtlwzzmc != null)
                    {
                        if (txtkw.Text != "")
                            res += txtkw.Text + "|";
                        else
                            res += txtkw.Text + " |";
                        if (txtlwzzmc.Text != "")
                            res += txtlwzzmc.Text + "#";
                        else
                            res += txtlwzzmc.Text + " #";

                    }
                }
                catch { }
            }//end for
            // btnSave_Click stores this result without the 220-character length test applied to
            // the other three sections.
            return Tools.StringToAlert(res);
        }
        /// <summary>
        /// //保存修改
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // The ID-number check runs only for document type "01" with a non-blank number. The
            // number must then be 18 or 15 characters long after trimming, or the save stops with
            // a message.
            if (drpzjlx.SelectedValue == "01" && txtzjhm.Text.Trim() != "")
            {
                // For 18 characters, characters 7 to 14 must equal the birth date as yyyyMMdd. A
                // birth date of 1990-05-12 requires those eight characters to read 19900512.
                if (txtzjhm.Text.Trim().Length == 18)
                {
                    try
                    {
                        // The substring is taken from the untrimmed text while its length was
                        // tested after Trim. A birth date that cannot be parsed throws into the
                        // catch, which shows the invalid-number message.
                        if (txtzjhm.Text.Substring(6, 8).ToString() != DateTime.Parse(txtcsrq.Text).ToString("yyyyMMdd"))
                        {
                            PageCtrl.ShowMessage(this, "身份证号码和出身日期不同，请确认后重新输入！");
                            return;
                        }
                    }
                    catch
                    {
                        PageCtrl.ShowMessage(this, "请输入正确的身份证号码！");
                        return;
                    }
                }
                else if (txtzjhm.Text.Trim().Length == 15)
                {
                    try
                    {
                        // For 15 characters, characters 7 to 12 must equal the two-digit year,
                        // month and day. For 1990-05-12 that is yyyyMMdd "19900512" cut from index
                        // 2, giving 900512.
                        if (txtzjhm.Text.Substring(6, 6) != DateTime.Parse(txtcsrq.Text.ToString()).ToString("yyyyMMdd").Substring(2, 6))
                        {
                            string temp = DateTime.Parse(txtcsrq.Text.ToString()).ToString("yyyyMMdd").Substring(2, 6);
                            PageCtrl.ShowMessage(this, "身份证号码和出身日期不同，请确认后重新输入！");
                            return;
                        }
                    }
                    catch
                    {
                        PageCtrl.ShowMessage(this, "请输入正确的身份证号！");
                        return;
                    }
                }
                else
                {
                    // Reached when type "01" has a non-blank number that is neither 18 nor 15
                    // characters long after trimming.
                    PageCtrl.ShowMessage(this, "请输入正确的身份证号！");
                    return;
                }
            }

            zs_bswbxxbData bswbxxbData = new zs_bswbxxbData();
            zs_bswbxxb bswbxxb = new zs_bswbxxb();
            // The existing record is loaded first and then only the edited fields are overwritten.
            // Fields this form does not show keep their stored values when Update runs.
            bswbxxbData = bswbxxb.GetDetails(Tools.IsNull(Request.QueryString["userid"], "").ToString());
            // Free-text fields are trimmed and then passed through Tools.StringToAlert before they
            // are stored.
            bswbxxbData.xm = Tools.StringToAlert(txtksxm.Text.Trim());
            bswbxxbData.xmpy = Tools.StringToAlert(txtksxmpy.Text.Trim());
            bswbxxbData.zjlx = Tools.StringToAlert(drpzjlx.SelectedValue);
            bswbxxbData.zjhm = Tools.StringToAlert(txtzjhm.Text.Trim());
            bswbxxbData.csrq = Tools.StringToAlert(txtcsrq.Text);
            // Drop-down values are stored as posted. An untouched list saves the empty placeholder
            // value added in BindDrop.
            bswbxxbData.mzm = drpmz.SelectedValue;
            bswbxxbData.xbm = drpxb.SelectedValue;
            bswbxxbData.hfm = drphf.SelectedValue;
            bswbxxbData.zzmmm = drpzzmm.SelectedValue;
            bswbxxbData.xyjrm = drpxyjr.SelectedValue;
            // Place codes come from the code boxes, not from the name boxes. btn1 to btn3 clear
            // both boxes of a pair, so a cleared place is saved as an empty code.
            bswbxxbData.csdm = txtcsdm.Text;
            bswbxxbData.jgdm = txtjgdm.Text;
            bswbxxbData.hkszdm = txthkszdm.Text;
            bswbxxbData.daszdm = txtdaszdm.Text;
            bswbxxbData.daszdw = txtdaszdw.Text.Trim();
            bswbxxbData.daszdwdz = Tools.StringToAlert(txtdaszdwdz.Text.Trim());
            bswbxxbData.daszdwyzbm = Tools.StringToAlert(txtdaszdwyzbm.Text);
            bswbxxbData.kslym = drpksly.SelectedValue;
            bswbxxbData.xxgzdwxz = drpxxhgzdwxz.SelectedValue;
            bswbxxbData.xxgzdw = Tools.StringToAlert(txtxxxgzdw.Text.Trim());
            // The limit applies to the serialized string, separators and space placeholders
            // included. Five rows of three one-character fields already use 30 characters, so the
            // user's text can use less than 220.
            if (Getxxgzjl(Htmlxxgzjl).Length > 220)
            {
                PageCtrl.ShowMessage(this, "学习或工作经历输入的总字符不得大于220个字符!");
                return;
            }
            else if (txtny0.Text.Trim() == "" && txtzhdw0.Text == "" && txtrhzw0.Text.Trim() == "")
            {
                // The section is rejected when every box of its first row is blank. Any text in
                // row 0, even "无", lets the save continue. Each early return happens before
                // Update, so nothing is written.
                PageCtrl.ShowMessage(this, "学习或工作经历(至少填一行，没有请填“无”)!");
                return;
            }
            else
            {
                // Getxxgzjl runs again here. It rebuilds the same string that was measured above,
                // because the controls have not changed in between.
                bswbxxbData.xxgzjl = Getxxgzjl(Htmlxxgzjl);
            }
            //奖惩处分
            if (Getjlcf(Htmljlcf).Length > 220)
            {
                // Same 220-character test on the serialized awards string. This section, like the
                // others, must pass before the next section is checked.
                PageCtrl.ShowMessage(this, "何时何地何原因受过何种奖励或处分输入的总字符不得大于220个字符!");
                return;
            }
            else if (txtjlcfsj0.Text.Trim() == "" && txtjlcfdw0.Text.Trim() == "" && txtjlcf0.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "何时何地何原因受过何种奖励或处分(至少填一行，没有请填“无”)!");
                return;
            }
            else
            {
                // The stored value is rebuilt from the table rather than reused from the length
                // test, and the result is the same.
                bswbxxbData.jlcf = Getjlcf(Htmljlcf);
            }
            //家庭主要成员
            if (Getjtzycy(Htmljtzycy).Length > 220)
            {
                // The four-field rows use more separator characters: a blank family row alone
                // costs eight characters of the 220.
                PageCtrl.ShowMessage(this, "家庭主要成员输入的总字符不得大于220个字符!");
                return;
            }
            else if (txtxm0.Text.Trim() == "" && txtybrgx0.Text.Trim() == "" && txtgzdw0.Text.Trim() == "" && txtlxdh0.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "家庭主要成员(至少填一行，没有请填“无”)!");
                return;
            }
            else
            {
                // Assigned only after both the length check and the first-row check pass.
                bswbxxbData.jtcy = Getjtzycy(Htmljtzycy);
            }
            //发表的主要学术论文和著作
            if (txtkw0.Text.Trim() == "" && txtlwzzmc0.Text.Trim() == "")
            {
                // Publications only need a non-blank first row; their string is stored with no
                // length check here.
                PageCtrl.ShowMessage(this, "发表的主要学术论文和著作(至少填一行，没有请填“无”)!");
                return;
            }
            else
            {
                // Getzwzz is the last section built. All validation has passed by this point, so
                // the record is complete for Update.
                bswbxxbData.fblwzz = Getzwzz(Htmllwzz);
            }
            // Update runs only after every check above has passed; any failed check returns
            // earlier with a message and leaves the stored record unchanged.
            bswbxxb.Update(bswbxxbData);
            string userid = Tools.IsNull(Request.QueryString["userid"], "").ToString();
            // After saving, the browser moves on to the next page of the edit flow, carrying the
            // same userid that Page_Load checked.
            Response.Redirect("bmxxedit1_xg.aspx?userid=" + userid);
        }
        /// <summary>
        /// Clears both the shown place name and its code, so a later save writes an empty csdm.
        /// </summary>
        private void btn1_Click(object sender, System.EventArgs e)
        {
            txtcsd.Text = "";
            txtcsdm.Text = "";
        }

        /// <summary>
        /// Clears the jgd name and code pair, so a later save writes an empty jgdm.
        /// </summary>
        private void btn2_Click(object sender, System.EventArgs e)
        {
            txtjgd.Text = "";
            txtjgdm.Text = "";
        }

        /// <summary>
        /// Clears the hkszd name and code pair, so a later save writes an empty hkszdm.
        /// </summary>
        private void btn3_Click(object sender, System.EventArgs e)
        {
            txthkszd.Text = "";
            txthkszdm.Text = "";
        }
        #region Web 窗体设计器生成的代码

        /// <summary>
        /// The handlers are wired in InitializeComponent before base.OnInit, so Page_Load and the
        /// button handlers are attached before any Load or postback event is raised.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // The base call runs after the handlers are attached, so it cannot raise events that
            // find no handlers.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btn1.Click += new System.EventHandler(this.btn1_Click);
            this.btn2.Click += new System.EventHandler(this.btn2_Click);
            this.btn3.Click += new System.EventHandler(this.btn3_Click);
            this.btn4.Click += new System.EventHandler(this.btn4_Click);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Wired to btn4 in InitializeComponent. Its body is empty, so a click only causes a
        /// postback, on which the Page_Load check runs and BindData does not.
        /// </summary>
        private void btn4_Click(object sender, System.EventArgs e)
        {

        }

    }
}
