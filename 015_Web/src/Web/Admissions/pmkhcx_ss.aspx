<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.pmkhcx_ss" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register Src="~/Web/WebControl/SearchYxZy.ascx" TagName="SearchYxZy" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<input type="image" id="Image1" runat="server" alt="查询" />
<asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpksfs" runat="server" />
<asp:TextBox ID="txtksbhxm" runat="server" />
<asp:Label ID="lbljlzs" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<uc1:SearchYxZy ID="SearchYxZy1" runat="server" />
</form>
</body>
</html>
