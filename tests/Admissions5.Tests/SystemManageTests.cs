/*
 * Drives the admissions site's system-management screens as a staff user would, one scenario per
 * test: colleges, users, groups and their modules, imports, year initialisation, grid paging and
 * settings. Every test works through the shared AdmissionsSite fixture and reads the HTML, URL,
 * status or alert text that comes back. Codes and names carry site.Run so each run makes rows of
 * its own, because the shared data may keep rows from earlier runs. Tests that change a site-wide
 * setting (the admissions year, the online adjustment box) restore the old value in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Admissions5.Tests
{
	/// <summary>
	/// Joins the "site" collection, so xUnit gives every test the same AdmissionsSite through the
	/// constructor and runs these tests one at a time rather than in parallel.
	/// </summary>
	[Collection("site")]
	public class SystemManageTests
	{
		readonly AdmissionsSite site;
		public SystemManageTests(AdmissionsSite site) { this.site = site; }

		[Fact]
		public void Administrator_adds_a_college_and_a_user_of_it_who_then_logs_in()
		{
			Browser b = site.Staff();
			// The college code is "9" followed by Run from its fifth character on; for a Run of
			// "123456" that is "956".
			string college = "9" + site.Run.Substring(4);
			b.Get("Web/SystemManage/dmwh_yx.aspx");
			b.Post(new Dictionary<string, string> { { b.Name("txtdm"), college }, { b.Name("txtmc"), "测试学院" + site.Run } }, null, b.Name("cmdAddRow"));
			Assert.Contains("测试学院" + site.Run, b.Html);

			string user = "u" + site.Run;
			b.Get("Web/SystemManage/UseEdit.aspx");
			// drodw ties the user to the new college and drpyhz puts him in group "01"; a
			// successful save lands on the user list, which the next assertions check.
			b.Post(new Dictionary<string, string> { { "txtyhh", user }, { "txtxm", "张老师" }, { "txtPass", "pw" }, { "drodw", college }, { "drpyhz", "01" } }, null, "cmdAdd");
			Assert.Contains("UserManager.aspx", b.Url);
			Assert.Contains(user, b.Html);

			// Logging in as the new user shows that the stored password works, and the page then
			// shows his name.
			Browser teacher = site.Staff(user, "pw");
			Assert.Contains("张老师 已登录", teacher.Html);
			// He makes two admission groups of his college (GroupQuotaPage: the college is his login's).
			teacher.Get("Web/Admissions/GroupQuotaPage.aspx");
			// Asking for two groups must yield exactly two rows, the second numbered 2.
			teacher.Post(new Dictionary<string, string> { { "GroupCountBox", "2" } }, null, "Linkbutton2");
			Assert.Contains("组别信息共有：(2)条", teacher.Html);
			Assert.Contains("统一排队录取专业2组", teacher.Html);

			// His college also admits doctoral students (dmwh_yx_bs); he imports its majors (MajorManagePage2), which
			// replaces those of his college alone: the majors of the other colleges stay.
			string[] doctoral = site.DoctoralCollegeAndMajor(b);
			b.Get("Web/SystemManage/dmwh_yx_bs.aspx");
			// The administrator adds the teacher's college to the doctoral college table before
			// the teacher's import uses it.
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", college }, { "txtmc", "测试学院" + site.Run } });
			teacher.Get("Web/SystemManage/MajorManagePage2.aspx");
			// The upload is given as the file name, a newline, then the XML content; its one row
			// ties major "09"+Run to the teacher's college.
			teacher.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "zy.xml\n<NewDataSet><Table><yxsdm>" + college
				+ "</yxsdm><zydm>09" + site.Run + "</zydm><zymc>专业" + site.Run + "</zymc></Table></NewDataSet>" } });
			Assert.Equal("导入成功", AdmissionsSite.Alert(teacher));
			Assert.Contains("专业" + site.Run, teacher.Html);
			b.Get("Web/SystemManage/MajorManagePage2.aspx");
			// Switching the department list to the other college must still show its major,
			// proving the import replaced only the teacher's college's majors.
			b.Post(new Dictionary<string, string> { { "DepartmentDropDown", doctoral[0] } }, null, "DepartmentDropDown");
			Assert.Contains("博士专业" + doctoral[2], b.Html);
		}

		[Fact]
		public void A_group_gets_its_modules_and_users_and_its_user_sees_only_those_modules()
		{
			Browser b = site.Staff();
			// The group code is "G" plus Run from its third character on, and the user is "g" plus
			// the whole Run.
			string group = "G" + site.Run.Substring(2), user = "g" + site.Run;
			b.Get("Web/SystemManage/UserGroupList.aspx");
			// Buttons are found by the words they show; the first post opens the add form and the
			// second saves it.
			b.Post(new Dictionary<string, string>(), null, b.Shown("新增"));
			b.Post(new Dictionary<string, string> { { "txtgroupcode", group }, { "txtgroupdesc", "成绩组" + site.Run } }, null, b.Shown("保存"));
			Assert.Contains("UserGroupList.aspx", b.Url);
			Assert.Contains("成绩组" + site.Run, b.Html);
			// A second group under the same code is refused.
			b.Get("Web/SystemManage/UserGroupEdit.aspx");
			b.Post(new Dictionary<string, string> { { "txtgroupcode", group }, { "txtgroupdesc", "重复组" } }, null, "cmdAdd");
			// A duplicate code is answered with a script alert on the same page, not a redirect.
			Assert.Contains("alert('保存出错!", b.Html);
			b.Get("Web/SystemManage/UseEdit.aspx");
			// An empty drodw leaves the user in no college.
			b.Post(new Dictionary<string, string> { { "txtyhh", user }, { "txtxm", "赵秘书" }, { "txtPass", "pw" }, { "drodw", "" }, { "drpyhz", group } }, null, "cmdAdd");
			Assert.Contains("UserManager.aspx", b.Url);
			// The group's modules: the score entry and the score list.
			b.Get("Web/SystemManage/UserGroupManageModule.aspx?id=" + group);
			// moduleValueID is sent twice, as checkboxes of one name send several values; the
			// clerk's menu must later show exactly these modules' pages.
			b.Submit("UserGroupManageModule.aspx?id=" + group, "dowhat", "1", "moduleValueID", "6001", "moduleValueID", "6004");
			Assert.Contains("UserGroupList.aspx", b.Url);
			// Its users: the new one is there; the administrator is moved over too.
			b.Get("Web/SystemManage/UserGroupManageUser.aspx?id=" + group);
			// The option must follow the SelectTo0 list's name with no "/" between, so the match
			// stays inside that list.
			Assert.Matches("msel_SelectTo0[^/]*<option[^>]*value=\"" + user + "\"", b.Html);
			// msel_Add0 moves admin into the group's list; cmdAdd then saves the list and returns
			// to the group list.
			b.Post(new Dictionary<string, string> { { "msel_SelectFrom0", "admin" } }, null, "msel_Add0");
			b.Post(new Dictionary<string, string>(), null, "cmdAdd");
			Assert.Contains("成绩组" + site.Run, b.Html);
			b.Get("Web/SystemManage/UserGroupManageUser.aspx?id=" + group);
			Assert.Matches("msel_SelectTo0[^/]*<option[^>]*value=\"admin\"", b.Html);

			Browser clerk = site.Staff(user, "pw");
			// The clerk's menu must hold the two granted pages and not the user manager.
			Assert.Contains("Scores/ScoreEntryPage.aspx", clerk.Html);
			Assert.Contains("Scores/ScoreListPage.aspx", clerk.Html);
			Assert.DoesNotContain("SystemManage/UserManager.aspx", clerk.Html);
		}

		[Fact]
		public void A_user_in_no_group_is_opened_and_saved_into_a_group()
		{
			Browser b = site.Staff();
			// One group for every run (the list shows ten groups a page), made by the first.
			string group = "HG", user = "h" + site.Run;
			b.Get("Web/SystemManage/UserGroupEdit.aspx");
			// HG is a fixed code, so every run after the first gets the duplicate refusal here and
			// goes on with the group that already exists.
			b.Post(new Dictionary<string, string> { { "txtgroupcode", group }, { "txtgroupdesc", "复核组" } }, null, "cmdAdd");
			b.Get("Web/SystemManage/UseEdit.aspx");
			b.Post(new Dictionary<string, string> { { "txtyhh", user }, { "txtxm", "孙老师" }, { "txtPass", "pw" }, { "drodw", "" }, { "drpyhz", group } }, null, "cmdAdd");
			// The group lets all its users go.
			b.Get("Web/SystemManage/UserGroupManageUser.aspx?id=" + group);
			// RemoveAll empties the group's list and cmdAdd saves it, leaving the new user in no
			// group.
			b.Post(new Dictionary<string, string>(), null, "msel_RemoveAll0");
			b.Post(new Dictionary<string, string>(), null, "cmdAdd");
			b.Get("Web/SystemManage/UseEdit.aspx?id=" + user);
			// The edit page must still open for a user with no group.
			Assert.Equal(200, b.Status);
			// Saving with the group chosen must put him back, which the group's user list then
			// shows.
			b.Post(new Dictionary<string, string> { { "drpyhz", group } }, null, "cmdAdd");
			Assert.Contains("UserManager.aspx", b.Url);
			b.Get("Web/SystemManage/UserGroupManageUser.aspx?id=" + group);
			Assert.Matches("msel_SelectTo0[^/]*<option[^>]*value=\"" + user + "\"", b.Html);
		}

		[Fact]
		public void A_users_edit_page_does_not_show_his_password_and_a_save_with_the_box_left_empty_keeps_it()
		{
			Browser b = site.Staff();
			string user = "p" + site.Run;
			b.Get("Web/SystemManage/UseEdit.aspx");
			// The password carries Run so the check that the page lacks it can't match unrelated
			// text.
			b.Post(new Dictionary<string, string> { { "txtyhh", user }, { "txtxm", "周老师" }, { "txtPass", "pw" + site.Run }, { "drodw", "" }, { "drpyhz", "01" } }, null, "cmdAdd");
			b.Get("Web/SystemManage/UseEdit.aspx?id=" + user);
			Assert.DoesNotContain("pw" + site.Run, b.Html);
			// Only the name is changed; the password box is left as the page gave it, without the
			// password.
			b.Post(new Dictionary<string, string> { { "txtxm", "周主任" } }, null, "cmdAdd");
			Assert.Contains("UserManager.aspx", b.Url);
			// Logging in with the first password shows the new name, so the save kept the
			// password.
			Assert.Contains("周主任 已登录", site.Staff(user, "pw" + site.Run).Html);
		}

		[Fact]
		public void A_new_year_gets_the_colleges_and_majors_of_the_year_before()
		{
			Browser b = site.Staff();
			string[] cm = site.MastersCollegeAndMajor(b);
			b.Get("Web/SystemManage/UnitInfoPage.aspx");
			// The year is read from the form and next is one more; 2024 gives 2025.
			string year = Browser.Fields(b.Html)["txtzsnd"], next = (int.Parse(year) + 1).ToString();
			// This changes the site-wide admissions year; the finally block puts the old one back
			// whatever fails in between.
			b.Post(new Dictionary<string, string> { { "txtzsnd", next } }, "cmdAdd");
			try
			{
				b.Get("Web/SystemManage/systeminit.aspx");
				// The initialisation page must show the new year as the text of an element.
				Assert.Contains(">" + next + "<", b.Html);
				// ImageButton1 starts the initialisation, and the page then shows its success
				// text.
				b.Post(new Dictionary<string, string>(), "ImageButton1");
				Assert.Contains("初始化系统成功", b.Html);
				b.Get("Web/SystemManage/MajorManagePage.aspx");
				// The college at [0] must show its major [1] again in the new year.
				b.Post(new Dictionary<string, string> { { "drpyx", cm[0] } }, null, "drpyx");
				Assert.Contains("专业" + cm[1], b.Html);
			}
			finally
			{
				b.Get("Web/SystemManage/UnitInfoPage.aspx");
				b.Post(new Dictionary<string, string> { { "txtzsnd", year } }, "cmdAdd");
			}
		}

		[Fact]
		public void A_college_of_a_catalogue_department_takes_its_majors_from_the_catalogue()
		{
			// The department 002 of the graduate system's catalogue (the stand-in in Sql/01_tables.sql) and its two masters'
			// majors; the college may be there from an earlier run.
			Browser b = site.Staff();
			b.Get("Web/SystemManage/dmwh_yx.aspx");
			b.Post(new Dictionary<string, string> { { b.Name("txtdm"), "002" }, { b.Name("txtmc"), "文学院" } }, null, b.Name("cmdAddRow"));
			b.Get("Web/SystemManage/MajorManagePage.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", "002" } }, null, "drpyx");
			// btnhqzy fetches the selected department's majors from the catalogue; success is
			// reported in an alert.
			b.Post(new Dictionary<string, string>(), "btnhqzy");
			Assert.Equal("获取成功!", AdmissionsSite.Alert(b));
			// (?s) lets "." cross lines; both codes and names must appear, in this order.
			Assert.Matches("(?s)050101<.*文艺学.*050103<.*汉语言文字学", b.Html);
		}

		[Fact]
		public void An_import_file_lacking_a_column_leaves_the_administrative_divisions_as_they_were()
		{
			Browser b = site.Staff();
			string code = "9" + site.Run;
			// row holds every column but xjsmc, so the two uploads differ only in that column.
			string row = "<qxdm>" + code + "</qxdm><qxmc>区" + site.Run + "</qxmc><ssdm>99</ssdm><ssmc>省</ssmc><djsdm>9901</djsdm><djsmc>市</djsmc><xjsdm>990101</xjsdm>";
			b.Get("Web/SystemManage/AdministrativeDivisionPage.aspx");
			b.Post(new Dictionary<string, string>(), b.Shown("导入"), null, new Dictionary<string, string> { { "upFile", "xzqh.xml\n<NewDataSet><xzqh>" + row + "<xjsmc>县</xjsmc></xzqh></NewDataSet>" } });
			Assert.Equal("导入成功", AdmissionsSite.Alert(b));
			// The same file without the column xjsmc: refused, and the division imported before stays.
			b.Post(new Dictionary<string, string>(), b.Shown("导入"), null, new Dictionary<string, string> { { "upFile", "xzqh.xml\n<NewDataSet><xzqh>" + row + "</xzqh></NewDataSet>" } });
			// The alert names the missing column, and the division from the first import must
			// still be listed.
			Assert.Equal("导入文件缺少字段：xjsmc", AdmissionsSite.Alert(b));
			b.Get("Web/SystemManage/AdministrativeDivisionPage.aspx");
			Assert.Contains(">" + code + "<", b.Html);
		}

		[Fact]
		public void An_import_with_a_row_refused_leaves_the_doctoral_colleges_and_the_majors_as_they_were()
		{
			// dmwh_yx_bs and xkzysz replace their whole table by the file's rows; a file with a row the table refuses
			// (a name longer than its column) imports nothing, and the rows there before stay.
			Browser b = site.Staff();
			site.DoctoralCollegeAndMajor(b);
			// colleges reads the count from the page's total text; with no match it yields an
			// empty string.
			Func<string> colleges = () => Regex.Match(b.Html, "院系信息共有：\\((\\d+)\\)条").Groups[1].Value;
			b.Get("Web/SystemManage/dmwh_yx_bs.aspx");
			string count = colleges();
			b.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "yx.xml\n<NewDataSet><Table><yxdm>6" + site.Run
				+ "</yxdm><mc>学院</mc></Table><Table><yxdm>5" + site.Run + "</yxdm><mc>" + new string('院', 101) + "</mc></Table></NewDataSet>" } });
			Assert.Contains("错误在第2行", b.Html);
			b.Get("Web/SystemManage/dmwh_yx_bs.aspx");
			Assert.Equal(count, colleges());

			Func<string> majors = () => Regex.Match(b.Html, "记录总数：<font color='blue'><b>(\\d+)<").Groups[1].Value;
			b.Get("Web/SystemManage/xkzysz.aspx");
			// Two majors are added first, so the table surely holds rows that a wrongly applied
			// import would wipe.
			foreach (string major in new[] { "0871" + site.Run, "0872" + site.Run })
				AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtzydm", major }, { "txtzydm12", major }, { "txtzymc", "专业" + major }, { "txtmldm", "08" }, { "txtmlmc", "工学" } });
			b.Get("Web/SystemManage/xkzysz.aspx");
			count = majors();
			// The count must cover at least the two majors just added.
			Assert.True(int.Parse(count) >= 2);
			b.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "zy.xml\n<NewDataSet><Table><zydm>0873" + site.Run
				+ "</zydm><zymc>专业</zymc><yzydm /><yjxkdm>0812</yjxkdm><yjxkmc>计算机</yjxkmc><mldm>08</mldm><mlmc>工学</mlmc></Table><Table><zydm>0874" + site.Run
				+ "</zydm><zymc>" + new string('专', 101) + "</zymc><yzydm /><yjxkdm>0812</yjxkdm><yjxkmc>计算机</yjxkmc><mldm>08</mldm><mlmc>工学</mlmc></Table></NewDataSet>" } });
			Assert.Contains("错误在第2行", b.Html);
			b.Get("Web/SystemManage/xkzysz.aspx");
			Assert.Equal(count, majors());
		}

		[Fact]
		public void The_subject_categories_page_to_the_rows_past_the_first_fifteen()
		{
			// dmwh_Ml shows fifteen categories a page; sixteen more are added, the last of them found by the grid's
			// own page links (not on the first page), and all sixteen deleted again.
			Browser b = site.Staff();
			string mine = "Y" + site.Run;
			b.Get("Web/SystemManage/dmwh_Ml.aspx");
			for (int i = 0; i < 16; i++)
				AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtmldm", mine + i.ToString("00") }, { "txtmlmc", "门类" + i } });
			// A new browser opens the list on its first page, where row 15 must not appear.
			b = site.Staff();
			b.Get("Web/SystemManage/dmwh_Ml.aspx");
			Assert.DoesNotContain(">" + mine + "15<", b.Html);
			// At most 50 passes; each posts the target of the grid's next-page link (the one
			// reading "&gt;") until row 15 is shown.
			for (int page = 0; page < 50 && !b.Html.Contains(">" + mine + "15<"); page++)
				b.Post(new Dictionary<string, string>(), null, Regex.Match(b.Html, "__doPostBack\\(&#39;(dgData\\$ctl\\d+\\$ctl\\d+)&#39;,&#39;&#39;\\)\">&gt;</a>").Groups[1].Value);
			Assert.Contains(">" + mine + "15<", b.Html);
			// At most 40 passes; each finds the first row of this run left on the page and posts
			// its LinkButton1 target to delete it, stopping when none is left.
			for (int n = 0; n < 40; n++)
			{
				Match row = Regex.Match(b.Html, ">" + mine + "\\d\\d<.*?__doPostBack\\(&#39;(dgData\\$ctl\\d+\\$LinkButton1)&#39;", RegexOptions.Singleline);
				if (!row.Success) break;
				b.Post(new Dictionary<string, string>(), null, row.Groups[1].Value);
			}
			Assert.DoesNotContain(">" + mine, b.Html);
		}

		[Fact]
		public void The_unit_page_shows_the_online_adjustment_setting_as_saved()
		{
			Browser b = site.Staff();
			b.Get("Web/SystemManage/UnitInfoPage.aspx");
			// A checked box is among the form's fields and an unchecked one is not, so was records
			// the saved state.
			bool was = Browser.Fields(b.Html).ContainsKey("chkwstj");
			try
			{
				b.Post(new Dictionary<string, string> { { "chkwstj", "on" } }, null, b.Shown("保存"));
				b.Get("Web/SystemManage/UnitInfoPage.aspx");
				Assert.True(Browser.Fields(b.Html).ContainsKey("chkwstj"));
			}
			finally
			{
				b.Get("Web/SystemManage/UnitInfoPage.aspx");
				// A null value is posted when the box was unchecked, so it goes back to unchecked.
				b.Post(new Dictionary<string, string> { { "chkwstj", was ? "on" : null } }, null, b.Shown("保存"));
			}
		}

		[Fact]
		public void The_SQL_page_opens_after_the_transfer_review_list_was_sorted()
		{
			// Both pages keep their sort in the same session entry; the SQL page's first query has no column ksbh.
			Browser b = site.Staff();
			b.Get("Web/Retest/TransferReviewPage.aspx");
			// Sorting the transfer review list by the candidate number stores that sort in the
			// session entry the SQL page shares.
			b.Post(new Dictionary<string, string>(), null, b.Shown("考生编号"));
			b.Get("Web/SystemManage/SqlZx.aspx");
			Assert.Equal(200, b.Status);
			// The SQL page must open and show its first query's count rather than fail on the
			// stored sort.
			Assert.Contains("共:1人", b.Html);
		}
	}
}
