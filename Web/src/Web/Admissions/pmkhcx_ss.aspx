<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.pmkhcx_ss" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register Src="~/Web/WebControl/SearchYxZy.ascx" TagName="SearchYxZy" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<input type="image" id="Image1" runat="server" alt="查询" />
年度 <asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" />
考生编号或姓名 <asp:TextBox ID="txtksbhxm" runat="server" />
<asp:Label ID="lbljlzs" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<uc1:SearchYxZy ID="SearchYxZy1" runat="server" />
</form>
</body>
</html>
