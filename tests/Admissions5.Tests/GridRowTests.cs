/*
 * Drives the code-list and settings pages through a Browser signed in as staff, to check the
 * grids' own rows. Rows are added, renamed and deleted. Empty and repeated codes are refused. A
 * major removed from one college's plan stays in another college's plan. A subject's type and name
 * are edited in their row, and an applicants' function is opened and closed again. Each test
 * builds its codes from site.Run, fills a page's add row with AdmissionsSite.AddRow, finds a row's
 * link with AdmissionsSite.LinkOfRow, and reads page alerts with AdmissionsSite.Alert.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Admissions5.Tests
{
	/// <summary>The grids' own rows: a code list's add row and its row links (SystemManage), a row's choice saved.</summary>
	[Collection("site")]
	public class GridRowTests
	{
		readonly AdmissionsSite site;
		/// <summary>
		/// xUnit passes in the site fixture shared by the "site" collection, so every test here
		/// works against the same running site.
		/// </summary>
		public GridRowTests(AdmissionsSite site) { this.site = site; }

		[Fact]
		public void A_campus_is_added_renamed_and_deleted_in_the_grid()
		{
			Browser b = site.Staff();
			// Two codes, so that one row can be renamed and the other deleted. The rename can then
			// be checked against a row that was not touched.
			string first = "Q" + site.Run, second = "P" + site.Run;
			b.Get("Web/SystemManage/dmwh_XQ.aspx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", first }, { "txtmc", "东校区" } });
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", second }, { "txtmc", "西校区" } });
			Assert.Contains(">" + second + "<", b.Html);
			// Posting to the row's edit link switches that row to edit mode. The next post fills
			// the row's txtmc1 box and clicks cmdUpdate, both named through b.Name.
			b.Post(new Dictionary<string, string>(), null, AdmissionsSite.LinkOfRow(b, ">" + first, "cmdEdit"));
			b.Post(new Dictionary<string, string> { { b.Name("txtmc1"), "南校区" } }, null, b.Name("cmdUpdate"));
			// The code's closing span followed by a cell holding the new name shows that the
			// rename landed in the same row.
			Assert.Matches(first + "</span></td><td>[^<]*南校区", b.Html);
			// The delete link asks first; once confirmed the row goes.
			Assert.Matches("<a[^>]*LinkButton1[^>]*confirm\\(&#39;确定要删除该记录吗", b.Html);
			// A direct post to the delete link stands for a confirmed click, because the confirm
			// runs in client script in the link's markup.
			b.Post(new Dictionary<string, string>(), null, AdmissionsSite.LinkOfRow(b, ">" + second, "LinkButton1"));
			Assert.DoesNotContain(">" + second + "<", b.Html);
			// The first row is still listed, so the delete removed only its own row.
			Assert.Contains(">" + first + "<", b.Html);
		}

		[Fact]
		public void A_code_list_refuses_an_empty_code_and_a_code_it_holds()
		{
			Browser b = site.Staff();
			string code = "R" + site.Run;
			b.Get("Web/SystemManage/dmwh_XQ.aspx");
			// An empty code is refused with the page's alert. The same code added twice is refused
			// on the second add with the duplicate message.
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", "" }, { "txtmc", "北校区" } });
			Assert.Equal("校区代码不可为空!", AdmissionsSite.Alert(b));
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", code }, { "txtmc", "北校区" } });
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", code }, { "txtmc", "又一校区" } });
			Assert.Equal("代码不可重复，请确定后输入!", AdmissionsSite.Alert(b));
			// The postal units' add row (PostalUnitSettings) the same: no unit without its code.
			b.Get("Web/SystemManage/PostalUnitSettings.aspx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdwdm", "" }, { "txtdwmc", "邮政单位" } });
			Assert.Equal("单位代码不可为空!", AdmissionsSite.Alert(b));
		}

		[Fact]
		public void A_major_taken_out_of_a_colleges_plan_stays_in_another_colleges()
		{
			Browser b = site.Staff();
			// One major code goes into both colleges. This lets the removal from the first college
			// be checked against the second.
			string major = "0813" + site.Run.Substring(4);
			string[] colleges = { "61" + site.Run, "62" + site.Run };
			foreach (string college in colleges)
			{
				b.Get("Web/SystemManage/dmwh_yx.aspx");
				AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", college }, { "txtmc", "学院" + college } });
				b.Get("Web/SystemManage/MajorManagePage.aspx");
				// Choosing the college posts back first, so that the add row that follows adds the
				// major under that college.
				b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
				AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", major }, { "txtmc", "专业" + major } });
			}
			// The plan's 删除 takes the major out of the chosen college (CollegeEnrollmentPage) only.
			b.Get("Web/Admissions2/CollegeEnrollmentPage.aspx");
			b.Post(new Dictionary<string, string> { { "CollegeDropDown", colleges[0] } }, null, "CollegeDropDown");
			// The 删除 link of the major's row in the first college's plan.
			b.Post(new Dictionary<string, string>(), null, AdmissionsSite.LinkOfRow(b, ">" + major, "LinkButton1"));
			Assert.DoesNotContain(">" + major + "<", b.Html);
			// Switching to the second college shows that the major is still planned there.
			b.Post(new Dictionary<string, string> { { "CollegeDropDown", colleges[1] } }, null, "CollegeDropDown");
			Assert.Contains(">" + major + "<", b.Html);
		}

		[Fact]
		public void A_retest_subject_changed_to_an_extra_test_in_its_row_is_saved_so()
		{
			Browser b = site.Staff();
			string college = "63" + site.Run, code = "F" + site.Run;
			b.Get("Web/SystemManage/dmwh_yx.aspx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", college }, { "txtmc", "学院" + college } });
			// ExamSubjectPage: the college's retest subjects, one added, then its row's type changed, then its name alone.
			b.Get("Web/Admissions2/ExamSubjectPage.aspx");
			// The college is chosen and Image2 is posted before the subject is added, so the new
			// subject is added under that college.
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, "Image2");
			// drpkmlb 1 is shown as 复试科目 and the full mark 100 is shown as 100.00. After the edit
			// below, 2 is shown as 加试科目.
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", code }, { "txtmc", "综合面试" }, { "txtmfz", "100" }, { "drpkmlb", "1" } });
			Assert.Contains(code + "</span></td><td>综合面试</td><td>100.00</td><td>复试科目<", b.Html);
			b.Post(new Dictionary<string, string>(), null, AdmissionsSite.LinkOfRow(b, ">" + code, "cmdEdit"));
			b.Post(new Dictionary<string, string> { { b.Name("drpkmlb1"), "2" } }, null, b.Name("cmdUpdate"));
			Assert.Contains(code + "</span></td><td>综合面试</td><td>100.00</td><td>加试科目<", b.Html);
			// The second edit changes only the name. The type 2 saved by the first edit must still
			// be shown afterwards.
			b.Post(new Dictionary<string, string>(), null, AdmissionsSite.LinkOfRow(b, ">" + code, "cmdEdit"));
			b.Post(new Dictionary<string, string> { { b.Name("txtmc1"), "专业面试" } }, null, b.Name("cmdUpdate"));
			Assert.Contains(code + "</span></td><td>专业面试</td><td>100.00</td><td>加试科目<", b.Html);
		}

		[Fact]
		public void An_applicants_function_opened_in_the_settings_opens_to_them()
		{
			Browser b = site.Staff();
			b.Get("Web/SystemManage/ExamAccessSettingsPage.aspx");
			// Finds the name of the open-state radio in the row whose number is 5 and whose name
			// is 硕士新生查询. Singleline lets the lazy .*? cross the row's markup, and it stops at that
			// row's own rdokfzt.
			string row = Regex.Match(b.Html, ">5</span></td><td>硕士新生查询</td><td>.*?name=\"([^\"]*\\$rdokfzt)\"", RegexOptions.Singleline).Groups[1].Value;
			b.Post(new Dictionary<string, string> { { row, "1" } }, null, "cmdAdd");
			Assert.Equal("保存成功！", AdmissionsSite.Alert(b));
			b.Get("Web/Admissions/AdmissionQueryPage.aspx");
			// With the function open the applicants' page stays on its own address. Once it is
			// closed, the same visit ends on message.aspx.
			Assert.Contains("AdmissionQueryPage.aspx", b.Url);
			b.Get("Web/SystemManage/ExamAccessSettingsPage.aspx");
			// Sets the row back to 0, which closes the function again.
			b.Post(new Dictionary<string, string> { { row, "0" } }, null, "cmdAdd");
			b.Get("Web/Admissions/AdmissionQueryPage.aspx");
			Assert.Contains("message.aspx", b.Url);
		}
	}
}
