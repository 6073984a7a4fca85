<%@ Page Language="C#" AutoEventWireup="false" ClassName="FinanceManageParameter_aspx" Inherits="CALDETEC.Web.ParameterSetting.FinanceManageParameter" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdParameter" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nID" /><asp:BoundColumn DataField="sParameterName" /><asp:ButtonColumn CommandName="Select" DataTextField="sParameterCaption" /><asp:BoundColumn DataField="sParameterValue" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtParameterName" runat="server" />
<asp:TextBox ID="txtParameterValue" runat="server" />
<asp:TextBox ID="txtModule" runat="server" />
<asp:TextBox ID="txtnID" runat="server" />
<asp:TextBox ID="txtsName" runat="server" />
<asp:DropDownList ID="ddlParameter" runat="server" AutoPostBack="true"><asp:ListItem Value="VoucherWord">凭证字</asp:ListItem><asp:ListItem Value="AllotTypeID">核算类型</asp:ListItem><asp:ListItem Value="OperateType">业务类型</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtSatus" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
