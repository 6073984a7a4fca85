<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.ContactInfoPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:LinkButton ID="btnPrint1" runat="server" Text="打印标签" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
</form>
</body>
</html>
