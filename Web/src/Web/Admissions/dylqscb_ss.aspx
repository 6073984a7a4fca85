<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.dylqscb_ss" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register Src="~/Web/WebControl/SearchYxZy.ascx" TagName="SearchYxZy" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lbljlzs" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
年度 <asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
<input type="image" id="Image1" runat="server" alt="查询" />
<uc1:SearchYxZy ID="SearchYxZy1" runat="server" />
</form>
</body>
</html>
