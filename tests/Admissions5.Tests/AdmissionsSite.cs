using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Host.Tests;
using Xunit;

namespace Admissions5.Tests
{
	/// <summary>The site with its SQL Server stand-in, started once (host/start.sh) for the tests that use the
	/// screens as a user does; port ADM_TEST_PORT (default 8280). What several tests need before their own step
	/// (colleges, supervisors, applicants) is made once a run, through the screens, by the methods below.</summary>
	public sealed class AdmissionsSite : IDisposable
	{
		public readonly SiteHost Host = new SiteHost("test-adm", int.Parse(Environment.GetEnvironmentVariable("ADM_TEST_PORT") ?? "8280"));

		/// <summary>Something new in each run: the state of the stand-in may hold what earlier runs made.</summary>
		public readonly string Run = DateTime.Now.ToString("HHmmss");

		readonly Dictionary<string, object> made = new Dictionary<string, object>();

		/// <summary>A browser logged in at Web/Loging.aspx.</summary>
		public Browser Staff(string user = "admin", string password = "admin")
		{
			Browser b = new Browser(Host.Url(""));
			b.Get("Web/Loging.aspx");
			b.Post(new Dictionary<string, string> { { "txtUser", user }, { "txtPassword", password } }, "btnLogin");
			Assert.Contains("已登录", b.Html);
			return b;
		}

		/// <summary>What <paramref name="make"/> returns, made the first time it is asked for in this run.</summary>
		T Once<T>(string key, Func<T> make)
		{
			lock (made)
			{
				if (!made.TryGetValue(key, out object value)) made[key] = value = make();
				return (T)value;
			}
		}

		internal static string Alert(Browser b) => Regex.Match(b.Html, "alert\\('([^']*)'").Groups[1].Value;

		/// <summary>The postback target of the link <paramref name="id"/> in the grid row that shows <paramref name="cell"/>.</summary>
		internal static string LinkOfRow(Browser b, string cell, string id) =>
			Regex.Match(b.Html, Regex.Escape(cell) + "<.*?__doPostBack\\(&#39;([^&]*\\$" + id + ")&#39;", RegexOptions.Singleline).Groups[1].Value;

		internal static void AddRow(Browser b, Dictionary<string, string> fields)
		{
			Dictionary<string, string> named = new Dictionary<string, string>();
			foreach (KeyValuePair<string, string> f in fields) named[b.Name(f.Key)] = f.Value;
			b.Post(named, null, b.Name("cmdAddRow"));
		}

		/// <summary>The masters' college 8xx and its major 0812xx of the current year (dmwh_yx, MajorManagePage).</summary>
		public string[] MastersCollegeAndMajor(Browser b) => Once("masters", () =>
		{
			string college = "8" + Run.Substring(4), major = "0812" + Run.Substring(4);
			b.Get("Web/SystemManage/dmwh_yx.aspx");
			AddRow(b, new Dictionary<string, string> { { "txtdm", college }, { "txtmc", "学院" + college } });
			b.Get("Web/SystemManage/MajorManagePage.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
			AddRow(b, new Dictionary<string, string> { { "txtdm", major }, { "txtmc", "专业" + major } });
			Assert.Contains("专业" + major, b.Html);
			return new[] { college, major };
		});

		/// <summary>The doctoral college 7xx, its major 07xxx1 with research direction 01, and the subjects 1xxx, 2xxx, 3xxx
		/// of the units 1 to 3 (dmwh_yx_bs, MajorManagePage2, zykfsz_yjfxwh, SubjectCodePage).</summary>
		public string[] DoctoralCollegeAndMajor(Browser b) => Once("doctoral", () =>
		{
			string r = Run.Substring(3), college = "7" + r.Substring(1), major = "07" + r + "1";
			b.Get("Web/SystemManage/dmwh_yx_bs.aspx");
			AddRow(b, new Dictionary<string, string> { { "txtdm", college }, { "txtmc", "博士学院" + r } });
			b.Get("Web/SystemManage/MajorManagePage2.aspx");
			b.Post(new Dictionary<string, string> { { "DepartmentDropDown", college } }, null, "DepartmentDropDown");
			AddRow(b, new Dictionary<string, string> { { "txtdm", major }, { "txtmc", "博士专业" + r } });
			b.Get("Web/Admissions2/zykfsz_yjfxwh.aspx");
			b.Post(new Dictionary<string, string> { { "departmentList", college } }, null, "departmentList");
			b.Post(new Dictionary<string, string> { { "majorList", major } }, null, "majorList");
			AddRow(b, new Dictionary<string, string> { { "txtdm", "01" }, { "txtmc", "方向" + r } });
			foreach (string unit in new[] { "1", "2", "3" })
			{
				b.Get("Web/Admissions2/SubjectCodePage.aspx");
				AddRow(b, new Dictionary<string, string> { { "txtkskmdm", unit + r }, { "txtdydm", unit }, { "txtkskmmc", "科目" + unit }, { "txtmfz", "100" } });
			}
			return new[] { college, major, r };
		});

		/// <summary>The supervisors of both colleges, imported (dmwh_dsxx_bs: the import replaces the list) and gathered
		/// into the masters' list (TutorInfoPage); returns the masters' and the doctoral supervisor's numbers.</summary>
		public string[] Supervisors(Browser b) => Once("supervisors", () =>
		{
			string[] ss = MastersCollegeAndMajor(b), bs = DoctoralCollegeAndMajor(b);
			string masters = "T" + Run.Substring(2), doctoral = "D" + bs[2];
			b.Get("Web/SystemManage/dmwh_dsxx_bs.aspx");
			b.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "ds.xml\n<?xml version=\"1.0\" standalone=\"yes\"?><NewDataSet>"
				+ "<Table><yxsh>" + bs[0] + "</yxsh><zydm>" + bs[1] + "</zydm><dsbh>" + doctoral + "</dsbh><dsxm>张教授</dsxm><dssx>1</dssx></Table>"
				+ "<Table><yxsh>" + ss[0] + "</yxsh><zydm>" + ss[1] + "</zydm><dsbh>" + masters + "</dsbh><dsxm>王导师</dsxm><dssx>1</dssx></Table></NewDataSet>" } });
			Assert.Contains("导入成功", b.Html);
			b.Get("Web/SystemManage/TutorInfoPage.aspx");
			b.Post(new Dictionary<string, string>(), "FetchTutorsButton");
			Assert.Contains("王导师", b.Html);
			return new[] { masters, doctoral };
		});

		/// <summary>A masters' applicant of the national exam (21), non-directed (11), registered (bmgladd_ss) for the
		/// masters' major with a subject of the school as his first paper, whose score (120) is entered twice, checked and
		/// transferred into the scores (cscjlrtmp1_ss, ScoreEntryPage, ScoreTransferPage); returns his examinee number
		/// and the subject.</summary>
		public string[] MastersApplicant(Browser b) => Once("applicant", () =>
		{
			string[] cm = MastersCollegeAndMajor(b);
			string subject = "S" + Run, ksbh = "1000126" + Run + "01";
			b.Get("Web/Admissions2/SubjectPage.aspx");
			AddRow(b, new Dictionary<string, string> { { "txtkskmdm", subject }, { "txtdydm", "3" }, { "txtkskmmc", "专业基础" + Run }, { "txtmfz", "150" } });
			Assert.Contains("专业基础" + Run, b.Html);
			b.Get("Web/Enrollment/bmgladd_ss.aspx");
			b.Post(new Dictionary<string, string> { { "AdmissionSchoolList", cm[0] } }, null, "AdmissionSchoolList");
			b.Post(new Dictionary<string, string> { { "MajorList", cm[1] } }, null, "MajorList");
			b.Post(new Dictionary<string, string> { { "RegistrationNoBox", "B" + Run }, { "ExamNoBox", ksbh }, { "NameBox", "钱进" }, { "GenderList", "1" },
				{ "BirthDateBox", "2000-02-02" }, { "IdTypeList", "01" }, { "IdNumberBox", "1101012000020" + Run }, { "ExamModeList", "21" },
				{ "ApplicantTypeList", "11" }, { "ForeignLangExam1List", subject } }, "Imagebutton1");
			Assert.Contains("bmgl_ss.aspx", b.Url);
			Assert.Contains("钱进", b.Html);
			foreach (string entry in new[] { "Web/Scores/cscjlrtmp1_ss.aspx", "Web/Scores/ScoreEntryPage.aspx" })
			{
				b.Get(entry);
				b.Post(new Dictionary<string, string> { { "SubjectDropDown", subject } }, null, "SubjectDropDown");
				Assert.Contains(ksbh, b.Html);
				b.Post(new Dictionary<string, string> { { b.Name("txtCJ"), "120" } }, null, "cmdsave");
				Assert.Equal("保存成功！", Alert(b));
			}
			b.Get("Web/Scores/ScoreTransferPage.aspx");
			b.Post(new Dictionary<string, string> { { "SubjectDropDown", subject } }, null, "SubjectDropDown");
			b.Post(new Dictionary<string, string>(), "Imagebutton1");
			Assert.Equal("校验通过，可以转入正式成绩库！", Alert(b));
			b.Post(new Dictionary<string, string>(), "btnSearch");
			Assert.Equal("成绩转入成功！", Alert(b));
			return new[] { ksbh, subject };
		});

		/// <summary>The school's line of the engineering majors (08) for the national exam (RetestStandardPage: the first
		/// paper at least 60, the total at least 100, added when the year has none), the page left open.</summary>
		public void SchoolLine(Browser b)
		{
			b.Get("Web/Retest/RetestStandardPage.aspx");
			if (!b.Html.Contains(">08<"))
				AddRow(b, new Dictionary<string, string> { { "txtzydm", "08" }, { "txtzyms", "工学" }, { "txtzzcj", "0" }, { "txtwgycj", "0" }, { "txtywk1cj", "60" },
					{ "txtywk2cj", "0" }, { "txtzf", "100" } });
			Assert.Contains(">08<", b.Html);
		}

		/// <summary>The masters' applicant, above the school's line (<see cref="SchoolLine"/>) and confirmed for the retest
		/// in the list of his college (Fsmdqd_ss); returns his examinee number.</summary>
		public string MastersRetestApplicant(Browser b) => Once("retest", () =>
		{
			string ksbh = MastersApplicant(b)[0], college = MastersCollegeAndMajor(b)[0];
			SchoolLine(b);
			b.Post(new Dictionary<string, string>(), "Image4");
			Assert.Equal("保存成功！", Alert(b));
			b.Get("Web/Retest/Fsmdqd_ss.aspx");
			b.Post(new Dictionary<string, string> { { "drpyx", college } }, null, "drpyx");
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore(ksbh), "on" } }, "btnqdfs");
			Assert.Matches(ksbh + "</td>.*复试己确定", b.Html);
			return ksbh;
		});

		/// <summary>A doctoral applicant who opened his row at the login, filled in the four steps of the online
		/// registration (choosing the subject group ExamSubjectPage2 made for the doctoral major) and submitted it, and
		/// whom the staff approved (wbsjsh); returns his application number and the applicant's browser.</summary>
		public Tuple<string, Browser> DoctoralApplicant(Browser b) => Once("bswb", () =>
		{
			string[] cm = DoctoralCollegeAndMajor(b);
			string college = cm[0], major = cm[1], r = cm[2], tutor = Supervisors(b)[1];
			b.Get("Web/Admissions2/ExamSubjectPage2.aspx");
			b.Post(new Dictionary<string, string> { { "CollegeDropDown", college } }, null, "CollegeDropDown");
			b.Post(new Dictionary<string, string> { { "MajorDropDown", major } }, null, "MajorDropDown");
			b.Post(new Dictionary<string, string>(), "btnAdd");
			b.Post(new Dictionary<string, string> { { "DirectionList", "01" } }, "AddDirectionButton");
			b.Post(new Dictionary<string, string> { { "TutorList", tutor } }, "btnAddds");
			b.Post(new Dictionary<string, string> { { "Subject1List", "1" + r } }, "AddSubject1Button");
			b.Post(new Dictionary<string, string> { { "Subject2List", "2" + r } }, "AddSubject2Button");
			b.Post(new Dictionary<string, string> { { "Subject3List", "3" + r } }, "AddSubject3Button");
			b.Post(new Dictionary<string, string>(), "btnSave");
			Assert.Contains("保存成功", b.Html);

			Browser a = new Browser(Host.Url(""));
			a.Get("Web/Bswb/login.aspx");
			string id = "11010119900101" + r + "1";
			a.Post(new Dictionary<string, string> { { "txtXm", "李明" }, { "txtZjhm", id }, { "txtCsrq", "1990-01-01" } }, "btnNew");
			Assert.Contains("bmxxedit.aspx", a.Url);
			a.Post(new Dictionary<string, string> { { "txtksxm", "李明" }, { "txtksxmpy", "LIMING" }, { "drpzjlx", "01" }, { "txtzjhm", id }, { "txtcsrq", "1990-01-01" },
				{ "drpmz", "01" }, { "drpxb", "1" }, { "drphf", "0" }, { "drpzzmm", "03" }, { "drpxyjr", "0" }, { "txtcsdm", "110000" }, { "txtjgdm", "110000" },
				{ "txthkszdm", "110000" }, { "txtdaszdm", "110000" }, { "txtdaszdw", "北京大学" }, { "txtdaszdwdz", "北京" }, { "txtdaszdwyzbm", "100871" },
				{ "drpksly", "11" }, { "drpxxhgzdwxz", "1" }, { "txtxxxgzdw", "北京大学" }, { "txtny0", "2008-2012" }, { "txtzhdw0", "北京大学" }, { "txtrhzw0", "学生" },
				{ "txtjlcfsj0", "无" }, { "txtjlcfdw0", "无" }, { "txtjlcf0", "无" }, { "txtxm0", "李父" }, { "txtybrgx0", "父子" }, { "txtgzdw0", "工厂" },
				{ "txtlxdh0", "123" }, { "txtkw0", "无" }, { "txtlwzzmc0", "无" } }, "btnSave");
			Assert.Contains("bmxxedit1.aspx", a.Url);
			a.Post(new Dictionary<string, string> { { "BachelorUnit", "北京大学" }, { "BachelorUnitCode", "10001" }, { "BachelorMajor", "计算机" }, { "BachelorMajorCode", "080901" },
				{ "BachelorDegreeDateEdit", "2012年06月" }, { "BachelorCertNo", "X1" }, { "UndergradUnit", "北京大学" }, { "UndergradUnitCode", "10001" },
				{ "UndergradMajor", "计算机" }, { "UndergradMajorCode", "080901" }, { "UndergradGraduationDate", "2012年06月" }, { "UndergradCertNo", "B1" },
				{ "UndergradStudyModeDrop", "1" }, { "MasterUnit", "北京大学" }, { "MasterUnitCode", "10001" }, { "MasterDegreeMajor", "计算机" },
				{ "MasterDegreeMajorCode", "081201" }, { "MasterDegreeDate", "2015年06月" }, { "MasterDegreeCertNo", "M1" }, { "MasterDegreeModeDrop", "1" },
				{ "MasterGraduationUnit", "北京大学" }, { "MasterGraduationUnitCode", "10001" }, { "MasterGraduationMajor", "计算机" }, { "MasterMajorCode", "081201" },
				{ "MasterGraduationDate", "2015年06月" }, { "MasterCertNo", "M2" }, { "CurrentEducationDrop", "1" } }, "btnSave");
			Assert.Contains("bmxxedit2.aspx", a.Url);
			// Each list posts back when it changes and fills the next ones (the subject groups last), so they are chosen one by one.
			a.Post(new Dictionary<string, string> { { "drpbkyx", college } }, null, "drpbkyx");
			a.Post(new Dictionary<string, string> { { "drpbkzy", major } }, null, "drpbkzy");
			a.Post(new Dictionary<string, string> { { "drpds", tutor } }, null, "drpds");
			a.Post(new Dictionary<string, string> { { "drpyjfx", "01" } }, null, "drpyjfx");
			a.Post(new Dictionary<string, string> { { "drpksfs", "11" } }, null, "drpksfs");
			string group = "1" + r + "科目1|2" + r + "科目2|3" + r + "科目3";
			Assert.Contains("value=\"" + group + "\"", a.Html);
			a.Post(new Dictionary<string, string> { { "drpkskm", group }, { "drpbklb", "11" }, { "txtgddh", "010-1" }, { "txtyddh", "13800000000" },
				{ "txtksdzyx", "a@b.cn" }, { "txtkstxdz", "北京" }, { "txtkstxdzyzbm", "100871" } }, "btnSave");
			Assert.Contains("bmxxedit3.aspx", a.Url);
			a.Post(new Dictionary<string, string>(), "btnSave");
			Assert.Contains("bmxxedit4.aspx", a.Url);
			a.Post(new Dictionary<string, string>(), "Button1");
			Assert.Contains("提交成功", a.Html);
			a.Get("Web/Bswb/bmztcx.aspx");
			Assert.Contains("目前报名信息己提交等待招办审核", a.Html);
			string userid = Regex.Match(a.Html, "id=\"lblsqbh\">(\\d+)<").Groups[1].Value;

			b.Get("Web/Bswb/wbsjsh.aspx");
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore(userid), "on" } }, "ApproveButton");
			Assert.Contains("审核成功", b.Html);
			return Tuple.Create(userid, a);
		});

		public void Dispose() => Host.Dispose();
	}

	[CollectionDefinition("site")]
	public class SiteCollection : ICollectionFixture<AdmissionsSite> { }
}
