/*
 * Keeps a per-user XML query file and turns it into a customer search. LoadXmlData creates the
 * file from the template and adds each analysis group's items from the database. Something outside
 * this class fills the ItemValue fields, which arrayGetAnalysisItem reads back as id and value
 * serials. rGetUtilityCustomerInfo builds a parameterised query from those serials through
 * BuildCondition, looking up each item's column and operator in the same file.
 * sGetResultCustomerIDSerial stores the matching customer ids back in the file, so LoadXmlData
 * must have added a group before any of its items can take part in a search.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of CustomerAnalysisQuery between the pages and the data layer.</summary>
	public class CustomerAnalysisQueryMng
	{

		/// <summary>
		/// Readies the user's query file (sDestPath) for an analysis group: at the start it is made anew
		/// from the query template (sSourcePath); a group not yet in it gets its node under
		/// QueryConditionPart with one AnalysisItem per item of the group (ItemID, ItemValue, FieldName,
		/// FieldCHNName, ControlType, SourceCondition, MatchingCondition: the order Toolkit.CheckData reads).
		/// </summary>
		public void LoadXmlData(bool bStart, int nAnalysisGroupID, int nOrder, int nUserID, string sSourcePath, string sDestPath)
		{
			XmlDocument doc = new XmlDocument();
			// On a start, or when there is no saved file, the document stays empty, so the check
			// below falls through to the template.
			if (!bStart && File.Exists(sDestPath))
				doc.Load(sDestPath);
			// This also catches a saved file that lacks QueryConditionPart; Load then replaces its
			// whole content with the template.
			if (doc.SelectSingleNode("CustomerAnalysisQuery/QueryConditionPart") == null)
			{
				if (File.Exists(sSourcePath))
					doc.Load(sSourcePath);
				else
					doc.LoadXml("<CustomerAnalysisQuery><QueryConditionPart /><CustomerInfoPart><CustomerID>-1</CustomerID></CustomerInfoPart></CustomerAnalysisQuery>");
			}
			// A group that is already present is left as it is, so values entered earlier for its
			// items survive later calls.
			if (doc.SelectSingleNode("CustomerAnalysisQuery/QueryConditionPart/AnalysisGroup/GroupID[.=\"" + nAnalysisGroupID + "\"]") == null)
			{
				DataTable items = DbHelper.ExecuteTable("select si.nSystemAnalysisItemID, si.sFieldName, si.sFieldCHNName, si.nControlType, si.sParameterName, ci.sMatchingCondition"
					+ " from CustomerAnalysisItem ci inner join SystemAnalysisItem si on si.nSystemAnalysisItemID = ci.nSystemAnalysisItemID"
					+ " where ci.nCustomerAnalysisGroupID = @nAnalysisGroupID order by ci.nCustomerAnalysisItemID",
					CommandType.Text, DbHelper.Param("nAnalysisGroupID", nAnalysisGroupID));
				XmlElement group = doc.CreateElement("AnalysisGroup");
				AddText(group, "GroupID", nAnalysisGroupID.ToString());
				AddText(group, "Order", nOrder.ToString());
				foreach (DataRow row in items.Rows)
				{
					XmlElement item = doc.CreateElement("AnalysisItem");
					AddText(item, "ItemID", Convert.ToString(row["nSystemAnalysisItemID"]));
					AddText(item, "ItemValue", "");
					AddText(item, "FieldName", Convert.ToString(row["sFieldName"]));
					AddText(item, "FieldCHNName", Convert.ToString(row["sFieldCHNName"]));
					AddText(item, "ControlType", Convert.ToString(row["nControlType"]));
					// Stored as the text "ParameterName='x'"; a null parameter name gives an empty
					// condition.
					AddText(item, "SourceCondition", row["sParameterName"] == DBNull.Value ? "" : "ParameterName='" + row["sParameterName"] + "'");
					// A missing matching condition defaults to equality, the same default
					// BuildCondition falls back to.
					AddText(item, "MatchingCondition", row["sMatchingCondition"] == DBNull.Value ? "=" : Convert.ToString(row["sMatchingCondition"]));
					group.AppendChild(item);
				}
				doc.SelectSingleNode("CustomerAnalysisQuery/QueryConditionPart").AppendChild(group);
			}
			// The file is saved even when nothing changed, so a first call always leaves sDestPath
			// written.
			doc.Save(sDestPath);
		}

		/// <summary>
		/// InnerText escapes the text, so values holding &lt; or &amp; stay valid XML.
		/// </summary>
		static void AddText(XmlElement parent, string sName, string sText)
		{
			XmlElement e = parent.OwnerDocument.CreateElement(sName);
			e.InnerText = sText;
			parent.AppendChild(e);
		}

		/// <summary>
		/// The conditions entered for the checked groups (sAnalysisGroupID "3,5") in the user's query file:
		/// [0] the item ids "1,4", [1] their values in the same order joined by '|' (a check box list's
		/// value holds commas), [2] the values that are not empty, "" when nothing was entered.
		/// </summary>
		public string[] arrayGetAnalysisItem(string sAnalysisGroupID, int nUserID, string sCleanXmlPath)
		{
			List<string> ids = new List<string>(), values = new List<string>(), given = new List<string>();
			XmlDocument doc = new XmlDocument();
			doc.Load(sCleanXmlPath);
			// A null or blank id list yields three empty strings. Ids that match no group in the
			// file are skipped silently.
			foreach (string sGroupID in (sAnalysisGroupID ?? "").Split(','))
			{
				if (sGroupID.Trim() == "")
					continue;
				XmlNode groupID = doc.SelectSingleNode("CustomerAnalysisQuery/QueryConditionPart/AnalysisGroup/GroupID[.=\"" + sGroupID.Trim() + "\"]");
				if (groupID == null)
					continue;
				foreach (XmlNode item in groupID.ParentNode.SelectNodes("AnalysisItem"))
				{
					// An item without an ItemValue node counts as empty, which keeps the id and
					// value lists the same length.
					string sValue = item.SelectSingleNode("ItemValue") == null ? "" : item.SelectSingleNode("ItemValue").InnerText;
					ids.Add(item.SelectSingleNode("ItemID").InnerText);
					values.Add(sValue);
					if (sValue != "")
						given.Add(sValue);
				}
			}
			// Example: items 1 and 4 with values "a" and "" give { "1,4", "a|", "a" }.
			return new string[] { string.Join(",", ids.ToArray()), string.Join("|", values.ToArray()), string.Join("|", given.ToArray()) };
		}

		/// <summary>
		/// The customers of the project that meet the entered conditions: each item with a value compares
		/// the customer's column named by its FieldName with its MatchingCondition (=, &lt;&gt;, &gt;, &lt;, &gt;=, &lt;=,
		/// like; a list of values "1,2" with = or &lt;&gt; is one of them / none of them). No rows when no
		/// condition was entered.
		/// </summary>
		public DataTable rGetUtilityCustomerInfo(AnalysisQueryConditionDetail condition, int nProjectID, int nSystemRoleID, int nUserID, string sCleanXmlPath, bool bItemValueExist)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			string sSql = "select c.nCustomerID, c.sName, c.sSex, c.sMobile, c.sFirstTelephone, c.sAddress, c.sOperatorName from Customers c where c.nProjectID = @nProjectID";
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			string sWhere = BuildCondition(condition, sCleanXmlPath, ps);
			// With no usable condition, "1 = 0" returns an empty table that still has the result
			// columns.
			if (!bItemValueExist || sWhere == "")
				sSql += " and 1 = 0";
			else
				sSql += sWhere;
			return DbHelper.ExecuteTable(sSql + " order by c.nCustomerID", CommandType.Text, ps.ToArray());
		}

		/// <summary>
		/// Only these operators reach the SQL text; any other MatchingCondition becomes "=".
		/// </summary>
		static readonly string[] Operators = { "=", "<>", ">", "<", ">=", "<=", "like" };

		static string BuildCondition(AnalysisQueryConditionDetail condition, string sCleanXmlPath, List<SqlParameter> ps)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(sCleanXmlPath);
			// Ids and values are paired by position, so the two serials must list items in the
			// same order. Pairing stops at the shorter list.
			string[] ids = (condition.sAnalysisItemIDSerial ?? "").Split(',');
			string[] values = (condition.sAnalysisItemValueSerial ?? "").Split('|');
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < ids.Length && i < values.Length; i++)
			{
				// Quotes around a value are stripped, and an empty value means no condition for
				// that item.
				string sValue = values[i].Trim().Trim('"');
				if (ids[i].Trim() == "" || sValue == "")
					continue;
				string sItemPath = "AnalysisItem[ItemID=\"" + ids[i].Trim() + "\"]";
				// The item is looked up first in the condition's own group; if it is not there,
				// the first group that holds the item id is used.
				XmlNode item = doc.SelectSingleNode("CustomerAnalysisQuery/QueryConditionPart/AnalysisGroup[GroupID=\"" + condition.nAnalysisGroupID + "\"]/" + sItemPath)
					?? doc.SelectSingleNode("CustomerAnalysisQuery/QueryConditionPart/AnalysisGroup/" + sItemPath);
				if (item == null || item.SelectSingleNode("FieldName") == null)
					continue;
				string sField = item.SelectSingleNode("FieldName").InnerText.Trim();
				// The field name is written into the SQL text itself, so only plain identifiers
				// are accepted; any other item is skipped.
				if (!Regex.IsMatch(sField, "^[A-Za-z_][A-Za-z0-9_]*$"))
					continue;
				string sOperator = item.SelectSingleNode("MatchingCondition") == null ? "=" : item.SelectSingleNode("MatchingCondition").InnerText.Trim().ToLower();
				if (Array.IndexOf(Operators, sOperator) < 0)
					sOperator = "=";
				// Parameter names come from the item's position, such as v0 and v1, so they stay
				// unique within one query.
				string sName = "v" + i;
				if (sOperator == "like")
				{
					// "like" matches anywhere in the column: a value of "13" is sent as "%13%".
					sb.Append(" and c.").Append(sField).Append(" like @").Append(sName);
					ps.Add(DbHelper.Param(sName, "%" + sValue + "%"));
				}
				else if ((sOperator == "=" || sOperator == "<>") && sValue.IndexOf(',') >= 0)
				{
					// Example: at position 1, "=" with "1,2" adds " and c.field in (@v1_0,@v1_1)";
					// "<>" gives "not in" instead.
					string[] parts = sValue.Split(',');
					List<string> names = new List<string>();
					for (int j = 0; j < parts.Length; j++)
					{
						names.Add("@" + sName + "_" + j);
						ps.Add(DbHelper.Param(sName + "_" + j, parts[j].Trim()));
					}
					sb.Append(" and c.").Append(sField).Append(sOperator == "=" ? " in (" : " not in (").Append(string.Join(",", names.ToArray())).Append(")");
				}
				else
				{
					// Example: ">=" with "5" at position 2 adds " and c.field >= @v2".
					sb.Append(" and c.").Append(sField).Append(" ").Append(sOperator).Append(" @").Append(sName);
					ps.Add(DbHelper.Param(sName, sValue));
				}
			}
			return sb.ToString();
		}

		public int nInsertCustomerAnalysisGroup(CustomerAnalysisGroupDetail oCustomerAnalysisGroup, string sAnalysisItemIDSerial, string sMatchingSerial, OperatorDetail item)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The group detail, the two serials and the operator detail are sent together as the
			// procedure's parameters; the row count comes back as the result.
			DbHelper.AddDetail(ps, oCustomerAnalysisGroup);
			ps.Add(DbHelper.Param("sAnalysisItemIDSerial", sAnalysisItemIDSerial));
			ps.Add(DbHelper.Param("sMatchingSerial", sMatchingSerial));
			DbHelper.AddDetail(ps, item);
			return DbHelper.ExecuteNonQuery("sp_CustomerAnalysisQuery_nInsertCustomerAnalysisGroup", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateAnalysisQueryGroup(CustomerAnalysisGroupDetail oCustomerAnalysisGroup, string sAnalysisItemIDSerial, string sMatchingSerial, OperatorDetail item)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, oCustomerAnalysisGroup);
			ps.Add(DbHelper.Param("sAnalysisItemIDSerial", sAnalysisItemIDSerial));
			ps.Add(DbHelper.Param("sMatchingSerial", sMatchingSerial));
			DbHelper.AddDetail(ps, item);
			return DbHelper.ExecuteNonQuery("sp_CustomerAnalysisQuery_nUpdateAnalysisQueryGroup", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Keeps the customers found for the entered conditions in the user's query file
		/// (CustomerInfoPart/CustomerID "12,15", "-1" for none), where CustomerInfo.aspx shows them.
		/// </summary>
		public void sGetResultCustomerIDSerial(AnalysisQueryConditionDetail condition, int nProjectID, int nSystemRoleID, int nUserID, string sCleanXmlPath)
		{
			// Passing true means only the entered conditions decide the result; with no conditions
			// the list is empty.
			DataTable dt = rGetUtilityCustomerInfo(condition, nProjectID, nSystemRoleID, nUserID, sCleanXmlPath, true);
			List<string> ids = new List<string>();
			foreach (DataRow row in dt.Rows)
				ids.Add(Convert.ToString(row["nCustomerID"]));
			XmlDocument doc = new XmlDocument();
			doc.Load(sCleanXmlPath);
			XmlNode root = doc.SelectSingleNode("CustomerAnalysisQuery");
			// The result nodes are created when the file lacks them, so a file made from a
			// template without CustomerInfoPart still works.
			XmlNode part = root.SelectSingleNode("CustomerInfoPart") ?? root.AppendChild(doc.CreateElement("CustomerInfoPart"));
			XmlNode customers = part.SelectSingleNode("CustomerID") ?? part.AppendChild(doc.CreateElement("CustomerID"));
			// Example: customers 12 and 15 give "12,15", and no match stores "-1".
			customers.InnerText = ids.Count == 0 ? "-1" : string.Join(",", ids.ToArray());
			doc.Save(sCleanXmlPath);
		}
	}
}
