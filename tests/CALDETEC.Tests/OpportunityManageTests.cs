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
			string phase = "阶段" + site.Run;
			b.Get("CALDETEC/Web/OpportunityManage/OpportunityPhasesManage.aspx");
			b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtsPhaseName", phase }, { "txtnPhaseOrder", "1" }, { "txtdlPhaseRate", "30" } }, "MyUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdOpportunity"), r => r.Length > 2 && r[1] == phase && r[2] == "30.0000");
			// the groups page lists the project's phases
			b.Get("CALDETEC/Web/OpportunityManage/OpportunityGroup.aspx");
			Assert.Contains(b.Grid("DataGrid2"), r => r[0] == phase);

			// an action template needs a type from its code set
			b.Get("CALDETEC/Web/ParameterSetting/MarketingManageParameter.aspx");
			b.Post(new Dictionary<string, string> { { "ddlParameter", "ActionTemplateType" } }, null, "ddlParameter");
			b.Post(new Dictionary<string, string>(), "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtParameterName", "回访" + site.Run }, { "txtParameterValue", "回访" + site.Run } }, "myUCButtonList$ibtSave");
			string topic = "行动" + site.Run;
			b.Get("CALDETEC/Web/OpportunityManage/OpportunityActionManage.aspx");
			b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtTitle", topic }, { "txtsActionTopic", topic }, { "txtsActionDescription", "电话回访" } }, "MyUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdOpptAction"), r => r.Contains(topic));
		}
	}
}
