/*
 * Second step of a custom report wizard: the page reads the report master and detail tables that
 * session holds from earlier steps. It lets the user pick a display format and a statistic for
 * each body field (detail rows whose nAreaType is 1) and builds ordered sort and group lists.
 * Page_Load checks the session tables and fills the lists only on the first request; the change
 * and click handlers then edit only the list controls. lbField, lbFormat and lbStatistic are read
 * together by position. btNext turns the lists back into a new detail table, stores it in session
 * and redirects to ReportStep3, while btnPrior redirects to ReportStep1.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
namespace CALDETEC.Web.StatisticReport.CustomerDefineReport
{
    public class ReportStep2 : PageBase
    {
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.DropDownList ddlDataFormat;
        protected System.Web.UI.WebControls.DropDownList ddlStatistic;
        protected System.Web.UI.WebControls.DropDownList ddlDataSort;
        /// <summary>
        /// lbField, lbFormat and lbStatistic are read by the same index: the handlers use
        /// lbField.SelectedIndex to reach the format and statistic entries of the chosen field, and
        /// btNext pairs them by position.
        /// </summary>
        protected System.Web.UI.WebControls.ListBox lbField;
        protected System.Web.UI.WebControls.ListBox lbFormat;
        protected System.Web.UI.WebControls.ListBox lbStatistic;
        protected System.Web.UI.WebControls.RadioButtonList rblSortType;
        protected System.Web.UI.WebControls.ListBox lbSortList;
        protected System.Web.UI.WebControls.DropDownList ddlGroupField;
        protected System.Web.UI.WebControls.ListBox lbGroupField;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox tbDataView;
        protected System.Web.UI.WebControls.ImageButton btnPrior;
        protected System.Web.UI.WebControls.ImageButton btNext;

        /// <summary>
        /// Tables taken from session on each request; btNext writes a newly built detail table back
        /// to session rather than editing RPTDetail.
        /// </summary>
        public System.Data.DataTable RPTMaster;
        public System.Data.DataTable RPTDetail;

        protected System.Web.UI.WebControls.TextBox txtnProjectID;
        protected System.Web.UI.WebControls.ImageButton ibtRemoveGroup;
        protected System.Web.UI.WebControls.ImageButton ibtUpGroup;
        protected System.Web.UI.WebControls.ImageButton ibtDownGroup;
        protected System.Web.UI.WebControls.ImageButton ibtUpOrder;
        protected System.Web.UI.WebControls.ImageButton ibtDownOrder;
        protected System.Web.UI.WebControls.ImageButton ibtRemoveOrder;
        /// <summary>
        /// Scratch lists filled by setLBFieldData, whose item Text is a field name and Value its
        /// stored sort or group order, so the visible lists can be rebuilt in ascending order.
        /// </summary>
        protected System.Web.UI.WebControls.ListBox lstOrderField;
        protected System.Web.UI.WebControls.ListBox lstGroupField;
        /// <summary>
        /// Searched by item Value to find the display entry for a stored format or statistic type
        /// when the field lists are first filled.
        /// </summary>
        protected System.Web.UI.WebControls.ListBox lstFmt;
        protected System.Web.UI.WebControls.ListBox lstSrt;
        /// <summary>
        /// Reused by btNext as the row currently being filled; it holds no state between requests.
        /// </summary>
        public System.Data.DataRow NewRow;
        /// <summary>
        /// Sized for the 13 entries that initFormat assigns at indices 0 to 12.
        /// </summary>
        private STRUCTFieldFormat [] structFieldFormat=new STRUCTFieldFormat[13];

		/// <summary>
		/// The session check must come first: Response.Redirect ends the request, so the casts and
		/// the Rows[0] reads below are never reached without both tables.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            bCheckTableExist();
            RPTMaster  = (DataTable)Session["RPTMaster"];
            RPTDetail  = (DataTable)Session["RPTDetail"];
            // The format table is not kept between requests, so it is rebuilt on every load,
            // postbacks included, before any handler calls UpdateDDLDataFormat.
            initFormat();

			if (!this.IsPostBack)
			{
                // Kept in a text box so btnPrior and btNext can put the project id back into their
                // redirect URLs on postback; the first request must carry nProjectID, since
                // ToString is called on it directly.
                txtnProjectID.Text  = Request.Params["nProjectID"].ToString() ;
                // Appends to whatever the box already holds; a non-blank template code follows the
                // name in angle brackets, e.g. name "Sales" and code "S01" give "Sales<S01>".
                tbDataView.Text = tbDataView.Text + RPTMaster.Rows[0]["sTemplateName"].ToString();
                if (RPTMaster.Rows[0]["sTemplateCode"].ToString().Trim().Length > 0) 
                    tbDataView.Text = tbDataView.Text + "<" + RPTMaster.Rows[0]["sTemplateCode"].ToString() + ">";
                setLBFieldData();
			}
		}
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer. Do not modify the following lines.//
			InitializeComponent();
			base.OnInit(e);
            // Runs after the base class init and the designer wiring, so every control and handler
            // exists by then.
            CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.ddlDataFormat.SelectedIndexChanged += new System.EventHandler(this.ddlDataFormat_SelectedIndexChanged);
            this.ddlStatistic.SelectedIndexChanged += new System.EventHandler(this.ddlStatistic_SelectedIndexChanged);
            this.ddlDataSort.SelectedIndexChanged += new System.EventHandler(this.ddlDataSort_SelectedIndexChanged);
            this.lbField.SelectedIndexChanged += new System.EventHandler(this.lbField_SelectedIndexChanged);
            this.ddlGroupField.SelectedIndexChanged += new System.EventHandler(this.ddlGroupField_SelectedIndexChanged);
            this.ibtUpOrder.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpOrder_Click);
            this.ibtDownOrder.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDownOrder_Click);
            this.ibtRemoveOrder.Click += new System.Web.UI.ImageClickEventHandler(this.ibtRemoveOrder_Click);
            this.ibtUpGroup.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpGroup_Click);
            this.ibtDownGroup.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDownGroup_Click);
            this.ibtRemoveGroup.Click += new System.Web.UI.ImageClickEventHandler(this.ibtRemoveGroup_Click);
            this.btnPrior.Click += new System.Web.UI.ImageClickEventHandler(this.btnPrior_Click);
            this.btNext.Click += new System.Web.UI.ImageClickEventHandler(this.btNext_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        /// <summary>
        /// Fills every list from RPTDetail, using only rows whose nAreaType text is "1". Each such
        /// row adds one entry to lbField, ddlDataSort and ddlGroupField, and one matching format
        /// and statistic entry where a blank or matched value is found. Sort and group fields are
        /// collected first and then emitted in order of their stored number.
        /// </summary>
        private void setLBFieldData()
        {
            int     iMaxOrder,iMaxGroup,i,j;            
            string  sField;

            lbField.Items.Clear();
            lbFormat.Items.Clear();
            lbStatistic.Items.Clear();

            ddlDataSort.Items.Clear();
            // Index 0 of each drop-down is a placeholder; the sort and group handlers ignore a
            // selection of index 0.
            ddlDataSort.Items.Add("－排序设定－");
            ddlGroupField.Items.Clear();
            ddlGroupField.Items.Add("－分组设定－");


            lstOrderField.Items.Clear();
            lstGroupField.Items.Clear();
            iMaxOrder =0;
            iMaxGroup =0;
            for (i = 0; i < RPTDetail.Rows.Count;i++)
            {
                if (RPTDetail.Rows[i]["nAreaType"].ToString() != "1") continue;
         
                lbField.Items.Add(new ListItem(RPTDetail.Rows[i]["sFieldNameCHN"].ToString(),RPTDetail.Rows[i]["sFieldName"].ToString()));
                ddlDataSort.Items.Add(new ListItem(RPTDetail.Rows[i]["sFieldNameCHN"].ToString(),RPTDetail.Rows[i]["sFieldName"].ToString()));
                ddlGroupField.Items.Add(new ListItem(RPTDetail.Rows[i]["sFieldNameCHN"].ToString(),RPTDetail.Rows[i]["sFieldName"].ToString()));
            
                sField = RPTDetail.Rows[i]["sFieldFormat"].ToString();
                // A blank stored format maps to the "<SF>" system-format entry, the same first
                // entry UpdateDDLDataFormat always adds.
                if (sField.Trim().Length == 0) lbFormat.Items.Add(new ListItem("系统格式","<SF>")); 
                else
                {
                    foreach(ListItem item in lstFmt.Items) 
                    if (item.Value == sField)
                    {
                        // Adds the very ListItem object found in lstFmt, not a new one built from
                        // its text and value.
                        lbFormat.Items.Add(item);
                        break;
                    }
                }
              
                sField = RPTDetail.Rows[i]["sGroupType"].ToString();
                // A blank stored statistic maps to the 不统计 entry with an empty value; the other
                // handlers test for that exact text.
                if (sField.Trim().Length == 0) lbStatistic.Items.Add(new ListItem("不统计","")); 
                else 
                {
                    foreach(ListItem _item in lstSrt.Items)
                    if (_item.Value == sField)
                    {
                        lbStatistic.Items.Add(_item);
                        break;
                    }
                }

                // nSortOrder and nGroupOrder must hold integer text, as int.Parse throws on empty
                // or non-numeric values; zero or less means the field is not sorted or grouped.
                if (int.Parse(RPTDetail.Rows[i]["nSortOrder"].ToString()) > 0)
                {
                    lstOrderField.Items.Add(new ListItem(RPTDetail.Rows[i]["sFieldName"].ToString() ,RPTDetail.Rows[i]["nSortOrder"].ToString()));
                    if (int.Parse(RPTDetail.Rows[i]["nSortOrder"].ToString()) > iMaxOrder) iMaxOrder = int.Parse(RPTDetail.Rows[i]["nSortOrder"].ToString());
                }
                if (int.Parse(RPTDetail.Rows[i]["nGroupOrder"].ToString()) > 0)
                {
                    lstGroupField.Items.Add(new ListItem(RPTDetail.Rows[i]["sFieldName"].ToString() ,RPTDetail.Rows[i]["nGroupOrder"].ToString()));
                    if (int.Parse(RPTDetail.Rows[i]["nGroupOrder"].ToString()) > iMaxGroup) iMaxGroup = int.Parse(RPTDetail.Rows[i]["nGroupOrder"].ToString());
                }
            }

            if (iMaxOrder > 0)
            { 
                // Emits sort fields by ascending order number: with field A stored as 2 and B as
                // 1, iMaxOrder is 2, so j = 1 adds B and j = 2 adds A. An order number that no
                // field holds is just skipped.
                for(j=1;j <= iMaxOrder ;j++) 
                    for(i=0;i < lstOrderField.Items.Count;i++)       
                        {
                            if (int.Parse(lstOrderField.Items[i].Value) != j) continue;
                            sField = lstOrderField.Items[i].Text;
                            for(int ii = 0;ii< RPTDetail.Rows.Count; ii++)       
                            {
                                if (RPTDetail.Rows[ii]["sFieldName"].ToString() != sField) continue;
                                // nSortUpDown "1" is shown as 降序 and any other value as 升序; btNext
                                // reverses this mapping by looking for 升序 in the text.
                                if (RPTDetail.Rows[ii]["nSortUpDown"].ToString() == "1")
                                    lbSortList.Items.Add(new ListItem(RPTDetail.Rows[ii]["sFieldNameCHN"].ToString() + "<降序>",sField ));
                                else lbSortList.Items.Add(new ListItem(RPTDetail.Rows[ii]["sFieldNameCHN"].ToString() + "<升序>", sField));
                            }
                        }
                
            }            

            if (iMaxGroup > 0)
            { 
                // Same ordering pass as for sort fields, but group entries carry only the field's
                // display name.
                for(j=1;j <= iMaxGroup ;j++) 
                    for(i=0;i < lstGroupField.Items.Count;i++)       
                    {
                        if (int.Parse(lstGroupField.Items[i].Value) != j) continue;
                        sField = lstGroupField.Items[i].Text;
                        for(int ii = 0;ii< RPTDetail.Rows.Count; ii++) 
                            if (RPTDetail.Rows[ii]["sFieldName"].ToString() == sField)
                                lbGroupField.Items.Add(new ListItem(RPTDetail.Rows[ii]["sFieldNameCHN"].ToString(),sField ));
                    }
                } 
        }

        /// <summary>
        /// Resets the format and statistic drop-downs for one field type. Sum and average are
        /// offered only for "float". A format entry is added when its type string holds the
        /// argument past position 0: "&lt;float&gt;&lt;c&gt;".IndexOf("float") is 1, so it matches.
        /// An empty argument gives IndexOf 0, so only the system-format entry remains.
        /// </summary>
        private void UpdateDDLDataFormat(string sFormatType)
        {
            ddlDataFormat.Items.Clear();
            ddlDataFormat.Items.Add(new ListItem("系统格式","<SF>")); 
            ddlStatistic.Items.Clear();
            ddlStatistic.Items.Add(new ListItem("不统计",""));
            if (sFormatType.Equals("float"))
            { 
                ddlStatistic.Items.Add(new ListItem("合计","sum")); 
                ddlStatistic.Items.Add(new ListItem("平均","avg")); 
            }
            for (int i = 0;i<= structFieldFormat.Length-1;i++)
                if (structFieldFormat[i].sFormatType.IndexOf(sFormatType) > 0)
                    ddlDataFormat.Items.Add(new ListItem(structFieldFormat[i].sFormatString ,structFieldFormat[i].sFormatType));

        }

     
        /// <summary>
        /// Fills the fixed table of selectable formats; the type string joins a field class with a
        /// format code, and the text is the label shown in ddlDataFormat.
        /// </summary>
        public void initFormat() 
        {
            structFieldFormat[0].sFormatType ="<float><c>";
            structFieldFormat[0].sFormatString ="(货币格式-保留两位小数)";
            structFieldFormat[1].sFormatType ="<float><c3>";
            structFieldFormat[1].sFormatString ="(货币格式-保留三位小数)";
            structFieldFormat[2].sFormatType ="<float><f>";
            structFieldFormat[2].sFormatString ="(保留两位小数-不显示千分位号)";
            structFieldFormat[3].sFormatType ="<float><f3>";
            structFieldFormat[3].sFormatString ="(保留三位小数-不显示千分位号)";
            structFieldFormat[4].sFormatType ="<float><n>";
            structFieldFormat[4].sFormatString ="(保留两位小数-显示千分位号)";
            structFieldFormat[5].sFormatType ="<float><n3>";
            structFieldFormat[5].sFormatString ="(保留三位小数-显示千分位号)";
            structFieldFormat[6].sFormatType ="<float><p>";
            structFieldFormat[6].sFormatString ="(百分比格式-保留两位小数)";
            structFieldFormat[7].sFormatType ="<float><p3>";
            structFieldFormat[7].sFormatString ="(百分比格式-保留三位小数)";
            structFieldFormat[8].sFormatType ="<datetime><d>";
            structFieldFormat[8].sFormatString ="(短式样日期格式)";
            structFieldFormat[9].sFormatType ="<datetime><D>";
            structFieldFormat[9].sFormatString ="(长式样日期格式)";
            structFieldFormat[10].sFormatType ="<datetime><f>";
            structFieldFormat[10].sFormatString ="(长式样日期时间格式)";
            structFieldFormat[11].sFormatType ="<datetime><g>";
            structFieldFormat[11].sFormatString ="(短式样日期时间格式)";
            structFieldFormat[12].sFormatType ="<datetime><t>";
            structFieldFormat[12].sFormatString ="(短式样时间格式)";
	    }

        /// <summary>
        /// Finds the field's sFieldType in RPTDetail, narrows it to "float", "datetime" or neither,
        /// reloads the drop-downs for that class, then selects the format whose text matches the
        /// field's current lbFormat entry. A field missing from RPTDetail leaves the type empty and
        /// gets only the system format.
        /// </summary>
        private void lbField_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lbField.SelectedItem == null) return;
          
            string sField = lbField.SelectedItem.Value;
            string sFormatType = "";
            int i;
            

            for (i = 0; i < RPTDetail.Rows.Count; i++)  
                if (RPTDetail.Rows[i]["sFieldName"].ToString() == sField) 
                { 
                    sFormatType = RPTDetail.Rows[i]["sFieldType"].ToString();
                    break;
                }
            
            // Every numeric SQL-style type shares the "float" format set; these are exact,
            // case-sensitive comparisons.
            if  (sFormatType =="int" || sFormatType =="money" || sFormatType =="float" || sFormatType =="numeric" || sFormatType =="decimal") 
                UpdateDDLDataFormat("float");
            else 
                if (sFormatType =="datetime") UpdateDDLDataFormat("datetime");
            else UpdateDDLDataFormat("");

            int iIndex = lbField.SelectedIndex;
            // Matches by display text, not by value; with no match the drop-down keeps whatever
            // selection it has after being reloaded.
            for (i = 0; i <= ddlDataFormat.Items.Count-1; i ++)
                if (ddlDataFormat.Items[i].Text.Equals(lbFormat.Items[iIndex].Text ) )
                { 
                    ddlDataFormat.SelectedIndex =i;
                    break;
                }
        }     
        /// <summary>
        /// Copies the chosen format's text and value into the selected field's lbFormat entry;
        /// nothing else is updated until btNext reads lbFormat.
        /// </summary>
        private void ddlDataFormat_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lbField.SelectedItem == null) return;
            int iIndex = lbField.SelectedIndex;            
            lbFormat.Items[iIndex].Text  = ddlDataFormat.SelectedItem.Text;
            lbFormat.Items[iIndex].Value = ddlDataFormat.SelectedItem.Value;
        }

        /// <summary>
        /// A field already in lbGroupField may only keep the 不统计 choice; any other statistic is
        /// refused with a browser alert and lbStatistic is left unchanged.
        /// ddlGroupField_SelectedIndexChanged enforces the reverse rule.
        /// </summary>
        private void ddlStatistic_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lbField.SelectedItem == null) return;

            int iIndex = lbField.SelectedIndex;            
 
            if (ddlStatistic.SelectedItem.Text!="不统计")
            { 
            bool bFind = false;
            for (int i = 0;i<=lbGroupField.Items.Count -1;i++)
                if (lbGroupField.Items[i].Value == lbField.Items[iIndex].Value)
                { bFind = true; break;}

            if (bFind)
            { 
                string sRptScript;
                sRptScript = "<script language= javascript>alert('本栏目以选作分组条件，不再允许统计！');</script>";
                // Response.Write puts the script into the response ahead of the page markup, so
                // the alert shows when the page loads.
                Response.Write(sRptScript);
                return;
            }
            }

            lbStatistic.Items[iIndex].Text  = ddlStatistic.SelectedItem.Text;
            lbStatistic.Items[iIndex].Value = ddlStatistic.SelectedItem.Value;
        }

        /// <summary>
        /// Adds the chosen field to the sort list with the current rblSortType text as its
        /// direction suffix, e.g. "Name&lt;升序&gt;"; a field already present is not added twice or
        /// given a new direction. The last entry is selected in both cases.
        /// </summary>
        private void ddlDataSort_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ddlDataSort.SelectedIndex == 0) return;
            bool bFound = false;
            for (int i =0 ;i <= lbSortList.Items.Count-1 ;i ++)
                if(lbSortList.Items[i].Value == ddlDataSort.SelectedItem.Value)
                {
                    bFound = true;
                    break;
                }
            if (!bFound) lbSortList.Items.Add(new ListItem(ddlDataSort.SelectedItem.Text + "<" + rblSortType.SelectedItem.Text + ">",ddlDataSort.SelectedItem.Value ));
            lbSortList.SelectedIndex = lbSortList.Items.Count -1;
        }


        /// <summary>
        /// Refuses grouping for a field whose lbStatistic entry is anything other than 不统计, found
        /// through the field's position in lbField; otherwise appends the field once to
        /// lbGroupField.
        /// </summary>
        private void ddlGroupField_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ddlGroupField.SelectedIndex == 0) return;
            bool bFound = false;

            string sRptScript;
            ListItem objItem;

            objItem = ddlGroupField.SelectedItem;

            for (int i =0 ;i <= lbField.Items.Count-1 ;i ++)
                if(lbField.Items[i].Value == objItem.Value)
                {
                    if (lbStatistic.Items[i].Text != "不统计") bFound = true; 
                    break;
                }
            if (bFound)
            {
                sRptScript = "<script language= javascript>alert('本栏目以选作统计字段，不再允许分组！');</script>";
                Response.Write(sRptScript);
            }
            else
            {    
                bFound = false;
                for (int i =0 ;i <= lbGroupField.Items.Count-1 ;i ++)
                    if(lbGroupField.Items[i].Value == objItem.Value)
                    {
                        bFound = true;
                        break;
                    }
                if (!bFound) 
                {
                    // Adds the drop-down's own selected ListItem object, so the group entry's
                    // value is the field name that btNext matches on.
                    lbGroupField.Items.Add( objItem  );
                    lbGroupField.SelectedIndex = lbGroupField.Items.Count -1;
                }
            }
        }
        /// <summary>
        /// Removal only shortens lbGroupField; btNext gives group order 0 to any field no longer
        /// listed.
        /// </summary>
        private void ibtRemoveGroup_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (lbGroupField.SelectedItem == null) return;
            int i = lbGroupField.SelectedIndex;
            lbGroupField.Items.RemoveAt(i );
        }

        /// <summary>
        /// Moves the item object itself one place up; the first item cannot move up. Order in
        /// lbGroupField becomes nGroupOrder in btNext.
        /// </summary>
        private void ibtUpGroup_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (lbGroupField.SelectedItem == null) return;
            int i = lbGroupField.SelectedIndex;
            if (i == 0) return ;
            ListItem objItem;
            objItem = lbGroupField.SelectedItem;
            lbGroupField.Items.RemoveAt(i);
            lbGroupField.Items.Insert(i-1,objItem);
        }

        /// <summary>
        /// Mirror of ibtUpGroup_Click; the last item cannot move down.
        /// </summary>
        private void ibtDownGroup_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (lbGroupField.SelectedItem == null) return;
            int i = lbGroupField.SelectedIndex;
            if (i == lbGroupField.Items.Count-1) return ;
            ListItem objItem;
            objItem = lbGroupField.SelectedItem;
            lbGroupField.Items.RemoveAt(i);
            lbGroupField.Items.Insert(i+1,objItem);
        }
        

        /// <summary>
        /// Swaps text and value with the item above and moves the selection with it, so repeated
        /// clicks keep lifting the same field.
        /// </summary>
        private void ibtUpOrder_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (lbSortList.SelectedItem == null) return;
            int i = lbSortList.SelectedIndex;
            if (i == 0) return ;
            string _Text,_Value;
            _Text = lbSortList.SelectedItem.Text;
            _Value = lbSortList.SelectedItem.Value;
            lbSortList.SelectedItem.Text = lbSortList.Items[i-1].Text;
            lbSortList.SelectedItem.Value =lbSortList.Items[i-1].Value;
            lbSortList.Items[i-1].Text = _Text;
            lbSortList.Items[i-1].Value = _Value;
            lbSortList.SelectedIndex = i-1;
        }

        /// <summary>
        /// Same swap as ibtUpOrder_Click but with the item below.
        /// </summary>
        private void ibtDownOrder_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (lbSortList.SelectedItem == null) return;
            int i = lbSortList.SelectedIndex;
            if (i == lbSortList.Items.Count-1) return ;
            string _Text,_Value;
            _Text = lbSortList.SelectedItem.Text;
            _Value = lbSortList.SelectedItem.Value;
            lbSortList.SelectedItem.Text = lbSortList.Items[i+1].Text;
            lbSortList.SelectedItem.Value =lbSortList.Items[i+1].Value;
            lbSortList.Items[i+1].Text = _Text;
            lbSortList.Items[i+1].Value = _Value;
            lbSortList.SelectedIndex = i+1;
        }

        private void ibtRemoveOrder_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (lbSortList.SelectedItem == null) return;
            int i = lbSortList.SelectedIndex;
            lbSortList.Items.RemoveAt(i );
            // Putting the sort drop-down back on its placeholder lets the same field be picked
            // again, which would not raise a change event if it stayed selected.
            ddlDataSort.SelectedIndex = 0;
        }

        private void btnPrior_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string strUrl;
            strUrl = "ReportStep1.aspx";
            // Project id from the hidden text box is carried back to step 1 with a fixed page
            // code.
            strUrl = strUrl  + "?nProjectID=" + txtnProjectID.Text + "&sPageCode=ReportModuleList";
            Response.Redirect(strUrl);

        }

        /// <summary>
        /// Builds a new detail table in two passes: first one row per body field in lbField order,
        /// then unchanged copies of every RPTDetail row outside area 1. The table is stored in
        /// session as RPTDetail before redirecting to ReportStep3.
        /// </summary>
        private void btNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            DataTable dt = new DataTable();
            int i,j;
            string sFieldName,sFieldNameChn, sFieldType;

            // Same column names and names as those read from RPTDetail; body rows set only some of
            // them and leave the rest DBNull.
            dt.Columns.Add(new DataColumn("nAreaType",typeof(int)));
            dt.Columns.Add(new DataColumn("nControlHandleID",typeof(int)));
            dt.Columns.Add(new DataColumn("nControlType",typeof(int)));
            dt.Columns.Add(new DataColumn("nControlWidth",typeof(int)));
            dt.Columns.Add(new DataColumn("nFieldFontSize",typeof(int)));
            dt.Columns.Add(new DataColumn("nGroupLevel",typeof(int)));
            dt.Columns.Add(new DataColumn("nLeftPosition",typeof(int)));
            dt.Columns.Add(new DataColumn("nSortOrder",typeof(int)));
            dt.Columns.Add(new DataColumn("nSortUpDown",typeof(int)));
            dt.Columns.Add(new DataColumn("nTemplateID",typeof(int)));
            dt.Columns.Add(new DataColumn("nTopPosition",typeof(int)));
            dt.Columns.Add(new DataColumn("nValueLen",typeof(int)));
            dt.Columns.Add(new DataColumn("nAtivityStatus",typeof(int)));
            dt.Columns.Add(new DataColumn("nGroupOrder",typeof(int)));
            dt.Columns.Add(new DataColumn("nTemplateDetailID",typeof(int)));
            dt.Columns.Add(new DataColumn("sFieldFont",typeof(string)));
            dt.Columns.Add(new DataColumn("sFieldFormat",typeof(string)));
            dt.Columns.Add(new DataColumn("sFieldName",typeof(string)));
            dt.Columns.Add(new DataColumn("sFieldNameCHN",typeof(string)));
            dt.Columns.Add(new DataColumn("sFieldType",typeof(string)));
            dt.Columns.Add(new DataColumn("sFontColor",typeof(string)));
            dt.Columns.Add(new DataColumn("sGroupFieldName",typeof(string)));
            dt.Columns.Add(new DataColumn("sGroupType",typeof(string)));
            dt.Columns.Add(new DataColumn("sValue",typeof(string)));
            dt.Columns.Add(new DataColumn("sValueType",typeof(string)));
           
            for (i = 0; i < lbField.Items.Count; i++) 
            {
                sFieldName = lbField.Items[i].Value;
                sFieldNameChn = lbField.Items[i].Text;
                NewRow = dt.NewRow();
                NewRow["sFieldName"] = sFieldName;
                NewRow["sFieldNameCHN"] = sFieldNameChn;
                sFieldType = "";
                // Looks up the field's type in RPTDetail; a field not found there gets an empty
                // type.
                for (j = 0; j < RPTDetail.Rows.Count; j++) 
                    if (RPTDetail.Rows[j]["sFieldName"].ToString() == sFieldName) 
                    { 
                        sFieldType =RPTDetail.Rows[j]["sFieldType"].ToString();
                    break;
                }
                NewRow["sFieldType"] = sFieldType;
                NewRow["sFieldFormat"] = lbFormat.Items[i].Value;
                NewRow["sGroupType"] = lbStatistic.Items[i].Value;
                // Defaults mean "not sorted" and direction 1, the value setLBFieldData shows as
                // 降序.
                NewRow["nSortOrder"] = 0;
                NewRow["nSortUpDown"] = 1;
                NewRow["nAreaType"] = 1;
                // Sort order is the 1-based position in lbSortList: a field third in the list gets
                // 3. Only a 升序 suffix sets direction 2.
                for (j = 0; j < lbSortList.Items.Count; j++) 
                    if (lbSortList.Items[j].Value == sFieldName) 
                    { 
                        NewRow["nSortOrder"] = j+1;
                        if (lbSortList.Items[j].Text.IndexOf("升序") >= 0 ) NewRow["nSortUpDown"] = 2;
                        break;
                    }
                NewRow["nGroupOrder"] = 0;
                // Group order is the 1-based position in lbGroupField, or 0 when the field is not
                // grouped.
                for (j = 0; j < lbGroupField.Items.Count; j++) 
                    if (lbGroupField.Items[j].Value == sFieldName) 
                    { 
                        NewRow["nGroupOrder"] = j+1;
                        break;
                    }
                dt.Rows.Add(NewRow);
            }

            // Rows of other areas are copied column by column, so their settings pass to the next
            // step untouched.
            for (i = 0; i < RPTDetail.Rows.Count; i++)  
                if (RPTDetail.Rows[i]["nAreaType"].ToString() != "1")  
                {
                    NewRow = dt.NewRow();
                    NewRow["nAreaType"] = RPTDetail.Rows[i]["nAreaType"];
                    NewRow["nControlHandleID"] = RPTDetail.Rows[i]["nControlHandleID"];
                    NewRow["nControlType"] = RPTDetail.Rows[i]["nControlType"];
                    NewRow["nControlWidth"] = RPTDetail.Rows[i]["nControlWidth"];
                    NewRow["nFieldFontSize"] = RPTDetail.Rows[i]["nFieldFontSize"];
                    NewRow["nGroupLevel"] = RPTDetail.Rows[i]["nGroupLevel"];
                    NewRow["nLeftPosition"] = RPTDetail.Rows[i]["nLeftPosition"];
                    NewRow["nSortOrder"] = RPTDetail.Rows[i]["nSortOrder"];
                    NewRow["nSortUpDown"] = RPTDetail.Rows[i]["nSortUpDown"];
                    NewRow["nTemplateID"] = RPTDetail.Rows[i]["nTemplateID"];
                    NewRow["nTopPosition"] = RPTDetail.Rows[i]["nTopPosition"];
                    NewRow["nValueLen"] = RPTDetail.Rows[i]["nValueLen"];
                    NewRow["nAtivityStatus"] = RPTDetail.Rows[i]["nAtivityStatus"];
                    NewRow["nGroupOrder"] = RPTDetail.Rows[i]["nGroupOrder"];
                    NewRow["nTemplateDetailID"] = RPTDetail.Rows[i]["nTemplateDetailID"];
                    NewRow["sFieldFont"] = RPTDetail.Rows[i]["sFieldFont"];
                    NewRow["sFieldFormat"] = RPTDetail.Rows[i]["sFieldFormat"];
                    NewRow["sFieldName"] = RPTDetail.Rows[i]["sFieldName"];
                    NewRow["sFieldNameCHN"] = RPTDetail.Rows[i]["sFieldNameCHN"];
                    NewRow["sFieldType"] = RPTDetail.Rows[i]["sFieldType"];
                    NewRow["sFontColor"] = RPTDetail.Rows[i]["sFontColor"];
                    NewRow["sGroupFieldName"] = RPTDetail.Rows[i]["sGroupFieldName"];
                    NewRow["sGroupType"] = RPTDetail.Rows[i]["sGroupType"];
                    NewRow["sValue"] = RPTDetail.Rows[i]["sValue"];
                    NewRow["sValueType"] = RPTDetail.Rows[i]["sValueType"];
                    dt.Rows.Add(NewRow);
                }

            // Checks the session again before overwriting it; if either table is gone the user is
            // sent to the module list instead.
            bCheckTableExist();

            Session["RPTDetail"]   = dt;
            Session["RPTMaster"]   = RPTMaster ;

          
            string strUrl;
            strUrl = "ReportStep3.aspx";
            strUrl = strUrl  + "?nProjectID=" + txtnProjectID.Text + "&sPageCode=ReportModuleList";
            Response.Redirect(strUrl);
        }

        /// <summary>
        /// Response.Redirect ends the request, so callers can read both session tables right after
        /// this returns.
        /// </summary>
        private void bCheckTableExist()
        {
            if (Session["RPTMaster"] == null || Session["RPTDetail"] == null) 
            Response.Redirect("ReportModuleList.aspx");	
        }
    }
}
