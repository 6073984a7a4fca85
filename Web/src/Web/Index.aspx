<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.WebForm1" %>
<%@ Register Src="~/Web/Controls/head.ascx" TagName="head" TagPrefix="uc1" %>
<%@ Register Src="~/Web/Controls/bottom.ascx" TagName="bottom" TagPrefix="uc2" %>
<%@ Register Src="~/Web/Controls/bottom1.ascx" TagName="bottom1" TagPrefix="uc3" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<uc1:head ID="Head1" runat="server" />
<table><tr><td id="TopNewsTitle" runat="server"></td></tr></table>
<asp:DataList ID="DataList1" runat="server"><ItemTemplate><a href="TopNews/TopNews.aspx?TopId=<%# Eval("TopId") %>"><%# Eval("Title") %></a></ItemTemplate></asp:DataList>
<asp:DataList ID="DataList2" runat="server"><ItemTemplate><a href="Products/ProductsDetail.aspx?GoodsId=<%# Eval("GoodsId") %>"><%# Eval("GoodsName") %></a> <%# Eval("Price") %></ItemTemplate></asp:DataList>
<asp:DataList ID="DataList3" runat="server"><ItemTemplate><a href="Products/ProductsDetail.aspx?GoodsId=<%# Eval("GoodsId") %>"><%# Eval("GoodsName") %></a> <%# Eval("Price") %></ItemTemplate></asp:DataList>
<asp:DataList ID="Datalist4" runat="server"><ItemTemplate><a href="Products/ProductsDetail.aspx?GoodsId=<%# Eval("GoodsId") %>"><%# Eval("GoodsName") %></a> <%# Eval("Price") %></ItemTemplate></asp:DataList>
<asp:DataList ID="Datalist5" runat="server"><ItemTemplate><a href="Products/ProductsDetail.aspx?GoodsId=<%# Eval("GoodsId") %>"><%# Eval("GoodsName") %></a> <%# Eval("Price") %></ItemTemplate></asp:DataList>
<asp:DataList ID="Datalist6" runat="server"><ItemTemplate><a href="Products/ProductsDetail.aspx?GoodsId=<%# Eval("GoodsId") %>"><%# Eval("GoodsName") %></a> <%# Eval("Price") %></ItemTemplate></asp:DataList>
<asp:DataList ID="Datalist7" runat="server"><ItemTemplate><a href="Products/ProductsDetail.aspx?GoodsId=<%# Eval("GoodsId") %>"><%# Eval("GoodsName") %></a> <%# Eval("Price") %></ItemTemplate></asp:DataList>
<asp:DataList ID="Datalist8" runat="server"><ItemTemplate><a href="Products/ProductsDetail.aspx?GoodsId=<%# Eval("GoodsId") %>"><%# Eval("GoodsName") %></a> <%# Eval("Price") %></ItemTemplate></asp:DataList>
<asp:DataList ID="Datalist9" runat="server"><ItemTemplate><a href="Products/ProductsDetail.aspx?GoodsId=<%# Eval("GoodsId") %>"><%# Eval("GoodsName") %></a> <%# Eval("Price") %></ItemTemplate></asp:DataList>
<asp:DataList ID="Datalist10" runat="server"><ItemTemplate><a href="Products/ProductsDetail.aspx?GoodsId=<%# Eval("GoodsId") %>"><%# Eval("GoodsName") %></a> <%# Eval("Price") %></ItemTemplate></asp:DataList>
<asp:DataList ID="Datalist11" runat="server"><ItemTemplate><a href="Products/ProductsDetail.aspx?GoodsId=<%# Eval("GoodsId") %>"><%# Eval("GoodsName") %></a> <%# Eval("Price") %></ItemTemplate></asp:DataList>
<uc2:bottom ID="FriendLink1" runat="server" />
<uc3:bottom1 ID="Bottom1" runat="server" />
<asp:DataGrid ID="DataGrid1" runat="server" />
</form>
</body>
</html>
