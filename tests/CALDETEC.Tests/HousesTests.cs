using System.Data.SqlClient;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
using Xunit;

namespace CALDETEC.Tests
{
	public class HousesTests
	{
		[Fact]
		public void APlansFactorsAreSavedRowByRowAndEmptyListsWriteNothing()
		{
			ProductFixPriceMng mng = new ProductFixPriceMng();
			// no factor of any kind: nothing to write, the server is not reached
			Assert.Equal(0, mng.nSaveFixPricePlan(new HouseFactorDetail[0], new FloorFactorDetail[0], new GradenFactorDetail[0], new HouseTypeFactorDetail[0], new OperatorDetail()));
			// one floor factor: its insert goes to the server (none listens in the tests)
			FloorFactorDetail floor = new FloorFactorDetail();
			floor.sFloorNo = "3";
			Assert.ThrowsAny<SqlException>(() => mng.nSaveFixPricePlan(new HouseFactorDetail[0], new FloorFactorDetail[] { floor }, new GradenFactorDetail[0], new HouseTypeFactorDetail[0], new OperatorDetail()));
		}
	}
}
