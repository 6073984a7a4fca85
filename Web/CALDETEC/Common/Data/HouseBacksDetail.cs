/*
 * Carries one HouseBacks row for a contract as serializable auto-properties: the application, a
 * series of confirmations and the refund figures.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of HouseBacks: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class HouseBacksDetail
	{
		public int nContractID { get; set; }
		public DateTime dtApplyDate { get; set; }
		public string sReason { get; set; }
		/// <summary>
		/// Most stages (charge, manager, engineer, law department, financial principal, project
		/// principal) are a person string, a DateTime and an opinion string, while sale control has
		/// only a person and a date. The class enforces no order between the stages and doesn't
		/// require a date to come with a person.
		/// </summary>
		public string sConfirmByCharge { get; set; }
		public DateTime dtChargeConfirmDate { get; set; }
		public string sChargeProcessMind { get; set; }
		public string sConfirmByManager { get; set; }
		public DateTime dtManagerConfirmDate { get; set; }
		public string sManagerProcessMind { get; set; }
		public string sEngineer { get; set; }
		public DateTime dtEngineerAuditDate { get; set; }
		public string sEngineerOpinion { get; set; }
		public string sConfirmByLawDepartmentPrincipal { get; set; }
		public DateTime dtLawDepartmentConfirmDate { get; set; }
		public string sLawDepartmentConfirmProcessMind { get; set; }
		public string sConfirmByFinancialPrincipal { get; set; }
		public DateTime dtFinancialPrincipalConfirmDate { get; set; }
		public string sFinancialParincipalProcessMind { get; set; }
		public string sConfirmByProjectPrincipal { get; set; }
		public DateTime dtProjectPrincipalConfirmDate { get; set; }
		public string sProjectPrincipalProcessMind { get; set; }
		/// <summary>
		/// The discount, back-house, handling-charge and money-back-confirm amounts are independent
		/// decimals, and none of them is derived from another here.
		/// </summary>
		public decimal dlDiscountAmount { get; set; }
		public decimal dlBackHouseAmount { get; set; }
		public decimal dlHandlingCharge { get; set; }
		public string sHouseBackMode { get; set; }
		public DateTime dtHandlingChargeDate { get; set; }
		public DateTime dtMoneyBackDate { get; set; }
		public DateTime dtSaleControlAuditDate { get; set; }
		public string sSaleControl { get; set; }
		public int nProjectID { get; set; }
		public decimal dlMoneyBackConfirm { get; set; }
	}
}
