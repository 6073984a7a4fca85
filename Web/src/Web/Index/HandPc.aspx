<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Index.HandPc" %>
<%@ Register Src="~/Web/Controls/head1.ascx" TagName="head1" TagPrefix="uc1" %>
<%@ Register Src="~/Web/Controls/bottom1.ascx" TagName="bottom1" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<uc1:head1 ID="Head1" runat="server" />
<asp:DataList ID="DataList1" runat="server"><ItemTemplate><a href="Information.aspx?InformationId=<%# Eval("InformationId") %>"><%# Eval("Title") %></a></ItemTemplate></asp:DataList>
<asp:DataList ID="DataList2" runat="server"><ItemTemplate><a href="../Products/ProductsDetail.aspx?GoodsId=<%# Eval("GoodsId") %>"><%# Eval("GoodsName") %></a></ItemTemplate></asp:DataList>
<asp:DataList ID="DataList3" runat="server" />
<asp:DataList ID="Datalist4" runat="server" />
<asp:DataList ID="Datalist5" runat="server" />
<asp:DataList ID="Datalist6" runat="server" />
<uc2:bottom1 ID="Bottom1" runat="server" />
</form>
</body>
</html>
