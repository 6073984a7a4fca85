/*
 * Reads a company's projects, building regions and buildings and writes them as one nested XML
 * file. It also forwards project edits, batch data entry and batch deletes to stored procedures.
 * ChangeProjectToXml gathers the rows with one query for projects and two per project.
 * BuildProjectXml then nests them purely by matching IDs, so it works on arrays from any source.
 * The other methods each build a fresh parameter list, add the operator's parameters after their
 * own, and return DbHelper.ExecuteNonQuery's count. nBatchDeleteProduct also hands back an output
 * value through its ref argument.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Project between the pages and the data layer.</summary>
	public class ProjectMng
	{

		/// <summary>Writes the company's projects, their building regions and buildings to
		/// sApplicationPath\&lt;nCompanyID&gt;\Project.xml, the file the project selector (PublicPage/ProjectSelect) loads:
		/// Company/Project[@ProjectID,@ProjectName,@Index]/BuildingRegions[@RegionID,@RegionName,@Index]/Buildings[@BuildingID,@BuildingName,@Index].</summary>
		public void ChangeProjectToXml(string sApplicationPath, object nCompanyID)
		{
			RealtyProjectsDetail[] projects = DbHelper.ToDetails<RealtyProjectsDetail>(DbHelper.ExecuteTable("select * from RealtyProjects where nCompanyID=@nCompanyID order by nProjectID", CommandType.Text, DbHelper.Param("nCompanyID", nCompanyID)));
			List<BuildingRegionsDetail> regions = new List<BuildingRegionsDetail>();
			List<BuildingsDetail> buildings = new List<BuildingsDetail>();
			// Regions and buildings of all projects go into two flat lists in project order, and
			// BuildProjectXml sorts them out again by nProjectID. With n projects this runs 2n+1
			// queries.
			foreach (RealtyProjectsDetail project in projects)
			{
				regions.AddRange(DbHelper.ToDetails<BuildingRegionsDetail>(DbHelper.ExecuteTable("select * from BuildingRegions where nProjectID=@nProjectID order by nRegionID", CommandType.Text, DbHelper.Param("nProjectID", project.nProjectID))));
				buildings.AddRange(DbHelper.ToDetails<BuildingsDetail>(DbHelper.ExecuteTable("select * from Buildings where nProjectID=@nProjectID order by nBuildingID", CommandType.Text, DbHelper.Param("nProjectID", project.nProjectID))));
			}
			string sDirectory = Path.Combine(sApplicationPath, Convert.ToString(nCompanyID));
			// CreateDirectory does nothing when the folder already exists, and Save overwrites, so
			// a repeat call rewrites Project.xml in place.
			Directory.CreateDirectory(sDirectory);
			BuildProjectXml(nCompanyID, projects, regions.ToArray(), buildings.ToArray()).Save(Path.Combine(sDirectory, "Project.xml"));
		}

		/// <summary>The tree of ChangeProjectToXml: each region under its project, each building under its project's region.</summary>
		public static XmlDocument BuildProjectXml(object nCompanyID, RealtyProjectsDetail[] projects, BuildingRegionsDetail[] regions, BuildingsDetail[] buildings)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement company = doc.CreateElement("Company");
			company.SetAttribute("CompanyID", Convert.ToString(nCompanyID));
			doc.AppendChild(company);
			// Index counts position among siblings and restarts for every parent. Projects are
			// numbered 0, 1, 2…, and each project's regions and each region's buildings start
			// again from 0.
			int nProject = 0;
			foreach (RealtyProjectsDetail project in projects)
			{
				XmlElement xProject = doc.CreateElement("Project");
				xProject.SetAttribute("ProjectID", project.nProjectID.ToString());
				// Null names are written as empty attributes.
				xProject.SetAttribute("ProjectName", project.sProjectName ?? "");
				xProject.SetAttribute("Index", (nProject++).ToString());
				company.AppendChild(xProject);
				int nRegion = 0;
				// Every region is tested against every project, so output order follows array
				// order, not ID. Example: regions (project 5, region 1), (9, 2), (5, 3) under
				// projects 5 and 9 give project 5 regions 1 and 3 with Index 0 and 1, and project
				// 9 region 2 with Index 0.
				foreach (BuildingRegionsDetail region in regions)
				{
					if (region.nProjectID != project.nProjectID)
						continue;
					XmlElement xRegion = doc.CreateElement("BuildingRegions");
					xRegion.SetAttribute("RegionID", region.nRegionID.ToString());
					xRegion.SetAttribute("RegionName", region.sRegionName ?? "");
					xRegion.SetAttribute("Index", (nRegion++).ToString());
					xProject.AppendChild(xRegion);
					int nBuilding = 0;
					foreach (BuildingsDetail building in buildings)
					{
						// A building must match both the project and the region. A building whose
						// nRegionID matches no region of its project appears nowhere in the XML.
						if (building.nProjectID != project.nProjectID || building.nRegionID != region.nRegionID)
							continue;
						XmlElement xBuilding = doc.CreateElement("Buildings");
						xBuilding.SetAttribute("BuildingID", building.nBuildingID.ToString());
						xBuilding.SetAttribute("BuildingName", building.sBuildingName ?? "");
						xBuilding.SetAttribute("Index", (nBuilding++).ToString());
						xRegion.AppendChild(xBuilding);
					}
				}
			}
			return doc;
		}

		public void vUpdateAuthorizationProjectNum(int nLianceseProject)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nLianceseProject", nLianceseProject));
			// Unlike the other methods, this one drops the count from ExecuteNonQuery and adds no
			// operator parameters.
			DbHelper.ExecuteNonQuery("sp_Project_vUpdateAuthorizationProjectNum", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The three values are passed exactly as given, with no parsing or validation here.
		/// </summary>
		public int nBatchDataInput(string sProductIDSerial, int nProductType, int nFieldNameID, string sInputData, OperatorDetail detail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sProductIDSerial", sProductIDSerial));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			ps.Add(DbHelper.Param("nFieldNameID", nFieldNameID));
			ps.Add(DbHelper.Param("sInputData", sInputData));
			DbHelper.AddDetail(ps, detail);
			return DbHelper.ExecuteNonQuery("sp_Project_nBatchDataInput", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nBatchDeleteProduct(string sHouseIDSerial, int nProductType, int nPreType, ref int nReturnResult, OperatorDetail optDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sHouseIDSerial", sHouseIDSerial));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			ps.Add(DbHelper.Param("nPreType", nPreType));
			// Sent as InputOutput, so the caller's value goes in and the procedure's value comes
			// back in the same parameter.
			SqlParameter pnReturnResult = DbHelper.Param("nReturnResult", nReturnResult);
			pnReturnResult.Direction = ParameterDirection.InputOutput;
			ps.Add(pnReturnResult);
			DbHelper.AddDetail(ps, optDetail);
			int result = DbHelper.ExecuteNonQuery("sp_Project_nBatchDeleteProduct", CommandType.StoredProcedure, ps.ToArray());
			// Read only after the command returns. If ExecuteNonQuery throws, this line is skipped
			// and the caller's nReturnResult keeps its old value.
			nReturnResult = (int)DbHelper.ConvertTo(pnReturnResult.Value, typeof(int));
			return result;
		}

		public int nInsertProject(RealtyProjectsDetail objInfo, OperatorDetail OperatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The project's parameters go in first and the operator's after. nUpdateProject builds
			// the identical list for its own procedure.
			DbHelper.AddDetail(ps, objInfo);
			DbHelper.AddDetail(ps, OperatorInfo);
			return DbHelper.ExecuteNonQuery("sp_Project_nInsertProject", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateProject(RealtyProjectsDetail objInfo, OperatorDetail OperatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objInfo);
			DbHelper.AddDetail(ps, OperatorInfo);
			return DbHelper.ExecuteNonQuery("sp_Project_nUpdateProject", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeletProject(int nProjectID, OperatorDetail OperatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			DbHelper.AddDetail(ps, OperatorInfo);
			return DbHelper.ExecuteNonQuery("sp_Project_nDeletProject", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
