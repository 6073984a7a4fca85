/*
 * Drives the admissions pages end to end through a Browser signed in as staff, checking each step
 * by the alert text it raises or by the rows the returned HTML lists. Every test gets its users,
 * colleges, majors and applicants from the shared AdmissionsSite, and builds its own keys from
 * site.Run, so the rows one test adds are told apart from those of other tests. Within a test,
 * order matters: a registration must exist before it can be proposed, a proposal before it is
 * reviewed, and a review before the later screens list the applicant. The tests assert with
 * Contains and Matches on markup fragments such as ">ksbh<", so they depend on how the pages
 * render their cells.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Admissions5.Tests
{
	/// <summary>Admission: the applicants confirmed for the retest are proposed for admission on the admission screens
	/// and the proposals approved (Admissions, Admissions2).</summary>
	[Collection("site")]
	public class AdmissionTests
	{
		/// <summary>
		/// The fixture of the "site" collection; xUnit gives every test class in that collection
		/// the same instance and runs them one at a time.
		/// </summary>
		readonly AdmissionsSite site;
		public AdmissionTests(AdmissionsSite site) { this.site = site; }

		[Fact]
		public void A_masters_applicant_is_proposed_and_the_proposal_approved()
		{
			// The masters flow: propose on AdmissionManagementPage, approve on
			// AdmissionReviewPage2, then the lists, scholarship, review, import and transfer
			// screens, and finally an exempt applicant on AdmissionListPage2.
			Browser b = site.Staff();
			string[] cm = site.MastersCollegeAndMajor(b);
			string ksbh = site.MastersRetestApplicant(b), tutor = site.Supervisors(b)[0];
			b.Get("Web/Admissions/AdmissionManagementPage.aspx");
			// Choosing the college posts the page back and lists its confirmed applicants; the
			// applicant must appear before his row's fields can be named.
			b.Post(new Dictionary<string, string> { { "CollegeDropDown", cm[0] } }, null, "CollegeDropDown");
			Assert.Contains(">" + ksbh + "<", b.Html);
			// Setting drplqfs to 1 posts back first, and only then are drplqlb, drplqzy and drpds
			// filled and cmdSave pressed.
			b.Post(new Dictionary<string, string> { { b.Name("drplqfs"), "1" } }, null, b.Name("drplqfs"));
			b.Post(new Dictionary<string, string> { { b.Name("drplqlb"), "12" }, { b.Name("drplqzy"), cm[1] }, { b.Name("drpds"), tutor } }, null, b.Name("cmdSave"));
			Assert.Equal("录取成功!", AdmissionsSite.Alert(b));
			// With QueryTypeDropDown at nlq the saved proposal is listed, which proves it was
			// stored and not only alerted.
			b.Post(new Dictionary<string, string> { { "QueryTypeDropDown", "nlq" } }, null, "QueryTypeDropDown");
			Assert.Contains(">" + ksbh + "<", b.Html);

			b.Get("Web/Admissions/AdmissionReviewPage2.aspx");
			b.Post(new Dictionary<string, string> { { "YearList", System.DateTime.Now.Year.ToString() } }, null, "YearList");
			b.Post(new Dictionary<string, string> { { "CollegeList", cm[0] } }, null, "CollegeList");
			// Rdows lists him before the review and not after it (616), while rdoys lists him
			// afterwards (618); that pair shows the review moved him from one state to the other.
			b.Post(new Dictionary<string, string> { { "shzt", "Rdows" } }, null, "Rdows");
			Assert.Contains(">" + ksbh + "<", b.Html);
			b.Post(new Dictionary<string, string>(), "ReviewButton");
			Assert.Equal("审核成功!", AdmissionsSite.Alert(b));
			Assert.DoesNotContain(">" + ksbh + "<", b.Html);
			b.Post(new Dictionary<string, string> { { "shzt", "rdoys" } }, null, "rdoys");
			Assert.Contains(">" + ksbh + "<", b.Html);

			b.Get("Web/Admissions/MasterAdmissionListQuery.aspx");
			// The admission list shows his name 钱进 and the word 录取 in the same row, after the
			// review.
			Assert.Matches(ksbh + "</td><td>钱进</td>.*<td>录取</td>", b.Html);
			b.Get("Web/Admissions/AdmissionStatsPage.aspx");
			// The statistics row holds the major code, its name 专业 plus the code, and then 1 and 1
			// for this single admitted applicant.
			Assert.Matches(cm[1] + "</td><td>专业" + cm[1] + "</td><td>1</td><td>1</td>", b.Html);
			// He is awarded a first-class scholarship (ScholarshipAwardPage), which its list prints (ScholarshipListPage).
			b.Get("Web/Admissions/ScholarshipAwardPage.aspx");
			b.Post(new Dictionary<string, string> { { "CollegeList", cm[0] } }, null, "CollegeList");
			// The checkbox is the one placed before his exam number, and award level 01 is the one
			// the row then shows as 一等奖学金.
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore(ksbh), "on" }, { "AwardLevelList", "01" } }, "AssignAwardButton");
			Assert.Matches(ksbh + "</td>.*<td>一等奖学金</td>", b.Html);
			b.Post(new Dictionary<string, string>(), null, "linkPrint");
			b.Get("Web/Admissions/ScholarshipListPage.aspx");
			// The print page writes script commands, so the regex escapes the "');" that ends each
			// one; it finds the count line, the title, his number and his name in that order.
			Assert.Matches("一等奖学金：1.*奖学金名单'\\); .*'" + ksbh + "'\\); .*'钱进'", b.Html);
			b.Get("Web/Admissions/ScholarshipListPage.aspx");     // reloaded after the print, which took its list: nothing to print
			Assert.Equal(200, b.Status);
			Assert.DoesNotContain(ksbh, b.Html);

			// His review form and file returned and his review passed (EnrollmentDashboard), listed under 合格; his student
			// number imported (AdmissionRecordPage) and he is taken into the graduate system (StudentTransferPage, 转入).
			b.Get("Web/Admissions/EnrollmentDashboard.aspx");
			b.Post(new Dictionary<string, string> { { "CollegeDropDown", cm[0] } }, null, "CollegeDropDown");
			// The grid row's naming prefix is taken from the full name of its drpzsjg field, so
			// that rdozsb and rdoda of the same row can be addressed.
			string row = b.Name("drpzsjg").Replace("$drpzsjg", "");
			// All three values are 1 here, so the row is stored and later listed under 合格 with 是
			// and 是; the refusal test below sends rdozsb as 0 instead.
			b.Post(new Dictionary<string, string> { { row + "$drpzsjg", "1" }, { row + "$rdozsb", "1" }, { row + "$rdoda", "1" } }, null, "cmdAdd");
			Assert.Equal("保存成功!", AdmissionsSite.Alert(b));
			b.Post(new Dictionary<string, string> { { "zsjg", "QualifiedRadio" } }, null, "QualifiedRadio");
			Assert.Matches(ksbh + "</td><td>钱进</td>.*<td>是</td><td>是</td>", b.Html);
			b.Get("Web/Admissions/AdmissionRecordPage.aspx");
			// The upload value holds a file name, a newline and then the XML, as it is written
			// here; the student number is 26 followed by site.Run.
			b.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "xh.xml\n<?xml version=\"1.0\" standalone=\"yes\"?><NewDataSet>"
				+ "<Table><ksbh>" + ksbh + "</ksbh><xh>26" + site.Run + "</xh><yhkh>6222</yhkh><xf>0</xf></Table></NewDataSet>" } });
			Assert.Equal("导入成功", AdmissionsSite.Alert(b));
			b.Get("Web/Admissions/StudentTransferPage.aspx");
			b.Post(new Dictionary<string, string> { { "ExamNumberBox", ksbh } }, "Image3");
			// The row is chosen by the checkbox before his new student number, which proves the
			// import above set it.
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore("26" + site.Run), "on" }, { "txtrxrq", "2026-09-01" } }, "Button1");
			Assert.Equal("转入成功!", AdmissionsSite.Alert(b));
			b.Post(new Dictionary<string, string> { { "ExamNumberBox", ksbh }, { "zrbj", "rdok" } }, "Image3");     // 已转入: the graduate system's roll
			Assert.Contains("26" + site.Run, b.Html);

			// An exempt applicant (22) of the college: its decision recorded on AdmissionListPage2 (拟录取, the state 否, the
			// category, the major, 确定), listed among the proposals (拟录取), withdrawn (取消录取) and unadmitted again.
			string exempt = "1000126" + site.Run + "02";
			// Registered with exam mode 22 through bmgladd_ss, this exempt applicant does not go
			// through scoring or a retest.
			b.Get("Web/Enrollment/bmgladd_ss.aspx");
			b.Post(new Dictionary<string, string> { { "AdmissionSchoolList", cm[0] } }, null, "AdmissionSchoolList");
			b.Post(new Dictionary<string, string> { { "MajorList", cm[1] } }, null, "MajorList");
			b.Post(new Dictionary<string, string> { { "RegistrationNoBox", "E" + site.Run }, { "ExamNoBox", exempt }, { "NameBox", "孙免" }, { "GenderList", "1" },
				{ "BirthDateBox", "2001-01-01" }, { "IdTypeList", "01" }, { "IdNumberBox", "1101012001010" + site.Run }, { "ExamModeList", "22" }, { "ApplicantTypeList", "11" } }, "Imagebutton1");
			Assert.Contains("孙免", b.Html);
			// Another registration under his registration number of the year is not saved.
			b.Get("Web/Enrollment/bmgladd_ss.aspx");
			// A second registration under the same registration number with another exam number:
			// the browser stays on the form (668), and the list does not show 孙重 (670).
			b.Post(new Dictionary<string, string> { { "RegistrationNoBox", "E" + site.Run }, { "ExamNoBox", exempt + "9" }, { "NameBox", "孙重" } }, "Imagebutton1");
			Assert.Contains("bmgladd_ss.aspx", b.Url);
			b.Get("Web/Enrollment/bmgl_ss.aspx");
			Assert.DoesNotContain("孙重", b.Html);
			b.Get("Web/Admissions/AdmissionListPage2.aspx");
			b.Post(new Dictionary<string, string> { { "CollegeList", cm[0] } }, null, "CollegeList");
			b.Post(new Dictionary<string, string> { { "ExamTypeList", "22" } }, null, "ExamTypeList");
			b.Post(new Dictionary<string, string>(), "Ibselect");
			Assert.Matches(">" + exempt + "<.*>未录取<", b.Html);
			// LinkButton3 opens his row for editing and LinkButton4 saves it; drplqzt 2 gives the
			// 否 matched at 680, and drplqzt 1 gives the 是 matched at 704.
			b.Post(new Dictionary<string, string>(), null, b.Name("LinkButton3"));
			b.Post(new Dictionary<string, string> { { b.Name("drplqzt"), "2" }, { b.Name("drplqlb1"), "11" }, { b.Name("drplqzy1"), cm[1] } }, null, b.Name("LinkButton4"));
			// Once saved, he leaves the default unadmitted list, and nlq then shows him as 拟录取.
			Assert.DoesNotContain(">" + exempt + "<", b.Html);
			b.Post(new Dictionary<string, string> { { "QueryModeList", "nlq" } }, "Ibselect");
			Assert.Matches(">" + exempt + "<.*>拟录取<.*否.*非定向", b.Html);
			// LinkButton6 withdraws the proposal, so the wlq query lists him as 未录取 again.
			b.Post(new Dictionary<string, string>(), null, b.Name("LinkButton6"));
			b.Post(new Dictionary<string, string> { { "QueryModeList", "wlq" } }, "Ibselect");
			Assert.Matches(">" + exempt + "<.*>未录取<", b.Html);
			// The college's plan (CollegeEnrollmentPage) and an admission group holding his major with its places (MajorGroupPage):
			// the state 是 then takes a place of that group, and he is listed among the proposals with 是.
			b.Get("Web/Admissions2/CollegeEnrollmentPage.aspx");
			b.Post(new Dictionary<string, string> { { "CollegeDropDown", cm[0] } }, null, "CollegeDropDown");
			// A plan of 10 places for the college has to be saved before the group below can give
			// places.
			b.Post(new Dictionary<string, string> { { "txtxdjhrs", "10" } }, "btsave");
			Assert.Equal("保存成功！", AdmissionsSite.Alert(b));
			b.Get("Web/Admissions/MajorGroupPage.aspx");
			b.Post(new Dictionary<string, string> { { "DepartmentList", cm[0] } }, null, "DepartmentList");
			// Linkbutton1 makes the group, LinkButton3 opens it, and cmdsave stores 3 places for
			// it; the group's name 统一排队录取专业1组 is then shown with the major.
			b.Post(new Dictionary<string, string>(), null, "Linkbutton1");
			b.Post(new Dictionary<string, string>(), null, b.Name("LinkButton3"));
			b.Post(new Dictionary<string, string> { { b.Name("txtrs"), "3" } }, null, "cmdsave");
			Assert.Equal("保存成功!", AdmissionsSite.Alert(b));
			Assert.Matches("(?s)统一排队录取专业1组</td>.*" + cm[1], b.Html);
			b.Get("Web/Admissions/AdmissionListPage2.aspx");
			b.Post(new Dictionary<string, string> { { "CollegeList", cm[0] } }, null, "CollegeList");
			b.Post(new Dictionary<string, string> { { "ExamTypeList", "22" } }, null, "ExamTypeList");
			b.Post(new Dictionary<string, string>(), "Ibselect");
			b.Post(new Dictionary<string, string>(), null, b.Name("LinkButton3"));
			// This is the same edit as at 677 but with drplqzt 1, which under the test's own
			// comment draws on the group's places.
			b.Post(new Dictionary<string, string> { { b.Name("drplqzt"), "1" }, { b.Name("drplqlb1"), "11" }, { b.Name("drplqzy1"), cm[1] } }, null, b.Name("LinkButton4"));
			b.Post(new Dictionary<string, string> { { "QueryModeList", "nlq" } }, "Ibselect");
			Assert.Matches(">" + exempt + "<.*>拟录取<.*是.*非定向", b.Html);
		}

		[Fact]
		public void Submitting_a_qualified_review_whose_form_is_not_returned_is_refused_as_saving_it_is()
		{
			Browser b = site.Staff();
			// The leading 5 here and the 6 in the notice test give the two tests different college
			// codes over the same site.Run suffix; the major and exam number are built the same
			// way.
			string college = "5" + site.Run.Substring(4), major = "0814" + site.Run.Substring(4), ksbh = "1000155" + site.Run + "03";
			b.Get("Web/SystemManage/dmwh_yx.aspx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", college }, { "txtmc", "学院" + college } });
			b.Get("Web/SystemManage/MajorManagePage.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", major }, { "txtmc", "专业" + major } });
			b.Get("Web/Enrollment/bmgladd_ss.aspx");
			b.Post(new Dictionary<string, string> { { "AdmissionSchoolList", college } }, null, "AdmissionSchoolList");
			b.Post(new Dictionary<string, string> { { "MajorList", major } }, null, "MajorList");
			b.Post(new Dictionary<string, string> { { "RegistrationNoBox", "Z" + site.Run }, { "ExamNoBox", ksbh }, { "NameBox", "郑审" }, { "GenderList", "1" },
				{ "BirthDateBox", "2001-03-03" }, { "IdTypeList", "01" }, { "IdNumberBox", "1101012001030" + site.Run }, { "ExamModeList", "22" }, { "ApplicantTypeList", "11" } }, "Imagebutton1");
			Assert.Contains("郑审", b.Html);
			b.Get("Web/Admissions/AdmissionListPage2.aspx");
			b.Post(new Dictionary<string, string> { { "CollegeList", college } }, null, "CollegeList");
			b.Post(new Dictionary<string, string> { { "ExamTypeList", "22" } }, null, "ExamTypeList");
			b.Post(new Dictionary<string, string>(), "Ibselect");
			b.Post(new Dictionary<string, string>(), null, b.Name("LinkButton3"));
			// Proposed with drplqzt 2 and then reviewed, so that he is qualified on
			// EnrollmentDashboard.
			b.Post(new Dictionary<string, string> { { b.Name("drplqzt"), "2" }, { b.Name("drplqlb1"), "11" }, { b.Name("drplqzy1"), major } }, null, b.Name("LinkButton4"));
			b.Get("Web/Admissions/AdmissionReviewPage2.aspx");
			b.Post(new Dictionary<string, string> { { "YearList", System.DateTime.Now.Year.ToString() } }, null, "YearList");
			b.Post(new Dictionary<string, string> { { "CollegeList", college } }, null, "CollegeList");
			b.Post(new Dictionary<string, string> { { "shzt", "Rdows" } }, null, "Rdows");
			Assert.Contains(">" + ksbh + "<", b.Html);
			b.Post(new Dictionary<string, string>(), "ReviewButton");
			Assert.Equal("审核成功!", AdmissionsSite.Alert(b));

			// Qualified, his review form not returned: submitting refuses it as saving does, and stores nothing.
			b.Get("Web/Admissions/EnrollmentDashboard.aspx");
			b.Post(new Dictionary<string, string> { { "CollegeDropDown", college } }, null, "CollegeDropDown");
			string row = b.Name("drpzsjg").Replace("$drpzsjg", "");
			// rdozsb is 0 here, where the masters test sent 1, and the button is
			// SubmitReviewButton, not cmdAdd; the alert names the form that was not returned.
			b.Post(new Dictionary<string, string> { { row + "$drpzsjg", "1" }, { row + "$rdozsb", "0" }, { row + "$rdoda", "1" } }, null, "SubmitReviewButton");
			Assert.Contains("政审表未返回", AdmissionsSite.Alert(b));
			b.Post(new Dictionary<string, string> { { "zsjg", "QualifiedRadio" } }, null, "QualifiedRadio");
			// Under QualifiedRadio he is not listed, which shows the refused submit stored
			// nothing.
			Assert.DoesNotContain(">" + ksbh + "<", b.Html);
		}

		[Fact]
		public void A_doctoral_applicant_is_numbered_scored_above_the_line_confirmed_proposed_and_approved()
		{
			Browser b = site.Staff();
			string[] cm = site.DoctoralCollegeAndMajor(b);
			// The doctoral flow takes the second supervisor, where the masters flow took the
			// first, together with the user id of the applicant's online registration.
			string college = cm[0], major = cm[1], r = cm[2], tutor = site.Supervisors(b)[1], userid = site.DoctoralApplicant(b).Item1;
			// The approved online registrations are taken into the registrations and numbered by the school's code.
			b.Get("Web/Bswb/wbsjsh.aspx");
			b.Post(new Dictionary<string, string>(), "Button2");
			Assert.Equal("转入成功!", AdmissionsSite.Alert(b));
			b.Get("Web/SystemManage/UnitInfoPage.aspx");
			// The unit code 10001 saved here is the prefix of the exam numbers that
			// AutoArrangeImage then hands out.
			b.Post(new Dictionary<string, string> { { "txtdwdm", "10001" } }, "cmdAdd");
			Assert.Equal("保存成功！", AdmissionsSite.Alert(b));
			b.Get("Web/Enrollment/UndergraduateTicketArrangementPage.aspx");
			b.Post(new Dictionary<string, string>(), "AutoArrangeImage");
			// The exam number is read from the cell that follows his user id, his name and two
			// further cells: 10001 and ten more digits, 15 characters in all; an empty match fails
			// at 763.
			string ksbh = Regex.Match(b.Html, userid + "</td><td>李明</td><td>[^<]*</td><td>[^<]*</td><td>(10001\\d{10})</td>").Groups[1].Value;
			Assert.NotEqual("", ksbh);
			// Each of his three subjects scored twice (80), the entries compared and transferred.
			foreach (string[] entry in new[] { new[] { "Web/Scores/cscjlrtmp1_bs.aspx", "drpkskm" }, new[] { "Web/Scores/cscjlrtmp2_bs.aspx", "SubjectDropDown" } })
				foreach (string unit in new[] { "1", "2", "3" })
				{
					b.Get(entry[0]);
					b.Post(new Dictionary<string, string> { { entry[1], unit + r } }, null, entry[1]);
					// The score box is named through b.Name after the subject is chosen, because
					// its grid row exists only once the subject's list is shown.
					b.Post(new Dictionary<string, string> { { b.Name("txtCJ"), "80" } }, null, "cmdsave");
					Assert.Equal("保存成功！", AdmissionsSite.Alert(b));
				}
			b.Get("Web/Scores/ScoreReviewPage.aspx");
			b.Post(new Dictionary<string, string>(), "TransferButton");
			Assert.Equal("成绩转入成功！", AdmissionsSite.Alert(b));
			// The doctoral lines of his major's subject category 07 (dmwh_Ml, XxfsbzkSettingsPage): the category's 60 a subject
			// and 180 in all, his major's own total 250 (saved from its row); applied, his 240 is below his major's line, so
			// the confirmation for the retest asks for the reason (PgDailog_bs). With his major on the category's line he is
			// above it and confirmed at once.
			b.Get("Web/SystemManage/dmwh_Ml.aspx");
			if (!b.Html.Contains(">07<")) AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtmldm", "07" }, { "txtmlmc", "理学" } });
			b.Get("Web/Retest/XxfsbzkSettingsPage.aspx");
			b.Post(new Dictionary<string, string> { { "drpxkml", "07" } }, null, "drpxkml");
			// The prefix of his major's row in the settings grid, taken from the name of its
			// txtwgycj1 input; the major's four boxes are posted under that prefix.
			string row = Regex.Match(b.Html, major + "博士专业" + r + "</td><td><input[^>]*name=\"([^\"]*)\\$txtwgycj1\"").Groups[1].Value;
			// The category line is 60 a subject and 180 in total, and the major's own total is
			// 250; his 240 clears 180 but not 250.
			b.Post(new Dictionary<string, string> { { "txtwgycj", "60" }, { "txtywk1cj", "60" }, { "txtywk2cj", "60" }, { "txtzf", "180" }, { row + "$txtwgycj1", "60" },
				{ row + "$txtywk1cj1", "60" }, { row + "$txtywk2cj1", "60" }, { row + "$txtzf1", "250" } }, null, "cmdAdd");
			Assert.Equal("保存成功!", AdmissionsSite.Alert(b));
			b.Post(new Dictionary<string, string>(), "Image4");
			Assert.Equal("博士复试线划线成功！", AdmissionsSite.Alert(b));
			b.Get("Web/Retest/fsmdqd_bs.aspx");
			b.Post(new Dictionary<string, string> { { "CollegeDropDown", college } }, null, "CollegeDropDown");
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore(ksbh), "on" } }, "ConfirmRetestButton");
			// Below his major's line, confirming him returns a page that leads to PgDailog_bs for
			// the reason, and does not confirm him.
			Assert.Contains("PgDailog_bs.aspx", b.Html);
			b.Get("Web/Retest/XxfsbzkSettingsPage.aspx");
			b.Post(new Dictionary<string, string> { { "drpxkml", "07" } }, null, "drpxkml");
			// Image1 puts his major on the category's line, as the test's comment says, and Image4
			// applies the lines again; 240 ≥ 180 then confirms him at once (802, 803).
			b.Post(new Dictionary<string, string>(), "Image1");
			Assert.Equal("保存成功!", AdmissionsSite.Alert(b));
			b.Post(new Dictionary<string, string>(), "Image4");
			b.Get("Web/Retest/fsmdqd_bs.aspx");
			b.Post(new Dictionary<string, string> { { "CollegeDropDown", college } }, null, "CollegeDropDown");
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore(ksbh), "on" } }, "ConfirmRetestButton");
			Assert.DoesNotContain("PgDailog_bs.aspx", b.Html);
			Assert.Matches(ksbh + "</td>.*复试己确定", b.Html);
			// His retest score (85) entered and submitted; the college's places (DoctoralDepartmentPage).
			b.Get("Web/Retest/Fscjlr_bs.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
			// The retest score is saved with cmdAdd and then submitted with btntj; each step has
			// its own alert.
			b.Post(new Dictionary<string, string> { { b.Name("txtfscj"), "85" } }, null, "cmdAdd");
			Assert.Equal("保存成功", AdmissionsSite.Alert(b));
			b.Post(new Dictionary<string, string>(), null, "btntj");
			Assert.Equal("提交成功！", AdmissionsSite.Alert(b));
			b.Get("Web/Admissions2/DoctoralDepartmentPage.aspx");
			b.Post(new Dictionary<string, string> { { "DepartmentList", college } }, null, "DepartmentList");
			// Five places for the college; this step's result is not asserted.
			b.Post(new Dictionary<string, string> { { "NewPlanCountBox", "5" } }, "btsave");

			// Proposed (nlqgl_bs), then changed in the proposals' list, which submits him; approved (AdmissionReviewPage).
			b.Get("Web/Admissions/nlqgl_bs.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
			Assert.Contains(">" + ksbh + "<", b.Html);
			b.Post(new Dictionary<string, string> { { b.Name("drplqfs"), "1" } }, null, b.Name("drplqfs"));
			b.Post(new Dictionary<string, string> { { b.Name("drplqlb"), "11" }, { b.Name("drplqzy"), major }, { b.Name("drpds"), tutor } }, null, b.Name("cmdSave"));
			b.Post(new Dictionary<string, string> { { "drpcxfs", "nlq" } }, null, "drpcxfs");
			// cmdEdit opens his proposal row, whose drplqzy1 field must already hold his major;
			// cmdUpdate then submits it as the test's comment describes.
			b.Post(new Dictionary<string, string>(), null, b.Name("cmdEdit"));
			Assert.Equal(major, Browser.Fields(b.Html)[b.Name("drplqzy1")]);
			b.Post(new Dictionary<string, string>(), null, b.Name("cmdUpdate"));
			b.Get("Web/Admissions/AdmissionReviewPage.aspx");
			b.Post(new Dictionary<string, string> { { "CollegeDropDown", college } }, null, "CollegeDropDown");
			b.Post(new Dictionary<string, string> { { "lqzt", "UnadmittedRadio" } }, null, "UnadmittedRadio");
			// He is chosen under UnadmittedRadio and approved with Image1; AdmittedRadio then
			// lists him with 己录取, and the Singleline option lets .*? run across lines.
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore(ksbh), "on" } }, "Image1");
			Assert.Equal("审核完毕!", AdmissionsSite.Alert(b));
			b.Post(new Dictionary<string, string> { { "lqzt", "AdmittedRadio" } }, null, "AdmittedRadio");
			Assert.Matches(new Regex(ksbh + "</td><td>李明</td>.*?己录取", RegexOptions.Singleline), b.Html);
			// His admission review form printed (dylqscb_bs: the cell report's commands with his row and the supervisor).
			b.Get("Web/Admissions/dylqscb_bs.aspx");
			b.Post(new Dictionary<string, string>(), null, "cmdPint");
			b.Get("Web/Admissions/dylqscb_print_bs.aspx");
			// The print commands carry the count, his number, his name, the supervisor's name and
			// an empty box mark, in that order.
			Assert.Matches("拟录取共：\\d+人 '\\);.*'" + ksbh + "'\\); .*'李明'\\); .*'张教授'\\); .*'□'", b.Html);
			// His student number typed into his row and saved (StudentIdAssignPage), then shown in it.
			b.Get("Web/Admissions/StudentIdAssignPage.aspx");
			b.Post(new Dictionary<string, string>(), "Image3");
			// The student-number box is the txtxh input whose row's next cell holds his exam
			// number; site.Run is typed into it and shown as its value at 843.
			string box = Regex.Match(b.Html, "name=\"([^\"]*\\$txtxh)\"[^>]*></td><td>" + ksbh + "<").Groups[1].Value;
			b.Post(new Dictionary<string, string> { { box, site.Run } }, null, "cmdsave");
			Assert.Equal("分配成功！", AdmissionsSite.Alert(b));
			Assert.Matches("value=\"" + site.Run + "\"[^>]*></td><td>" + ksbh + "</td><td>李明</td>", b.Html);
		}

		[Fact]
		public void Clearing_the_absence_mark_of_an_applicant_who_has_a_score_keeps_the_score()
		{
			Browser b = site.Staff();
			string[] applicant = site.MastersApplicant(b);
			// AbsenceMarkingPage: his subject, his row chosen, 取消缺考; his transferred score (120) stays.
			b.Get("Web/Scores/AbsenceMarkingPage.aspx");
			b.Post(new Dictionary<string, string> { { "SubjectDropDown", applicant[1] } }, null, "SubjectDropDown");
			// Score 120 in his row before and after 取消缺考, so clearing the absence mark does not
			// drop the score.
			Assert.Matches(applicant[0] + "</td>.*钱进.*<td>120</td>", b.Html);
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore(applicant[0]), "on" } }, "CancelAbsenceButton");
			Assert.Contains("取消 标记缺考 成功!", b.Html);
			Assert.Matches(applicant[0] + "</td>.*钱进.*<td>120</td>", b.Html);
		}

		[Fact]
		public void The_administrator_makes_admission_groups_for_the_college_he_chooses()
		{
			Browser b = site.Staff();
			string college = site.MastersCollegeAndMajor(b)[0];
			b.Get("Web/Admissions/GroupQuotaPage.aspx");
			// Asks for two groups for the chosen college; the count read at 867 covers all of that
			// college's groups, so it is at least 2, and the last group is named with that count.
			b.Post(new Dictionary<string, string> { { "drpyx", college }, { "GroupCountBox", "2" } }, null, "Linkbutton2");
			int n = int.Parse(Regex.Match(b.Html, "组别信息共有：\\((\\d+)\\)条").Groups[1].Value);
			Assert.True(n >= 2);
			Assert.Contains("统一排队录取专业" + n + "组", b.Html);
		}

		[Fact]
		public void A_students_data_import_with_a_row_refused_or_lacking_a_column_keeps_the_years_students()
		{
			// StudentDataImportPage replaces the students of the year typed by the file's rows; a file with a row the table
			// refuses (a name longer than its column) or lacking a column imports nothing and keeps those before.
			Browser b = site.Staff();
			string nd = "Y" + site.Run;
			// One XML row holding every column the import needs; the third upload at 888 leaves
			// out xm and the rest.
			System.Func<string, string, string> row = (xh, xm) => "<Table><xh>" + xh + "</xh><xm>" + xm + "</xm><zjhm>1</zjhm><yxsmc>学院</yxsmc><zydm>0812</zydm>"
				+ "<zymc>专业</zymc><lqlb>11</lqlb><jxjdj>1</jxjdj></Table>";
			b.Get("Web/Admissions/StudentDataImportPage.aspx");
			// The first import of year nd, with student X…1, must succeed; it is what the failed
			// imports after it must keep.
			b.Post(new Dictionary<string, string> { { "ImportYearTextBox", nd } }, "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "xs.xml\n<NewDataSet>" + row("X" + site.Run + "1", "甲") + "</NewDataSet>" } });
			Assert.Equal("导入成功", AdmissionsSite.Alert(b));
			// The second row's name is 101 characters of 丙; the page reports 错误在第2行, still answers
			// 200, and does not import X…2 either (894).
			b.Post(new Dictionary<string, string> { { "ImportYearTextBox", nd } }, "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "xs.xml\n<NewDataSet>" + row("X" + site.Run + "2", "乙")
				+ row("X" + site.Run + "3", new string('丙', 101)) + "</NewDataSet>" } });
			Assert.Equal(200, b.Status);
			Assert.Contains("错误在第2行", b.Html);
			b.Post(new Dictionary<string, string> { { "ImportYearTextBox", nd } }, "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "xs.xml\n<NewDataSet><Table><xh>X" + site.Run
				+ "4</xh></Table></NewDataSet>" } });
			// A file whose row lacks xm is refused with an alert that names the missing field.
			Assert.Equal("导入文件缺少字段：xm", AdmissionsSite.Alert(b));
			b.Get("Web/Admissions/StudentDataImportPage.aspx");
			// Listing year nd shows X…1 and not X…2, so neither failed import replaced the year's
			// students.
			b.Post(new Dictionary<string, string> { { "ImportYearDropDown", nd } }, "Image3");
			Assert.Contains(">X" + site.Run + "1<", b.Html);
			Assert.DoesNotContain(">X" + site.Run + "2<", b.Html);
		}

		[Fact]
		public void The_admission_notice_list_opened_without_a_login_sends_to_the_login()
		{
			// A fresh Browser has no login; the request ends on the login page with status 200.
			Browser b = new Browser(site.Host.Url(""));
			b.Get("Web/Admissions/AdmissionNoticePage.aspx");
			Assert.Equal(200, b.Status);
			Assert.Contains("Web/Loging.aspx", b.Url);
		}

		[Fact]
		public void The_admission_agreements_print_opens_for_the_chosen_admission_category()
		{
			Browser b = site.Staff();
			b.Get("Web/Admissions/JuniorCollegeAdmissionPage.aspx");
			// Category 12 and linkPrint give back a script that opens xysdy_ss_print.aspx.
			b.Post(new Dictionary<string, string> { { "AdmissionTypeDropDown", "12" } }, null, "linkPrint");
			Assert.Contains("window.open('xysdy_ss_print.aspx')", b.Html);
		}

		[Fact]
		public void The_admission_notice_prints_a_name_and_workplace_with_an_apostrophe()
		{
			// An exempt applicant of a college of its own, registered (bmgladd_ss), proposed (AdmissionListPage2) and
			// approved (AdmissionReviewPage2), then printed from AdmissionRosterPage2 (dylqtzs_ss_print).
			Browser b = site.Staff();
			string college = "6" + site.Run.Substring(4), major = "0812" + site.Run.Substring(4) + "6", ksbh = "1000126" + site.Run + "06";
			b.Get("Web/SystemManage/dmwh_yx.aspx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", college }, { "txtmc", "学院" + college } });
			b.Get("Web/SystemManage/MajorManagePage.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
			AdmissionsSite.AddRow(b, new Dictionary<string, string> { { "txtdm", major }, { "txtmc", "专业" + major } });
			b.Get("Web/Enrollment/bmgladd_ss.aspx");
			b.Post(new Dictionary<string, string> { { "AdmissionSchoolList", college } }, null, "AdmissionSchoolList");
			b.Post(new Dictionary<string, string> { { "MajorList", major } }, null, "MajorList");
			// The name and the exam unit both hold an apostrophe, which is what the print page has
			// to carry into its script.
			b.Post(new Dictionary<string, string> { { "RegistrationNoBox", "N" + site.Run }, { "ExamNoBox", ksbh }, { "NameBox", "O'Neil" }, { "GenderList", "1" },
				{ "BirthDateBox", "2001-01-01" }, { "IdTypeList", "01" }, { "IdNumberBox", "1101012001010" + site.Run.Substring(1) + "6" }, { "ExamModeList", "22" },
				{ "ApplicantTypeList", "11" }, { "ExamUnitBox", "St John's College" } }, "Imagebutton1");
			b.Get("Web/Admissions/AdmissionListPage2.aspx");
			b.Post(new Dictionary<string, string> { { "CollegeList", college } }, null, "CollegeList");
			b.Post(new Dictionary<string, string> { { "ExamTypeList", "22" } }, null, "ExamTypeList");
			b.Post(new Dictionary<string, string>(), "Ibselect");
			b.Post(new Dictionary<string, string>(), null, b.Name("LinkButton3"));
			b.Post(new Dictionary<string, string> { { b.Name("drplqzt"), "2" }, { b.Name("drplqlb1"), "11" }, { b.Name("drplqzy1"), major } }, null, b.Name("LinkButton4"));
			b.Get("Web/Admissions/AdmissionReviewPage2.aspx");
			b.Post(new Dictionary<string, string> { { "YearList", System.DateTime.Now.Year.ToString() } }, null, "YearList");
			b.Post(new Dictionary<string, string> { { "CollegeList", college } }, null, "CollegeList");
			b.Post(new Dictionary<string, string> { { "shzt", "Rdows" } }, null, "Rdows");
			b.Post(new Dictionary<string, string>(), "ReviewButton");
			Assert.Equal("审核成功!", AdmissionsSite.Alert(b));
			b.Get("Web/Admissions/AdmissionRosterPage2.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
			b.Post(new Dictionary<string, string>(), null, "linkPrint");
			Assert.Contains("window.open('dylqtzs_ss_print.aspx')", b.Html);
			b.Get("Web/Admissions/dylqtzs_ss_print.aspx");
			Assert.Contains("cWeb.SetCellString(7,3,0,'O\\u0027Neil');", b.Html);
			Assert.Contains("cWeb.SetCellString(2,6,0,'  '+'St John\\u0027s College');", b.Html);
		}
	}
}
