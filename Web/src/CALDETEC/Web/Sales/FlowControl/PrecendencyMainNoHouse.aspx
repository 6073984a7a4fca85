<%@ Page Language="C#" AutoEventWireup="false" ClassName="PrecendencyMainNoHouse_aspx" Inherits="CALDETEC.Web.Sales.FlowControl.PrecendencyMainNoHouse" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblProject" runat="server" />
<asp:Label ID="lblCustomer" runat="server" />
客户 <asp:TextBox ID="txtCustomer" runat="server" />
<asp:Label ID="lblContactPhone" runat="server" />
联系电话 <asp:TextBox ID="txtContactPhone" runat="server" />
<asp:Label ID="lblContractTime" runat="server" />
<asp:Label ID="lblActivityStatus" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtViewContract" runat="server" AlternateText="查看合同" />
<asp:ImageButton ID="ibtVise" runat="server" AlternateText="新增" />
指定房屋 <asp:CheckBox ID="chkDirectHouse" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgdPrecedency" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nPrecedencyContractID" /><asp:BoundColumn DataField="sPriorityNo" /><asp:BoundColumn DataField="sCustomerName" /><asp:BoundColumn DataField="sContactPhone" /><asp:BoundColumn DataField="dtSalesTime" /><asp:BoundColumn DataField="dtExpireDate" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
签约开始日期 <asp:TextBox ID="txtSignDateStart" runat="server" />
签约结束日期 <asp:TextBox ID="txtdtSignDateEnd" runat="server" />
状态 <asp:DropDownList ID="ddlActivityStatus" runat="server" AutoPostBack="true"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="1">有效</asp:ListItem><asp:ListItem Value="0">退出</asp:ListItem><asp:ListItem Value="2">已转合同</asp:ListItem></asp:DropDownList>
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
<asp:RangeValidator ID="rgvSignDateStart" runat="server" ControlToValidate="txtSignDateStart" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="签约日期不是有效的日期！" />
<asp:RangeValidator ID="rgvSignDateEnd" runat="server" ControlToValidate="txtdtSignDateEnd" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="签约日期不是有效的日期！" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtddlActivityStatus" style="display:none" runat="server" />
<div id="Div2" runat="server"></div>
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:Label ID="lblSincerityDate" runat="server" />
诚意金开始日期 <asp:TextBox ID="txtSincerityDateStart" runat="server" />
诚意金结束日期 <asp:TextBox ID="txtSincerityDateEnd" runat="server" />
<asp:RangeValidator ID="rgvtSincerityDateStart" runat="server" ControlToValidate="txtSincerityDateStart" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="诚意金日期不是有效的日期！" />
<asp:RangeValidator ID="rgvSincerityDateEnd" runat="server" ControlToValidate="txtSincerityDateEnd" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="诚意金日期不是有效的日期！" />
<asp:Label ID="Label6" runat="server" />
优先号 <asp:TextBox ID="txtPriorityNo" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
