<%@ Page Language="C#" AutoEventWireup="false" ClassName="ClubFund_aspx" Inherits="CALDETEC.Web.Club.ClubFund" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblID" runat="server" />
描述 <asp:TextBox ID="txtDescription" runat="server" />
<asp:Label ID="lblName" runat="server" />
名称 <asp:TextBox ID="txtName" runat="server" />
<asp:Label ID="lblClubPoint" runat="server" />
积分 <asp:TextBox ID="txtClubPoint" runat="server" />
<asp:Label ID="lblIsActive" runat="server" />
<asp:Label ID="lblDescription" runat="server" />
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<asp:DataGrid ID="dgdClubEventType" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nID" /><asp:ButtonColumn CommandName="Select" DataTextField="sName" /><asp:BoundColumn DataField="sDescription" /><asp:BoundColumn DataField="nClubPoint" /></Columns></asp:DataGrid>
是否有效 <asp:RadioButtonList ID="rbActive" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList>
<asp:RegularExpressionValidator ID="vnumDiscount" runat="server" ControlToValidate="txtClubPoint" ValidationExpression="\d+" ErrorMessage="积分必须是整数！" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<uc1:UCButtonList ID="MyUCButtonList" runat="server" />
</form>
</body>
</html>
