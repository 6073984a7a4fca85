/*
 * Drives the opportunity screens through a logged-in Browser from site.Login: each test gets
 * pages, posts forms with a named button or postback source, and reads back grids, fields or raw
 * HTML. The first test chains a phase, an action template type, an action template, two customers,
 * a group and its press page, so each later step depends on names and IDs made earlier in the same
 * test. The other tests check a saved phase's detail fields, a project holding twelve phases, and
 * a group with no customers being refused on save.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace CALDETEC.Tests
{
	[Collection("site")]
	public class OpportunityManageTests
	{
		readonly CaldetecSite site;
		public OpportunityManageTests(CaldetecSite site) { this.site = site; }

		[Fact]
		public void Administrator_adds_an_opportunity_phase_and_an_action_template()
		{
			Browser b = site.Login();
			// every name these tests create ends in site.Run and is found again by exact cell
			// comparison, so the same suffix must be used wherever the name is looked up.
			string phase = "阶段" + site.Run;
			b.Get("CALDETEC/Web/OpportunityManage/OpportunityPhasesManage.aspx");
			b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtsPhaseName", phase }, { "txtnPhaseOrder", "1" }, { "txtdlPhaseRate", "30" } }, "MyUCButtonList$ibtSave");
			// the rate posted as 30 is listed with four decimals, so column 2 is compared against
			// "30.0000"; the length guard skips rows too short to have that column.
			Assert.Contains(b.Grid("dgdOpportunity"), r => r.Length > 2 && r[1] == phase && r[2] == "30.0000");
			// the groups page lists the project's phases
			b.Get("CALDETEC/Web/OpportunityManage/OpportunityGroup.aspx");
			Assert.Contains(b.Grid("DataGrid2"), r => r[0] == phase);

			// an action template needs a type from its code set
			b.Get("CALDETEC/Web/ParameterSetting/MarketingManageParameter.aspx");
			// choosing ActionTemplateType in the code set dropdown posts back with the dropdown as
			// the source, so the insert and save that follow add to that set.
			b.Post(new Dictionary<string, string> { { "ddlParameter", "ActionTemplateType" } }, null, "ddlParameter");
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtParameterName", "回访" + site.Run }, { "txtParameterValue", "回访" + site.Run } }, "myUCButtonList$ibtSave");
			string topic = "行动" + site.Run;
			b.Get("CALDETEC/Web/OpportunityManage/OpportunityActionManage.aspx");
			b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtTitle", topic }, { "txtsActionTopic", topic }, { "txtsActionDescription", "电话回访" } }, "MyUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdOpptAction"), r => r.Contains(topic));

			// a group: its action template ticked, two customers picked on OpportunityO2C, saved and listed
			string first = "组客户" + site.Run, second = "组客户二" + site.Run, group = "组" + site.Run;
			site.AddCustomer(b, first, "131" + site.Run);
			string secondID = site.AddCustomer(b, second, "132" + site.Run);
			b.Get("CALDETEC/Web/OpportunityManage/OpportunityGroupManage.aspx");
			// the action's row index in dgdOpptAction, padded to two digits, names its checkbox:
			// index 4 gives dgdOpptAction$ctl04$chkData, while a topic that is absent gives -1 and
			// the name ctl-01.
			int act = b.Grid("dgdOpptAction").FindIndex(r => r.Length > 3 && r[3] == topic);
			b.Post(new Dictionary<string, string> { { "txtsGroupName", group }, { "txtnFinishStatus", "0" }, { "dgdOpptAction$ctl" + act.ToString("00") + "$chkData", "on" } }, "ibtAddCust");
			// the query text is the part both customers' names start with, so one search can list
			// both in dgdO2C.
			b.Post(new Dictionary<string, string> { { "txtName", "组客户" } }, "ibtQuery");
			List<string[]> found = b.Grid("dgdO2C");
			var picks = new Dictionary<string, string>();
			// each customer is ticked through the row index of its name in column 1, in the same
			// ctlNN form as the action checkbox.
			foreach (string name in new[] { first, second })
				picks["dgdO2C$ctl" + found.FindIndex(r => r.Length > 1 && r[1] == name).ToString("00") + "$chkData1"] = "on";
			b.Post(picks, "ibtComfirmCustSel");
			// dgdGroupCust's first row is skipped as the header, and the picked customers must
			// follow in the order first, second.
			Assert.Equal(new[] { first, second }, b.Grid("dgdGroupCust").Skip(1).Select(r => r[1]));
			b.Post(new Dictionary<string, string>(), "ibtSave");
			b.Get("CALDETEC/Web/OpportunityManage/OpportunityGroup.aspx");
			// the group list shows each group as link text "N. name(", and the regex takes the
			// nGroupID from the link carrying this group's name; a failed match leaves
			// Groups[1].Value empty, which the next assertion rejects.
			string link = System.Text.RegularExpressions.Regex.Match(b.Html, "OpportunityGroupPress.aspx\\?nGroupID=(\\d+)[^']*'>\\d+\\. " + group + "\\(").Groups[1].Value;
			Assert.NotEqual("", link);

			// the group's first customer gets his action's feedback, rate and phase
			b.Get("CALDETEC/Web/OpportunityManage/OpportunityGroupPress.aspx?nGroupID=" + link);
			Assert.Equal(new[] { first, second }, b.Grid("dgdActProcess").Skip(1).Select(r => r[1]));
			b.Post(new Dictionary<string, string> { { "txtsFeedbackMind", "有意向" }, { "txtdlSubjectiveRate", "60" }, { "Succeed", "rbSuced" }, { "Finish", "rbtFinished" },
				{ "ddlPhaseID", System.Text.RegularExpressions.Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">" + phase + "<").Groups[1].Value } }, "ibtConfirm");
			// after skipping column 0, positions 0, 3 and 4 are columns 1, 4 and 5: the customer's
			// name, the chosen phase and the rate 60 shown as "60.00".
			Assert.Equal(new[] { first, phase, "60.00" }, b.Grid("dgdActProcess")[1].Skip(1).Where((c, i) => i == 0 || i == 3 || i == 4));
			// columns 5 and 6 of dgdCustomerAct's first data row must both read "1" after the
			// confirm.
			Assert.Equal(new[] { "1", "1" }, b.Grid("dgdCustomerAct")[1].Skip(5).Take(2));

			// the second customer picked while the group's data shows is the one the customer tab's information shows
			b.Post(new Dictionary<string, string>(), b.Shown("机会组资料"));
			// the group's data tab is shown before the second customer row's link is posted, so
			// the customer tabs reached next follow that pick.
			b.Post(new Dictionary<string, string>(), null, "dgdActProcess$ctl02$ctl00");
			b.Post(new Dictionary<string, string>(), b.Shown("机会组客户"));
			b.Post(new Dictionary<string, string>(), b.Shown("客户资料"));
			// the trailing "&" keeps secondID from matching as the start of a longer ID, e.g. 12
			// inside 123.
			Assert.Contains("CustomerData.aspx?nCompanyID=1&nProjectID=1&nCustomerID=" + secondID + "&", b.Html);
		}

		[Fact]
		public void A_new_phase_keeps_its_order_and_description()
		{
			Browser b = site.Login();
			// the project ID "8" plus site.Run keeps these phases apart from those of the first
			// test's project.
			b.Get("CALDETEC/Web/OpportunityManage/OpportunityPhasesManage.aspx?nProjectID=8" + site.Run);
			b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtsPhaseName", "序阶段" + site.Run }, { "txtnPhaseOrder", "7" }, { "txtdlPhaseRate", "20" }, { "txtsPhaseDescription", "描述" + site.Run } }, "MyUCButtonList$ibtSave");
			// after the save the detail fields must still hold what was posted, order 7 and the
			// description.
			Assert.Equal(new[] { "7", "描述" + site.Run }, new[] { b.Field("txtnPhaseOrder"), b.Field("txtsPhaseDescription") });
		}

		[Fact]
		public void The_customer_evaluation_shows_a_project_of_twelve_phases()
		{
			Browser b = site.Login();
			string project = "9" + site.Run;
			b.Get("CALDETEC/Web/OpportunityManage/OpportunityPhasesManage.aspx?nProjectID=" + project);
			// each of the twelve phases needs its own insert then save; orders run 1 to 12 with
			// rate 10 each.
			for (int i = 1; i <= 12; i++)
			{
				b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtInsert");
				b.Post(new Dictionary<string, string> { { "txtsPhaseName", "评估阶段" + i }, { "txtnPhaseOrder", i.ToString() }, { "txtdlPhaseRate", "10" } }, "MyUCButtonList$ibtSave");
			}
			b.Get("CALDETEC/Web/OpportunityManage/CustomerEvaluate.aspx?nProjectID=" + project);
			// the page must answer 200 with twelve phases, and the last one, 评估阶段12, must appear
			// in DtgPhase.
			Assert.Equal(200, b.Status);
			Assert.Contains(b.Grid("DtgPhase"), r => r.Contains("评估阶段12"));
		}

		[Fact]
		public void A_group_without_customers_is_not_saved()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/OpportunityManage/OpportunityGroupManage.aspx");
			// an action is ticked through the fixed name ctl01 but no customer is picked before
			// ibtSave, so the page must show its refusal and the group list must not gain the
			// name.
			b.Post(new Dictionary<string, string> { { "txtsGroupName", "空组" + site.Run }, { "txtnFinishStatus", "0" }, { "dgdOpptAction$ctl01$chkData", "on" } }, "ibtSave");
			Assert.Contains("没有选择客户或机会行动", b.Html);
			b.Get("CALDETEC/Web/OpportunityManage/OpportunityGroup.aspx");
			Assert.DoesNotContain("空组" + site.Run, b.Html);
		}
	}
}
