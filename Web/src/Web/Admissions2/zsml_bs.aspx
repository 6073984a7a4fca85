<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.DoctoralCatalogPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
院系 <asp:DropDownList ID="drpyx" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:DataGrid ID="dgData" runat="server" />
</form>
</body>
</html>
