<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.ReceiptRecordPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<input type="image" id="Image1" runat="server" alt="查询" />
</form>
</body>
</html>
