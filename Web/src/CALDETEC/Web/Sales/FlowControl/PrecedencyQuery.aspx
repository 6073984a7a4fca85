<%@ Page Language="C#" AutoEventWireup="false" ClassName="PrecedencyQuery_aspx" Inherits="CALDETEC.Web.Sales.FlowControl.PrecedencyQuery" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtQuit" runat="server" AlternateText="作废" />
<asp:ImageButton ID="ibtChange" runat="server" AlternateText="转认购" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
分期 <asp:DropDownList ID="ddlPeriodID" runat="server" AutoPostBack="true" />
项目 <asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
客户 <asp:TextBox ID="txtComtomer" runat="server" />
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtGo" runat="server" AlternateText="查询" />
区域 <asp:DropDownList ID="ddlRegionID" runat="server" AutoPostBack="true" />
楼栋 <asp:DropDownList ID="ddlBuildingID" runat="server" AutoPostBack="true" />
房屋 <asp:DropDownList ID="ddlHouseID" runat="server" />
未指定房屋 <asp:CheckBox ID="cbxNoPointHouse" runat="server" />
<asp:Label ID="lblMobile" runat="server" />
<asp:Label ID="lblWorkTel" runat="server" />
<asp:Label ID="lblFamilyTel" runat="server" />
<asp:Label ID="lblWork" runat="server" />
<asp:Label ID="lblAddress" runat="server" />
<asp:Label ID="lblDate" runat="server" />
<asp:Label ID="lblCustomerType" runat="server" />
<asp:Label ID="lblFirstPhone" runat="server" />
<asp:Label ID="lblSex" runat="server" />
<asp:Label ID="lblCustomerName" runat="server" />
<asp:Label ID="lblExpireDate" runat="server" />
<asp:Label ID="lblSalesTime" runat="server" />
<asp:Label ID="lblUserName" runat="server" />
<asp:Label ID="lblSaleTotalPrices" runat="server" />
<asp:Label ID="lblSaleUnitPrice" runat="server" />
<asp:Label ID="lblCurrency" runat="server" />
<asp:Label ID="lblSincerity" runat="server" />
<asp:Label ID="lblMortgagePercent" runat="server" />
<asp:Label ID="lblPayType" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
<asp:Label ID="lblPriorityNo" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:TextBox ID="txtDirectHouse" style="display:none" runat="server" />
<asp:Label ID="Label7" runat="server" />
电话 <asp:TextBox ID="txtFirstTel" runat="server" />
<asp:DataGrid ID="dgdPrecedency" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nPrecedencyContractID" /><asp:BoundColumn DataField="sPriorityNo" /><asp:BoundColumn DataField="sCustomerName" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
</form>
</body>
</html>
