using System.Collections.Generic;
using Xunit;

namespace Admissions5.Tests
{
	/// <summary>The doctoral online registration: the staff set up a college, major, research direction, supervisor and
	/// subject group through their screens, then an applicant opens his row at the login, fills in the form's steps,
	/// submits it and sees its status.</summary>
	[Collection("site")]
	public class BswbTests
	{
		readonly AdmissionsSite site;
		public BswbTests(AdmissionsSite site) { this.site = site; }

		static void AddRow(Browser b, Dictionary<string, string> fields)
		{
			Dictionary<string, string> named = new Dictionary<string, string>();
			foreach (KeyValuePair<string, string> f in fields) named[b.Name(f.Key)] = f.Value;
			b.Post(named, null, b.Name("cmdAddRow"));
		}

		[Fact]
		public void An_applicant_registers_submits_and_sees_his_status()
		{
			string r = site.Run.Substring(3), college = "7" + r.Substring(1), major = "07" + r + "1";
			Browser b = site.Staff();
			b.Get("Web/SystemManage/dmwh_yx_bs.aspx");
			AddRow(b, new Dictionary<string, string> { { "txtdm", college }, { "txtmc", "博士学院" + r } });
			b.Get("Web/SystemManage/MajorManagePage2.aspx");
			b.Post(new Dictionary<string, string> { { "DepartmentDropDown", college } }, null, "DepartmentDropDown");
			AddRow(b, new Dictionary<string, string> { { "txtdm", major }, { "txtmc", "博士专业" + r } });
			b.Get("Web/Admissions2/zykfsz_yjfxwh.aspx");
			b.Post(new Dictionary<string, string> { { "departmentList", college } }, null, "departmentList");
			b.Post(new Dictionary<string, string> { { "majorList", major } }, null, "majorList");
			AddRow(b, new Dictionary<string, string> { { "txtdm", "01" }, { "txtmc", "方向" + r } });
			b.Get("Web/SystemManage/dmwh_dsxx_bs.aspx");
			b.Post(new Dictionary<string, string>(), "Imagebutton1", null, new Dictionary<string, string> { { "upFile", "ds.xml\n<?xml version=\"1.0\" standalone=\"yes\"?><NewDataSet><Table><yxsh>"
				+ college + "</yxsh><zydm>" + major + "</zydm><dsbh>D" + r + "</dsbh><dsxm>张教授</dsxm><dssx>1</dssx></Table></NewDataSet>" } });
			Assert.Contains("导入成功", b.Html);
			foreach (string unit in new[] { "1", "2", "3" })
			{
				b.Get("Web/Admissions2/SubjectCodePage.aspx");
				AddRow(b, new Dictionary<string, string> { { "txtkskmdm", unit + r }, { "txtdydm", unit }, { "txtkskmmc", "科目" + unit }, { "txtmfz", "100" } });
			}
			b.Get("Web/Admissions2/ExamSubjectPage2.aspx");
			b.Post(new Dictionary<string, string> { { "CollegeDropDown", college } }, null, "CollegeDropDown");
			b.Post(new Dictionary<string, string> { { "MajorDropDown", major } }, null, "MajorDropDown");
			b.Post(new Dictionary<string, string>(), "btnAdd");
			b.Post(new Dictionary<string, string> { { "DirectionList", "01" } }, "AddDirectionButton");
			b.Post(new Dictionary<string, string> { { "TutorList", "D" + r } }, "btnAddds");
			b.Post(new Dictionary<string, string> { { "Subject1List", "1" + r } }, "AddSubject1Button");
			b.Post(new Dictionary<string, string> { { "Subject2List", "2" + r } }, "AddSubject2Button");
			b.Post(new Dictionary<string, string> { { "Subject3List", "3" + r } }, "AddSubject3Button");
			b.Post(new Dictionary<string, string>(), "btnSave");
			Assert.Contains("保存成功", b.Html);

			Browser a = new Browser(site.Host.Url(""));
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
			a.Post(new Dictionary<string, string> { { "drpbkyx", college } }, null, "drpbkyx");
			a.Post(new Dictionary<string, string> { { "drpbkzy", major } }, null, "drpbkzy");
			a.Post(new Dictionary<string, string> { { "drpds", "D" + r } }, null, "drpds");
			a.Post(new Dictionary<string, string> { { "drpyjfx", "01" }, { "drpksfs", "11" }, { "drpbklb", "11" }, { "txtgddh", "010-1" }, { "txtyddh", "13800000000" },
				{ "txtksdzyx", "a@b.cn" }, { "txtkstxdz", "北京" }, { "txtkstxdzyzbm", "100871" } }, "btnSave");
			Assert.Contains("bmxxedit3.aspx", a.Url);
			a.Post(new Dictionary<string, string>(), "btnSave");
			Assert.Contains("bmxxedit4.aspx", a.Url);
			a.Post(new Dictionary<string, string>(), "Button1");
			Assert.Contains("提交成功", a.Html);

			a.Get("Web/Bswb/bmztcx.aspx");
			Assert.Contains("李明", a.Html);
			Assert.Contains("目前报名信息己提交等待招办审核", a.Html);
			string userid = System.Text.RegularExpressions.Regex.Match(a.Html, "id=\"lblsqbh\">(\\d+)<").Groups[1].Value;

			b.Get("Web/Bswb/wbsjsh.aspx");
			string check = System.Text.RegularExpressions.Regex.Match(b.Html, "name=\"(dgData\\$ctl\\d+\\$chkSel)\"[^>]*>(?:</span>)?</td><td>" + userid + "<").Groups[1].Value;
			b.Post(new Dictionary<string, string> { { check, "on" } }, "ApproveButton");
			Assert.Contains("审核成功", b.Html);
			a.Get("Web/Bswb/bmztcx.aspx");
			Assert.Contains("招办审核通过", a.Html);
		}
	}
}
