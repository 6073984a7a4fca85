<%@ Page Language="C#" AutoEventWireup="false" ClassName="MyInstance_aspx" Inherits="SaleWeb.MyHomePage.MyInstance" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
时间范围 <asp:DropDownList ID="ddlDates" runat="server" AutoPostBack="true"><asp:ListItem Value="1">当前日期</asp:ListItem><asp:ListItem Value="2">一周前</asp:ListItem><asp:ListItem Value="3">一月前</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblMyCustomer" runat="server" />
<asp:Table ID="tableSale" runat="server" />
<asp:TextBox ID="txtScript" style="display:none" runat="server" />
<asp:TextBox ID="txtScriptEnd" style="display:none" runat="server" />
<asp:Label ID="lblTelephone" runat="server" />
<asp:Label ID="lblCallIn" runat="server" />
<asp:Label ID="lblSubscribe" runat="server" />
<asp:Label ID="lblContacted" runat="server" />
<asp:Label ID="lblNewCustomer" runat="server" />
<div id="divM" runat="server"></div>
<asp:Label ID="lblList" runat="server" />
<div id="divListSale" runat="server"></div>
<div id="divIframe" runat="server"></div>
<table id="tblM" runat="server"></table>
</form>
</body>
</html>
