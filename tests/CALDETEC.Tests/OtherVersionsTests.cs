using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>The screens of CALDETEC's other versions (Web/MyHomePage, Web/SalesControl, ...) where the menu reaches them.</summary>
	[Collection("site")]
	public class OtherVersionsTests
	{
		readonly CaldetecSite site;
		public OtherVersionsTests(CaldetecSite site) { this.site = site; }

		[Fact]
		public void The_home_page_entries_of_the_sale_roles_open_with_the_projects_figures()
		{
			Browser b = site.Login();
			foreach (string page in new[] { "SaleMain", "SaleManage", "SaleFromControl", "SaleFromCharge" })
			{
				// the menu entry opens the page in the operator frame; the page shows the project's subscriptions
				Assert.Contains("sPageCode=" + page + "&amp;ShowUrl=../MyHomePage/" + page + ".aspx", b.Html);
				b.Get("CALDETEC/Web/MyHomePage/" + page + ".aspx");
				Assert.Equal(200, b.Status);
				Assert.Matches("<span id=\"lblPjtSubscribe\">\\d+</span>", b.Html);
				b.Get("CALDETEC/Web/Include/OperatorMain.aspx?sPageCode=MyInstance&ShowUrl=../MyHomePage/MyInstance.aspx");
			}
			// the sale control of the menu (Web/SalesControl) shows its statuses
			b.Get("CALDETEC/Web/SalesControl/SaleControl.aspx");
			Assert.Equal(200, b.Status);
			Assert.Contains("可", b.Html);
		}

		[Fact]
		public void A_house_is_held_and_offered_again_on_the_sale_controls_house_page()
		{
			Browser b = site.Login();
			string house = site.Houses()[9];
			// the page the sale control's building view opens for a house (Web/SalesControl)
			b.Get("CALDETEC/Web/SalesControl/ControlSelect.aspx?houseid=" + house);
			b.Post(new Dictionary<string, string> { { "ddlHold", "5" } }, "ImgBtnSave");
			Assert.Contains("SaleControl.aspx?nHouseID=" + house, b.Url);
			b.Get("CALDETEC/Web/Sales/flowcontrol.aspx?HouseID=" + house);
			Assert.Contains("<span id=\"lblHouseStatus\">保留</span>", b.Html);
			b.Get("CALDETEC/Web/SalesControl/ControlSelect.aspx?houseid=" + house);
			b.Post(new Dictionary<string, string>(), "ImgBtnSale");
			b.Get("CALDETEC/Web/Sales/flowcontrol.aspx?HouseID=" + house);
			Assert.Contains("<span id=\"lblHouseStatus\">可售</span>", b.Html);
		}

		[Fact]
		public void A_user_changes_his_password_and_logs_in_with_the_new_one()
		{
			site.SaleSetUp();
			string code = "p" + site.Run;
			site.AddSalesman(code, "改密" + site.Run);
			Browser b = site.Login(code, "pw");
			// the password page of the sale version (sale/PublicPage)
			b.Get("CALDETEC/Web/PublicPage/ChangePassword.aspx");
			b.Post(new Dictionary<string, string> { { "txtOldPass", "pw" }, { "txtNewPass", "new" + site.Run }, { "txtSecondPass", "new" + site.Run } }, "ibtChange");
			Assert.Contains("你已经成功更改你的密码", b.Html);
			Assert.Contains("LoginPage.aspx", site.Login(code, "pw").Url);
			Assert.Contains("OperatorMain.aspx", site.Login(code, "new" + site.Run).Url);
		}

		[Fact]
		public void The_parking_picker_s_select_without_a_parking_asks_for_one_for_sale()
		{
			Browser b = site.Login();
			// the contract's parking picker (SaleWeb) opens its detail frame before a parking is chosen
			b.Get("CALDETEC/Web/Sales/FlowControl/SelectHouseParking.aspx?nHouseID=0&nContractID=0&nProcessID=0");
			string detail = Regex.Match(b.Html, "src='(SelectHouseParkingDetail\\.aspx[^']*)'").Groups[1].Value;
			Browser frame = b.Frame();
			frame.Get("CALDETEC/Web/Sales/FlowControl/" + detail);
			frame.Post(new Dictionary<string, string>(), "ibtSelect");
			Assert.Equal(200, frame.Status);
			Assert.Contains("请选择可售车位", frame.Html);
		}
	}
}
