<%@ Page Language="C#" AutoEventWireup="false" ClassName="PaySetting_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.PaySetting" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:TextBox ID="txtState" style="display:none" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
<asp:Button ID="btnType" runat="server" />
付款类型 <asp:DropDownList ID="ddlPayType" runat="server"><asp:ListItem Value="1">现金</asp:ListItem><asp:ListItem Value="2">银行</asp:ListItem></asp:DropDownList>
<asp:Label ID="Label1" runat="server" />
付款方式名称 <asp:TextBox ID="txtPaySet" runat="server" />
<asp:Label ID="lblBamkName" runat="server" />
<asp:DataGrid ID="dgdPaySet" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sPayedMannerName" /><asp:BoundColumn DataField="nPayedMannerStatus" /><asp:BoundColumn DataField="nPayedMannerID" /></Columns></asp:DataGrid>
<div id="Div1" runat="server"></div>
<asp:Label ID="Label2" runat="server" />
<asp:RequiredFieldValidator ID="rfvPaySet" runat="server" ControlToValidate="txtPaySet" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
