using System.Collections.Generic;
using Xunit;

namespace Admissions5.Tests
{
	/// <summary>The doctoral online registration: the staff set up a college, major, research direction, supervisor and
	/// subject group through their screens, an applicant opens his row at the login, fills in the form's steps and
	/// submits it, the staff approve it (AdmissionsSite.DoctoralApplicant), and he sees its status.</summary>
	[Collection("site")]
	public class BswbTests
	{
		readonly AdmissionsSite site;
		public BswbTests(AdmissionsSite site) { this.site = site; }

		[Fact]
		public void An_applicant_registers_submits_and_sees_his_status()
		{
			Browser a = site.DoctoralApplicant(site.Staff()).Item2;
			a.Get("Web/Bswb/bmztcx.aspx");
			Assert.Contains("李明", a.Html);
			Assert.Contains("招办审核通过", a.Html);
		}

		[Fact]
		public void The_office_marks_an_applicants_registration_fee_received_and_takes_it_back()
		{
			Browser b = site.Staff();
			string userid = site.DoctoralApplicant(b).Item1;
			b.Get("Web/Bswb/ApplicantRegistrationPage.aspx");
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore(userid), "on" } }, b.Shown("报名费收到"));
			Assert.Contains("保存成功!", b.Html);
			b.Post(new Dictionary<string, string> { { "bmf", "FeePaidRadio" } }, null, "FeePaidRadio");
			Assert.Matches(userid + "</td>.*报名费收到", b.Html);
			// 撤消收费 takes it back: he leaves the list of the paid.
			b.Post(new Dictionary<string, string> { { b.CheckBoxBefore(userid), "on" } }, b.Shown("撤消收费"));
			Assert.DoesNotContain(userid + "</td>", b.Html);
		}

		[Fact]
		public void The_staff_export_the_online_registrations_and_the_file_opens_as_dBase()
		{
			Browser b = site.Staff();
			string userid = site.DoctoralApplicant(b).Item1;
			b.Get("Web/Bswb/wbsjsh.aspx");
			// 导出 answers with the file itself: a dBase III table whose fields begin with the application number.
			b.Post(new Dictionary<string, string>(), null, b.Shown("导出"));
			Assert.Equal(200, b.Status);
			Assert.Equal('\u0003', b.Html[0]);
			Assert.StartsWith("USERID\0", b.Html.Substring(32));
			Assert.Contains(userid, b.Html);
		}

		[Fact]
		public void The_office_withdraws_an_application_and_its_list_no_longer_shows_it()
		{
			string name = "赵" + site.Run;
			Browser a = new Browser(site.Host.Url(""));
			a.Get("Web/Bswb/login.aspx");
			a.Post(new Dictionary<string, string> { { "txtXm", name }, { "txtZjhm", "110101198802" + site.Run }, { "txtCsrq", "1988-02-02" } }, "btnNew");
			Assert.Contains("bmxxedit.aspx", a.Url);
			Browser b = site.Staff();
			b.Get("Web/Bswb/ApplicantRegistrationPage.aspx");
			b.Post(new Dictionary<string, string> { { "CandidateNumberBox", name } }, "Image3");
			Assert.Contains(">" + name + "<", b.Html);
			// 撤消 deletes his application, and the list shows it gone at once.
			b.Post(new Dictionary<string, string>(), null, AdmissionsSite.LinkOfRow(b, name, "Linkbutton1"));
			Assert.Contains("删除成功!", b.Html);
			Assert.DoesNotContain(">" + name + "<", b.Html);
		}
	}
}
