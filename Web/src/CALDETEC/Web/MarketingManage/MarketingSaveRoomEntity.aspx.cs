/*
 * Lets a user link a set of entities, such as rooms, to a sales discount without creating
 * duplicate links. On the first load, the query-string values are copied into text boxes, which
 * the click handlers read on postback. Saving turns the ';'-separated ID list into an int array
 * and loads the links that already exist for this discount and entity type. Each new ID is
 * inserted through InsRecord_Room. A failed insert sets txtSaveOK to "false", which stops the
 * final redirect so the alert script written by the insert stays on the page.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using CALDETEC.Web.Toolkit;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using  CALDETEC.DataAccess;

namespace CALDETEC.Web.MarketingManage
{
    /// <summary>
    /// MarketingSaveRoomEntity 的摘要说明。
    /// </summary>
    public class MarketingSaveRoomEntity : PageBase
    {
        /// <summary>
        /// Set only on the first load. When the parameter is missing, the value defaults to "1".
        /// The save handler parses it as the discount ID for both the lookup and every insert.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnDiscountID;
        /// <summary>
        /// Holds the raw ';'-separated ID list from the "houseid" parameter. It has no default, so
        /// it stays empty when the parameter is absent, and the save handler then returns without
        /// doing anything.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtHouselst;
        /// <summary>
        /// An entity-kind number from 1 to 5, which the save handler maps to the type code stored
        /// with each link.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtNo;
        protected System.Web.UI.WebControls.TextBox txtnMarkingActivityID;
        /// <summary>
        /// Acts as a success flag across the save. It is reset to "true" on the first load, set to
        /// "false" by InsRecord_Room when an insert fails, and checked before the redirect back to
        /// the discount page.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtSaveOK;
        protected System.Web.UI.WebControls.ImageButton ibtCancel;
        protected System.Web.UI.WebControls.ImageButton ibtSaveRoomEntity;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                // Request.Params also searches form fields, cookies and server variables, not only
                // the query string.
                if (Request.Params["nDiscountID"] != null)
                    txtnDiscountID.Text = Request.Params["nDiscountID"].ToString();
                else
                    txtnDiscountID.Text = "1";
                if (Request.Params["houseid"] != null)
                    txtHouselst.Text = Request.Params["houseid"].ToString();
                if (Request.Params["nEntity"] != null)
                    txtNo.Text = Request.Params["nEntity"].ToString();
                else
                    txtNo.Text = "1";
                if (Request.Params["nMarkingActivityID"] != null)
                    txtnMarkingActivityID.Text = Request.Params["nMarkingActivityID"].ToString();
                else
                    txtnMarkingActivityID.Text = "1";

                txtSaveOK.Text = "true";
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent wires the Load and Click handlers before base.OnInit runs.
        /// CALDETEC_PageInit from PageBase runs last, after the base initialisation.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            CALDETEC_PageInit(this);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
            this.ibtSaveRoomEntity.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSaveRoomEntity_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        
        #region 按钮事件处理
        /// <summary>
        /// 将','分割的字符转变为int数组
        /// </summary>
        /// <param name="sLst">','分割的字符</param>
        /// <returns>int数组</returns>
        private int[] ChangeLstToArray(string sLst)
        {
            #region 内部变量定义
            // Cuts the string at each comma and parks each piece in a throwaway ListBox, then
            // parses the pieces to int. For example, "12,34,56" is cut into "12" and "34" in the
            // loop, and "56" is added after it, giving {12,34,56}.
            TraceDebug.nWriteLog(0, "营销:促销折扣:界面层", "ChangeLstToArray", sLst);
            ListBox lst=new ListBox();
            string sID="";
            int nPos=0;
            #endregion

            #region 循环取出lst中的数,并保存到ListBox容器中
            nPos=sLst.IndexOf(",",0);
            while(nPos>0)
            {
                sID=sLst.Substring(0,nPos);
                lst.Items.Add(new ListItem(sID,sID));
                // Drops the piece just taken plus its comma, so the next IndexOf starts at the
                // remainder.
                sLst=sLst.Substring(nPos+1,sLst.Length-nPos-1);
                nPos=sLst.IndexOf(",",0);
            }
            // Adds the last piece, which has no comma after it. A blank remainder, such as after a
            // trailing comma, is skipped.
            if(sLst.Trim()!="")
                lst.Items.Add(new ListItem(sLst,sLst));
            #endregion

            #region 从ListBox容器中取出元素，并保存到整型数组中
            int[] nID=new int[lst.Items.Count];
            for(int i=0;i<lst.Items.Count;i++)
            {
                // int.Parse throws FormatException on any piece that is not a number, which aborts
                // the whole save.
                nID[i]=int.Parse(lst.Items[i].Value);
                TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ChangeLstToArray",nID[i].ToString());
            }
            #endregion

            return nID;
        }

        private void ibtSaveRoomEntity_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            #region 内部变量定义
            // Removes one trailing ';' and turns the rest into commas. For example, "101;102;"
            // becomes "101;102" and then "101,102".
            string sAdd=txtHouselst.Text;
            if(sAdd.Length>0 && sAdd.Substring(sAdd.Length-1,1)==";")
                sAdd=sAdd.Substring(0,sAdd.Length-1);
            sAdd=sAdd.Replace(";",",");
            TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ChangeLstToArray",sAdd);
            int nMarketing=int.Parse(txtnDiscountID.Text);
            int nNo=int.Parse(txtNo.Text);
            // Stays 0 when txtNo holds a value outside 1 to 5.
            int nType=0;
            int j=0;
            #endregion
            //设置页面类型
            //房间
            if(nNo==1)
                nType=2;
            //公司
            else if(nNo==2)
                nType=5;
            //个人
            else if(nNo==3)
                nType=6;
            //贵宾
            else if(nNo==4)
                nType=8;
            //advance
            else if(nNo==5)
                nType=7;
            if(sAdd.Trim()=="")return;

            //取出添加的房间号
            int[] nSale=ChangeLstToArray(sAdd);
            // sTable[i] pairs with sWhere[i]: each is a column name with an "=value" condition.
            // Here they select existing links by discount ID and entity type.
            string[] sField=new string[1];
            string[] sTable=new string[2];
            string[] sWhere=new string[2];
            sField[0]="*";
            sTable[0]="nSaleDiscountID";
            sWhere[0]="="+nMarketing.ToString();
            sTable[1]="nDiscountEntityTypeID";
            sWhere[1]="="+nType.ToString();
            TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ibtSaveRoomEntity_Click",sField);
            TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ibtSaveRoomEntity_Click",sTable);
            TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ibtSaveRoomEntity_Click",sWhere);

            //从数据库中取出该产品已经有的记录
            SaleDiscount2EntityDB rdDB=new SaleDiscount2EntityDB();
            SaleDiscount2EntityDetail[] rdDB1=rdDB.GetSaleDiscount2EntityInfo(sField,sTable,sWhere);
            TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","ibtSaveRoomEntity_Click",rdDB1,
                typeof(SaleDiscount2EntityDetail));
            // When no links exist, a single -1 stands in as the comparison list, so the inner loop
            // always has one element to check.
            int[] nOld;
            if(rdDB1!=null && rdDB1.Length>0)
            {
                nOld=new int[rdDB1.Length];
                j=0;
                foreach(SaleDiscount2EntityDetail rdDel in rdDB1)
                    nOld[j++]=rdDel.nDiscountEntityID;
            }
            else
            {
                nOld=new int[1];
                nOld[0]=-1;
            }
            //与已经有的记录进行比较
            j=0;
            // nOld is never updated after an insert, so an ID repeated in the submitted list is
            // inserted once for each repeat.
            foreach(int nEntity in nSale)
            {
                bool bISAdd=false;
                //对于已经存在的记录，不进行添加
                foreach(int nRet in nOld)
                {
                    if(nRet==nEntity)
                    {
                        bISAdd=true;
                        break;
                    }
                }
                if(!bISAdd)
                    //向产品列表和详细列表中插入数据
                    InsRecord_Room(nType,"",nEntity,"");
            }
            //返回营销管理页面
            if(txtSaveOK.Text=="true")
                Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnURL=../MarketingManage/MarketingSalesActDiscount.aspx?nMarkingActivityID="+txtnMarkingActivityID.Text+"||sPageCode=MarketingGeneralDiscount");
        }

        /// <summary>
        /// 插入一条数据 
        /// </summary>
        /// <param name="nType">房间类型</param>
        /// <param name="sTypeName">房间类型名称</param>
        /// <param name="nID">房间ID</param>
        /// <param name="sEntityName">房间名称</param>
        private void InsRecord_Room(int nType,string sTypeName,int nID,string sEntityName)
        {
            #region 内部变量定义
            // Builds one link record and inserts it under the current operator. The caller passes
            // empty strings for both name fields, and the creation date is today's date with no
            // time part.
            DiscountMng qsDB=new DiscountMng();
            OperatorDetail operatorDetail = GetOperatorDetail();
            #endregion
            //赋值到SaleDiscount2EntityDetail实体中
            SaleDiscount2EntityDetail rdh=new SaleDiscount2EntityDetail();
            rdh.dtCreateDate=System.DateTime.Today;
            rdh.nDiscountEntityID=nID;
            rdh.nDiscountEntityTypeID=nType;
            rdh.nSaleDiscountID=int.Parse(txtnDiscountID.Text);
            rdh.sDiscountEntityName=sEntityName;
            rdh.sDiscountEntityTypeName=sTypeName;
            rdh.nUserID=int.Parse(nGetUserID().ToString());
            rdh.sUserName=sGetUserName();
            TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","InsRecord_Room",rdh,
                typeof(SaleDiscount2EntityDetail));
            //调用插入数据接口
            int nRet=qsDB.nInsertDiscount2Entity(rdh,operatorDetail);
            TraceDebug.nWriteLog(0,"营销:促销折扣:界面层","InsRecord_Room",nRet.ToString());
            //如果返回不成功，则表明插入数据库失败，显示失败信息
            if(nRet<0)
            {
                // Later IDs in the caller's loop are still inserted. Only the redirect is skipped,
                // so the alert can be shown.
                txtSaveOK.Text="false";
                string sJScript="<script language= javascript>alert('操作数据库错误："+
                    CheckData.nErrorNoToErrorString(nRet)+"');</script>";
                Response.Write(sJScript);
            }
        }

        private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Returns to the same page that a successful save redirects to, passing the activity
            // ID, and writes nothing.
            Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnURL=../MarketingManage/MarketingSalesActDiscount.aspx?nMarkingActivityID="+txtnMarkingActivityID.Text+"||sPageCode=MarketingGeneralDiscount");
        }
        #endregion
    }
}
