/*
 * Maintains runtime parameter rows grouped by the name chosen in ddlParameter, and on insert tags
 * them with a module name taken from the sModule request value. The grid lists rows for the
 * selected name; txtnID and txtsName, copied from grid cells 0 and 1, identify the selected row,
 * and dataResh reads that row into the caption and value inputs. txtSatus holds "Insert" or
 * "Update" and decides whether dataSave inserts or updates. Page load, dropdown changes and delete
 * also switch the button list with ibtListRefresh or ibtListInsert, depending on whether any rows
 * exist.
 */
using System;
using System.Data;
using Microsoft.Web.UI.WebControls;

namespace CALDETEC.Web.ParameterSetting {
    /// <summary>
    /// 市场推广参数维护页面
    /// </summary>
    public class MarketingManageParameter : CALDETEC.Web.PageBase {
        protected System.Web.UI.WebControls.DataGrid dgdParameter;
        protected System.Web.UI.WebControls.TextBox txtParameterName;
        protected System.Web.UI.WebControls.TextBox txtParameterValue;
        /// <summary>
        /// Module name set by getparmameter; it is written only into new rows, as sModuleName.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtModule;
        protected System.Web.UI.WebControls.TextBox txtnID;
        protected System.Web.UI.WebControls.TextBox txtsName;
        protected System.Web.UI.WebControls.DropDownList ddlParameter;
        /// <summary>
        /// Save mode, "Insert" or "Update"; dataSave updates only on exactly "Update" and inserts
        /// otherwise.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtSatus;
        protected System.Web.UI.UserControl myUCButtonList;
		
        #region 页面加载事件
        private void Page_Load(object sender, System.EventArgs e)	
        {
            // Data is loaded only on the first request, and getparmameter runs first so txtModule
            // is set before any later insert.
            if (!Page.IsPostBack)    
            {	
                //获取sModule
                this.getparmameter();
                //数据库查询
                this.dgdParameterBind(this.ddlParameter.SelectedItem.Value);
                // With rows, the first row is selected and shown; with none, the inputs are
                // cleared and the button list is switched with ibtListInsert.
                if (this.dgdParameter.Items.Count>0)
                {
                    //设置初始的下拉表
                    this.dgdParameter.SelectedIndex=0;     
                    //字段值赋值
                    this.txtnID.Text=this.dgdParameter.SelectedItem.Cells[0].Text;
                    // Cell 0 is read as the ID and cell 1 as the name, so these indexes depend on
                    // the grid's column order.
                    this.txtsName.Text=this.dgdParameter.SelectedItem.Cells[1].Text;
                    //数据刷新
                    this.dataResh();
                    ((Include.UCButtonList) myUCButtonList).ibtListRefresh();	
                }
                else
                {
                    //录入框数据初始化
                    this.dataInt();
                    ((Include.UCButtonList) myUCButtonList).ibtListInsert();	
                }
                // Inputs start disabled whichever branch ran.
                this.txtParameterName.Enabled=false;
                this.txtParameterValue.Enabled=false;
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Button handlers are attached on every request, before ASP.NET raises postback click
        /// events after Load; the cast to Include.UCButtonList throws if myUCButtonList is another
        /// type.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            //使用了权限控制
            CALDETEC_PageInit(this.Page);
            ((Include.UCButtonList) myUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtIntentInsert_Click);
            ((Include.UCButtonList) myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtIntentSave_Click);
            ((Include.UCButtonList) myUCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtIntentDelete_Click);
            ((Include.UCButtonList) myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtIntentCancel_Click);
            ((Include.UCButtonList) myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtIntentUpdate_Click);
        }
		
        /// <summary>
        /// 设计器支持所需的控件 - 请勿使用代码编辑器修改
        /// </summary>
		private void InitializeComponent()
        {    
            this.ddlParameter.SelectedIndexChanged += new System.EventHandler(this.ddlParameter_SelectedIndexChanged);
            this.dgdParameter.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdParameter_PageIndexChanged);
            this.dgdParameter.SelectedIndexChanged += new System.EventHandler(this.dgdParameter_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        #region getparmameter
        /// <summary>
        /// 获取sModule
        /// </summary>
        private void getparmameter()
        {
            // Request's indexer searches query string, form, cookies and server variables; a
            // missing or blank value falls back to the default module text. The blank check trims,
            // but the untrimmed value is stored.
            if(this.Request["sModule"] != null && this.Request["sModule"].Trim() != "")
                this.txtModule.Text=this.Request["sModule"].ToString();
            else
                this.txtModule.Text="客户信息";         
        }
        #endregion getparmameter 获取sModule结束
        #region 窗体绑定
        /// <summary>
        /// 窗体绑定
        /// </summary>
        private void dgdParameterBind(string sParamName)
        {   
            //数据查询
            string[] strColumn=new string[1];
                string[] strKey=new string[1];
                string[] strValue=new string[1];
                // One-condition filter on sParameterName; single quotes are doubled, so a'b
                // becomes ='a''b'.
                strColumn[0]="*";
                strKey[0]="sParameterName";
                strValue[0]="='"+sParamName.Replace("'","''")+"'";
            Common.Debug.TraceDebug.nWriteLog(3,"系统管理（参数维护）","dgdParameterBind()",strColumn);
            Common.Debug.TraceDebug.nWriteLog(3,"系统管理（参数维护）","dgdParameterBind()",strKey);
            Common.Debug.TraceDebug.nWriteLog(3,"系统管理（参数维护）","dgdParameterBind()",strValue);
                Common.Data.RunTimeParameterDetail[] ArrClsRunTimeSettingData=new DataAccess.RunTimeParameterDB().GetRunTimeParameterInfo(strColumn,strKey,strValue);
                DataTable dt=new DataTable();
                dt=Common.ArraryToDataTable.rConvertArraryToDataTable(ArrClsRunTimeSettingData,typeof(Common.Data.RunTimeParameterDetail));
                
                //数据集，超链接
                int RowCount=dt.Rows.Count;
                int PageCount;
                int PageSize=dgdParameter.PageSize;
                // Ceiling division: 7 rows at 5 per page gives 7 % 5 = 2, so 7/5 + 1 = 2 pages.
                if(RowCount % PageSize == 0)
                {
                    PageCount = RowCount/PageSize;
                }
                else
                {
                    PageCount = RowCount/PageSize + 1;
                }
                // If the rows drop to 5 (one page), a current index of 1 is out of range and
                // becomes 0; with no rows PageCount is 0 and the index is also reset.
                if(PageCount <= dgdParameter.CurrentPageIndex  || dgdParameter.CurrentPageIndex < 0)    dgdParameter.CurrentPageIndex = 0;

                dgdParameter.DataSource=dt;
                dgdParameter.DataBind();
                // This bind does not touch the inputs; callers copy the selected row's key and
                // then call dataResh.
                if(dgdParameter.SelectedIndex == -1 || dgdParameter.SelectedIndex >= dgdParameter.Items.Count)	dgdParameter.SelectedIndex = 0;
        }
        #endregion
        #region 数据刷新
        /// <summary>
        /// 数据刷新
        /// </summary>
        private void dataResh()
        {
            // Filters by both name and ID from the key text boxes, so the inputs show the stored
            // record rather than typed text.
            string[] strColumn=new string[1];
                string[] strKey=new string[2];
                string[] strValue=new string[2];
                strColumn[0]="*";
                strKey[0]="sParameterName";
                strValue[0]="='"+this.txtsName.Text.Replace("'","''")+"'";
                strKey[1]="nID";
                strValue[1]="='"+this.txtnID.Text.Replace("'","''")+"'";
            Common.Debug.TraceDebug.nWriteLog(3,"系统管理（参数维护）","dataResh()",strColumn);
            Common.Debug.TraceDebug.nWriteLog(3,"系统管理（参数维护）","dataResh()",strKey);
            Common.Debug.TraceDebug.nWriteLog(3,"系统管理（参数维护）","dataResh()",strValue);
                //查询数据
                Common.Data.RunTimeParameterDetail[] ArrClsRunTimeSettingData=new DataAccess.RunTimeParameterDB().GetRunTimeParameterInfo(strColumn,strKey,strValue);
                // A null result leaves the inputs unchanged; otherwise only the first element is
                // shown.
                if (ArrClsRunTimeSettingData!=null)
                {
                    //字段赋值
                    this.txtParameterName.Text=ArrClsRunTimeSettingData[0].sParameterCaption;
                    this.txtParameterValue.Text=ArrClsRunTimeSettingData[0].sParameterValue;
                }
        }
        #endregion
        #region 数据信息保存
        /// <summary>
        /// 数据信息保存
        /// </summary>
        private void dataSave()
        {
            //如果是修改sStatus=Update 否则插入，做条件判断
            if (this.txtSatus.Text=="Update")
            {
                // The Update branch re-reads the stored record by name and ID and replaces only
                // its caption and value.
                string[] strColumn=new string[1];
                string[] strKey=new string[2];
                string[] strValue=new string[2];
                strColumn[0]="*";
                strKey[0]="sParameterName";
                strValue[0]="='"+this.txtsName.Text.Replace("'","''")+"'";
                strKey[1]="nID";
                strValue[1]="='"+this.txtnID.Text.Replace("'","''")+"'";
                Common.Debug.TraceDebug.nWriteLog(3,"系统管理（参数维护）","dataSave()",strColumn);
                Common.Debug.TraceDebug.nWriteLog(3,"系统管理（参数维护）","dataSave()",strKey);
                Common.Debug.TraceDebug.nWriteLog(3,"系统管理（参数维护）","dataSave()",strValue);
                Common.Data.RunTimeParameterDetail[] ArrClsRunTimeSettingData=new DataAccess.RunTimeParameterDB().GetRunTimeParameterInfo(strColumn,strKey,strValue);
                if (ArrClsRunTimeSettingData!=null)
                {
                    ArrClsRunTimeSettingData[0].sParameterCaption=this.txtParameterName.Text;
                    ArrClsRunTimeSettingData[0].sParameterValue=this.txtParameterValue.Text;
                    int update=new DataAccess.RunTimeParameterDB().nUpdateRunTimeParameter(ArrClsRunTimeSettingData[0]);
                }
                // The bind keeps the current selection index, and dataResh re-reads by the
                // unchanged txtnID/txtsName.
                this.dgdParameterBind(this.ddlParameter.SelectedItem.Value);
                this.dataResh();
            }
            else
            {
                //insert数据保存
                Common.Data.RunTimeParameterDetail ArrClsRunTimeSettingData=new Common.Data.RunTimeParameterDetail();
                //数据赋值
                ArrClsRunTimeSettingData.sModuleName=this.txtModule.Text;
                // Name and display name come from the dropdown's value and text; caption and value
                // are stored as typed, without trimming.
                ArrClsRunTimeSettingData.sParameterNameCHN=this.ddlParameter.SelectedItem.Text;
                ArrClsRunTimeSettingData.sParameterName=this.ddlParameter.SelectedItem.Value;
                ArrClsRunTimeSettingData.sParameterCaption=this.txtParameterName.Text;
                ArrClsRunTimeSettingData.sParameterValue=this.txtParameterValue.Text;
                int insert=new DataAccess.RunTimeParameterDB().nInsertRunTimeParameter(ArrClsRunTimeSettingData);
                // After an insert the first grid row is selected, which is not necessarily the new
                // row, and its key is copied before dataResh.
                this.dgdParameterBind(this.ddlParameter.SelectedItem.Value); 
                //设置初始的下拉表
                this.dgdParameter.SelectedIndex=0;     
                //字段值赋值
                this.txtsName.Text=this.dgdParameter.SelectedItem.Cells[1].Text;
                this.txtnID.Text=this.dgdParameter.SelectedItem.Cells[0].Text;
                this.dataResh();
            }
        }
        #endregion
        #region 新建操作，录入框无内容
        /// <summary>
        /// 录入框无内容
        /// </summary>
        private void dataInt()
        {
            // Clears only the inputs; the selected key in txtnID/txtsName is kept.
            this.txtParameterName.Text="";
            this.txtParameterValue.Text="";
        }
        #endregion 
        #region datagrid选择框分页事件
        /// <summary>
        /// datagrid选择框
        /// </summary>
        private void dgdParameter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //选择框改变其他跟着改变
            //字段赋值
            this.txtsName.Text=this.dgdParameter.SelectedItem.Cells[1].Text;
            // Name and ID are copied first because dataResh queries by them.
            this.txtnID.Text=this.dgdParameter.SelectedItem.Cells[0].Text;
            this.dataResh();
        }
        #endregion datagrid选择框分页事件结束
        #region ddlParameter控件选择事件
        /// <summary>
        /// ddlParameter控件选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlParameter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //根据选择下来表内容，数据库查询，数据绑定
            this.dgdParameterBind(this.ddlParameter.SelectedItem.Value);
            // Same branching as the first load: show the first row and refresh the button list, or
            // clear the inputs and switch it to insert.
            if (this.dgdParameter.Items.Count>0)
            {
                //设置初始的下拉表
                this.dgdParameter.SelectedIndex=0;     
                //字段值赋值
                this.txtsName.Text=this.dgdParameter.SelectedItem.Cells[1].Text;
                this.txtnID.Text=this.dgdParameter.SelectedItem.Cells[0].Text;
                //数据刷新
                this.dataResh();
                ((Include.UCButtonList) myUCButtonList).ibtListRefresh();	
            }
            else
            {
                //录入框数据初始化
                this.dataInt();
                ((Include.UCButtonList) myUCButtonList).ibtListInsert();	
            }
        }
        #endregion ddlParameter控件选择事件结束
        #region 参数维护控件事件
        #region 新建(添加新的参数值)
        /// <summary>
        /// 新建(添加新的参数值)
        /// </summary>
        private void ibtIntentInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Clears and unlocks the inputs and sets the Insert mode; nothing is written until
            // Save.
            this.dataInt();
            this.txtSatus.Text="Insert";
            this.txtParameterName.Enabled=true;
            this.txtParameterValue.Enabled=true;
        }
        #endregion
        #region 数据保存
        /// <summary>
        /// 数据保存
        /// </summary>
        private void ibtIntentSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Disabling does not clear Text, so dataSave still reads the entered caption and
            // value.
            this.txtParameterName.Enabled=false;
            this.txtParameterValue.Enabled=false;
            this.dataSave();
        }
        #endregion
        #region 删除选中项
        /// <summary>
        /// 删除选中项
        /// </summary>
        private void ibtIntentDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {    
            // The empty catch ends the handler quietly at the first exception, e.g. int.Parse on a
            // non-numeric cell 0, leaving any later steps undone.
            try
            {
                this.txtParameterName.Enabled=false;
                this.txtParameterValue.Enabled=false;
                // The delete key comes from the grid's selected row, not from txtnID.
                int ID=int.Parse(this.dgdParameter.SelectedItem.Cells[0].Text);
                string sName=this.dgdParameter.SelectedItem.Cells[1].Text;
                new DataAccess.RunTimeParameterDB().nDeleteRunTimeParameter(ID,sName);
                this.dgdParameterBind(this.ddlParameter.SelectedItem.Value);
                // After the delete, the grid either shows its first remaining row or, when empty,
                // clears the inputs and switches the button list to insert.
                if (this.dgdParameter.Items.Count>0)
                {
                    //设置初始的下拉表
                    this.dgdParameter.SelectedIndex=0;     
                    //字段值赋值
                    this.txtsName.Text=this.dgdParameter.SelectedItem.Cells[1].Text;
                    this.txtnID.Text=this.dgdParameter.SelectedItem.Cells[0].Text;
                    //数据刷新
                    this.dataResh();
                    ((Include.UCButtonList) myUCButtonList).ibtListRefresh();	
                }
                else
                {
                    //录入框数据初始化
                    this.dataInt();
                    ((Include.UCButtonList) myUCButtonList).ibtListInsert();	
                }
            }
            catch
            {
            }
        }
        #endregion 
        #region 取消
        /// <summary>
        /// 取消
        /// </summary>
        private void ibtIntentCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.txtParameterName.Enabled=false;
            this.txtParameterValue.Enabled=false;
            // Stored values are reloaded only after an Insert; after Update the edited text stays
            // in the now disabled inputs.
            if (this.txtSatus.Text=="Insert")
                this.dataResh();
        }
        #endregion
        #region 修改数据（同时录入框解锁）
        /// <summary>
        ///  修改数据（同时录入框解锁）
        /// </summary>
        private void ibtIntentUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Sets the Update mode and unlocks the inputs, then calls dataSave at once, so this
            // click already writes the current caption and value for the selected row; a later
            // Save, with the mode still Update, writes the edits.
            this.txtSatus.Text="Update";
            this.txtParameterName.Enabled=true;
            this.txtParameterValue.Enabled=true;
            this.dataSave();
        }
        #endregion
        #endregion
        #region datagrid分页超链接
        /// <summary>
        /// datagrid分页超链接
        /// </summary>
        private void dgdParameter_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The new page index is set before rebinding so the bind's range check sees it.
            this.dgdParameter.CurrentPageIndex = e.NewPageIndex ;	//改变当前页
            this.dgdParameterBind(this.ddlParameter.SelectedItem.Value);	//重新绑定
                        //设置初始的下拉表
            this.dgdParameter.SelectedIndex=0;     
            //字段值赋值
            this.txtnID.Text=this.dgdParameter.SelectedItem.Cells[0].Text;
            // Row 0 of the new page is selected and its key copied so the inputs follow the page
            // change.
            this.txtsName.Text=this.dgdParameter.SelectedItem.Cells[1].Text;
            //数据刷新
            this.dataResh();
        }
        #endregion datagrid分页超链接
}
}
