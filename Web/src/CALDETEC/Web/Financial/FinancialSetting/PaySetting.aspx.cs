/*
 * Lists one company's payment methods in a paged DataGrid and lets the user add, rename, delete,
 * activate and deactivate them. The company ID is kept as text in txtID and the edit mode in
 * txtState, and later postbacks read both. Each successful write calls dgdPaySetBind. It reloads
 * the rows, checks paging and selection, locks the inputs and copies the selected row into the
 * edit box and the toggle button through InitData. Edits take two steps: Insert or Update sets the
 * mode and unlocks the inputs, then Save acts on that mode.
 */
using System;

using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace CALDETEC.Web.Financial.FinancialSetting
{
    public class PaySetting : PageBase
{
    /// <summary>
    /// Holds the company ID as text; every data call parses it with int.Parse, so it must stay
    /// numeric.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox txtID;
    /// <summary>
    /// Edit mode: "new" after the Insert button, "update" after the Update button, and set to empty
    /// only on the first load; SaveRecord reads it to choose between insert and update.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox txtState;
    protected System.Web.UI.WebControls.Label lblCompany;
    protected System.Web.UI.WebControls.Button btnType;
    /// <summary>
    /// Its selected value is parsed as an int and stored as the type ID of newly inserted payment
    /// methods; updates don't read it.
    /// </summary>
    protected System.Web.UI.WebControls.DropDownList ddlPayType;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.TextBox txtPaySet;
    protected System.Web.UI.WebControls.Label lblBamkName;
    /// <summary>
    /// Code in this class reads cells by position: cell 1 as the name, cell 2 as the status text,
    /// cell 3 as the record ID, so the grid's column order must match.
    /// </summary>
    protected System.Web.UI.WebControls.DataGrid dgdPaySet;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvPaySet;
    protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    /// <summary>
    /// Declared as a plain UserControl and cast to UCButtonList wherever its buttons or
    /// ibtListRefresh are used.
    /// </summary>
    protected System.Web.UI.UserControl myUCButtonList;

    /// <summary>
    /// The button handlers are attached on every request, first load and postback alike, because
    /// event subscriptions are not kept between requests and Load runs before a postback's click
    /// events are raised.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        //按钮注册
        ((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
        ((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
        ((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
        ((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
        ((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
        if (!Page.IsPostBack)
        {
            // Company ID order: the default is 1, a nCompanyID query or form value replaces it,
            // then the session value replaces that if present; for example query 7 and session 3
            // give 3.
            this.txtID.Text = "1";
            if (this.Request.Params["nCompanyID"] != null)
            {
                this.txtID.Text = this.Request.Params["nCompanyID"].ToString();
            }
            if (this.Session["nCompanyID"] != null)
            {
                this.txtID.Text = this.Session["nCompanyID"].ToString();
            }


            // The company is loaded only to show its name; the rows come from dgdPaySetBind next.
            CALDETEC.Common.Data.CompaniesDetail oCompany = new CALDETEC.DataAccess.CompaniesDB().GetCompaniesInfo(int.Parse(txtID.Text));
            this.lblCompany.Text = oCompany.sCompanyName;
            dgdPaySetBind(int.Parse(txtID.Text));
            // Clearing the mode means a Save before Insert or Update does nothing.
            this.txtState.Text = "";
        }
        else
            this.txtID.Text = this.Session["nCompanyID"].ToString();
    }

    /**/
    /// <summary>
    /// 根据条件 初始化DataGrid
    /// </summary>
    /// <param name="nCompanyID">门店</param>
    /// <returns></returns>
    private int dgdPaySetBind(int nCompanyID)
    {
        // Returns 0 when the data layer gave an array and -1 when it gave null.
        int nRet = 0;
        //查数据
        string[] sColumns = new string[1];
        string[] sParam = new string[1];
        string[] sSearch = new string[1];
        // The three arrays form one search condition: column nCompanyID with the text "=" plus the
        // ID, e.g. "=5", selecting all columns.
        sColumns[0] = "*";
        sParam[0] = "nCompanyID";
        sSearch[0] = "=" + nCompanyID.ToString();
        CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETECDebugType.ERRO, "财务设置", "PaySetSetting/dgdPaySetBind" + this.txtID.Text);
        CALDETEC.DataAccess.PayedMannersDB objPayedMannersDB = new CALDETEC.DataAccess.PayedMannersDB();

        CALDETEC.Common.Data.PayedMannersDetail[] laPayedManners = objPayedMannersDB.GetPayedMannersInfo(sColumns, sParam, sSearch);
        CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETECDebugType.ERRO, "财务设置", "PaySetSetting/dgdPaySetBind 取到数据", laPayedManners, typeof(CALDETEC.Common.Data.PayedMannersDetail));
        // The array becomes a DataTable with one column per PayedMannersDetail field, so rows can
        // be rewritten as display text before binding.
        DataTable dtrPaySet = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(laPayedManners, typeof(CALDETEC.Common.Data.PayedMannersDetail));
        //绑定控件
        if (laPayedManners != null)
        {
            this.dgdPaySet.AllowPaging = true;
            int nCount = dtrPaySet.Rows.Count;
            bool bRet = (nCount != 0);

            int nCountPage = 0;
            int nSizePage = this.dgdPaySet.PageSize;
            // The page count rounds up: 11 rows at page size 10 give 11 % 10 = 1, so 11 / 10 + 1 =
            // 2 pages; 20 rows give exactly 2.
            if (nCount % nSizePage == 0)
                nCountPage = nCount / nSizePage;
            else
                nCountPage = nCount / nSizePage + 1;
            //如果页数减少，则跳转至第一页
            if (nCountPage <= this.dgdPaySet.CurrentPageIndex || this.dgdPaySet.CurrentPageIndex < 0)
            {
                // Runs when the current page no longer exists, e.g. index 2 with only 2 pages
                // after deletions, or with 0 rows since 0 <= 0.
                this.dgdPaySet.CurrentPageIndex = 0;
            }
            
            if (this.dgdPaySet.SelectedIndex == -1 || this.dgdPaySet.SelectedIndex >= nCount)
            {
                this.dgdPaySet.SelectedIndex = 0;
            }
            // Whatever the check above decided, every bind ends with the first row of the page
            // selected.
            this.dgdPaySet.SelectedIndex = 0;
            nRet = 0;
        }
        else
        {
            dtrPaySet.Clear();
            this.dgdPaySet.AllowPaging = false;
            nRet = -1;
        }
        // Status codes become display text: "0" shows as 无效 and any other value as 有效; InitData
        // compares against 无效, so the two must agree.
        foreach (DataRow dRow in dtrPaySet.Rows)
        {
            dRow.BeginEdit();
            if (dRow["nPayedMannerStatus"].ToString() == "0")
                dRow["nPayedMannerStatus"] = "无效";
            else
                dRow["nPayedMannerStatus"] = "有效";
        }
        this.dgdPaySet.DataSource = dtrPaySet;
        this.dgdPaySet.DataBind();
        // Every bind leaves the inputs locked and refreshes txtPaySet and btnType from the
        // selected row.
        LockUC(false);
        InitData();
        return nRet;

    }
    /**/
    /// <summary>
    /// 新增
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // The inputs are unlocked and cleared and the mode is set to "new", so the next Save
        // inserts.
        LockUC(true);
        NewRecord();
        this.txtState.Text = "new";
    }
    /**/
    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        SaveRecord();
    }
    /**/
    /// <summary>
    /// 保存记录 新增或修改
    /// </summary>
    private void SaveRecord()
    {
        // Any other mode value, including empty, makes Save do nothing.
        if (this.txtState.Text == "new")
            InsertRecord();
        else if (this.txtState.Text == "update")
            UpdateRecord();
    }
    /**/
    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        DeleteRecord();
    }
    /**/
    /// <summary>
    /// 修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Unlike Insert, the box keeps the selected row's name for editing; the mode "update"
        // sends the next Save to UpdateRecord.
        LockUC(true);
        InitData();
        this.txtState.Text = "update";
       
    }
    /**/
    /// <summary>
    /// 取消
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        //恢复按钮初始化
        ((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListRefresh();
        //重新绑定数据
        dgdPaySetBind(int.Parse(this.txtID.Text));
    }
    /**/
    /// <summary>
    /// 锁定或解锁用户控件
    /// </summary>

    private void LockUC(bool bLock)
    {
        // true enables editing of the name box and type list; false locks them.
        this.txtPaySet.Enabled = bLock;
        this.ddlPayType.Enabled = bLock;
    }
    /**/
    /// <summary>
    /// 新增记录
    /// </summary>

    private void NewRecord()
    {
        this.txtPaySet.Text = "";
    }
    /**/
    /// <summary>
    /// 初始化DATAGIRD
    /// </summary>
    private void InitData()
    {
        // With no rows on the page, SelectedItem has nothing to read, so the fields are left as
        // they are.
        if (this.dgdPaySet.Items.Count > 0)
        {
            //根据当前索引设置控件
            this.txtPaySet.Text = this.dgdPaySet.SelectedItem.Cells[1].Text;
            // The button offers the opposite of the current status: 激活 for a row shown as 无效,
            // otherwise 失效; btnType_Click reads this text to pick the new status.
            if (this.dgdPaySet.SelectedItem.Cells[2].Text == "无效")
            {
                this.btnType.Text = "激活";
            }
            else
            {

                this.btnType.Text = "失效";
            }
        }
    }
    /**/
    /// <summary>
    ///插入记录 函数
    /// </summary>
    private void InsertRecord()
    {
        // Nothing is written unless the page validators pass, including the required-field check
        // on the name.
        if (this.Page.IsValid)
        {
            //实例化数据模型
            CALDETEC.Common.Data.PayedMannersDetail oPayedMannersDetail = new CALDETEC.Common.Data.PayedMannersDetail();
            oPayedMannersDetail.nCompanyID = int.Parse(this.txtID.Text);
            oPayedMannersDetail.sPayedMannerName = this.txtPaySet.Text ;
            oPayedMannersDetail.nPayedMannerTypeID = int.Parse(this.ddlPayType.SelectedItem.Value);
            // New payment methods start with status 0 and show in the grid as 无效 until activated.
            oPayedMannersDetail.nPayedMannerStatus = 0;
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETECDebugType.ERRO, "财务设置", "InsRecord()");
            //就绪插入SQL操作
            try
            {
                CALDETEC.Common.Data.OperatorDetail oOperator = new CALDETEC.Common.Data.OperatorDetail();
                CALDETEC.BusinessRules.FinancialSettingMng objFSetMng = new CALDETEC.BusinessRules.FinancialSettingMng();
                int nRet = objFSetMng.nInsertPayedManner(oPayedMannersDetail,oOperator);
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETECDebugType.ERRO, "财务设置", "PaySet/InsRecord()", oPayedMannersDetail, typeof(CALDETEC.Common.Data.PayedMannersDetail));
                //执行插入
                if (nRet < 0)
                {
                    // Insert reports failure as a negative code. The code is looked up in the
                    // error table and its description is shown in a browser alert written to the
                    // response; zero or a positive code rebinds the grid instead.
                    CALDETEC.Common.Data.ErrorInformationsDetail oError = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nRet);
                    string stropen = "<script language= javascript>alert('操作数据库错误：" + oError.sErrorDescription + "');</script>";
                    Response.Write(stropen);
                }
                else
                    dgdPaySetBind(int.Parse(this.txtID.Text));
            }
            catch
            {
                // Any exception from the business call or the error lookup ends here with a
                // generic alert and no rebind.
                string stropen = "<script language= javascript>alert('操作数据库错误！--新增错误');</script>";
                Response.Write(stropen);
            }
        }

    }
    /**/
    /// <summary>
    ///更新记录
    /// </summary>
    public void UpdateRecord()
    {
        if (this.Page.IsValid)
        {
            //取符合条件的对象
            string[] sColumns = new string[1];
            string[] sParam = new string[2];
            string[] sSearch = new string[2];

            sColumns[0] = "*";
            sParam[0] = "nCompanyID";
            // int.Parse then ToString lets only a number into the condition; non-numeric text
            // throws FormatException before the query.
            sSearch[0] = "=" + int.Parse(this.txtID.Text).ToString();
            sParam[1] = "nPayedMannerID";
            // Cell 3 of the selected row supplies the record ID, so the two conditions together
            // pick one payment method of this company.
            sSearch[1] = "=" + int.Parse(this.dgdPaySet.SelectedItem.Cells[3].Text).ToString();

            CALDETEC.Common.Data.PayedMannersDetail[] laPayedManners = new CALDETEC.DataAccess.PayedMannersDB().GetPayedMannersInfo(sColumns, sParam, sSearch);
            
            
            // Only the name comes from the form; every other field, including type and status,
            // keeps its stored value.
            laPayedManners[0].sPayedMannerName = this.txtPaySet.Text;

            CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETECDebugType.ERRO, "财务设置", "PaySet/UpdateRecord()");
            //就绪SQL更新操作
            try
            {
                CALDETEC.Common.Data.OperatorDetail oOperator = new CALDETEC.Common.Data.OperatorDetail();
                CALDETEC.BusinessRules.FinancialSettingMng objFSetMng = new CALDETEC.BusinessRules.FinancialSettingMng();
                int nRet = objFSetMng.nUpdatePayedManner(laPayedManners[0], oOperator);
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETECDebugType.ERRO, "财务设置", "PaySet/UpdateRecord()",laPayedManners , typeof(CALDETEC.Common.Data.PayedMannersDetail));
                //执行更新
                if (nRet == 0)
                    dgdPaySetBind(int.Parse(this.txtID.Text));
                else
                {
                    // Here, unlike insert, only 0 counts as success; any other code is looked up
                    // and shown.
                    CALDETEC.Common.Data.ErrorInformationsDetail oError = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nRet);
                    string stropen = "<script language= javascript>alert('操作数据库错误：" + oError.sErrorDescription + "');</script>";
                    Response.Write(stropen);
                }
            }
            catch
            {
                string stropen = "<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
                Response.Write(stropen);
            }
        }

    }
    /**/
    /// <summary>
    /// 删除记录
    /// </summary>
    private void DeleteRecord()
    {
        
        CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETECDebugType.ERRO, "财务设置", "PaySet/DeleteRecord()");
        CALDETEC.Common.Data.OperatorDetail oOperator = new CALDETEC.Common.Data.OperatorDetail();
        CALDETEC.BusinessRules.FinancialSettingMng objFSetMng = new CALDETEC.BusinessRules.FinancialSettingMng();
        //删除方法
        int nId = int.Parse(this.dgdPaySet.SelectedItem.Cells[3].Text);
        // The company ID is passed to nDeletePayedManner alongside the record ID.
        int nSotreId = int.Parse(this.txtID.Text);
        try
        {
            int nRet = objFSetMng.nDeletePayedManner(nId, nSotreId, oOperator);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETECDebugType.ERRO, "财务设置", "PaySet/DeleteRecord() 执行完成");
            // Success is 0, as for update; the grid reloads, and dgdPaySetBind goes back to page 0
            // if the deletion removed the current page.
            if (nRet == 0)
                dgdPaySetBind(int.Parse(this.txtID.Text));
            else
            {
                CALDETEC.Common.Data.ErrorInformationsDetail oErro = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nRet);
                string stropen = "<script language= javascript>alert('操作数据库错误：" + oErro.sErrorDescription + "');</script>";
                Response.Write(stropen);
            }
        }

        catch
        {
            string stropen = "<script language= javascript>alert('操作数据库错误！--删除错误');</script>";
            Response.Write(stropen);
        }
    }
    /**/
    /// <summary>
    /// SELECT 事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void dgdPaySet_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        // Fills the edit box and toggle button from the newly selected row and locks the inputs,
        // which also drops any unsaved text shown there.
        InitData();
        LockUC(false);

    }
    /**/
    /// <summary>
    /// CLICK页索引 事件
    /// </summary>
    /// <param name="source"></param>
    /// <param name="e"></param>
    private void dgdPaySet_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
        // The new index must be set before rebinding, because dgdPaySetBind checks it against the
        // page count.
        this.dgdPaySet.CurrentPageIndex = e.NewPageIndex;
        dgdPaySetBind(int.Parse(this.txtID.Text));
        //按钮初始化
        if (this.dgdPaySet.SelectedItem.Cells[0].Text != null)
            ((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListRefresh();


    }
    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        // InitializeComponent attaches the handlers before base.OnInit, then CALDETEC_PageInit
        // runs with this page.
        base.OnInit(e);
        CALDETEC_PageInit(this);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.dgdPaySet.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdPaySet_PageIndexChanged);
        this.dgdPaySet.SelectedIndexChanged += new System.EventHandler(this.dgdPaySet_SelectedIndexChanged);
        this.btnType.Click += new System.EventHandler(this.btnType_Click);
        this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion

    /**/
    /// <summary>
    /// 失效
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnType_Click(object sender, System.EventArgs e)
    {
        // Reloads the selected record by its ID from cell 3, so only the status changes and every
        // other field is saved as stored.
        CALDETEC.Common.Data.PayedMannersDetail oPayedmanner = new CALDETEC.DataAccess.PayedMannersDB().GetPayedMannersInfo(int.Parse(this.dgdPaySet.SelectedItem.Cells[3].Text));

        // Button text 激活 sets status 1 and any other text sets 0; InitData keeps this text
        // opposite to the row's status.
        if (this.btnType.Text == "激活")
            oPayedmanner.nPayedMannerStatus = 1;
        else
            oPayedmanner.nPayedMannerStatus = 0;

       

        CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETECDebugType.ERRO, "财务设置", "PaySet/UpdateRecord()");
        //就绪SQL更新操作
        try
        {
            CALDETEC.Common.Data.OperatorDetail oOperator = new CALDETEC.Common.Data.OperatorDetail();
            CALDETEC.BusinessRules.FinancialSettingMng objFSetMng = new CALDETEC.BusinessRules.FinancialSettingMng();
            int nRet = objFSetMng.nUpdatePayedManner(oPayedmanner, oOperator);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETECDebugType.ERRO, "财务设置", "PaySet/UpdateRecord()", oPayedmanner, typeof(CALDETEC.Common.Data.PayedMannersDetail));
            //执行更新
            if (nRet == 0)
                dgdPaySetBind(int.Parse(this.txtID.Text));
            else
            {
                // Unlike UpdateRecord, a nonzero code here shows a fixed message without looking
                // up its description.
                string stropen = "<script language= javascript>alert('操作数据库错误！');</script>";
                Response.Write(stropen);
            }
        }
        catch
        {
            string stropen = "<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
            Response.Write(stropen);
        }
    }
}
}
