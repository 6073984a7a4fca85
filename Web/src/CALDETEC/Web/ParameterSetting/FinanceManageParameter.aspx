<%@ Page Language="C#" AutoEventWireup="false" ClassName="FinanceManageParameter_aspx" Inherits="CALDETEC.Web.ParameterSetting.FinanceManageParameter" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdParameter" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nID" /><asp:BoundColumn DataField="sParameterName" /><asp:ButtonColumn CommandName="Select" DataTextField="sParameterCaption" /><asp:BoundColumn DataField="sParameterValue" /></Columns></asp:DataGrid>
参数名称 <asp:TextBox ID="txtParameterName" runat="server" />
参数值 <asp:TextBox ID="txtParameterValue" runat="server" />
<asp:TextBox ID="txtModule" style="display:none" runat="server" />
<asp:TextBox ID="txtnID" style="display:none" runat="server" />
名称 <asp:TextBox ID="txtsName" runat="server" />
参数 <asp:DropDownList ID="ddlParameter" runat="server" AutoPostBack="true"><asp:ListItem Value="VoucherWord">凭证字</asp:ListItem><asp:ListItem Value="AllotTypeID">核算类型</asp:ListItem><asp:ListItem Value="OperateType">业务类型</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtSatus" style="display:none" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
