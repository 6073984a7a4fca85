/*
 * Reads and writes customers, mostly through stored procedures that receive their arguments as
 * DbHelper parameters, and turns saved query templates into customer searches. The template search
 * loads items with QueryTemplateItemDB.GetTemplateItems and passes them to BuildTemplateQuery,
 * which fills a parameter list. TemplateCondition maps each item's view and field to a test on the
 * Customers alias c, and ColumnOf matches field names to detail members. TemplateCustomer reads
 * the same items the other way, into one CustomersDetail. Free-form customer lists get their where
 * clause from sCustomerWhere, which folds a role test into the operator condition.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Customers on SQL Server through DbHelper.</summary>
	public class CustomersDB
	{

		/// <summary>The user's own figures: no role, so none that sees the whole project.</summary>
		public MyCustomerDetail[] rStatMyCustomer(int nUserID, DateTime dtBegin, DateTime dtEnd, int nStatType, int nProjectID)
		{
			// The role goes in as the second argument, before the dates, which is where the
			// six-argument overload expects it.
			return rStatMyCustomer(nUserID, 0, dtBegin, dtEnd, nStatType, nProjectID);
		}

		/// <summary>
		/// Unlike rStatMyCustomer, this binds the user as nOperatorID and the dates as StartDate
		/// and EndDate, and passes the role on to the procedure.
		/// </summary>
		public CustomersDetail[] rGetMyCustomer(int nOperatorID, DateTime StartDate, DateTime EndDate, int nStatType, int nProjectID, int nRoleID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nOperatorID", nOperatorID));
			ps.Add(DbHelper.Param("StartDate", StartDate));
			ps.Add(DbHelper.Param("EndDate", EndDate));
			ps.Add(DbHelper.Param("nStatType", nStatType));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			return DbHelper.Select<CustomersDetail>("sp_Customers_rGetMyCustomer", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The date reaches the procedure as a string, not a DateTime, so its format is left to the
		/// caller.
		/// </summary>
		public DataTable dtGetMyCustomerInfo(int nUserID, int nProjectID, int nRoleID, string dtDate)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			ps.Add(DbHelper.Param("dtDate", dtDate));
			return DbHelper.ExecuteTable("sp_Customers_dtGetMyCustomerInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The ID is an object bound as given, and the row is read through a stored procedure
		/// rather than a built select.
		/// </summary>
		public CustomersDetail GetCustomersInfo(object nCustomerID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCustomerID", nCustomerID));
			return DbHelper.SelectOne<CustomersDetail>("sp_Customers_GetCustomersInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public CustomersDetail[] rGetAllCustomerInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("Customers", sFields, sFieldNames, sConditions);
			return DbHelper.Select<CustomersDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// The single string is bound under the name sCustomerIDs, the same name
		/// rGetNoteCustomerInfo and rGetCustomerInfoBySection use.
		/// </summary>
		public CustomersDetail[] rGetCustomerInfo(string sCustomerID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sCustomerIDs", sCustomerID));
			return DbHelper.Select<CustomersDetail>("sp_Customers_rGetCustomerInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public DataTable rGetNoteCustomerInfo(string sCustomerID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sCustomerIDs", sCustomerID));
			return DbHelper.ExecuteTable("sp_Customers_rGetNoteCustomerInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The detail's members are added first and nUserID after them, so the procedure receives
		/// both; the result is what ExecuteNonQuery returns.
		/// </summary>
		public int nUpdateCustomers(CustomersDetail objCustomerDetail, int nUserID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objCustomerDetail);
			ps.Add(DbHelper.Param("nUserID", nUserID));
			return DbHelper.ExecuteNonQuery("sp_Customers_nUpdateCustomers", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Uses the same parameters as nUpdateCustomers. Unlike the inserts in the other classes,
		/// it runs ExecuteNonQuery, not Scalar&lt;int&gt;.
		/// </summary>
		public int nInsertCustomers(CustomersDetail objCustomerDetail, int nUserID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objCustomerDetail);
			ps.Add(DbHelper.Param("nUserID", nUserID));
			return DbHelper.ExecuteNonQuery("sp_Customers_nInsertCustomers", CommandType.StoredProcedure, ps.ToArray());
		}

		public CustomersDetail[] rFindQueryTemplateCustomer(int nCurProject, int nTemplateID, int nUserID, int nRoleID)
		{
			// DateTime.MinValue is not after 1 January 1900, so BuildTemplateQuery adds no
			// contact-date condition for this overload.
			return rFindQueryTemplateCustomer(nCurProject, nTemplateID, nUserID, nRoleID, DateTime.MinValue);
		}

		public int nGetCustomerNumber(string[] sqlwhere, string[] sqlCond)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The where clause, role handling included, is built here as text and handed to the
			// procedure as the single string parameter sWhere.
			ps.Add(DbHelper.Param("sWhere", sCustomerWhere(sqlwhere, sqlCond)));
			return DbHelper.Scalar<int>("sp_Customers_nGetCustomerNumber", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>The customer a saved query template describes: the template's conditions on
		/// vw_Customers_GetInfo (CustomerQuery.SetData writes each as the column's name without its type
		/// prefix) set the members of that name; null when the template holds none.</summary>
		public CustomersDetail GetTemplateCustomerInfo(int nTemplateID)
		{
			return TemplateCustomer(new QueryTemplateItemDB().GetTemplateItems(nTemplateID));
		}

		public static CustomersDetail TemplateCustomer(QueryTemplateItemDetail[] items)
		{
			// Stays null until a value converts, so a template whose matching values all fail
			// conversion also yields null.
			CustomersDetail customer = null;
			// A null item array is treated as empty.
			foreach (QueryTemplateItemDetail item in items ?? new QueryTemplateItemDetail[0])
			{
				// Only items saved against vw_Customers_GetInfo are read. The view name is
				// compared ignoring case, while the field name below is compared exactly.
				if (!string.Equals(item.sViewName, "vw_Customers_GetInfo", StringComparison.OrdinalIgnoreCase))
					continue;
				// Every writable member whose prefix-stripped name equals the item's field gets
				// the value; when several items name the same field, the last one wins.
				foreach (System.Reflection.PropertyInfo p in typeof(CustomersDetail).GetProperties())
					if (p.CanWrite && CustomersDetail.sGetDataBaseField(p.Name) == item.sFieldName)
					{
						try
						{
							// A value that ConvertTo rejects with a FormatException is skipped and
							// leaves that member unset; any other exception leaves the method.
							object value = DbHelper.ConvertTo(item.sFieldValue, p.PropertyType);
							customer = customer ?? new CustomersDetail();
							p.SetValue(customer, value, null);
						}
						catch (FormatException)
						{
						}
					}
			}
			return customer;
		}

		public CustomrerNumberDistributingDetail[] rStatAllCustomerByAttribute(int nProjectID, string sParameterValues, string sActionTypeIDs)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("sParameterValues", sParameterValues));
			ps.Add(DbHelper.Param("sActionTypeIDs", sActionTypeIDs));
			return DbHelper.Select<CustomrerNumberDistributingDetail>("sp_Customers_rStatAllCustomerByAttribute", CommandType.StoredProcedure, ps.ToArray());
		}

		public CustomersDetail[] rGetCustomerInfoBySection(string sCustomerIDs)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sCustomerIDs", sCustomerIDs));
			return DbHelper.Select<CustomersDetail>("sp_Customers_rGetCustomerInfoBySection", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// All five arguments are strings bound as given, the IDs and the date included.
		/// </summary>
		public CustomersDetail[] rGetMyCustomerInfo(string nUserID, string nProjectID, string nRoleID, string dtDate, string sCustomerType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			ps.Add(DbHelper.Param("dtDate", dtDate));
			ps.Add(DbHelper.Param("sCustomerType", sCustomerType));
			return DbHelper.Select<CustomersDetail>("sp_Customers_rGetMyCustomerInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public MyCustomerDetail[] rStatMyCustomer(int nUserID, int nRoleID, DateTime beginDate, DateTime endDate, int nStatType, int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			ps.Add(DbHelper.Param("beginDate", beginDate));
			ps.Add(DbHelper.Param("endDate", endDate));
			ps.Add(DbHelper.Param("nStatType", nStatType));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			return DbHelper.Select<MyCustomerDetail>("sp_Customers_rStatMyCustomer", CommandType.StoredProcedure, ps.ToArray());
		}

		public CustomersDetail[] GetCustomersInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			// Names and conditions are kept out of BuildSelect so that the where clause comes only
			// from sCustomerWhere, which is appended when it returns text.
			string sSql = DbHelper.BuildSelect("vw_Customers_GetInfo", sFields, null, null);
			string sWhere = sCustomerWhere(sFieldNames, sConditions);
			if (sWhere != "")
				sSql += " where " + sWhere;
			return DbHelper.Select<CustomersDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>The customers a saved query template finds in a project, of the user (or of the whole
		/// project when his role sees it), last contacted on or after dt when one is given.</summary>
		public CustomersDetail[] rFindQueryTemplateCustomer(int nCurProject, int nTemplateID, int nUserID, int nRoleID, DateTime dt)
		{
			// The parameter list starts empty and BuildTemplateQuery fills it in step with the
			// placeholders it writes, so the same list goes to Select.
			QueryTemplateItemDetail[] items = new QueryTemplateItemDB().GetTemplateItems(nTemplateID);
			List<SqlParameter> ps = new List<SqlParameter>();
			string sSql = BuildTemplateQuery(items, nCurProject, nUserID, nRoleID, dt, ps);
			return DbHelper.Select<CustomersDetail>(sSql, CommandType.Text, ps.ToArray());
		}

		/// <summary>
		/// The where clause of a customer list from the field names and conditions the pages give
		/// ("nOperatorID", "= 5"). "nRoleID" is no column of Customers: a role that sees the whole project
		/// (Roles.nSystemRole 4) lifts the nOperatorID condition, any other role leaves it.
		/// </summary>
		public static string sCustomerWhere(string[] sFieldNames, string[] sConditions)
		{
			List<string> names = new List<string>();
			List<string> conds = new List<string>();
			// Null means no nRoleID entry was seen, and empty means one was seen without a
			// condition; neither changes the operator test.
			string sRole = null;
			if (sFieldNames != null)
				for (int i = 0; i < sFieldNames.Length; i++)
				{
					// A null name becomes empty, and a missing, short or null conditions array
					// gives an empty condition, so the names array sets the length.
					string sName = sFieldNames[i] == null ? "" : sFieldNames[i].Trim();
					string sCond = sConditions != null && i < sConditions.Length && sConditions[i] != null ? sConditions[i].Trim() : "";
					// The nRoleID entry is taken out of the lists and never reaches BuildWhere as
					// a column; if several are given, the last one is kept.
					if (string.Equals(sName, "nRoleID", StringComparison.OrdinalIgnoreCase))
						sRole = sCond;
					else
					{
						names.Add(sName);
						conds.Add(sCond);
					}
				}
			// The match ignores case, and only the first nOperatorID entry receives the role test.
			int nOperator = names.FindIndex(delegate(string s) { return string.Equals(s, "nOperatorID", StringComparison.OrdinalIgnoreCase); });
			// Example: names nProjectID, nOperatorID and nRoleID with conditions "= 3", "= 5" and
			// "= 2" leave nProjectID "= 3", plus the name "(nOperatorID" with "= 5 or exists
			// (select 1 from Roles where nRoleID = 2 and nSystemRole = 4))". The opening
			// parenthesis rides on the name and the closing one ends the condition, so together
			// they enclose the or.
			if (sRole != null && sRole != "" && nOperator >= 0)
			{
				names[nOperator] = "(nOperatorID";
				conds[nOperator] += " or exists (select 1 from Roles where nRoleID " + sRole + " and nSystemRole = 4))";
			}
			return DbHelper.BuildWhere(names.ToArray(), conds.ToArray());
		}

		/// <summary>
		/// These are the only operators a template item may use after trimming and lowercasing. An
		/// item with any other operator is skipped, so only these texts are written into the SQL.
		/// </summary>
		static readonly string[] sTemplateOperators = { "=", "<>", ">", ">=", "<", "<=", "like" };

		/// <summary>
		/// The select of a query template: each item (view, field without its type prefix, value,
		/// operator) becomes a condition with its value as a parameter; an item whose field or operator
		/// is not known adds none.
		/// </summary>
		public static string BuildTemplateQuery(QueryTemplateItemDetail[] items, int nProjectID, int nUserID, int nRoleID, DateTime dtContactDate, List<SqlParameter> ps)
		{
			// Customers with nAvailableStatus 0 are never returned, and the alias c is what
			// TemplateCondition's tests refer to.
			System.Text.StringBuilder sb = new System.Text.StringBuilder("select c.* from Customers c where c.nProjectID = @nProjectID and c.nAvailableStatus <> 0");
			// Returns the user's own customers, or all customers in the project when the role's
			// nSystemRole is 4, matching the test sCustomerWhere adds when a role is given.
			sb.Append(" and (c.nOperatorID = @nUserID or exists (select 1 from Roles r where r.nRoleID = @nRoleID and r.nSystemRole = 4))");
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			// A contact date not after 1 January 1900, DateTime.MinValue included, adds neither a
			// date condition nor a parameter.
			if (dtContactDate > new DateTime(1900, 1, 1))
			{
				sb.Append(" and c.dtContactDate >= @dtContactDate");
				ps.Add(DbHelper.Param("dtContactDate", dtContactDate));
			}
			// Null items give the base query with its three or four parameters.
			if (items == null)
				return sb.ToString();
			foreach (QueryTemplateItemDetail item in items)
			{
				string sOperator = item.sOperator == null ? "" : item.sOperator.Trim().ToLower();
				if (Array.IndexOf(sTemplateOperators, sOperator) < 0)
					continue;
				// Placeholders are numbered by the list's current size, so each is unique. With a
				// contact date the list holds four parameters, so the first accepted item becomes
				// @p4 and the next @p5; skipped items add nothing.
				string sParam = "@p" + ps.Count;
				string sCondition = TemplateCondition(item.sViewName ?? "", item.sFieldName ?? "", sOperator + " " + sParam);
				// An item whose view or field TemplateCondition does not know is dropped before
				// its parameter is added, which keeps placeholders and parameters in step.
				if (sCondition == null)
					continue;
				sb.Append(" and ").Append(sCondition);
				// A like value is wrapped in percent signs so it matches anywhere, e.g. "abc"
				// becomes "%abc%"; other operators get the value as stored.
				ps.Add(DbHelper.Param(sParam, sOperator == "like" ? "%" + item.sFieldValue + "%" : item.sFieldValue));
			}
			return sb.ToString();
		}

		static string TemplateCondition(string sView, string sField, string sTest)
		{
			// The view name is trimmed, lowercased and tested in this order, so a name containing
			// both customerevents and customers takes the events branch; the opportunity phase
			// name must match exactly.
			string sViewName = sView.Trim().ToLower();
			string sColumn;
			if (sViewName.IndexOf("customerevents") >= 0)
			{
				// Fields are compared ignoring case but without trimming here, unlike in ColumnOf,
				// which trims.
				if (string.Equals(sField, "EventTypeID", StringComparison.OrdinalIgnoreCase))
					return "exists (select 1 from CustomerEvents e where e.nCustomerID = c.nCustomerID and e.nEventTypeID " + sTest + ")";
				// Counts days since the customer's latest event. A customer with no events gets a
				// null, which no comparison satisfies, so that customer is left out.
				if (string.Equals(sField, "TraceDay", StringComparison.OrdinalIgnoreCase))
					return "datediff(day, (select max(e.dtEventTime) from CustomerEvents e where e.nCustomerID = c.nCustomerID), getdate()) " + sTest;
				return null;
			}
			if (sViewName.IndexOf("familystructure") >= 0)
				return string.Equals(sField, "FamilyStructureID", StringComparison.OrdinalIgnoreCase)
					? "exists (select 1 from CustomerFamilyStructure f where f.nCustomerID = c.nCustomerID and f.nFamilyStructureID " + sTest + ")"
					: null;
			if (sViewName == "customeropportunityphase")
			{
				// Only a member name of the detail type reaches the SQL text; the item's own field
				// text never does.
				sColumn = ColumnOf(typeof(CustomerOpportunityPhaseDetail), sField);
				return sColumn == null ? null
					: "exists (select 1 from CustomerOpportunityPhase o where o.nCustomerID = c.nCustomerID and o." + sColumn + " " + sTest + ")";
			}
			if (sViewName.IndexOf("customers") >= 0)
			{
				sColumn = ColumnOf(typeof(CustomersDetail), sField);
				return sColumn == null ? null : "c." + sColumn + " " + sTest;
			}
			return null;
		}

		/// <summary>The member of a detail whose name without its type prefix is the field.</summary>
		static string ColumnOf(Type detail, string sField)
		{
			// Returns the first member, in GetProperties order, whose
			// CustomersDetail.sGetDataBaseField name equals the trimmed field ignoring case. The
			// same stripping is applied to CustomerOpportunityPhaseDetail members too.
			foreach (System.Reflection.PropertyInfo p in detail.GetProperties())
				if (string.Equals(CustomersDetail.sGetDataBaseField(p.Name), sField.Trim(), StringComparison.OrdinalIgnoreCase))
					return p.Name;
			return null;
		}
	}
}
