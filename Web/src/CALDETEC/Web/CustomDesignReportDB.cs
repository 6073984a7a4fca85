/*
 * Builds report SELECT text and reads and writes report template rows in SQL Server, using the
 * connection string in the "ConnectionString" app setting. GetTable runs any query text. The
 * builder methods use it to read template detail, template master and data dictionary rows, then
 * join field lists, filters, caller conditions and ORDER BY clauses into one SELECT string, which
 * they return without running. When a dictionary object has Type 6, ReportStoreProc runs that
 * object as a stored procedure, and the value of its output parameter is used as the FROM source.
 * nInsertRecord and nUpdateRecord call the insert procedures for template master and detail rows,
 * and each method opens and closes its own connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace CALDETEC.Web
{
	/// <summary>
	/// Has no fields, so calls share no state; every method reads the connection string again and
	/// uses a new connection.
	/// </summary>
	public class CustomDesignReportDB
	{

		public CustomDesignReportDB()
		{
		
		}

		//执行一个Select语句
		public DataTable GetTable(string sqlStatement)
		{
            // The table is returned even when the query matches nothing; Fill still adds the
            // result columns, so callers can test Rows.Count for zero.
            DataTable dt = new DataTable();
            dt.TableName = "Table";

			SqlConnection myConnection = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			SqlDataAdapter myCommand = new SqlDataAdapter();
			// The finally block closes the connection even when Open, the command or Fill throws,
			// and the exception still reaches the caller.
			try
			{
			myConnection.Open();

			SqlCommand command = new SqlCommand(sqlStatement,myConnection);
			command.CommandType = CommandType.Text;
			
			myCommand.SelectCommand = command;
			// Fill opens no connection of its own here, because the connection is already open; it
			// loads every row of the first result set into dt.
			myCommand.Fill(dt);
			}
			finally
			{
			myConnection.Close();
			}

			return dt;
		}

		//根据TemplateID获取URL中显示在网页上的对象
		public string GetReportObject(int TemplateID)
		{
			// Returns every selected value of the non-AreaType-1 detail rows as one flat string,
			// row by row in the eleven-column order of the SELECT, each value trimmed and followed
			// by "^"; no rows gives "".
			string rt = "";
			string sql ="select FieldName,LeftPosition,TopPosition,FieldNameCHN ,ControlHandleID, " ;
				sql += "ControlType, FieldFont, FieldFontSize, FontColor , AreaType ,ControlWidth " ;
				sql += "  from dbo.RptTemplateDetail where AreaType<>1";
				sql = sql +"and TemplateID=" + TemplateID.ToString().Trim();

            DataTable dt = GetTable(sql);
			// Example: two rows produce 22 values, so the string holds 22 "^" marks, and DBNull
			// values become empty items between them.
			for(int i=0;i<=dt.Rows.Count-1;i++)
				for(int j=0;j<=dt.Columns.Count-1;j++)	rt =rt + dt.Rows[i][j].ToString().Trim() +"^";
			return rt;  
		}

		//从DataBase取SQL语句
		public string GetReportSQLFromDatabase(int TemplateID,string CustomerCondition)
		{
			string rt="";
			string sqlFieldlist="";
			string sqlOrder="" ;
			string sql="" ;
            DataTable dt = null;
			
			// AreaType 1 rows, in TemplateDetailID order, make up the report's select list; the
			// same rows are written through nUpdateRecord.
			sql += " select FieldName,FieldNameCHN  from dbo.RptTemplateDetail ";
			sql += " where AreaType =1 " ;
			sql = sql +" and  TemplateID=" + TemplateID.ToString().Trim();
			sql += " order by TemplateDetailID " ;
			dt = GetTable(sql);
			//主要处理表单区有项目ProjectID or CandidateID or...
			if(dt.Rows.Count == 0 )  return rt;
			// The first field name is kept for the fallback filter, which is used only when the
			// select list has no ProjectID column.
			string sqlwhere=dt.Rows[0][0].ToString()  ;
			
			// Each row becomes "FieldName FieldNameCHN," so FieldNameCHN acts as the column alias;
			// rows (ProjectID, P) and (Score, S) give "ProjectID P,Score S" once the trailing
			// comma is cut.
			for(int i=0;i<=dt.Rows.Count-1;i++)	sqlFieldlist=sqlFieldlist+dt.Rows[i][0].ToString().Trim() + " " + dt.Rows[i][1].ToString().Trim() + "," ;
			if (sqlFieldlist.Length >0) sqlFieldlist=sqlFieldlist.Substring(0,sqlFieldlist.Length -1) ;
			//处理表单区有排序的项目
			sql="";
			// Only rows with SortOrder above zero are sorted on, in SortOrder order; a SortUpDown
			// of "1" means descending and any other value ascending.
			sql += "select FieldName,SortUpDown  from dbo.RptTemplateDetail ";
			sql += " where AreaType =1  and  SortOrder >0 " ;
			sql = sql +" and  TemplateID=" + TemplateID.ToString().Trim();
			sql += "order by SortOrder " ;
			dt = GetTable(sql);
			for(int i=0;i<=dt.Rows.Count-1;i++)	if(dt.Rows[i][1].ToString().Trim().Equals("1")) sqlOrder=sqlOrder + dt.Rows[i][0].ToString().Trim() +" desc ,";
							else sqlOrder=sqlOrder + dt.Rows[i][0].ToString().Trim() +" ,";
			// Example: A with SortUpDown 1 and B with 0 build "A desc ,B ,", and cutting the last
			// comma leaves "order by A desc ,B ".
			if (sqlOrder.Length>0) { 
				sqlOrder=sqlOrder.Substring(0,sqlOrder.Length-1) ;
				sqlOrder="order by " + sqlOrder ;}

			//取Template信息
			sql="";
			// Reads the template master row: the largest ObjectName of the matching data
			// dictionary object is the FROM source, and ProjectId and DefaultCondition follow as
			// columns 1 and 2.
			sql += "select ObjectName = (select max(ObjectName) from DataDictionaryMaster  " ;
			sql += "where DataDictionaryMaster.ObjectID =RptTemplatemaster.ObjectID ) ,ProjectId  " ;
			sql += " ,DefaultCondition from dbo.RptTemplatemaster " ;
			sql = sql +" where  TemplateID=" + TemplateID.ToString();
			dt = GetTable(sql);
			// A missing master row also gives an empty string, even though the field and order
			// lists are already built.
			if(dt.Rows.Count == 0 )  return rt;
			
			string sqlObjectName=dt.Rows[0][0].ToString().Trim();
			string sqlFilter="";
			// The check is case-insensitive and matches "projectid" anywhere in the field list,
			// aliases included; the filter then uses the master row's ProjectId.
			if (sqlFieldlist.ToLower().IndexOf("projectid") >= 0 )  
				sqlFilter = " where ProjectID = " + dt.Rows[0][1].ToString().Trim();
			else
				sqlFilter ="where not (" + sqlwhere + " is null) ";

			string sqlCustomerCondition=dt.Rows[0][2].ToString().Trim();
			
			// A non-empty caller condition replaces the stored DefaultCondition. It is appended
			// unchanged right after the filter, so it has to continue the WHERE clause, for
			// example by starting with "and".
			if (CustomerCondition!=null && !CustomerCondition.Equals(""))  sqlCustomerCondition=CustomerCondition;

			// Example: "select ProjectID P,Score S from   Obj   where ProjectID = 7  and Score>0
			// order by Score ".
			rt ="select " + sqlFieldlist + " from   " +  sqlObjectName +"  " + sqlFilter +"  " +sqlCustomerCondition+"  "+sqlOrder ; 
			
			return rt;
		}


		//从WEB页面来进行查询报表的SQL语句
		public string GetReportSQLFromWebpage(int ProjectID,int ObjectID,string FieldList,string OrderList,string CustomerCondition)
		{
			string rt="";
			string sqlFieldlist="";
			string sqlOrder="" ;
			string sql="" ;
		
			string  FieldNameList=FieldList;
			string  OrderFieldList=OrderList;
			string  CCondition=CustomerCondition;


			// Looks up the data dictionary object; column 0 is its name and column 1 its Type.
			sql="SELECT ObjectName,Type " ;
            sql += "FROM DataDictionaryMaster ";
			sql = sql +"WHERE ObjectID = " + ObjectID.ToString() ;
			
			DataTable dt = GetTable(sql) ;
			
			if(dt.Rows.Count == 0 )  return rt;
			
			string sqlObjectName=dt.Rows[0][0].ToString().Trim();
			
			// For Type 6 the object is run as a stored procedure, and the text in its output
			// parameter replaces the name used after FROM.
			if(dt.Rows[0][1].ToString().Trim().Equals("6") ) sqlObjectName = ReportStoreProc(ObjectID,sqlObjectName);

			
			//处理表单区有名称改变的项目
			string wherefield="";

			// FieldList entries have the form "Caption^Column<...>^". Each entry adds "Column
			// [Caption]", and wherefield ends up holding the column of the last entry. The loop
			// ends when no "^" is left or when one sits at position 0, and an entry with no "<"
			// makes Substring throw ArgumentOutOfRangeException.
			while (FieldNameList.IndexOf("^") >0 ) 
			{
				// Example: "Name^EmpName<a>^Age^EmpAge<b>^" becomes "EmpName [Name],EmpAge [Age]"
				// once the loop and the comma trim finish.
				sqlFieldlist=FieldNameList.Substring(0,FieldNameList.IndexOf("^")) ;
				FieldNameList=FieldNameList.Remove(0,FieldNameList.IndexOf("^")+1);
				
				sqlFieldlist= FieldNameList.Substring(0,FieldNameList.IndexOf("<")) + " ["  + sqlFieldlist   + "]";
				wherefield = FieldNameList.Substring(0,FieldNameList.IndexOf("<"));
				FieldNameList=FieldNameList.Remove(0,FieldNameList.IndexOf("^")+1);
				sqlOrder=sqlOrder+sqlFieldlist+","; 
			} 

			if (sqlOrder.Length >0) sqlOrder=sqlOrder.Substring(0,sqlOrder.Length -1) ;
			// sqlOrder served only as the accumulator for the select list; it is moved into
			// FieldNameList and cleared so it can be used again for the order clause.
			FieldNameList=sqlOrder;
			sqlOrder="";

			//处理表单区有排序的项目
			sqlFieldlist="";
			// OrderList entries have the form "Column<x<D>...^". The column is read up to the
			// first "<", two "<" marks are skipped, and D up to ">" decides the direction, where
			// "1" means descending. Example: "EmpAge<a<1>^" adds "EmpAge desc ,".
			while (OrderFieldList.IndexOf("^") >0 ) 
			{
				sqlFieldlist=OrderFieldList.Substring(0,OrderFieldList.IndexOf("<")) ;
				OrderFieldList=OrderFieldList.Remove(0,OrderFieldList.IndexOf("<")+1);
				OrderFieldList=OrderFieldList.Remove(0,OrderFieldList.IndexOf("<")+1);
				if(OrderFieldList.Substring(0,OrderFieldList.IndexOf(">")).Equals("1")) sqlOrder=sqlOrder + sqlFieldlist +" desc ,";
				else sqlOrder=sqlOrder + sqlFieldlist +" ,";
				OrderFieldList=OrderFieldList.Remove(0,OrderFieldList.IndexOf("^")+1);
			}

			OrderFieldList=sqlOrder;
			
			sqlOrder="";
			// An empty order list leaves OrderFieldList empty, so no ORDER BY is added.
			if (OrderFieldList.Length>0) { 
				OrderFieldList=OrderFieldList.Substring(0,OrderFieldList.Length-1) ;
				OrderFieldList="order by " + OrderFieldList ;
			
			}

			string sqlFilter="";
			// The check runs on the built select list, captions included; if it matches, the
			// filter uses the ProjectID argument instead of a stored value.
			if (FieldNameList.ToLower().IndexOf("projectid") >= 0 )  
				sqlFilter = " where ProjectID =  " + ProjectID.ToString();
			else
				sqlFilter ="where not (" + wherefield + " is null) ";

			// CustomerCondition is inserted unchanged between the filter and the ORDER BY; a null
			// value adds nothing, because string concatenation treats null as empty.
			rt ="select " + FieldNameList + " from  " +  sqlObjectName +"  " + sqlFilter +"  " +CCondition+"  "+ OrderFieldList ; 
		
			return rt;
		}


		//从WEB页面来进行查询报表的SQL语句
		public string GetReportSQLFromWebpage(int ProjectID,int ObjectID,string FieldList,string OrderList,string CustomerCondition,string sGroupField,string sStaticField)
		{
			string rt="";
			string sqlFieldlist="";
			string sqlOrder="" ;
			string sql="" ;
			
			string FieldNameList=FieldList;
			string OrderFieldList=OrderList;
			string CCondition=CustomerCondition;
			string wherefield="";

			
			sql="SELECT ObjectName,Type " ;
            sql += "FROM DataDictionaryMaster ";
			sql = sql +"WHERE ObjectID = " + ObjectID.ToString() ;
			
			DataTable dt = GetTable(sql) ;
			
			
			if(dt.Rows.Count == 0 )  return rt;
			
			string sqlObjectName=dt.Rows[0][0].ToString().Trim();
			// The "#temp" name is built from the dictionary name before any stored-procedure
			// substitution.
			string tempObjectName ="#temp"+sqlObjectName;
			
			if(dt.Rows[0][1].ToString().Trim().Equals("6") == true) sqlObjectName = ReportStoreProc(ObjectID,sqlObjectName);

			
			//处理表单区有名称改变的项目
			string sqlNullColumns="";
			// Uses the same "Caption^Column<...>^" parsing as the five-argument overload, and also
			// adds one "null" per field to sqlNullColumns.
			while (FieldNameList.IndexOf("^") >0 ) 
			{
				sqlFieldlist=FieldNameList.Substring(0,FieldNameList.IndexOf("^")) ;
				FieldNameList=FieldNameList.Remove(0,FieldNameList.IndexOf("^")+1);
				
				sqlFieldlist= FieldNameList.Substring(0,FieldNameList.IndexOf("<"))+ " ["  + sqlFieldlist   + "]";
				wherefield = FieldNameList.Substring(0,FieldNameList.IndexOf("<")) ;
				
				FieldNameList=FieldNameList.Remove(0,FieldNameList.IndexOf("^")+1);
				sqlOrder=sqlOrder+sqlFieldlist+","; 
				if(sqlNullColumns=="") sqlNullColumns+="null";
				else sqlNullColumns+=",null";
			} 

			if (sqlOrder.Length >0) sqlOrder=sqlOrder.Substring(0,sqlOrder.Length -1) ;
			// Every result row gets a constant extra column mycolumntype with value 1, placed
			// after the caption-aliased fields.
			FieldNameList=sqlOrder+" ,1 as mycolumntype " ;
		
			sqlNullColumns =sqlNullColumns+ " union select " + sqlNullColumns + " 9 as mycolumntype as A";
			sqlOrder="";
			
			//处理表单区有排序的项目
			sqlFieldlist="";
			// Uses the same "Column<x<D>...^" order parsing as the five-argument overload, where D
			// of "1" means descending.
			while (OrderFieldList.IndexOf("^") >0 ) 
			{
				sqlFieldlist=OrderFieldList.Substring(0,OrderFieldList.IndexOf("<")) ;
				OrderFieldList=OrderFieldList.Remove(0,OrderFieldList.IndexOf("<")+1);
				OrderFieldList=OrderFieldList.Remove(0,OrderFieldList.IndexOf("<")+1);
				if(OrderFieldList.Substring(0,OrderFieldList.IndexOf(">")).Equals("1")) sqlOrder=sqlOrder + sqlFieldlist +" desc ,";
				else sqlOrder=sqlOrder + sqlFieldlist +" ,";
				OrderFieldList=OrderFieldList.Remove(0,OrderFieldList.IndexOf("^")+1);
			}

			OrderFieldList=sqlOrder;
			
			sqlOrder="";
			if (OrderFieldList.Length>0) { 
				OrderFieldList=OrderFieldList.Substring(0,OrderFieldList.Length-1) ;
				OrderFieldList="order by " + OrderFieldList ;
			
			}


			

			string sqlFilter="";
			if (FieldNameList.ToLower().IndexOf("projectid") >= 0 )  
				sqlFilter = " where ProjectID =  " + ProjectID.ToString();
			else
				sqlFilter ="where not (" + wherefield + " is null) ";

			// The resulting string has the same shape as the five-argument overload, apart from
			// the extra mycolumntype column.
			rt ="select " + FieldNameList + " from  " +  sqlObjectName +"  " + sqlFilter +"  " +CCondition+"  "+ OrderFieldList ; 
		
			return rt;
		}



		//从WEB页面来进行统计查询报表的SQL语句
		public string GetStatisticSQLFromWebpage(int ProjectID,int ObjectID,string FieldList,string FieldStatistic,string CustomerCondition)
		{
			string rt="";
			string sql="" ;
			string FieldName="";
			string Statistictype="";
			string wherefield="";
			
			string FieldNameList=FieldList;
			string FieldStatisticList=FieldStatistic;
			string CCondition=CustomerCondition;

			//取表名
			sql="SELECT ObjectName,Type " ;
            // The table name is resolved the same way as in the other builders, including the Type
            // 6 stored-procedure case.
            sql += "FROM DataDictionaryMaster ";
			sql = sql +"WHERE ObjectID = " + ObjectID.ToString() ;
			
			DataTable dt = GetTable(sql) ;
			if(dt.Rows.Count == 0 )  return rt;
			
			string sqlObjectName=dt.Rows[0][0].ToString().Trim();
			
			if (dt.Rows[0][1].ToString().Trim().Equals("6") ) 
				sqlObjectName = ReportStoreProc(ObjectID,sqlObjectName);
		
			//处理统计字段
			while (FieldStatisticList.IndexOf("^") >0 ) 
			{
				
				// Each "type^" entry in FieldStatistic is paired by position with one
				// "Caption^Column<...>^" entry in FieldList. FieldList must hold at least as many
				// entries, or Substring throws.
				Statistictype= FieldStatisticList.Substring(0,FieldStatisticList.IndexOf("^"));
				FieldStatisticList=FieldStatisticList.Remove(0,FieldStatisticList.IndexOf("^")+1);
				
				FieldName = FieldNameList.Substring(0,FieldNameList.IndexOf("^")) ;
				
				FieldNameList=FieldNameList.Remove(0,FieldNameList.IndexOf("^")+1);
				
				// wherefield holds the column of the entry just consumed, so after the loop the
				// fallback filter tests the last consumed column.
				wherefield=FieldNameList.Substring(0,FieldNameList.IndexOf("<"));
				
				FieldNameList=FieldNameList.Remove(0,FieldNameList.IndexOf("^")+1);
				
				// "sum" and "avg" each add one aggregate aliased as the caption plus a 合计 or 平均
				// suffix; "sum|avg" adds both, and any other type adds nothing but still uses up
				// its field entry.
				if (Statistictype.Equals("sum")) rt = rt + Statistictype + "(" +wherefield +") [" + FieldName + " 合计]," ;
				if (Statistictype.Equals("avg")) rt = rt + Statistictype + "(" +wherefield +") [" + FieldName + " 平均]," ;

				if (Statistictype.Equals("sum|avg"))
				{
					rt = rt + "sum(" +wherefield +") [" + FieldName + " 合计]," ;
					rt = rt + "avg(" +wherefield +") [" + FieldName + " 平均]," ;
				}
					
			} 

			string sqlFilter="";
			// FieldNameList now holds only the field entries the loop did not consume, so the
			// projectid check looks only at that remainder.
			if (FieldNameList.ToLower().IndexOf("projectid") >= 0 )  
				sqlFilter = " where ProjectID = " + ProjectID.ToString();
			else
				sqlFilter ="where not (" + wherefield + " is null) ";

			
			//组成SQL语句
			if(!rt.Equals("") )
			{
				rt = rt + "count(*) 记录数";
				rt ="select " + rt + " from  " +  sqlObjectName +"  " + sqlFilter +"  " +CCondition ;	
			}
			return rt;
		}


		//建立新模板
		public int nInsertRecord(
							int ObjectID,
							string CustomerCondition,
							int TopMargin,
							int BottomMargin,
							int LeftMargin,
							int RighMargin,
							string TemplateCode,
							string TemplateName,
							int ProjectID,
							int RowCounts,
							int TemplateWidth,
							int TemplateHeight)
		{
			
			// Inserts one template master row through sp_RptTemplateMaster_insert and returns the
			// TemplateID the procedure writes to its output parameter.
			SqlConnection myConnection = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			SqlCommand myCommand = new SqlCommand("sp_RptTemplateMaster_insert", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;
			SqlParameterCollection myParam = myCommand.Parameters;

			myParam.Add(new SqlParameter("@TemplateID", SqlDbType.Int));
			myParam.Add(new SqlParameter("@ObjectID", SqlDbType.Int));
			myParam.Add(new SqlParameter("@DefaultCondition", SqlDbType.NChar,500));
			myParam.Add(new SqlParameter("@ModuleCode", SqlDbType.NVarChar,50));
			myParam.Add(new SqlParameter("@ModuleName", SqlDbType.NVarChar,100));
			myParam.Add(new SqlParameter("@LeftMargin", SqlDbType.Int ));
			myParam.Add(new SqlParameter("@TopMargin", SqlDbType.Int));
			myParam.Add(new SqlParameter("@RighMargin",SqlDbType.Int));
			myParam.Add(new SqlParameter("@BottomMargin", SqlDbType.Int));
			myParam.Add(new SqlParameter("@FieldFont", SqlDbType.NChar,50));
			myParam.Add(new SqlParameter("@FieldFontSize", SqlDbType.Int));
			myParam.Add(new SqlParameter("@TemplateCode", SqlDbType.NChar,50));
			myParam.Add(new SqlParameter("@TemplateName", SqlDbType.NChar,100));
			myParam.Add(new SqlParameter("@ProjectID", SqlDbType.Int));
			myParam.Add(new SqlParameter("@RowCounts", SqlDbType.Int));
			myParam.Add(new SqlParameter("@TemplateWidth", SqlDbType.Int));
			myParam.Add(new SqlParameter("@TemplateHeight", SqlDbType.Int));
	
			myParam["@TemplateID"].Direction = ParameterDirection.Output;
			myParam["@ObjectID"].Value = ObjectID;
			// CustomerCondition is stored as DefaultCondition, which GetReportSQLFromDatabase uses
			// when it gets no caller condition.
			myParam["@DefaultCondition"].Value = CustomerCondition;
			// Module code and name, field font and font size are always stored as blank or zero,
			// whatever the caller passes.
			myParam["@ModuleCode"].Value = "";
			myParam["@ModuleName"].Value = "";
			myParam["@LeftMargin"].Value = LeftMargin;
			myParam["@TopMargin"].Value = TopMargin;
			myParam["@RighMargin"].Value = RighMargin;
			myParam["@BottomMargin"].Value = BottomMargin;
			myParam["@FieldFont"].Value = "";
			myParam["@FieldFontSize"].Value = 0;
			myParam["@TemplateCode"].Value = TemplateCode;
			myParam["@TemplateName"].Value = TemplateName;
			myParam["@ProjectID"].Value = ProjectID;
			myParam["@RowCounts"].Value = RowCounts;
			myParam["@TemplateWidth"].Value = TemplateWidth;
			myParam["@TemplateHeight"].Value = TemplateHeight;
			
	
					

			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();

			// The output value is parsed as an int; if the procedure leaves it DBNull, ToString
			// gives "" and int.Parse throws FormatException.
			return int.Parse( myParam["@TemplateID"].Value.ToString().Trim());
		}

		//增加一个对象到模板中
		public int nUpdateRecord(int TemplateID,
									string FieldName,
									string FieldFormat,
									int TopPosition,
									int LeftPosition ,
									string FieldType , 
									string FieldFont , 
									int FieldFontSize , 
									int AreaType  , 
									string FieldNameCHN , 
									int SortOrder , 
									int ControlType , 
									int ControlHandleID , 
									string FontColor , 
									int ControlWidth,
									int SortUpDown,
									string GroupType)
		{
			
			SqlConnection myConnection = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			// Despite the method name, this adds a new detail row through the detail insert
			// procedure. AreaType, SortOrder and SortUpDown then control where the row appears in
			// the builders above.
			SqlCommand myCommand = new SqlCommand("sp_RptTemplateDetail_insert", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;
			SqlParameterCollection myParam = myCommand.Parameters;

			myParam.Add(new SqlParameter("@TemplateDetailID", SqlDbType.Int));
			myParam.Add(new SqlParameter("@TemplateID", SqlDbType.Int));
			myParam.Add(new SqlParameter("@FieldName", SqlDbType.NChar,50));
			myParam.Add(new SqlParameter("@FieldFormat", SqlDbType.NVarChar,20));
			myParam.Add(new SqlParameter("@Value", SqlDbType.NVarChar,500));
			myParam.Add(new SqlParameter("@ValueLen", SqlDbType.Int));
			myParam.Add(new SqlParameter("@ValueType", SqlDbType.NChar,20));
			myParam.Add(new SqlParameter("@TopPosition", SqlDbType.Int));
			myParam.Add(new SqlParameter("@LeftPosition", SqlDbType.Int));
			myParam.Add(new SqlParameter("@FieldType", SqlDbType.NChar,20));
			myParam.Add(new SqlParameter("@GroupType", SqlDbType.NChar,20));
			myParam.Add(new SqlParameter("@GroupLevel", SqlDbType.Int));
			myParam.Add(new SqlParameter("@FieldFont", SqlDbType.NChar,50));
			myParam.Add(new SqlParameter("@FieldFontSize", SqlDbType.Int));
			myParam.Add(new SqlParameter("@GroupFieldName", SqlDbType.NChar,50));
			myParam.Add(new SqlParameter("@AreaType", SqlDbType.Int));
			myParam.Add(new SqlParameter("@FieldNameCHN", SqlDbType.NChar,100));
			myParam.Add(new SqlParameter("@SortOrder", SqlDbType.Int));
			myParam.Add(new SqlParameter("@ControlType",SqlDbType.Int));
			myParam.Add(new SqlParameter("@ControlHandleID",SqlDbType.Int));
			myParam.Add(new SqlParameter("@FontColor", SqlDbType.NChar,20));
			myParam.Add(new SqlParameter("@ControlWidth", SqlDbType.Int));
			myParam.Add(new SqlParameter("@SortUpDown", SqlDbType.Int));
	
			myParam["@TemplateDetailID"].Direction = ParameterDirection.Output;
			myParam["@TemplateID"].Value = TemplateID;
			myParam["@FieldName"].Value = FieldName;
			myParam["@FieldFormat"].Value = FieldFormat;
			// Value, ValueLen, ValueType, GroupLevel and GroupFieldName are always stored as blank
			// or zero.
			myParam["@Value"].Value = "";
			myParam["@ValueLen"].Value = 0;
			myParam["@ValueType"].Value = "";
			myParam["@TopPosition"].Value = TopPosition;
			myParam["@LeftPosition"].Value = LeftPosition;
			myParam["@FieldType"].Value = FieldType;
			myParam["@GroupType"].Value = GroupType;
			myParam["@GroupLevel"].Value = 0;
			myParam["@FieldFont"].Value = FieldFont;
			myParam["@FieldFontSize"].Value = FieldFontSize;
			myParam["@GroupFieldName"].Value  = "";
			myParam["@AreaType"].Value = AreaType;
			myParam["@FieldNameCHN"].Value = FieldNameCHN;
			myParam["@SortOrder"].Value = SortOrder;
			myParam["@ControlType"].Value = ControlType;
			myParam["@ControlHandleID"].Value = ControlHandleID;
			myParam["@FontColor"].Value = FontColor;
			myParam["@ControlWidth"].Value = ControlWidth;
			myParam["@SortUpDown"].Value = SortUpDown;

			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();

			// The new TemplateDetailID output is never read; the method always returns 0.
			return 0;
		}

		//执行存储过程
		public string ReportStoreProc(int ObjectID,string ObjectName)
		{

			SqlConnection myConnection = new SqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			
			// The dictionary ObjectName is used directly as the stored procedure name.
			SqlCommand myCommand = new SqlCommand(ObjectName, myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;
			SqlParameterCollection myParam = myCommand.Parameters;
			
			// The object's DataDictionaryDetail rows with IsOutput=0 define the procedure's
			// parameters. Remark holds each literal value, or for a char type a text containing
			// "output" that marks the output parameter.
			string sSQL="select FieldName,FieldLength,Type,Remark from DataDictionaryDetail where  ObjectID="+ObjectID.ToString() + " and IsOutput=0";

			DataTable dt = GetTable(sSQL) ;

			string OutputFieldName="";
			string FieldName="";
			int  FieldLength =0;
			string FieldType="";
			string Remark="";

			//添加入存储过程的参数
			for (int i=0;i<=dt.Rows.Count-1;i++)
			{

				FieldName= dt.Rows[i][0].ToString().Trim();
				// FieldLength must parse as an int for every row, not only for char types, or
				// int.Parse throws.
				FieldLength=int.Parse(dt.Rows[i][1].ToString().Trim());
				FieldType=dt.Rows[i][2].ToString().Trim();
				Remark=dt.Rows[i][3].ToString().Trim();
				
				// Types are matched by case-insensitive substring, so nvarchar and varchar count
				// as char, and bigint and smallint count as int. A type that matches none of the
				// checks adds no parameter.
				if (FieldType.ToLower().IndexOf("char") >= 0 ) 
				{
					myParam.Add(new SqlParameter(FieldName, SqlDbType.NVarChar,FieldLength));
					if (Remark.ToLower().IndexOf("output") >= 0 ) 
					{
						OutputFieldName=FieldName;
						myParam[FieldName].Direction = ParameterDirection.Output;
					}
					else	myParam[FieldName].Value =Remark;
				}
					

				if (FieldType.ToLower().IndexOf("datetime") >= 0 ) 
				{
					myParam.Add(new SqlParameter(FieldName, SqlDbType.DateTime));
					// Non-char values are parsed from Remark with the current culture, and text
					// that does not parse throws before the procedure runs.
					myParam[FieldName].Value = System.DateTime.Parse( Remark) ;
				}

				if (FieldType.ToLower().IndexOf("int") >= 0 ) 
				{
					myParam.Add(new SqlParameter(FieldName, SqlDbType.Int));
					myParam[FieldName].Value = int.Parse( Remark );
				}
				

				if (FieldType.ToLower().IndexOf("decimal") >= 0 ) 
				{
					myParam.Add(new SqlParameter(FieldName, SqlDbType.Decimal));
					myParam[FieldName].Value = Decimal.Parse( Remark );
				}
				

				if (FieldType.ToLower().IndexOf("money") >= 0 ) 
				{
					myParam.Add(new SqlParameter(FieldName, SqlDbType.Money));
					// Money parameters get their value from float.Parse, not from Decimal.Parse.
					myParam[FieldName].Value = float.Parse( Remark );
				}
				
				if (FieldType.ToLower().IndexOf("float") >= 0 ) 
				{
					myParam.Add(new SqlParameter(FieldName, SqlDbType.Float));
					myParam[FieldName].Value = float.Parse( Remark );
				}
			}

	
			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();


			// Returns the trimmed value of the last char parameter marked "output". If none was
			// marked, OutputFieldName stays "" and the lookup by that name throws.
			return myParam[OutputFieldName].Value.ToString().Trim();
		}
	}
}
