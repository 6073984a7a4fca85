/*
 * Edits runtime parameter records through a paged DataGrid filtered by the parameter name chosen
 * in ddlParameter, plus two edit boxes for the caption and value. Every path that changes the grid
 * binds it through dgdParameterBind, stores the selected row's nID and name in txtnID and
 * txtsName, and calls dataResh to load that record into the boxes. The Insert and Update buttons
 * record their mode in txtSatus, which survives postbacks. dataSave reads that mode to choose
 * between updating the selected record and inserting a new one. Cancel reloads the stored record
 * only when the pending mode is Insert.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace CALDETEC.Web.ParameterSetting
{
    /// <summary>
    /// 系统管理——》参数设置——》装修管理参数
    /// </summary>
    public class FitmentManageParameter : PageBase
    {
        /// <summary>
        /// Shows only the rows for the dropdown's parameter name; the handlers read cell 0 as the
        /// nID key and cell 1 as the parameter name.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgdParameter;
        protected System.Web.UI.WebControls.TextBox txtParameterName;
        protected System.Web.UI.WebControls.TextBox txtParameterValue;
        protected System.Web.UI.WebControls.TextBox txtModule;
        /// <summary>
        /// txtnID and txtsName carry the selected row's key between postbacks and form the where
        /// clause of dataResh and of the update.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnID;
        protected System.Web.UI.WebControls.TextBox txtsName;
        protected System.Web.UI.WebControls.DropDownList ddlParameter;
        /// <summary>
        /// Edit mode kept across postbacks; "Update" selects the update branch of dataSave and
        /// every other value, empty included, selects the insert branch.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtSatus;
        // 新增删除修改按钮 由于没有用到产生列，这个列控件必须放在dgd的下面，保证事件可以被执行到
        protected System.Web.UI.UserControl myUCButtonList;

        #region 页面加载
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Setup runs only on the first request; later requests rely on the controls' restored
            // state and on the event handlers.
            if (!this.Page.IsPostBack)
            {
                getparmameter();
                // Reads the dropdown's initially selected item, so the dropdown must not be empty
                // at this point.
                dgdParameterBind(ddlParameter.SelectedItem.Value); //只绑定一个带有参数的
                // 控制“新增”、“修改”、“删除”按钮在情况下的显示状态
                if (dgdParameter.Items.Count > 0)
                {
                    dgdParameter.SelectedIndex = 0;
                    // The key is copied before dataResh because that method queries by these two
                    // boxes.
                    txtnID.Text = dgdParameter.SelectedItem.Cells[0].Text;
                    txtsName.Text = dgdParameter.SelectedItem.Cells[1].Text;
                    dataResh();
                    ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();
                }
                else
                {
                    // An empty grid has no row to show, so the boxes are emptied and the button
                    // list enters its insert state.
                    dataInt();
                    ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
                }
                // The boxes are read-only until an Insert or Update click unlocks them.
                txtParameterName.Enabled = false;
                txtParameterValue.Enabled = false;
            }
        }
        #endregion 页面加载

        #region WebForm
        override protected void OnInit(EventArgs e)
        {
            // Handlers are not persisted between requests, so they are attached on every request
            // before any postback event fires.
            InitializeComponent();
            base.OnInit(e);
            CALDETEC_PageInit(this.Page);
            // 参数维护页面按钮
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtInsert.Click
                += new System.Web.UI.ImageClickEventHandler(this.ibtIntentInsert_Click);
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click
                += new System.Web.UI.ImageClickEventHandler(this.ibtIntentSave_Click);
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtDelete.Click
                += new System.Web.UI.ImageClickEventHandler(this.ibtIntentDelete_Click);
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click
                += new System.Web.UI.ImageClickEventHandler(this.ibtIntentCancel_Click);
            ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click
                += new System.Web.UI.ImageClickEventHandler(this.ibtIntentUpdate_Click);
        }
        #endregion WebForm

        #region InitializeComponent.
        private void InitializeComponent()
        {
            this.ddlParameter.SelectedIndexChanged += new System.EventHandler(this.ddlParameter_SelectedIndexChanged);
            this.dgdParameter.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgdParameter_PageIndexChanged);
            this.dgdParameter.SelectedIndexChanged += new System.EventHandler(this.dgdParameter_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion InitializeComponent.

        #region 从各种传参获得参数
        /// <summary>
        /// 默认客户
        /// </summary>
        private void getparmameter()
        {
            // An absent or whitespace-only sModule value falls back to a fixed module name, which
            // later becomes sModuleName on inserted records.
            if (Request["sModule"] != null && Request["sModule"].Trim() != "")
                txtModule.Text = Request["sModule"].ToString();
            else
                txtModule.Text = "客户信息";
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// sParamName 参数:参数名称，绑定该参数的列表
        /// </summary>
        private void dgdParameterBind(string sParamName)
        {
            // The three arrays are parallel: the selected fields, the where columns, and the where
            // expressions with their operator.
            string[] sField = new string[1];
            string[] sWhereField = new string[1]; // where 字段
            string[] sWhereValue = new string[1]; // where 字段值
            sField[0] = "*";
            sWhereField[0] = "sParameterName";
            // Null becomes an empty string and single quotes are doubled: a value a'b gives
            // ='a''b'.
            sWhereValue[0] = "='" + (sParamName ?? "").Replace("'", "''") + "'";

            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dgdParameterBind()", sField);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dgdParameterBind()", sWhereField);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dgdParameterBind()", sWhereValue);
            CALDETEC.Common.Data.RunTimeParameterDetail[] arrRuntimeDetail = new CALDETEC.DataAccess.RunTimeParameterDB().GetRunTimeParameterInfo(sField, sWhereField, sWhereValue);

            DataTable dt = new DataTable();
            dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrRuntimeDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));

            int dt_count = dt.Rows.Count;
            int dg_pagecount;
            // Rounding up: 11 rows at page size 10 gives 11 % 10 = 1, so 1 + 1 = 2 pages, and 10
            // rows gives 1 page.
            int page_size = dgdParameter.PageSize;

            //计算页面总数
            if (dt_count % page_size == 0)
                dg_pagecount = dt_count / page_size;
            else
                dg_pagecount = dt_count / page_size + 1;

            //判断是否出现了需要修改的状态，包括删除....
            if (dg_pagecount <= dgdParameter.CurrentPageIndex || dgdParameter.CurrentPageIndex < 0)
                dgdParameter.CurrentPageIndex = 0;

            // The page index was already pulled back to 0 when it reached the page count. For
            // example, it was on page 1 and a delete left 10 rows, which is 1 page. With 0 rows
            // the index also becomes 0.
            dgdParameter.DataSource = dt;
            dgdParameter.DataBind();

            // When there is no selection, or it points past this page's rows, row 0 is selected.
            if (dgdParameter.SelectedIndex == -1 || dgdParameter.SelectedIndex >= dgdParameter.Items.Count)
                dgdParameter.SelectedIndex = 0;
        }
        /// <summary>
        /// dataReSh 初始化页面值
        /// </summary>
        private void dataResh()
        {

            // Reloads one record by parameter name plus nID, quoting each value the same way as
            // dgdParameterBind.
            string[] sField = new string[1];
            string[] sWhereField = new string[2]; // where 字段
            string[] sWhereValue = new string[2]; // where 字段值
            sField[0] = "*";
            sWhereField[0] = "sParameterName";
            sWhereValue[0] = "='" + txtsName.Text.Replace("'", "''") + "'";
            sWhereField[1] = "nID";
            sWhereValue[1] = "='" + txtnID.Text.Replace("'", "''") + "'";

            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dataResh()", sField);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dataResh()", sWhereField);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dataResh()", sWhereValue);
            CALDETEC.Common.Data.RunTimeParameterDetail[] arrRuntimeDetail = new CALDETEC.DataAccess.RunTimeParameterDB().GetRunTimeParameterInfo(sField, sWhereField, sWhereValue);

            // A null result leaves the boxes untouched; otherwise only element 0 is shown.
            if (arrRuntimeDetail != null)
            {
                txtParameterName.Text = arrRuntimeDetail[0].sParameterCaption;
                txtParameterValue.Text = arrRuntimeDetail[0].sParameterValue;
            }
        }
        /// <summary>
        /// 保存所做修改
        /// </summary>
        private void dataSave()
        {
            // 修改
            if (txtSatus.Text == "Update")
            {
                // Update reads the stored record by the selected key, replaces its caption and
                // value with the box text, and writes the whole record back, so its other fields
                // stay as stored.
                string[] sField = new string[1];
                string[] sWhereField = new string[2]; // where 字段
                string[] sWhereValue = new string[2]; // where 字段值
                sField[0] = "*";
                sWhereField[0] = "sParameterName";
                sWhereValue[0] = "='" + txtsName.Text.Replace("'", "''") + "'";
                sWhereField[1] = "nID";
                sWhereValue[1] = "='" + txtnID.Text.Replace("'", "''") + "'";

                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dataSave()", sField);
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dataSave()", sWhereField);
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dataSave()", sWhereValue);
                CALDETEC.Common.Data.RunTimeParameterDetail[] arrRuntimeDetail = new CALDETEC.DataAccess.RunTimeParameterDB().GetRunTimeParameterInfo(sField, sWhereField, sWhereValue);

                if (arrRuntimeDetail != null)
                {
                    arrRuntimeDetail[0].sParameterCaption = txtParameterName.Text;
                    arrRuntimeDetail[0].sParameterValue = txtParameterValue.Text;

                    int nValue = new CALDETEC.DataAccess.RunTimeParameterDB().nUpdateRunTimeParameter(arrRuntimeDetail[0]);
                }
                // Rebinding and then reloading shows what was actually stored.
                dgdParameterBind(ddlParameter.SelectedItem.Value);
                dataResh();
            }
            else
            {
                // Insert builds a new record from the dropdown item (value as sParameterName, text
                // as sParameterNameCHN), txtModule and the two boxes.
                CALDETEC.Common.Data.RunTimeParameterDetail arrDetail = new CALDETEC.Common.Data.RunTimeParameterDetail();

                arrDetail.sModuleName = txtModule.Text;
                arrDetail.sParameterNameCHN = ddlParameter.SelectedItem.Text;
                arrDetail.sParameterName = ddlParameter.SelectedItem.Value;
                arrDetail.sParameterCaption = txtParameterName.Text;
                arrDetail.sParameterValue = txtParameterValue.Text;

                int nValue = new CALDETEC.DataAccess.RunTimeParameterDB().nInsertRunTimeParameter(arrDetail);

                // Afterwards row 0 of the current page is selected and its key copied, so the
                // boxes show that row, which is not necessarily the new record.
                dgdParameterBind(ddlParameter.SelectedItem.Value);
                dgdParameter.SelectedIndex = 0;
                txtsName.Text = dgdParameter.SelectedItem.Cells[1].Text;
                txtnID.Text = dgdParameter.SelectedItem.Cells[0].Text;

                dataResh();
            }

        }
        /// <summary>
        /// 在点击时增时，初始化传值文本框
        /// </summary>
        private void dataInt()
        {
            // Only the edit boxes are emptied; txtnID and txtsName keep the selected key for a
            // later dataResh.
            txtParameterName.Text = "";
            txtParameterValue.Text = "";
        }
        #endregion

        #region DataGrid事件
        private void dgdParameter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Takes the clicked row's key and loads its record into the boxes.
            txtsName.Text = dgdParameter.SelectedItem.Cells[1].Text;
            txtnID.Text = dgdParameter.SelectedItem.Cells[0].Text;
            dataResh();
        }
        #endregion DataGrid事件

        #region 下拉框数据列表事件
        private void ddlParameter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The current page and selection indexes carry over, and dgdParameterBind resets
            // either to 0 when it is out of range for the new rows.
            dgdParameterBind(ddlParameter.SelectedItem.Value);
            if (dgdParameter.Items.Count > 0)
            {
                dgdParameter.SelectedIndex = 0;
                txtsName.Text = dgdParameter.SelectedItem.Cells[1].Text;
                txtnID.Text = dgdParameter.SelectedItem.Cells[0].Text;
                dataResh();
                ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();
            }
            else
            {
                dataInt();
                ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
            }
        }
        #endregion 下拉框数据列表事件

        #region 新增、保存、删除按钮等事件

        /// <summary>
        /// 新增点击
        /// </summary> 
        private void ibtIntentInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Empties and unlocks the boxes and sets the Insert status; the record is written only
            // when Save is clicked.
            dataInt();
            txtSatus.Text = "Insert";
            txtParameterName.Enabled = true;
            txtParameterValue.Enabled = true;
        }

        /// <summary>
        /// 保存点击
        /// </summary> 
        private void ibtIntentSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Locks the boxes, then dataSave writes according to the status left by the last
            // Insert or Update click.
            txtParameterName.Enabled = false;
            txtParameterValue.Enabled = false;
            dataSave();
        }

        /// <summary>
        /// 删除点击
        /// </summary> 
        private void ibtIntentDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            try
            {
                txtParameterName.Enabled = false;
                txtParameterValue.Enabled = false;

                // Parsing throws on a non-numeric cell 0, and SelectedItem is null with no
                // selection; the empty catch discards these and any other exception from this
                // block.
                int nID = int.Parse(dgdParameter.SelectedItem.Cells[0].Text);
                string sName = dgdParameter.SelectedItem.Cells[1].Text;

                int nValue = new CALDETEC.DataAccess.RunTimeParameterDB().nDeleteRunTimeParameter(nID, sName);

                // A delete can leave the current page empty, and dgdParameterBind then returns to
                // page 0.
                dgdParameterBind(ddlParameter.SelectedItem.Value);
                if (dgdParameter.Items.Count > 0)
                {
                    dgdParameter.SelectedIndex = 0;
                    txtsName.Text = dgdParameter.SelectedItem.Cells[1].Text;
                    txtnID.Text = dgdParameter.SelectedItem.Cells[0].Text;
                    dataResh();
                    ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();
                }
                else
                {
                    dataInt();
                    ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
                }
            }
            catch { }
        }

        /// <summary>
        /// 取消点击
        /// </summary> 
        private void ibtIntentCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Cancel writes nothing; it relocks the boxes.
            txtParameterName.Enabled = false;
            txtParameterValue.Enabled = false;
            // Only the Insert mode reloads the stored record into the cleared boxes; after an
            // Update click the boxes keep their text.
            if (txtSatus.Text == "Insert")
                dataResh();
        }

        /// <summary>
        /// 修改点击
        /// </summary> 
        private void ibtIntentUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Sets the Update status and unlocks the boxes, then calls dataSave right away, which
            // takes its update branch with the current box text.
            txtSatus.Text = "Update";
            txtParameterName.Enabled = true;
            txtParameterValue.Enabled = true;
            dataSave();
        }
        #endregion 新增、保存、删除按钮等事件

        #region DataGrid翻页事件
        private void dgdParameter_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Setting the page index before rebinding makes DataBind render the requested page.
            dgdParameter.CurrentPageIndex = e.NewPageIndex;
            dgdParameterBind(ddlParameter.SelectedItem.Value);
            // Row 0 of the new page is selected and loaded, which assumes the page has at least
            // one row.
            dgdParameter.SelectedIndex = 0;
            txtnID.Text = dgdParameter.SelectedItem.Cells[0].Text;
            txtsName.Text = dgdParameter.SelectedItem.Cells[1].Text;
            dataResh();
        }
        #endregion DataGrid翻页事件

      
    }
}
