/*
 * Drives the club pages end to end. It adds an event type on ClubFund, checks that ClubActivity
 * offers the type as an option, saves an activity of that type, and reopens the activity to
 * confirm that both its name and its type come back.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	[Collection("site")]
	public class ClubTests
	{
		readonly CaldetecSite site;
		public ClubTests(CaldetecSite site) { this.site = site; }

		[Fact]
		public void Administrator_adds_a_club_event_type_and_an_activity_of_it()
		{
			Browser b = site.Login();
			string type = "生日会" + site.Run, activity = "会员活动" + site.Run;
			b.Get("CALDETEC/Web/Club/ClubFund.aspx");
			b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtName", type }, { "txtDescription", "会员生日" }, { "txtClubPoint", "10" }, { "rbActive", "1" } }, "MyUCButtonList$ibtSave");
			// Column 0 of the type grid holds the new type's id and column 1 its name; Find
			// returns null if no row matches, and the indexer then throws.
			string typeID = b.Grid("dgdClubEventType").Find(r => r.Length > 3 && r[1] == type)[0];

			// the activity page offers the type
			b.Get("CALDETEC/Web/Club/ClubActivity.aspx");
			// The option's value must be the same id that the type grid shows.
			Assert.Matches("<option value=\"" + typeID + "\">" + type + "</option>", b.Html);
			b.Post(new Dictionary<string, string>(), "MyUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtMemberActivityName", activity }, { "txtTopicDescription", "看房" }, { "ddlClubEventTypeID", typeID },
				{ "ddlActivityStatus", "0" }, { "txtActivityCost", "500" }, { "txtBeginDate", "2024-05-01" }, { "txtPlanEndDate", "2024-05-02" } }, "MyUCButtonList$ibtSave");
			int row = b.Grid("dgdAct").FindIndex(r => r.Length > 1 && r[1] == activity);
			// Row 0 of the grid is the header, so a data row must have an index above 0, and grid
			// row n pairs with postback link n-1 below.
			Assert.True(row > 0);
			// and shows it again with its type
			b.Post(new Dictionary<string, string>(), null, Regex.Matches(b.Html, "__doPostBack\\(&#39;(dgdAct\\$ctl\\d+\\$ctl00)&#39;")[row - 1].Groups[1].Value);
			Assert.Equal(activity, b.Field("txtMemberActivityName"));
			Assert.Equal(typeID, b.Field("ddlClubEventTypeID"));
		}
	}
}
