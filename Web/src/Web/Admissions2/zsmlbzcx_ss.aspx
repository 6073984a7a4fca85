<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.MasterCatalogQueryPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
年度 <asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="drpyx" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<asp:HyperLink ID="lnkExit" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
</form>
</body>
</html>
