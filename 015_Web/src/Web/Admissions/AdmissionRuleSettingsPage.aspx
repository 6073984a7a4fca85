<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionRuleSettingsPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="yearDropDown" runat="server" />
<asp:ImageButton ID="btnOk" runat="server" />
<asp:DropDownList ID="collegeDropDown" runat="server" />
<asp:Label ID="recordCountLabel" runat="server" />
<asp:LinkButton ID="cmdsave" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:TextBox ID="otherRuleTextBox" runat="server" />
<asp:Label ID="lblTitle" runat="server" />
</form>
</body>
</html>
