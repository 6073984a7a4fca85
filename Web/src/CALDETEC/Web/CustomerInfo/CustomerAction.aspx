<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerAction_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerAction" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:Table ID="tabHabitArea" runat="server" />
<asp:Label ID="lblHabit" runat="server" />
<asp:Panel ID="pnlHabit" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
