<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.dsxxcx_ss" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<input type="image" id="Image3" runat="server" alt="查询" />
</form>
</body>
</html>
