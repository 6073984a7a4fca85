<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.dsxxcx_bs" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
</form>
</body>
</html>
