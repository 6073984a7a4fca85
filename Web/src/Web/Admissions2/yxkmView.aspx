<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.yxkmView" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
