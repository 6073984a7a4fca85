<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestAdmissionPage3" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="PrintButton" runat="server" AlternateText="打印" />
<asp:ImageButton ID="OptionButton" runat="server" AlternateText="选项" />
<asp:ImageButton ID="DepartmentSetupButton" runat="server" AlternateText="院系复试标准" />
<asp:ImageButton ID="WeightSetupButton" runat="server" AlternateText="综合成绩权重" />
<asp:ImageButton ID="AdmissionRuleButton" runat="server" AlternateText="录取规则" />
院系 <asp:DropDownList ID="DepartmentDropDown" runat="server" />
<asp:ValidationSummary ID="valSum" runat="server" />
</form>
</body>
</html>
