<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.MasterCatalogPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
年度 <asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="drpyx" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
</form>
</body>
</html>
