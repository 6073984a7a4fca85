<%@ Page Language="C#" AutoEventWireup="false" ClassName="BalanceManage_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.BalanceManage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
<asp:Label ID="lblProject" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="lblRegion" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:Label ID="lblPeriod" runat="server" />
期数 <asp:DropDownList ID="ddlPeriod" runat="server" />
<asp:Label ID="lblBuilding" runat="server" />
楼栋 <asp:DropDownList ID="ddlBuilding" runat="server" AutoPostBack="true" />
<asp:Label ID="lblFloor" runat="server" />
楼层 <asp:DropDownList ID="ddlFloor" runat="server" AutoPostBack="true" />
<asp:Label ID="lblUnit" runat="server" />
单元 <asp:DropDownList ID="ddlUnit" runat="server" AutoPostBack="true" />
<asp:Label ID="lblHouseNo" runat="server" />
房间 <asp:DropDownList ID="ddlHouse" runat="server" />
<asp:Label ID="lblProductType" runat="server" />
产品类型 <asp:DropDownList ID="ddlProductType" runat="server"><asp:ListItem Value="1">房屋</asp:ListItem><asp:ListItem Value="2">车位</asp:ListItem></asp:DropDownList>
<asp:ImageButton ID="igbEnter" runat="server" AlternateText="查询" />
结算状态 <asp:RadioButtonList ID="rblBalanceStatus" runat="server" AutoPostBack="true"><asp:ListItem Selected="True" Value="0">未结算</asp:ListItem><asp:ListItem Value="1">已结算</asp:ListItem></asp:RadioButtonList>
全选 <asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgdBalance" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nProductID" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="序号" /><asp:BoundColumn DataField="sProductName" /><asp:BoundColumn DataField="sCustomerName" /><asp:BoundColumn DataField="dlTotalPrices" /><asp:BoundColumn DataField="dlPaidAmount" /><asp:BoundColumn DataField="dlPaidRadio" /></Columns></asp:DataGrid>
<asp:Label ID="lbldlRadio" runat="server" />
<asp:Label ID="lblPercent" runat="server" />
比例 <asp:TextBox ID="txtdlRadio" runat="server" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtdlRadio" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="比例应在0到100之间！" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
客户名称 <asp:TextBox ID="txtsCustomerName" runat="server" />
<asp:ImageButton ID="ibtBalance" runat="server" AlternateText="结算" />
<asp:ImageButton ID="imgBackBalance" runat="server" AlternateText="反结算" />
<asp:ImageButton ID="ibtBackBalance" runat="server" AlternateText="反结算" />
<asp:ImageButton ID="imgBalance" runat="server" AlternateText="结算" />
<asp:Label ID="lblsCustomerName" runat="server" />
</form>
</body>
</html>
