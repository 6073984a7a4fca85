using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>The financial screens from the login: the settings a payment needs, a payment on a contract, its receipt's
	/// audit with the subjects of its fund type and manner, the voucher and the invoice made from it.</summary>
	[Collection("site")]
	public class FinancialOperateTests
	{
		readonly CaldetecSite site;
		public FinancialOperateTests(CaldetecSite site) { this.site = site; }

		static string contract, receiptCode, manner;

		static Dictionary<string, string> None => new Dictionary<string, string>();

		/// <summary>The postback target of the select link in the row of the grid whose cell <paramref name="column"/> is
		/// <paramref name="cell"/> (the row's controls are named by its place, which a pager row shifts).</summary>
		internal static string Row(Browser b, string grid, int column, string cell)
		{
			int row = b.Grid(grid).FindIndex(r => r.Length > column && r[column] == cell);
			Assert.True(row >= 0, cell + " is not in " + grid);
			string table = Regex.Match(b.Html, "<table[^>]*id=\"" + grid + "\".*?</table>", RegexOptions.Singleline).Value;
			string tr = Regex.Matches(table, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline)[row].Value;
			return Regex.Match(tr, "__doPostBack\\((?:&#39;|')(" + grid + "\\$ctl\\d+\\$\\w+)").Groups[1].Value;
		}

		/// <summary>Adds a row on a settings screen (its button list's new, then save with the given fields).</summary>
		static void Add(Browser b, string page, Dictionary<string, string> fields)
		{
			b.Get("CALDETEC/Web/Financial/" + page);
			b.Post(None, "myUCButtonList$ibtInsert");
			b.Post(fields, "myUCButtonList$ibtSave");
		}

		/// <summary>A house of the run subscribed for a customer; the money paid on the contract's price step, from the
		/// contract's payment page, once per run.</summary>
		string PaidContract(Browser b)
		{
			if (contract != null)
				return contract;
			site.SaleSetUp();
			string customer = "付款人" + site.Run;
			site.AddCustomer(b, customer, "135" + site.Run);
			contract = site.Subscribe(b, site.Houses()[2], customer);
			receiptCode = Pay(b, site, contract, "房款", "300000");
			return contract;
		}

		static string book;

		/// <summary>Pays money on a step of a house contract from the contract's payment page (the step, then the receipt of
		/// the money paid on it), in cash on a receipt book of the run, both made at the first call; returns the receipt's code.</summary>
		internal static string Pay(Browser b, CaldetecSite site, string contractID, string step, string amount)
		{
			Book(b, site);
			b.Get("CALDETEC/Web/Financial/FinancialOperate/PaymentOperate.aspx?nContractID=" + contractID + "&nProductType=1");
			b.Post(None, null, Row(b, "dgdList", 2, step));
			b.Post(None, "ibtCollectMoney");
			Assert.Contains("nProcessID=", b.Url);
			return Receive(b, amount);
		}

		/// <summary>The receipt book of the run and an active cash manner, made at the first call.</summary>
		internal static void Book(Browser b, CaldetecSite site)
		{
			if (book == null)
			{
				b.Get("CALDETEC/Web/Financial/FinancialOperate/ReceiptBooks.aspx");
				b.Post(None, "myUCButtonList$ibtInsert");
				b.Post(new Dictionary<string, string> { { "txtBookCode", "SJ" + site.Run }, { "txtPrefixCode", "SJ" + site.Run }, { "txtBeginCode", "0001" }, { "txtEndCode", "0050" },
					{ "txtPurchaseDate", "2024-01-02" }, { "txtUseDate", "2024-01-03" }, { "txtGetUser", "出纳" } }, "myUCButtonList$ibtSave");
				// an active cash manner (the receipt page takes no bank for a manner named 现金)
				b.Get("CALDETEC/Web/Financial/FinancialSetting/PaySetting.aspx");
				manner = b.Grid("dgdPaySet").Where(r => r.Length > 3 && r[1] == "现金" && r[2] == "有效").Select(r => r[3]).FirstOrDefault();
				if (manner == null)
				{
					Add(b, "FinancialSetting/PaySetting.aspx", new Dictionary<string, string> { { "txtPaySet", "现金" }, { "ddlPayType", "1" } });
					manner = b.Grid("dgdPaySet").Where(r => r.Length > 3 && r[1] == "现金").Select(r => r[3]).OrderBy(int.Parse).Last();
					b.Post(None, null, Row(b, "dgdPaySet", 3, manner));
					b.Post(None, "btnType");
					Assert.Contains(b.Grid("dgdPaySet"), r => r.Length > 3 && r[3] == manner && r[2] == "有效");
				}
				book = "SJ" + site.Run;
			}
		}

		/// <summary>On a step's receipt page: the money paid in cash on the run's book; returns the receipt's code.</summary>
		internal static string Receive(Browser b, string amount)
		{
			string bookID = Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">" + book + "</option>").Groups[1].Value;
			b.Post(new Dictionary<string, string> { { "ddlPayMethod", manner } }, null, "ddlPayMethod");
			b.Post(new Dictionary<string, string> { { "ddlReceiptBookCode", bookID } }, null, "ddlReceiptBookCode");
			string code = b.Field("txtReceiptCode");
			b.Post(new Dictionary<string, string> { { "txtMoneyPayed", amount }, { "txtConvertAmount_L", amount }, { "ddlFundUsage", "110" } }, "ibtConfirm");
			return code;
		}

		[Fact]
		public void Money_paid_on_a_contracts_step_gets_a_receipt_and_lowers_what_the_step_still_asks()
		{
			Browser b = site.Login();
			string id = PaidContract(b);
			b.Get("CALDETEC/Web/Financial/FinancialOperate/PaymentOperate.aspx?nContractID=" + id + "&nProductType=1");
			// the step: 800000 asked, 300000 paid, 500000 left; the receipt of the book's next number in the contract's list
			Assert.Contains(b.Grid("dgdList"), r => r.Length > 6 && r[2] == "房款" && r[4] == "800000.0000" && r[5] == "300000.0000" && r[6] == "500000.0000");
			Assert.Matches("^00[0-4]\\d$", receiptCode);
			List<string[]> receipts = b.Grid("dgdReceipt");
			if (!receipts.Any(r => r.Length > 2 && r[2] == receiptCode))
			{
				// an invoiced receipt (the other test turns it into an invoice) is listed among the invoiced ones
				b.Post(new Dictionary<string, string> { { "rblReceipt", "2" } }, null, "rblReceipt$1");
				receipts = b.Grid("dgdReceipt");
			}
			Assert.Contains(receipts, r => r.Length > 4 && r[2] == receiptCode && r[4] == "300000.0000");
			Assert.Equal("500000.0000", b.Field("txtAllNoget"));
		}

		[Fact]
		public void An_audited_payment_carries_the_subjects_of_its_fund_type_and_manner_into_its_voucher_and_is_invoiced_once()
		{
			Browser b = site.Login();
			PaidContract(b);
			// an account set of the company with a debit and a credit subject, mapped to the payment's manner and fund type
			string set = "帐套" + site.Run;
			Add(b, "FinancialSetting/AccountSetting.aspx", new Dictionary<string, string> { { "txtAccountSet", set } });
			b.Post(None, null, Row(b, "dgdAccountSet", 1, set));
			b.Post(None, "btnActive");
			string setID = b.Grid("dgdAccountSet").First(r => r.Length > 3 && r[1] == set)[3];
			b.Get("CALDETEC/Web/Financial/FinancialSetting/AccountSetAllot.aspx");
			foreach (string[] old in b.Grid("dgdAccountSetAllot").Where(r => r.Length > 3 && r[0] == "选择").ToList())
			{
				// the company's account set is the one allotted to it: earlier runs' allotments go
				b.Post(None, null, Row(b, "dgdAccountSetAllot", 3, old[3]));
				b.Post(None, "myUCButtonList$ibtDelete");
			}
			Add(b, "FinancialSetting/AccountSetAllot.aspx", new Dictionary<string, string> { { "ddlAccountID", setID }, { "ddlAllotTypeID", "1" } });
			b.Post(None, "btnActive");
			Assert.Contains(b.Grid("dgdAccountSetAllot"), r => r.Length > 4 && r[1] == setID && r[4] == "有效");
			Add(b, "FinancialSetting/accountantSubjectSetting.aspx", new Dictionary<string, string> { { "ddlAccountSet", setID },
				{ "txtSubjectCode", "1001" }, { "txtSubjectName", "现金" + site.Run }, { "rbtIsTotal", "1" } });
			Add(b, "FinancialSetting/accountantSubjectSetting.aspx", new Dictionary<string, string> { { "ddlAccountSet", setID },
				{ "txtSubjectCode", "2131" }, { "txtSubjectName", "预收房款" + site.Run }, { "rbtIsTotal", "1" } });
			string cash = b.Grid("dgdAccountantSubjectSet").First(r => r.Length > 5 && r[2] == "现金" + site.Run)[5];
			string advance = b.Grid("dgdAccountantSubjectSet").First(r => r.Length > 5 && r[2] == "预收房款" + site.Run)[5];
			Add(b, "FinancialSetting/FundType2A.aspx", new Dictionary<string, string> { { "ddlFundType", "110" }, { "ddlAccSubject", advance }, { "rbtIsBanlace", "0" } });
			b.Get("CALDETEC/Web/Financial/FinancialSetting/Payed2AccSubjected2AccSubject.aspx");
			Add(b, "FinancialSetting/Payed2AccSubjected2AccSubject.aspx", new Dictionary<string, string> { { "ddlPay", manner }, { "ddlAccSubject", cash } });

			// the receipt check finds the payment among the unaudited ones, fills its subjects and audits it
			b.Get("CALDETEC/Web/Financial/FinancialOperate/ReceiptCheck.aspx");
			b.Post(None, "ibtEnter");
			string payment = Row(b, "dgdPayment", 6, receiptCode);
			b.Post(None, null, payment);
			b.Post(None, "ibtFill");
			Assert.Equal("1001", b.Field("txtsDebitSubjectCode1"));
			Assert.Equal("2131", b.Field("txtsCreditSubjectCode1"));
			b.Post(new Dictionary<string, string> { { "txtsAuditMan", "审核人" } }, "ibtSave");
			string check = Regex.Replace(payment, "\\$\\w+$", "$chkData");
			b.Post(new Dictionary<string, string> { { check, "on" } }, "ibtAutoChenck");
			b.Post(new Dictionary<string, string> { { check, "on" } }, "ibtBatchCheck");
			b.Post(new Dictionary<string, string> { { "rdoAuditStatus", "1" } }, "ibtEnter");
			Assert.Contains(b.Grid("dgdPayment"), r => r.Length > 6 && r[6] == receiptCode);

			// the voucher of the audited payments of the account set
			b.Get("CALDETEC/Web/Financial/FinancialOperate/FinanceInterface.aspx");
			b.Post(new Dictionary<string, string> { { "ddlAccountSets", setID }, { "RadioButtonList1", "1" } }, "ibtNewVoucher");
			Assert.Contains(b.Grid("dgdFinanceInterface"), r => r.Length > 9 && r[3].StartsWith("收") && r[4] == "1001" && r[6] == "300000.0000" && r[7] == "2131");

			// the audited receipt is turned into an invoice of a new invoice book, and is offered no more
			string invoices = "FP" + site.Run;
			b.Get("CALDETEC/Web/Financial/FinancialOperate/InvoiceBooks.aspx");
			b.Post(None, "myUCButtonList$ibtInsert");
			b.Post(new Dictionary<string, string> { { "txtBookCode", invoices }, { "txtBeginCode", "00000001" }, { "txtEndCode", "00000050" },
				{ "txtGetUser", "出纳" }, { "txtPurchaseDate", "2024-01-02" }, { "txtUseDate", "2024-01-03" }, { "txtVerifyCancelDate", "2024-12-31" } }, "myUCButtonList$ibtSave");
			b.Get("CALDETEC/Web/Financial/FinancialOperate/ReceiptToInvoiceRecords.aspx");
			string invoiceBook = Regex.Match(b.Html, "<option[^>]*value=\"(\\d+)\">" + invoices + "</option>").Groups[1].Value;
			b.Post(new Dictionary<string, string> { { "rdoAuditStatus", "1" } }, "ibtEnter");
			string chosen = Regex.Replace(Row(b, "dgdPayment", 2, receiptCode), "\\$\\w+$", "$chkSelect");
			b.Post(new Dictionary<string, string> { { chosen, "on" } }, "ibtReceiptToInvoiceRecords");
			b.Post(new Dictionary<string, string> { { "ddlnInvoiceBookID", invoiceBook } }, null, "ddlnInvoiceBookID");
			Assert.Equal("00000001", b.Field("txtInvoiceCode"));
			b.Post(None, "ibtSave");
			b.Post(new Dictionary<string, string> { { "rdoAuditStatus", "1" } }, "ibtEnter");
			Assert.DoesNotContain(b.Grid("dgdPayment"), r => r.Length > 2 && r[2] == receiptCode);
			b.Get("CALDETEC/Web/Financial/FinancialOperate/InvoicesManage.aspx");
			b.Post(None, "ibtEnter");
			Assert.Contains(b.Grid("dgdInvoices"), r => r.Length > 7 && r[3] == "00000001" && r[5] == "有效" && r[7] == "300000.0000");
		}

		[Fact]
		public void The_verification_code_s_formula_is_changed_from_its_change_link()
		{
			site.Houses();
			Browser b = site.Login();
			b.Get("CALDETEC/Web/Financial/FinancialSetting/VerificationCreate.aspx");
			// a new formula, the prefix alone, is saved as the code's formula and its panel closes; 修改 opens it again
			b.Post(None, b.Shown("添加"));
			b.Post(None, b.Shown("保存"));
			Assert.Contains("<span id=\"lblFormulateName\">前缀</span>", b.Html);
			Assert.DoesNotContain("id=\"pnlFormulate\"", b.Html);
			b.Post(None, null, b.Shown("修改"));
			Assert.Contains("id=\"pnlFormulate\"", b.Html);
		}

		[Fact]
		public void A_houses_fitment_row_shows_the_fitment_verification_code_not_the_houses()
		{
			site.Houses();
			Browser b = site.Login();
			b.Get("CALDETEC/Web/Financial/FinancialSetting/VerificationSetting.aspx");
			// the first house of the list is given a house verification code
			b.Post(new Dictionary<string, string> { { "ddlProductType", "1" } }, null, "ddlProductType");
			string house = b.Grid("dgdHouse").First(r => r.Length > 4 && r[1] == "1")[0];
			b.Post(None, null, Row(b, "dgdHouse", 0, house));
			b.Post(None, "myUCButtonList$ibtUpdate");
			b.Post(new Dictionary<string, string> { { "txtVerificationCode", "FH" + site.Run }, { "txtVerificationName", "房" + site.Run } }, "myUCButtonList$ibtSave");
			Assert.Contains(b.Grid("dgdHouse"), r => r.Length > 4 && r[0] == house && r[4] == "FH" + site.Run);
			// its fitment row, chosen, shows the fitment code the list shows
			b.Post(new Dictionary<string, string> { { "ddlProductType", "3" } }, null, "ddlProductType");
			string[] fitment = b.Grid("dgdHouse").First(r => r.Length > 4 && r[0] == house);
			b.Post(None, null, Row(b, "dgdHouse", 0, house));
			Assert.Equal(fitment[4], b.Field("txtVerificationCode"));
		}

		[Fact]
		public void The_subject_setting_opens_a_project_without_an_account_set()
		{
			Browser b = site.Login();
			b.Get("CALDETEC/Web/Financial/FinancialSetting/accountantSubjectSetting.aspx");
			// no account set is allotted to the project: the subject list is empty, not an error
			b.Post(new Dictionary<string, string> { { "ddlAllotTypeID", "2" } }, null, "ddlAllotTypeID");
			Assert.Equal(200, b.Status);
			Assert.DoesNotContain("<option", Regex.Match(b.Html, "<select[^>]*name=\"ddlAccountSet\".*?</select>", RegexOptions.Singleline).Value);
		}
	}
}
