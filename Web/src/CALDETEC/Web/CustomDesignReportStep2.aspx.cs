/*
 * Second step of a report design wizard: it reads the field list left in session under RPTDetail
 * and lets the user choose a display format and a statistic for each field, build an ordered sort
 * list and pick grouping fields. lbField, lbFormat and lbStatistic are parallel lists, so item k
 * in each describes the same field, and every reorder moves all three together. The group handlers
 * keep grouped fields at the front of lbField in lbGroupField order, so index k in lbGroupField
 * and lbField name the same field. Next builds a new detail table from these lists, replaces
 * RPTDetail in session with it and redirects to step 3.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace CALDETEC.Web

{
	/// <summary>
	/// Summary description for CustomDesignReportStep2.
	/// </summary>
	public class CustomDesignReportStep2 : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Label  Label2;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlDataFormat;
		protected System.Web.UI.WebControls.ListBox lbField;
		protected System.Web.UI.WebControls.ListBox lbFormat;
		protected System.Web.UI.WebControls.DropDownList ddlDataSort;
		protected System.Web.UI.WebControls.TextBox tbDataView;
		protected System.Web.UI.WebControls.DropDownList ddlStatistic;
		protected System.Web.UI.WebControls.ListBox lbStatistic;
		protected System.Web.UI.WebControls.RadioButtonList rblSortType;
		protected System.Web.UI.WebControls.ListBox lbSortList;
		protected System.Web.UI.WebControls.DropDownList ddlGroupField;
		protected System.Web.UI.WebControls.ImageButton ImageButton4;
		protected System.Web.UI.WebControls.ImageButton ImageButton5;
		protected System.Web.UI.WebControls.ImageButton ImageButton6;
		protected System.Web.UI.WebControls.ImageButton ImageButton7;
		protected System.Web.UI.WebControls.ImageButton btnNext;
		protected System.Web.UI.WebControls.ImageButton btUpItem;
		protected System.Web.UI.WebControls.ImageButton btDownItem;
		protected System.Web.UI.WebControls.ImageButton Button1;
		protected System.Web.UI.WebControls.ListBox lbGroupField;

		public System.Data.DataTable RPTMaster;
		public System.Data.DataTable RPTDetail;
		public DataRow NewRow;
		/// <summary>
		/// Table of the numeric and date formats the user can pick from. Each sFormatType is
		/// "&lt;type&gt;&lt;spec&gt;", and updateDDLDataFormat filters on the type part.
		/// </summary>
		STRUCTFieldFormat[] structFieldFormat = new STRUCTFieldFormat[13];
		int nObjectId = 0 ;
		/// <summary>
		/// The 8 is only a starting value, because Page_Load overwrites it from the request on
		/// every load.
		/// </summary>
		int nProjectID = 8;
		/// <summary>
		/// Fills all 13 entries of structFieldFormat: indexes 0 to 7 are float formats and 8 to 12
		/// are datetime formats.
		/// </summary>
		public CustomDesignReportStep2()
		{
			structFieldFormat[ 0].sFormatType= "<float><c>";
			structFieldFormat[ 0].sFormatString= "(货币格式-保留两位小数)" ;
			structFieldFormat[ 1].sFormatType= "<float><c3>";
			structFieldFormat[ 1].sFormatString= "(货币格式-保留三位小数)" ;
			structFieldFormat[ 2].sFormatType= "<float><f>";
			structFieldFormat[ 2].sFormatString= "(保留两位小数-不显示千分位号)" ;
			structFieldFormat[ 3].sFormatType= "<float><f3>";
			structFieldFormat[ 3].sFormatString= "(保留三位小数-不显示千分位号)" ;
			structFieldFormat[ 4].sFormatType= "<float><n>";
			structFieldFormat[ 4].sFormatString= "(保留两位小数-显示千分位号)" ;
			structFieldFormat[ 5].sFormatType= "<float><n3>";
			structFieldFormat[ 5].sFormatString= "(保留三位小数-显示千分位号)" ;
			structFieldFormat[ 6].sFormatType= "<float><p>";
			structFieldFormat[ 6].sFormatString= "(百分比格式-保留两位小数)" ;
			structFieldFormat[ 7].sFormatType= "<float><p3>";
			structFieldFormat[ 7].sFormatString= "(百分比格式-保留三位小数)" ;
			structFieldFormat[ 8].sFormatType= "<datetime><d>";
			structFieldFormat[ 8].sFormatString= "(短式样日期格式)" ;
			structFieldFormat[ 9].sFormatType= "<datetime><D>";
			structFieldFormat[ 9].sFormatString= "(长式样日期格式)" ;
			structFieldFormat[10].sFormatType= "<datetime><f>";
			structFieldFormat[10].sFormatString= "(长式样日期时间格式)" ;
			structFieldFormat[11].sFormatType= "<datetime><g>";
			structFieldFormat[11].sFormatString= "(短式样日期时间格式)" ;
			structFieldFormat[12].sFormatType= "<datetime><t>";
			structFieldFormat[12].sFormatString= "(短式样时间格式)" ;
		}

		/// <summary>
		/// Rebuilds both dropdowns for the selected field's type. Each always starts with a default
		/// entry: "&lt;SF&gt;" for the format and "null" for the statistic. Only float fields get
		/// sum, avg and "sum|avg".
		/// </summary>
		private void updateDDLDataFormat( string sFormatType )
		{
			ddlDataFormat.Items.Clear() ;
			ddlDataFormat.Items.Add( new ListItem("系统格式","<SF>") );

			ddlStatistic.Items.Clear() ;
			ddlStatistic.Items.Add( new ListItem("不统计","null") );

			if( sFormatType.Equals("float") )
			{
				ddlStatistic.Items.Add( new ListItem("合计" ,"sum") );
				ddlStatistic.Items.Add( new ListItem("平均" ,"avg") );
				ddlStatistic.Items.Add( new ListItem("合计平均","sum|avg") );
			}

			// The test needs a match past index 0. "float" is found at index 1 in "<float><c>", so
			// that entry is added. An empty sFormatType matches at index 0, so non-numeric,
			// non-date fields get only the default format.
			for( int i=0; i<=structFieldFormat.Length-1; i++ )
				if( structFieldFormat[i].sFormatType.IndexOf( sFormatType ) > 0 )
					ddlDataFormat.Items.Add( new ListItem(structFieldFormat[i].sFormatString,structFieldFormat[i].sFormatType) ) ;
		}
		
		
		/// <summary>
		/// Fills the lists with one item per RPTDetail row, in row order, and gives every field the
		/// default format and statistic. Both dropdowns keep a placeholder at index 0, so row i
		/// appears at index i+1 in each of them.
		/// </summary>
		private void setLBFieldData()
		{
			lbField.Items.Clear();
			lbFormat.Items.Clear();
			lbStatistic.Items.Clear();

			ddlDataSort.Items.Clear();
			ddlDataSort.Items.Add( "－排序设定－" );
			ddlGroupField.Items.Clear();
			ddlGroupField.Items.Add( "－分组设定－" );

			for( int i=0; i<RPTDetail.Rows.Count; i++ )
			{
                lbField.Items.Add( new ListItem(RPTDetail.Rows[i]["sFieldNameCHN"].ToString(),RPTDetail.Rows[i]["sFieldName"].ToString()) );
				ddlDataSort.Items.Add( new ListItem(RPTDetail.Rows[i]["sFieldNameCHN"].ToString(),RPTDetail.Rows[i]["sFieldName"].ToString()) );
				ddlGroupField.Items.Add( new ListItem(RPTDetail.Rows[i]["sFieldNameCHN"].ToString(),RPTDetail.Rows[i]["sFieldName"].ToString()) );

				lbFormat.Items.Add( new ListItem("系统格式", "<SF>") );
				lbStatistic.Items.Add( new ListItem("不统计", "<null>") );
			}
		}

		/// <summary>
		/// Runs on every request, postbacks included, so RPTMaster, RPTDetail, nObjectId and
		/// nProjectID are set before any click or change handler uses them. ObjectId and ProjectID
		/// must be present and numeric, or int.Parse or ToString throws.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			RPTMaster = (System.Data.DataTable)Session["RPTMaster"];
			RPTDetail = (System.Data.DataTable)Session["RPTDetail"];
			nObjectId =  int.Parse(Request.Params["ObjectId"].ToString());
			nProjectID =  int.Parse(Request.Params["ProjectID"].ToString());

			// The lists are built only on the first load. On postbacks they keep their contents
			// between requests, including the user's edits.
			if( !IsPostBack )
			{
				this.tbDataView.Text = Request.QueryString["ObjectName"].ToString();
				setLBFieldData();
			}
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit( this );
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
			this.btUpItem.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.btDownItem.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
			this.Button1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton3_Click);
			this.ddlGroupField.SelectedIndexChanged += new System.EventHandler(this.ddlGroupField_SelectedIndexChanged);
			this.ImageButton4.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton4_Click);
			this.ImageButton5.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton5_Click);
			this.ImageButton6.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton6_Click);
			this.ImageButton7.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton7_Click);
			this.btnNext.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton8_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		
		private void btDownItem_Click(object sender, System.EventArgs e)
		{

		}

		private void btUpItem_Click(object sender, System.EventArgs e)
		{

		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
		}

		private void btNext_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Finds the selected field's sFieldType in RPTDetail and maps int, money, float, numeric
		/// and decimal to the float formats and datetime to the date formats. It then reselects the
		/// format already stored for this field.
		/// </summary>
		private void lbField_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( lbField.SelectedItem == null ) return ;

			string sField = lbField.SelectedItem.Value ;
			string sFieldType = "" ;

			int i;
			// If no row matches, sFieldType stays empty and the field gets only the default
			// format.
			for( i=0; i<RPTDetail.Rows.Count; i++) 
				if( RPTDetail.Rows[i]["sFieldName"].ToString() == sField )
				{
					sFieldType = RPTDetail.Rows[i]["sFieldType"].ToString() ;
					break;
				}
			
			if( sFieldType == "int" || sFieldType == "money" || 
				sFieldType == "float" || sFieldType == "numeric" || sFieldType == "decimal" )
				updateDDLDataFormat( "float" );
			else if( sFieldType == "datetime" )
				updateDDLDataFormat( "datetime" );
			else
				updateDDLDataFormat( "" );

			// The stored format is matched by text at the same index in lbFormat, which is
			// parallel to lbField. If nothing matches, the dropdown stays on its first item.
			int k = lbField.SelectedIndex ;
			for( int j=0; j<=ddlDataFormat.Items.Count-1; j++ )
				if( ddlDataFormat.Items[j].Text.Equals(lbFormat.Items[k].Text) )
				{
					ddlDataFormat.SelectedIndex = j ;
					break ;
				}
		}

		/// <summary>
		/// Stores the chosen format in lbFormat at the selected field's index. Next later reads
		/// each stored value into sFieldFormat.
		/// </summary>
		private void ddlDataFormat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( lbField.SelectedItem == null ) return ;

			int k = lbField.SelectedIndex ;
			lbFormat.Items[k].Text = ddlDataFormat.SelectedItem.Text ;
			lbFormat.Items[k].Value = ddlDataFormat.SelectedItem.Value ;
		}

		/// <summary>
		/// Adds the chosen field to lbSortList unless a sort entry with the same value already
		/// exists. Index 0 is the placeholder and is ignored.
		/// </summary>
		private void ddlDataSort_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( ddlDataSort.SelectedIndex == 0 )
				return ;

			bool bFind = false ;
			for( int i=0; i<=lbSortList.Items.Count-1; i++ )
				if( lbSortList.Items[i].Value == ddlDataSort.SelectedItem.Value )
				{
					bFind = true ;
					break ;
				}

			// The display text is the field name followed by the selected rblSortType text in
			// angle brackets, such as "Name<…>". Next searches this text to decide the sort
			// direction.
			if( !bFind )
				lbSortList.Items.Add( new ListItem( 
					ddlDataSort.SelectedItem.Text+"<"+rblSortType.SelectedItem.Text+">",
					ddlDataSort.SelectedItem.Value ) );
		}

		/// <summary>
		/// Same pattern as the format handler, but writes into lbStatistic, whose values become
		/// sGroupType.
		/// </summary>
		private void ddlStatistic_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( lbField.SelectedItem == null ) return ;

			int k = lbField.SelectedIndex ;
			lbStatistic.Items[k].Text = ddlStatistic.SelectedItem.Text ;
			lbStatistic.Items[k].Value = ddlStatistic.SelectedItem.Value ;
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Turns the lists into a new detail table, one row per lbField item in its current order,
		/// then hands off to step 3. Columns not set here stay DBNull.
		/// </summary>
		private void ImageButton8_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			System.Data.DataTable dt = new System.Data.DataTable();

			dt.Columns.Add( new DataColumn("nAreaType"			, typeof(int) ) );
			dt.Columns.Add( new DataColumn("nControlHandleID"	, typeof(int) ) );
			dt.Columns.Add( new DataColumn("nControlType"		, typeof(int) ) );
			dt.Columns.Add( new DataColumn("nControlWidth"		, typeof(int) ) );
			dt.Columns.Add( new DataColumn("nFieldFontSize"		, typeof(int) ) );
			dt.Columns.Add( new DataColumn("nGroupLevel"		, typeof(int) ) );
			dt.Columns.Add( new DataColumn("nLeftPosition"		, typeof(int) ) );
			dt.Columns.Add( new DataColumn("nSortOrder"			, typeof(int) ) );
			dt.Columns.Add( new DataColumn("nSortUpDown"		, typeof(int) ) );
			dt.Columns.Add( new DataColumn("nTemplateID"		, typeof(int) ) );
			dt.Columns.Add( new DataColumn("nTopPosition"		, typeof(int) ) );
			dt.Columns.Add( new DataColumn("nValueLen"			, typeof(int) ) );
			dt.Columns.Add( new DataColumn("nAtivityStatus"		, typeof(int) ) );
			dt.Columns.Add( new DataColumn("nGroupOrder"	    , typeof(int) ) );
			dt.Columns.Add( new DataColumn("nTemplateDetailID"	, typeof(int) ) );

			dt.Columns.Add( new DataColumn("sFieldFont"			, typeof(string) ) );
			dt.Columns.Add( new DataColumn("sFieldFormat"		, typeof(string) ) );
			dt.Columns.Add( new DataColumn("sFieldName"			, typeof(string) ) );
			dt.Columns.Add( new DataColumn("sFieldNameCHN"		, typeof(string) ) );
			dt.Columns.Add( new DataColumn("sFieldType"			, typeof(string) ) );
			dt.Columns.Add( new DataColumn("sFontColor"			, typeof(string) ) );
			dt.Columns.Add( new DataColumn("sGroupFieldName"	, typeof(string) ) );
			dt.Columns.Add( new DataColumn("sGroupType"			, typeof(string) ) );
			dt.Columns.Add( new DataColumn("sValue"				, typeof(string) ) );
			dt.Columns.Add( new DataColumn("sValueType"			, typeof(string) ) );

			// The session now points at the new table, while the RPTDetail field still holds the
			// table read in Page_Load. The type lookup below therefore still reads the old field
			// types.
			Session["RPTDetail"] = dt ;
			int j ;
			
			string sFieldName;
			string sFieldNameCHN ;
			string sFieldType = "";
			for( int i=0; i<lbField.Items.Count; i++ )
			{
				sFieldName   = lbField.Items[i].Value ;
				sFieldNameCHN = lbField.Items[i].Text ;

				NewRow = dt.NewRow() ;
				NewRow["sFieldName"]		= sFieldName ;
				NewRow["sFieldNameCHN"]     = sFieldNameCHN ;

				// 取字段类型
				sFieldType = "" ;
				// Copies each field's type from the original detail rows, matching on sFieldName.
				// An unmatched field gets an empty type.
				for( j=0; j<RPTDetail.Rows.Count; j++) 
					if( RPTDetail.Rows[j]["sFieldName"].ToString() == sFieldName )
					{
						sFieldType = RPTDetail.Rows[j]["sFieldType"].ToString() ;
						break;
					}
				NewRow["sFieldType"] = sFieldType ;
				NewRow["sFieldFormat"] = lbFormat.Items[i].Value ;
				NewRow["sGroupType"] = lbStatistic.Items[i].Value ;

				// nSortOrder is the field's 1-based position in lbSortList, or 0 if it is not
				// sorted. nSortUpDown defaults to 1 and becomes 2 when the entry text contains the
				// marker below. For example, the second sort entry gives nSortOrder 2.
				NewRow["nSortOrder"] = 0 ;
				NewRow["nSortUpDown"] = 1 ;
				for(  j=0; j<lbSortList.Items.Count; j++) 
					if( lbSortList.Items[j].Value == sFieldName )
					{
						NewRow["nSortOrder"] = j+1 ;
						if( lbSortList.Items[j].Text.IndexOf("升序") >= 0 )
							NewRow["nSortUpDown"] = 2;
						break;
					}

				// nGroupOrder is the 1-based position in lbGroupField, or 0 if the field is not
				// grouped.
				NewRow["nGroupOrder"] = 0 ;
				for(  j=0; j<lbGroupField.Items.Count; j++) 
					if( lbGroupField.Items[j].Value == sFieldName )
					{
						NewRow["nGroupOrder"] = j+1 ;
						break;
					}

				dt.Rows.Add( NewRow ) ;
			}
			
			
			string sObjectName ;
			string sObjectID ;
			sObjectName   = tbDataView.Text;
			sObjectID = nObjectId.ToString() ;
			
			// The object name is URL-encoded because it comes from free text in tbDataView.
			string sURL = "CustomDesignReportStep3.aspx?ObjectName=" + Server.UrlEncode(sObjectName)+"&ObjectID=" + sObjectID;
			sURL += "&ProjectID=" + nProjectID.ToString() ;
			Response.Redirect( sURL );
		}

		/// <summary>
		/// Back button: returns to step 1 and carries only ProjectID.
		/// </summary>
		private void ImageButton7_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sURL = "CustomDesignReportStep1.aspx?" ;
			sURL += "ProjectID=" + nProjectID.ToString() ;
			Response.Redirect( sURL );
		}

		/// <summary>
		/// Moves the selected sort entry up one place by swapping its text and value with the
		/// previous entry. For example, with k = 2, entries 1 and 2 trade contents and the
		/// selection moves to 1.
		/// </summary>
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if( lbSortList.SelectedItem == null ) return ;
			
			int k = lbSortList.SelectedIndex ;
			if( k == 0 ) return ;
			
			string sText = lbSortList.SelectedItem.Text ;
			string sValue = lbSortList.SelectedItem.Value ;
			
			lbSortList.SelectedItem.Text = lbSortList.Items[k-1].Text ;
			lbSortList.SelectedItem.Value = lbSortList.Items[k-1].Value ;
			
			lbSortList.Items[k-1].Text = sText  ;
			lbSortList.Items[k-1].Value = sValue ;
			
			lbSortList.SelectedIndex = k-1 ;
		}

		/// <summary>
		/// Mirror of the move-up handler. The last entry cannot move down.
		/// </summary>
		private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if( lbSortList.SelectedItem == null ) return ;
			
			int k = lbSortList.SelectedIndex ;
			if( k == lbSortList.Items.Count-1 ) return ;
			
			string sText = lbSortList.SelectedItem.Text ;
			string sValue = lbSortList.SelectedItem.Value ;
			
			lbSortList.SelectedItem.Text = lbSortList.Items[k+1].Text ;
			lbSortList.SelectedItem.Value = lbSortList.Items[k+1].Value ;
			
			lbSortList.Items[k+1].Text = sText  ;
			lbSortList.Items[k+1].Value = sValue ;
			
			lbSortList.SelectedIndex = k+1 ;
		}

		/// <summary>
		/// Removes the selected sort entry and resets ddlDataSort to its placeholder. This lets the
		/// same field be chosen again and still raise a change event.
		/// </summary>
		private void ImageButton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if( lbSortList.SelectedItem == null ) return ;
			
			int k = lbSortList.SelectedIndex ;
			lbSortList.Items.RemoveAt( k );
			ddlDataSort.SelectedIndex = 0;
		}

		/// <summary>
		/// Moves a group up one level. The same index k is moved in lbField, lbFormat and
		/// lbStatistic, which relies on grouped fields sitting at matching indexes at the front of
		/// lbField. For k = 2, item 2 becomes item 1 in all four lists.
		/// </summary>
		private void ImageButton4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if( lbGroupField.SelectedItem == null ) return ;
			
			int k = lbGroupField.SelectedIndex ;
			if( k == 0 ) return ;
			
			ListItem li = lbGroupField.SelectedItem ;
			lbGroupField.Items.RemoveAt( k );
			lbGroupField.Items.Insert( k-1, li );

			li = lbField.Items[k] ;
			lbField.Items.RemoveAt( k );
			lbField.Items.Insert( k-1, li );

			li = lbFormat.Items[k];
			lbFormat.Items.RemoveAt( k );
			lbFormat.Items.Insert( k-1, li );

			li = lbStatistic.Items[k];
			lbStatistic.Items.RemoveAt( k );
			lbStatistic.Items.Insert( k-1, li );
		}

		/// <summary>
		/// Adds a new group field at the end of lbGroupField and moves its lbField, lbFormat and
		/// lbStatistic entries to that same index j. This keeps grouped fields at the front in
		/// group order.
		/// </summary>
		private void ddlGroupField_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( ddlGroupField.SelectedIndex == 0 ) return ;

			int i ;
			bool bFind = false ;
			for( i=0; i<=lbGroupField.Items.Count-1; i++ )
				if( lbGroupField.Items[i].Value == ddlGroupField.SelectedItem.Value )
				{
					bFind = true ;
					break ;
				}

			if( !bFind )
			{
				lbGroupField.Items.Add( new ListItem(ddlGroupField.SelectedItem.Text,ddlGroupField.SelectedItem.Value) );
				int j = lbGroupField.Items.Count-1 ;
				
				// Ungrouped fields sit at or after index j, so moving one from i to j shifts only
				// other ungrouped fields. For example, with two existing groups, the field at
				// index 5 moves to index 2.
				for( i=0; i<lbField.Items.Count ; i++ )
					if( lbField.Items[i].Value == ddlGroupField.SelectedItem.Value )
						break;
				
				ListItem li = lbField.Items[i] ;
				lbField.Items.RemoveAt( i );
				lbField.Items.Insert( j, li );

				li = lbFormat.Items[i];
				lbFormat.Items.RemoveAt( i );
				lbFormat.Items.Insert( j, li );

				li = lbStatistic.Items[i];
				lbStatistic.Items.RemoveAt( i );
				lbStatistic.Items.Insert( j, li );
			}
		}

		/// <summary>
		/// Moves a group down one level, shifting the matching entries in all three parallel lists.
		/// The last group cannot move down.
		/// </summary>
		private void ImageButton5_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if( lbGroupField.SelectedItem == null ) return ;
			
			int k = lbGroupField.SelectedIndex ;
			if( k == lbGroupField.Items.Count-1 ) return ;
			
			ListItem li = lbGroupField.SelectedItem ;
			lbGroupField.Items.RemoveAt( k );
			lbGroupField.Items.Insert( k+1, li );
			
			li = lbField.Items[k] ;
			lbField.Items.RemoveAt( k );
			lbField.Items.Insert( k+1, li );

			li = lbFormat.Items[k];
			lbFormat.Items.RemoveAt( k );
			lbFormat.Items.Insert( k+1, li );

			li = lbStatistic.Items[k];
			lbStatistic.Items.RemoveAt( k );
			lbStatistic.Items.Insert( k+1, li );
		}

		private void ImageButton6_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if( lbGroupField.SelectedItem == null ) return ;
			
			int k = lbGroupField.SelectedIndex ;
			// The group entry is removed and its field moves to just after the remaining grouped
			// fields in lbField.
			lbGroupField.Items.RemoveAt( k );
			// j is counted after the removal. For example, with three groups, removing k = 0 gives
			// j = 2: the field leaves index 0, the other two grouped fields shift to 0 and 1, and
			// the field is reinserted at 2.
			int j = lbGroupField.Items.Count ;

			ListItem li = lbField.Items[k] ;
			lbField.Items.RemoveAt( k );
			lbField.Items.Insert( j, li );

			li = lbFormat.Items[k];
			lbFormat.Items.RemoveAt( k );
			lbFormat.Items.Insert( j, li );

			li = lbStatistic.Items[k];
			lbStatistic.Items.RemoveAt( k );
			lbStatistic.Items.Insert( j, li );
		}
	}
}
