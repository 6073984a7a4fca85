<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ScoreConversionPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register Src="~/Web/WebControl/SearchNd.ascx" TagName="SearchNd" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="查询" />
<asp:TextBox ID="txtbszf" runat="server" />
<asp:TextBox ID="txtbsxs" runat="server" />
<asp:TextBox ID="txtmszf" runat="server" />
<asp:TextBox ID="txtmsxs" runat="server" />
<asp:TextBox ID="txtzsfs" runat="server" />
<asp:TextBox ID="txtkyzff" runat="server" />
<asp:TextBox ID="txtkyxss" runat="server" />
<asp:TextBox ID="txtkyzf" runat="server" />
<asp:TextBox ID="txtkyxs" runat="server" />
<asp:TextBox ID="txttlxss" runat="server" />
<asp:TextBox ID="txtbzz" runat="server" />
<asp:TextBox ID="txttlxs" runat="server" />
<asp:TextBox ID="txtbz" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="txttlzf" runat="server" />
<asp:DropDownList ID="drpyx11" runat="server" />
<asp:DropDownList ID="drpzy11" runat="server" />
<asp:DataGrid ID="dgData11" runat="server" />
<asp:DropDownList ID="drpyx1" runat="server" AutoPostBack="true" />
<asp:HyperLink ID="lnkExit1" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<uc1:SearchNd ID="SearchNd2" runat="server" />
</form>
</body>
</html>
