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
指定房屋 <asp:CheckBox ID="chkDirectHouse" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:LinkButton ID="lbtCustomerSearch" runat="server" Text="查找客户" />
<asp:ImageButton ID="ibtCancelSearch" runat="server" AlternateText="取消选择" />
<asp:Panel ID="pnlCustomer" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
<asp:Label ID="lblProject" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" />
<asp:Label ID="lblActivityStatus" runat="server" />
<asp:Label ID="lblCustomer" runat="server" />
客户 <asp:TextBox ID="txtCustomer" runat="server" />
<asp:Label ID="lblContactPhone" runat="server" />
联系电话 <asp:TextBox ID="txtContactPhone" runat="server" />
<asp:Label ID="lblContractTime" runat="server" />
<asp:Label ID="Label1" runat="server" />
签约开始日期 <asp:TextBox ID="txtSignDateStart" runat="server" />
<asp:Label ID="Label2" runat="server" />
签约结束日期 <asp:TextBox ID="txtdtSignDateEnd" runat="server" />
<asp:Label ID="lblSincerityDate" runat="server" />
<asp:Label ID="Label4" runat="server" />
诚意金开始日期 <asp:TextBox ID="txtSincerityDateStart" runat="server" />
<asp:Label ID="Label5" runat="server" />
诚意金结束日期 <asp:TextBox ID="txtSincerityDateEnd" runat="server" />
所有房屋 <asp:CheckBox ID="chkSlectHouse" runat="server" />
状态 <asp:DropDownList ID="ddlActivityStatus" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="1">有效</asp:ListItem><asp:ListItem Value="0">退出</asp:ListItem><asp:ListItem Value="2">已转合同</asp:ListItem></asp:DropDownList>
<asp:Label ID="Label3" runat="server" />
优先号 <asp:TextBox ID="txtPriorityNo" runat="server" />
<div id="Div1" runat="server"></div>
</form>
</body>
</html>
