/*
 * Runs the steps in a parking space's sale life: subscription, change of space, change of holder,
 * discount change, return, special cancellation, contract validity adjustment and payment template
 * creation. The change operations send a change detail, a ParkingEventsDetail and the operator's
 * detail together to one stored procedure, so the change and its event are handed over in a single
 * call. The two template methods read back a decimal instead of ExecuteNonQuery's result. No state
 * is kept, and each call builds its own parameter list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of ParkingProcess between the pages and the data layer.</summary>
	public class ParkingProcessMng
	{

		/// <summary>
		/// Takes the parking ID and the contract ID separately; neither is checked against the
		/// other here.
		/// </summary>
		public int nSpecialParkingCancel(int nParkingID, int nParkingContractID, OperatorDetail DOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nParkingID", nParkingID));
			ps.Add(DbHelper.Param("nParkingContractID", nParkingContractID));
			DbHelper.AddDetail(ps, DOperator);
			return DbHelper.ExecuteNonQuery("sp_ParkingProcess_nSpecialParkingCancel", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The operator's detail is appended before the event detail here, unlike
		/// nParkingChangeHolder and nParkingChangeDiscount. Stored procedure parameters are bound
		/// by name, so this order does not change what the procedure receives.
		/// </summary>
		public int nParkingBack(ParkingBacksDetail rParkingBackDetail, OperatorDetail rOperatorDetail, ParkingEventsDetail rParkingEventsDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rParkingBackDetail);
			DbHelper.AddDetail(ps, rOperatorDetail);
			DbHelper.AddDetail(ps, rParkingEventsDetail);
			return DbHelper.ExecuteNonQuery("sp_ParkingProcess_nParkingBack", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nParkingChangeHolder(ParkingRenamesDetail parkingRenameDetail, ParkingEventsDetail parkingEventsDetail, OperatorDetail opeDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, parkingRenameDetail);
			DbHelper.AddDetail(ps, parkingEventsDetail);
			DbHelper.AddDetail(ps, opeDetail);
			return DbHelper.ExecuteNonQuery("sp_ParkingProcess_nParkingChangeHolder", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nParkingChangeDiscount(ParkingDiscountsDetail objParkingDiscountsDetail, ParkingEventsDetail objParkingEventsDetail, OperatorDetail objOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objParkingDiscountsDetail);
			DbHelper.AddDetail(ps, objParkingEventsDetail);
			DbHelper.AddDetail(ps, objOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_ParkingProcess_nParkingChangeDiscount", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Two overloads run the same procedure. C# picks this one when the nJoinHouseContract
		/// argument is not an int, such as DBNull.Value or a boxed value, and picks the int
		/// overload otherwise.
		/// </summary>
		public decimal nCreateParkingProcessTemplate(ProcessAmountDetail entryProcessAmount, int nParkingContractID, object nJoinHouseContract, DateTime Today, decimal nPercent)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, entryProcessAmount);
			ps.Add(DbHelper.Param("nParkingContractID", nParkingContractID));
			ps.Add(DbHelper.Param("nJoinHouseContract", nJoinHouseContract));
			ps.Add(DbHelper.Param("Today", Today));
			ps.Add(DbHelper.Param("nPercent", nPercent));
			return DbHelper.Scalar<decimal>("sp_ParkingProcess_nCreateParkingProcessTemplate", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// ParkingContractID has no n prefix while nOldParkingContractID has one; both names must
		/// match the procedure's parameters.
		/// </summary>
		public int nAdjustParkingContractValid(int ParkingContractID, int nOldParkingContractID, OperatorDetail objOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ParkingContractID", ParkingContractID));
			ps.Add(DbHelper.Param("nOldParkingContractID", nOldParkingContractID));
			DbHelper.AddDetail(ps, objOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_ParkingProcess_nAdjustParkingContractValid", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Subscription sends only the event and operator details; no separate change detail is
		/// involved.
		/// </summary>
		public int nParkingSubscribe(ParkingEventsDetail objParkingEventsDetail, OperatorDetail objOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objParkingEventsDetail);
			DbHelper.AddDetail(ps, objOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_ParkingProcess_nParkingSubscribe", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Appends the change detail, the event detail and the operator's detail, in that order,
		/// like the holder and discount changes.
		/// </summary>
		public int nParkingChange(ParkingChangesDetail entryParkingChang, ParkingEventsDetail entryHouseEvent, OperatorDetail entryOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, entryParkingChang);
			DbHelper.AddDetail(ps, entryHouseEvent);
			DbHelper.AddDetail(ps, entryOperator);
			return DbHelper.ExecuteNonQuery("sp_ParkingProcess_nParkingChange", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Identical to the object overload except for nJoinHouseContract's type, so a change to
		/// the parameter list must be made in both.
		/// </summary>
		public decimal nCreateParkingProcessTemplate(ProcessAmountDetail objProcessAmountDetail, int nParkingContractID, int nJoinHouseContract, DateTime Today, decimal nPercent)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objProcessAmountDetail);
			ps.Add(DbHelper.Param("nParkingContractID", nParkingContractID));
			ps.Add(DbHelper.Param("nJoinHouseContract", nJoinHouseContract));
			ps.Add(DbHelper.Param("Today", Today));
			ps.Add(DbHelper.Param("nPercent", nPercent));
			return DbHelper.Scalar<decimal>("sp_ParkingProcess_nCreateParkingProcessTemplate", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
