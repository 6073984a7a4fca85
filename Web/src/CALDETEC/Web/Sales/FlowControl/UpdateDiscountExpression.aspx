<%@ Page Language="C#" AutoEventWireup="false" ClassName="UpdateDiscountExpression_aspx" Inherits="CALDETEC.Web.Sales.FlowControl.UpdateDiscountExpression" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form runat="server">
折扣 <asp:TextBox ID="txtDiscount" runat="server" />
<asp:DataGrid ID="dgdList" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="DiscountName" /><asp:BoundColumn DataField="Discount" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtNew" runat="server" AlternateText="新增" />
<asp:ImageButton ID="ibtDelete" runat="server" AlternateText="删除" />
<div id="Div1" runat="server"></div>
<asp:ImageButton ID="ibtSure" runat="server" AlternateText="确定" />
</form>
</body>
</html>
