<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.DoctoralCatalogQueryPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
院系 <asp:DropDownList ID="drpyx" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<asp:HyperLink ID="lnkExit" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
</form>
</body>
</html>
