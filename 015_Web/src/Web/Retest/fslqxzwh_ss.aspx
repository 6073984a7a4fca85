<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestAdmissionPage3" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="PrintButton" runat="server" />
<asp:ImageButton ID="OptionButton" runat="server" />
<asp:ImageButton ID="DepartmentSetupButton" runat="server" />
<asp:ImageButton ID="WeightSetupButton" runat="server" />
<asp:ImageButton ID="AdmissionRuleButton" runat="server" />
<asp:DropDownList ID="DepartmentDropDown" runat="server" />
<asp:ValidationSummary ID="valSum" runat="server" />
</form>
</body>
</html>
