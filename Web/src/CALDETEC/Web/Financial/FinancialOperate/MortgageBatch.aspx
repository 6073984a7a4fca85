<%@ Page Language="C#" AutoEventWireup="false" ClassName="MortgageBatch_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.MortgageBatch" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
全选 <asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtID" style="display:none" runat="server" />
项目 <asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
区域 <asp:DropDownList ID="ddlAreaID" runat="server" AutoPostBack="true" />
期数 <asp:DropDownList ID="ddlPeriodID" runat="server" AutoPostBack="true" />
楼层 <asp:DropDownList ID="ddlFloor" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgdMartgageBatch" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nProcessID" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sProductName" /><asp:BoundColumn DataField="sCustomerName" /><asp:BoundColumn DataField="dlMortgageAmount" /><asp:BoundColumn DataField="sBankName" /><asp:BoundColumn DataField="sMortgageCode" /><asp:BoundColumn DataField="dtFinishTime" /><asp:BoundColumn DataField="nContractID" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:Label ID="Label5" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:Label ID="Label7" runat="server" />
<asp:Label ID="Label8" runat="server" />
<asp:ImageButton ID="imgCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="igbOK" runat="server" AlternateText="确定" />
银行 <asp:DropDownList ID="ddlBankID" runat="server" />
经办日期 <asp:TextBox ID="txtDate" runat="server" />
单据号 <asp:TextBox ID="txtBillNO" runat="server" />
经办人 <asp:TextBox ID="txtUserID" runat="server" />
<asp:ImageButton ID="igbQuery" runat="server" AlternateText="查询" />
<asp:ImageButton ID="igbEnter" runat="server" AlternateText="按揭" />
<asp:Panel ID="pnlMortgageInfo" runat="server" />
按揭状态 <asp:RadioButtonList ID="rbtMortgage" runat="server"><asp:ListItem Selected="True" Value="0">未到帐</asp:ListItem><asp:ListItem Value="1">已到帐</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblProductID" runat="server" />
<asp:Label ID="lblCustomerName" runat="server" />
<asp:Label ID="lblPrice" runat="server" />
<asp:Label ID="lblPay" runat="server" />
<asp:Label ID="lblFirstAmount" runat="server" />
<asp:Label ID="lblBankName" runat="server" />
<asp:Label ID="lblAmount" runat="server" />
<asp:Label ID="lblDate" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
</form>
</body>
</html>
