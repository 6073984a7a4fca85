<%@ Page Language="C#" AutoEventWireup="false" ClassName="TodayTask_aspx" Inherits="CALDETEC.Web.Sales.TodayTask" %>
<html>
<head><title></title></head>
<body>
<form id="SalesTotalReport" runat="server">
<asp:DataGrid ID="dgdSalesReport" runat="server" />
<asp:Label ID="lblTital" runat="server" />
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
<asp:Label ID="Label7" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="lblSalesPointID" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label2" runat="server" />
完成情况 <asp:RadioButtonList ID="rbtQueryType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0" Selected="True">未完成</asp:ListItem><asp:ListItem Value="1">已完成</asp:ListItem></asp:RadioButtonList>
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
业务员 <asp:TextBox ID="txtUserID" runat="server" />
区域 <asp:DropDownList ID="ddlAreaID" runat="server" AutoPostBack="true" />
楼栋 <asp:DropDownList ID="ddlBuildID" runat="server" AutoPostBack="true" />
单元 <asp:DropDownList ID="ddlUnitID" runat="server" />
楼层 <asp:DropDownList ID="ddlFloorNo" runat="server" />
日期 <asp:TextBox ID="txtDate" runat="server" />
任务 <asp:DropDownList ID="ddlFunctionID" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="3">认购</asp:ListItem><asp:ListItem Value="5">合同生成</asp:ListItem><asp:ListItem Value="6">合同签署</asp:ListItem><asp:ListItem Value="8">办理收楼</asp:ListItem><asp:ListItem Value="9">办理按揭</asp:ListItem><asp:ListItem Value="66">付款</asp:ListItem></asp:DropDownList>
<asp:Label ID="Label5" runat="server" />
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="日期不是有效的日期！" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Label ID="Label8" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
