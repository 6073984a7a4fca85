/*
 * Maintains the runtime parameter rows that share the parameter name chosen in ddlHouseResource:
 * the grid lists those rows and the caption and value inputs show the selected one. The selected
 * row is tracked through txtID and txtsName, copied from grid cells 0 and 3, and each DataRefash
 * call re-reads the record they identify, so they must be set before it runs. The shared button
 * list drives a lock/unlock cycle, with txtsStatus telling SaveRecord whether to update or insert.
 * After an insert, update or delete the grid is rebound from the database.
 */
using System;
using System.Data;
using Microsoft.Web.UI.WebControls;

namespace CALDETEC.Web.ParameterSetting {
    /// <summary>
    /// 系统管理--房源参数维护页面
    /// </summary>
    public class HouseResourceParameter : CALDETEC.Web.PageBase {
        protected System.Web.UI.WebControls.TextBox txtsParameterValue;
        protected System.Web.UI.WebControls.DataGrid dgdHouseResource;
        protected System.Web.UI.WebControls.DropDownList ddlHouseResource;
        /// <summary>
        /// Holds the selected row's nID as text; together with txtsName it is the key that
        /// DataRefash and SaveRecord query by.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtID;
        protected System.Web.UI.WebControls.TextBox txtsName;
        /// <summary>
        /// Edit mode set by the Insert and Update buttons ("AddNew" or "Modify"); SaveRecord checks
        /// only for "Modify" and inserts for any other value.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtsStatus;
        protected System.Web.UI.WebControls.TextBox txtsParameterCaption;
        /// <summary>
        /// Declared as a plain UserControl; OnInit casts it to Include.UCButtonList to reach its
        /// image buttons, and the cast throws if it is another type.
        /// </summary>
        protected System.Web.UI.UserControl myUCButtonList;

        #region 加载页面事件
        private void Page_Load(object sender, System.EventArgs e)	{
            // Data is loaded only on the first request; on postbacks the event handlers below
            // decide what to rebind.
            if (!Page.IsPostBack)    {	
                //数据库查询
                this.dgdHouseResourceBind(this.ddlHouseResource.SelectedItem.Value);
                //设置当前控件的焦点
                if (this.dgdHouseResource.Items.Count>0)
                {
                    // Row 0 becomes the selection so the inputs have a record to show.
                    this.dgdHouseResource.SelectedIndex=0;
                    //字段赋值
                    this.txtID.Text=this.dgdHouseResource.SelectedItem.Cells[0].Text;
                    // Cell 0 is read as the record ID and cell 3 as the parameter name, so these
                    // indexes depend on the grid's column order.
                    this.txtsName.Text=this.dgdHouseResource.SelectedItem.Cells[3].Text;
                    //数据刷新
                    this.DataRefash();
                }
                // Inputs start disabled; only the Insert and Update buttons enable them.
                this.Lock();
            }
        }
        #endregion 加载页面事件

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// The button handlers are attached here, on every request, because the delegates do not
        /// survive between requests and must exist before ASP.NET raises postback click events,
        /// which comes after Load.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            //使用了权限控制
            CALDETEC_PageInit(this);
            ((Include.UCButtonList)myUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
            ((Include.UCButtonList)myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
            ((Include.UCButtonList)myUCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
            ((Include.UCButtonList)myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
            ((Include.UCButtonList)myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
        }
		
        /// <summary>
        /// 设计器支持所需的控件 - 请勿使用代码编辑器修改
        /// </summary>
		private void InitializeComponent()
        {    
            this.ddlHouseResource.SelectedIndexChanged += new System.EventHandler(this.ddlHouseResource_SelectedIndexChanged);
            this.dgdHouseResource.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdHouseResource_PageIndexChanged);
            this.dgdHouseResource.SelectedIndexChanged += new System.EventHandler(this.dgdHouseResource_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        
        #region ddl下拉框选择
        /// <summary>
        /// 用下拉表来选择条目，对datagrid中的数据进行更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlHouseResource_SelectedIndexChanged(object sender, System.EventArgs e)
        {  
            // With no rows for the new name the inputs are cleared rather than refreshed, and
            // txtID/txtsName keep the previous name's key.
            this.dgdHouseResourceBind(this.ddlHouseResource.SelectedItem.Value.Trim());
            //设置当前控件的焦点
            if (this.dgdHouseResource.Items.Count>0)
                {
                    this.dgdHouseResource.SelectedIndex=0;
                    //字段赋值
                    this.txtID.Text=this.dgdHouseResource.SelectedItem.Cells[0].Text;
                    this.txtsName.Text=this.dgdHouseResource.SelectedItem.Cells[3].Text;
                    //数据刷新
                    this.DataRefash();
                }
            else
                this.NewRecord();//新建
        }
        #endregion

        /// <summary>
        /// 窗体根据参数条件绑定，datagrid的数据
        /// </summary>
        private void dgdHouseResourceBind(string Parameter)
        {
            // Builds a one-condition filter for the data layer: columns "*", key sParameterName,
            // and a comparison fragment such as ='a''b' for the value a'b, where doubling the
            // quote keeps it inside one literal.
            string[] strColumn=new string[1];
            string[] strKey=new string[1];
            string[] strValue=new string[1];
            strColumn[0]="*";
            strKey[0]="sParameterName";
            strValue[0]="='"+Parameter.Replace("'","''")+"'";
            Common.Data.RunTimeParameterDetail[] ArrClsRunTimeSettingData=new DataAccess.RunTimeParameterDB().GetRunTimeParameterInfo(strColumn,strKey,strValue);
            // The result array is converted to a DataTable so the grid can bind to it.
            DataTable dt=Common.ArraryToDataTable.rConvertArraryToDataTable(ArrClsRunTimeSettingData,typeof(Common.Data.RunTimeParameterDetail));
            
            int RowCount=dt.Rows.Count;
            int PageCount;
            int PageSize=dgdHouseResource.PageSize;
            // Ceiling of RowCount / PageSize: 25 rows at 10 per page gives 25/10 = 2 with
            // remainder 5, so 3 pages; 20 rows gives exactly 2.
            if(RowCount % PageSize == 0)
            {
                PageCount = RowCount/PageSize;
            }
            else
            {
                PageCount = RowCount/PageSize + 1;
            }
            // When the row set shrinks, e.g. from 3 pages to 1, a current index of 2 is past the
            // end and is reset to the first page; with no rows PageCount is 0 and the index also
            // goes to 0.
            if(PageCount <= dgdHouseResource.CurrentPageIndex  || dgdHouseResource.CurrentPageIndex < 0)  dgdHouseResource.CurrentPageIndex = 0;

            dgdHouseResource.DataSource=dt;
            dgdHouseResource.DataBind();
            // An index of -1 or one beyond the rows now shown becomes 0. The DataRefash that
            // follows uses whatever txtID/txtsName held before, which is why callers call it again
            // after copying the new selected row.
            if(dgdHouseResource.SelectedIndex == -1 || dgdHouseResource.SelectedIndex >= dgdHouseResource.Items.Count)	dgdHouseResource.SelectedIndex = 0;
            //刷新右侧显示数据。
            this.DataRefash();
            
        }

        /// <summary>
        /// 数据刷新
        /// </summary>
        private void DataRefash()
        {
            // Queries by both parameter name and ID from the key text boxes, so the inputs show
            // the stored values, not what was typed.
            string[] strColumn=new string[1];
            string[] strKey=new string[2];
            string[] strValue=new string[2];
            strColumn[0]="*";
            strKey[0]="sParameterName";
            strKey[1]="nID";
            strValue[0]="='"+this.txtsName.Text.Replace("'","''")+"'";
            strValue[1]="='"+this.txtID.Text.Replace("'","''")+"'";
            
            // Level 3 trace of the column, key and value arrays before the query.
            Common.Debug.TraceDebug.nWriteLog(3,"系统管理（参数维护页面层）","GetRunTimeParameterInfo()参数字段名称：",strColumn);
            Common.Debug.TraceDebug.nWriteLog(3,"系统管理（参数维护页面层）","GetRunTimeParameterInfo()参数条件名称：",strKey);
            Common.Debug.TraceDebug.nWriteLog(3,"系统管理（参数维护页面层）","GetRunTimeParameterInfo()参数条件值：",strValue);
            //查询数据
            Common.Data.RunTimeParameterDetail[] ArrClsRunTimeSettingData=new DataAccess.RunTimeParameterDB().GetRunTimeParameterInfo(strColumn,strKey,strValue);
            // A null result leaves the caption and value inputs unchanged; otherwise only the
            // first element is shown.
            if (ArrClsRunTimeSettingData!=null)
            {
                //字段赋值
                this.txtsParameterCaption.Text=ArrClsRunTimeSettingData[0].sParameterCaption;
                this.txtsParameterValue.Text=ArrClsRunTimeSettingData[0].sParameterValue;
            }
        }
        #region 下拉框点击事件
        /// <summary>
        /// 这里是当datagrid中的选择项改变时
        /// 当前窗体的datagrid中的数据也随着改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgdHouseResource_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //字段赋值
            this.txtsName.Text=this.dgdHouseResource.SelectedItem.Cells[3].Text;
            // Name and ID are copied first because DataRefash queries by them.
            this.txtID.Text=this.dgdHouseResource.SelectedItem.Cells[0].Text;
            //数据刷新
            this.DataRefash();
        }
        #endregion
        #region iUCButtonList按钮点击事件
        /// <summary>
        /// 新建记录，字段解锁加新建
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //字段解锁
            this.UnLock();
            //新建
            this.NewRecord();
            //设置当前状态
            this.txtsStatus.Text="AddNew";
        }
        /// <summary>
        /// 修改记录加字段解锁
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtUpdate_Click(object sender,System.Web.UI.ImageClickEventArgs e)
        {
            // Update only enables the inputs; nothing is written until Save.
            this.UnLock();//字段解锁
            //设置当前状态
            this.txtsStatus.Text="Modify";
        }
        /// <summary>
        /// 保存数据记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Locking after the save disables the inputs whichever branch SaveRecord took;
            // txtsStatus is not reset.
            this.SaveRecord();
            this.Lock();
        }
        /// <summary>
        /// 取消数据保存操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Cancel discards edits by re-reading the record for the current txtID/txtsName; after
            // Insert this restores the row that was selected before.
            this.DataRefash();
            this.Lock();
        }
        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The empty catch ends the handler quietly at the first exception: a non-numeric cell
            // 0 makes int.Parse throw, and if no row is left after the delete, reading the first
            // row's cells fails, so the text boxes keep the deleted row's key.
            try
            {
                // The delete key comes from the grid's selected row, not from txtID.
                int ID=int.Parse(this.dgdHouseResource.SelectedItem.Cells[0].Text);
                string sName=this.dgdHouseResource.SelectedItem.Cells[3].Text;
                new DataAccess.RunTimeParameterDB().nDeleteRunTimeParameter(ID,sName);
                this.dgdHouseResourceBind(this.ddlHouseResource.SelectedItem.Value);
                this.dgdHouseResource.SelectedIndex=0;
                this.txtsName.Text=this.dgdHouseResource.SelectedItem.Cells[3].Text;
                this.txtID.Text=this.dgdHouseResource.SelectedItem.Cells[0].Text;
                this.DataRefash();
            }
            catch
            {
            }
        }
        #endregion 事件处理
        #region 信息保存
        /// <summary>
        /// 保存记录
        /// </summary>
        private void SaveRecord()
        {
            // Same name-and-ID filter as DataRefash; only the Modify branch uses it.
            string[] strColumn=new string[1];
            string[] strKey=new string[2];
            string[] strValue=new string[2];
            strColumn[0]="*";
            strKey[0]="sParameterName";
            strKey[1]="nID";
            strValue[0]="='"+this.txtsName.Text.Replace("'","''")+"'";
            strValue[1]="='"+this.txtID.Text.Replace("'","''")+"'";
            Common.Debug.TraceDebug.nWriteLog(3,"系统管理（参数维护页面层）","GetRunTimeParameterInfo()参数字段名称：",strColumn);
            Common.Debug.TraceDebug.nWriteLog(3,"系统管理（参数维护页面层）","GetRunTimeParameterInfo()参数条件名称：",strKey);
            Common.Debug.TraceDebug.nWriteLog(3,"系统管理（参数维护页面层）","GetRunTimeParameterInfo()参数条件值：",strValue);

            // Only the exact text "Modify" updates; "AddNew", an empty status or anything else
            // inserts a new row.
            if (this.txtsStatus.Text=="Modify")
            {
                // The stored record is re-read and only its caption and value replaced, so its
                // other fields are written back as loaded.
                Common.Data.RunTimeParameterDetail[] ArrClsRunTimeSettingData=new DataAccess.RunTimeParameterDB().GetRunTimeParameterInfo(strColumn,strKey,strValue);
                if (ArrClsRunTimeSettingData!=null)
                {
                    ArrClsRunTimeSettingData[0].sParameterCaption=this.txtsParameterCaption.Text;
                    ArrClsRunTimeSettingData[0].sParameterValue=this.txtsParameterValue.Text;
                    new DataAccess.RunTimeParameterDB().nUpdateRunTimeParameter(ArrClsRunTimeSettingData[0]);
                }
                this.dgdHouseResourceBind(this.ddlHouseResource.SelectedItem.Value);
                // Level 0 log of the updated array; it runs even when the lookup returned null.
                Common.Debug.TraceDebug.nWriteLog(0,"系统管理：参数维护页面层","UpdateRecord",ArrClsRunTimeSettingData,typeof(Common.Data.RunTimeParameterDetail));
            }
            else
            {
                // The new row takes its parameter name and display name from the dropdown's value
                // and text, not from txtsName; caption and value are trimmed here, while the
                // Modify branch stores them as typed.
                Common.Data.RunTimeParameterDetail ArrClsRunTimeSettingData=new Common.Data.RunTimeParameterDetail();
                ArrClsRunTimeSettingData.sParameterCaption=this.txtsParameterCaption.Text.Trim();
                ArrClsRunTimeSettingData.sParameterValue=this.txtsParameterValue.Text.Trim();
                ArrClsRunTimeSettingData.sParameterName=this.ddlHouseResource.SelectedItem.Value;
                ArrClsRunTimeSettingData.sParameterNameCHN=this.ddlHouseResource.SelectedItem.Text;
                new DataAccess.RunTimeParameterDB().nInsertRunTimeParameter(ArrClsRunTimeSettingData);
                this.dgdHouseResourceBind(this.ddlHouseResource.SelectedItem.Value);
                // The first row of the rebound grid becomes the selection, which is not
                // necessarily the inserted row.
                this.dgdHouseResource.SelectedIndex=0;
                this.txtsName.Text=this.dgdHouseResource.SelectedItem.Cells[3].Text;
                this.txtID.Text=this.dgdHouseResource.SelectedItem.Cells[0].Text;
                Common.Debug.TraceDebug.nWriteLog(0,"系统管理：参数维护页面层","InsertRecord",(object)ArrClsRunTimeSettingData,typeof(Common.Data.RunTimeParameterDetail));
            
            }
            //刷新数据
            this.DataRefash();
        }
		#endregion
		
		#region 新建记录
		/// <summary>
		/// 新建记录
		/// </summary>
		private void NewRecord()
		{
            // Clears only the inputs; txtID and txtsName keep the previous selection, which Cancel
            // relies on to restore it.
            this.txtsParameterCaption.Text="";
            this.txtsParameterValue.Text="";
		}
		#endregion
        #region 录入框字段解锁
        /// <summary>
        /// 解锁
        /// </summary>
        public void UnLock()
        {
            this.txtsParameterCaption.Enabled=true;
            this.txtsParameterValue.Enabled=true;
        }
        #endregion 
        #region 录入框字段锁定
        /// <summary>
        /// Disabled inputs stay read-only until Insert or Update calls UnLock.
        /// </summary>
        public void Lock()
        {
            this.txtsParameterCaption.Enabled=false;
            this.txtsParameterValue.Enabled=false;
        }
        #endregion 
        #region dgd分页中超链接事件
        /// <summary>
        /// 对话中点击超链接事件（datagrid中的超链接）
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void dgdHouseResource_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The new page index is set before rebinding so the bind's range check sees it.
            this.dgdHouseResource.CurrentPageIndex = e.NewPageIndex ;	//改变当前页
            this.dgdHouseResourceBind(this.ddlHouseResource.SelectedItem.Value);	//重新绑定
            //设置当前控件的焦点
            this.dgdHouseResource.SelectedIndex=0;
            //字段赋值
            this.txtID.Text=this.dgdHouseResource.SelectedItem.Cells[0].Text;
            // Row 0 of the new page is selected and its key copied so the inputs follow the page
            // change.
            this.txtsName.Text=this.dgdHouseResource.SelectedItem.Cells[3].Text;
            //数据刷新
            this.DataRefash();
        }
        #endregion 结束
   }
}
