// Stand-in for the remote card-check service that the client of part 007 (WebServiceClient.localhost.CreditVerify)
// calls: SOAP document/literal, binding CreditVerifySoap, namespace http://webservices.example/. It checks the
// number's Luhn digit and that its prefix and length fit the card type, and answers "Valid" or "Invalid: why".
using System.Linq;
using System.Web.Services;

namespace Stubs.Services
{
    [WebService(Namespace = "http://webservices.example/")]
    public class CreditVerify : WebService
    {
        [WebMethod]
        public string VerifyCard(string sCardNumber, string sCardType)
        {
            string digits = new string((sCardNumber ?? "").Where(c => c != ' ' && c != '-').ToArray());
            if (digits.Length == 0 || !digits.All(char.IsDigit)) return "Invalid: not a number";
            if (!FitsType(digits, (sCardType ?? "").Trim().ToLowerInvariant())) return "Invalid: not a " + sCardType + " number";
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                int d = digits[digits.Length - 1 - i] - '0';
                if (i % 2 == 1) { d *= 2; if (d > 9) d -= 9; }
                sum += d;
            }
            return sum % 10 == 0 ? "Valid" : "Invalid: check digit";
        }

        static bool FitsType(string n, string type)
        {
            switch (type)
            {
                case "visa": return n.StartsWith("4") && (n.Length == 13 || n.Length == 16);
                case "mastercard": return n.Length == 16 && n[0] == '5' && n[1] >= '1' && n[1] <= '5';
                case "amex": return n.Length == 15 && (n.StartsWith("34") || n.StartsWith("37"));
                default: return n.Length >= 12 && n.Length <= 19;
            }
        }
    }
}
