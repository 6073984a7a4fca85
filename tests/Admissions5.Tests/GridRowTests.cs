using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Admissions5.Tests
{
	/// <summary>The grids' own rows: a code list's add row and its row links (SystemManage), a header that sorts, a row's
	/// choice saved.</summary>
	[Collection("site")]
	public class GridRowTests
	{
		readonly AdmissionsSite site;
		public GridRowTests(AdmissionsSite site) { this.site = site; }

		static string Alert(Browser b) => Regex.Match(b.Html, "alert\\('([^']*)'").Groups[1].Value;

		/// <summary>The postback target of the link button <paramref name="id"/> in the grid row that shows <paramref name="words"/>.</summary>
		static string RowLink(Browser b, string words, string id)
		{
			string row = Regex.Matches(b.Html, "<tr.*?</tr>", RegexOptions.Singleline).Cast<Match>().First(r => r.Value.Contains(words)).Value;
			return Regex.Match(row, "__doPostBack\\(&#39;([^&]*\\$" + id + ")&#39;").Groups[1].Value;
		}

		[Fact]
		public void A_campus_is_added_renamed_and_deleted_in_the_grid()
		{
			Browser b = site.Staff();
			string first = "Q" + site.Run, second = "P" + site.Run;
			b.Get("Web/SystemManage/dmwh_XQ.aspx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", first }, { "txtmc", "东校区" } });
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", second }, { "txtmc", "西校区" } });
			Assert.Contains(">" + second + "<", b.Html);
			b.Post(new Dictionary<string, string>(), null, RowLink(b, ">" + first + "<", "cmdEdit"));
			b.Post(new Dictionary<string, string> { { b.Name("txtmc1"), "南校区" } }, null, b.Name("cmdUpdate"));
			Assert.Matches(first + "</span></td><td>[^<]*南校区", b.Html);
			// The delete link asks first; once confirmed the row goes.
			Assert.Matches("<a[^>]*LinkButton1[^>]*confirm\\(&#39;确定要删除该记录吗", b.Html);
			b.Post(new Dictionary<string, string>(), null, RowLink(b, ">" + second + "<", "LinkButton1"));
			Assert.DoesNotContain(">" + second + "<", b.Html);
			Assert.Contains(">" + first + "<", b.Html);
		}

		[Fact]
		public void A_code_list_refuses_an_empty_code_and_a_code_it_holds()
		{
			Browser b = site.Staff();
			string code = "R" + site.Run;
			b.Get("Web/SystemManage/dmwh_XQ.aspx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", "" }, { "txtmc", "北校区" } });
			Assert.Equal("校区代码不可为空!", Alert(b));
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", code }, { "txtmc", "北校区" } });
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", code }, { "txtmc", "又一校区" } });
			Assert.Equal("代码不可重复，请确定后输入!", Alert(b));
			// The postal units' add row (PostalUnitSettings) the same: no unit without its code.
			b.Get("Web/SystemManage/PostalUnitSettings.aspx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdwdm", "" }, { "txtdwmc", "邮政单位" } });
			Assert.Equal("单位代码不可为空!", Alert(b));
		}

		[Fact]
		public void The_absence_list_sorts_by_a_header_and_the_other_way_on_a_second_click()
		{
			Browser b = site.Staff();
			string[] cm = site.MastersCollegeAndMajor(b);
			string[] applicant = site.MastersApplicant(b);
			string first = applicant[0], second = "1000126" + site.Run + "02";
			b.Get("Web/Enrollment/bmgladd_ss.aspx");
			b.Post(new Dictionary<string, string> { { "AdmissionSchoolList", cm[0] } }, null, "AdmissionSchoolList");
			b.Post(new Dictionary<string, string> { { "MajorList", cm[1] } }, null, "MajorList");
			b.Post(new Dictionary<string, string> { { "RegistrationNoBox", "C" + site.Run }, { "ExamNoBox", second }, { "NameBox", "孙排" }, { "GenderList", "1" },
				{ "BirthDateBox", "2000-03-03" }, { "IdTypeList", "01" }, { "IdNumberBox", "1101012000030" + site.Run }, { "ExamModeList", "21" },
				{ "ApplicantTypeList", "11" }, { "ForeignLangExam1List", applicant[1] } }, "Imagebutton1");
			b.Get("Web/Scores/AbsenceViolationEntryPage2.aspx");
			b.Post(new Dictionary<string, string>(), null, b.Shown("考生编号"));
			Assert.True(b.Html.IndexOf(">" + first + "<") < b.Html.IndexOf(">" + second + "<"));
			b.Post(new Dictionary<string, string>(), null, b.Shown("考生编号"));
			Assert.True(b.Html.IndexOf(">" + first + "<") > b.Html.IndexOf(">" + second + "<"));
		}

		[Fact]
		public void An_applicants_function_opened_in_the_settings_opens_to_them()
		{
			Browser b = site.Staff();
			b.Get("Web/SystemManage/ExamAccessSettingsPage.aspx");
			string row = Regex.Match(b.Html, ">5</span></td><td>硕士新生查询</td><td>.*?name=\"([^\"]*\\$rdokfzt)\"", RegexOptions.Singleline).Groups[1].Value;
			b.Post(new Dictionary<string, string> { { row, "1" } }, null, "cmdAdd");
			Assert.Equal("保存成功！", Alert(b));
			b.Get("Web/Admissions/AdmissionQueryPage.aspx");
			Assert.Contains("AdmissionQueryPage.aspx", b.Url);
			b.Get("Web/SystemManage/ExamAccessSettingsPage.aspx");
			b.Post(new Dictionary<string, string> { { row, "0" } }, null, "cmdAdd");
			b.Get("Web/Admissions/AdmissionQueryPage.aspx");
			Assert.Contains("message.aspx", b.Url);
		}
	}
}
