<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Index.ProdectShow" %>
<%@ Register Src="~/Web/Controls/head1.ascx" TagName="head1" TagPrefix="uc1" %>
<%@ Register TagPrefix="thinksea" Namespace="Thinksea.WebControls.PageNavigate" Assembly="Stubs.WebControls" %>
<%@ Register Src="~/Web/Controls/bottom1.ascx" TagName="bottom1" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<uc1:head1 ID="Head1" runat="server" />
<asp:DataGrid ID="DataGrid2" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:Label ID="idRecord" runat="server" Text='<%# Eval("GoodsId") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:HyperLinkColumn DataTextField="GoodsName" DataNavigateUrlField="GoodsId" DataNavigateUrlFormatString="../Products/ProductsDetail.aspx?GoodsId={0}" />
<asp:BoundColumn DataField="Price" />
<asp:ButtonColumn CommandName="buy" Text="购买" />
</Columns>
</asp:DataGrid>
<thinksea:PageNavigate ID="PageNavigate1" runat="server" />
<uc2:bottom1 ID="Bottom1" runat="server" />
</form>
</body>
</html>
