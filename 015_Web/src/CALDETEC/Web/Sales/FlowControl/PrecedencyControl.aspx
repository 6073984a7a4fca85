<%@ Page Language="C#" AutoEventWireup="false" ClassName="PrecedencyControl_aspx" Inherits="CALDETEC.Web.Sales.FlowControl.PrecedencyControl" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblHouseName" runat="server" />
<asp:Label ID="lblArea" runat="server" />
<asp:Label ID="lblHouseArea" runat="server" />
<asp:Label ID="lblHouseType" runat="server" />
<asp:Label ID="lblStatus" runat="server" />
<asp:DataGrid ID="dgdPrecedency" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nPrecedencyContractID" /><asp:BoundColumn DataField="sPriorityNo" /><asp:BoundColumn DataField="sCustomerName" /><asp:BoundColumn DataField="sContactPhone" /><asp:BoundColumn DataField="dtSalesTime" /><asp:BoundColumn DataField="dtExpireDate" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtViewContract" runat="server" AlternateText="查看合同" />
<asp:ImageButton ID="ibtVise" runat="server" AlternateText="新增" />
<asp:CheckBox ID="chkDirectHouse" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtHouseID" runat="server" />
<asp:LinkButton ID="lbtCustomerSearch" runat="server" Text="查找客户" />
<asp:ImageButton ID="ibtCancelSearch" runat="server" AlternateText="取消选择" />
<asp:Panel ID="pnlCustomer" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
<asp:Label ID="lblProject" runat="server" />
<asp:DropDownList ID="ddlProject" runat="server" />
<asp:Label ID="lblActivityStatus" runat="server" />
<asp:Label ID="lblCustomer" runat="server" />
<asp:TextBox ID="txtCustomer" runat="server" />
<asp:Label ID="lblContactPhone" runat="server" />
<asp:TextBox ID="txtContactPhone" runat="server" />
<asp:Label ID="lblContractTime" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:TextBox ID="txtSignDateStart" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:TextBox ID="txtdtSignDateEnd" runat="server" />
<asp:Label ID="lblSincerityDate" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:TextBox ID="txtSincerityDateStart" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:TextBox ID="txtSincerityDateEnd" runat="server" />
<asp:CheckBox ID="chkSlectHouse" runat="server" />
<asp:DropDownList ID="ddlActivityStatus" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:TextBox ID="txtPriorityNo" runat="server" />
<div id="Div1" runat="server"></div>
</form>
</body>
</html>
