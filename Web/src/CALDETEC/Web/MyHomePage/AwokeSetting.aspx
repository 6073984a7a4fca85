<%@ Page Language="C#" AutoEventWireup="false" ClassName="AwokeSetting_aspx" Inherits="SaleWeb.MyHomePage.AwokeSetting" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
任务类型 <asp:DropDownList ID="ddlTaskType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">销售进程</asp:ListItem><asp:ListItem Value="2">营销活动</asp:ListItem></asp:DropDownList>
可选提醒 <asp:ListBox ID="listNew" runat="server" />
<asp:ImageButton ID="ibtClear" runat="server" AlternateText="全部移除" />
<asp:ImageButton ID="ibtDelete" runat="server" AlternateText="移除" />
<asp:ImageButton ID="ibtInsert" runat="server" AlternateText="添加" />
已选提醒 <asp:ListBox ID="listInhere" runat="server" />
<asp:Label ID="lblNew" runat="server" />
<asp:Label ID="lblInhere" runat="server" />
类型 <asp:DropDownList ID="ddlType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">角色</asp:ListItem><asp:ListItem Value="2">用户</asp:ListItem></asp:DropDownList>
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:TextBox ID="txtSystemOperateID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
提前天数 <asp:TextBox ID="txtDays" runat="server" />
<asp:Label ID="lblName" runat="server" />
<asp:DataGrid ID="dgdSaleProcess" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nSystemOperateID" /><asp:BoundColumn DataField="sSystemOperateName" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
营销活动提前天数 <asp:TextBox ID="txtMarketingActive" runat="server" />
<asp:Panel ID="pnlMarketing" runat="server" />
<table id="tableAwoke" runat="server"></table>
<asp:Panel ID="pnlSales" runat="server" />
</form>
</body>
</html>
