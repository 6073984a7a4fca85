<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerConnection_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerConnection" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblPostalNo" runat="server" />
<asp:TextBox ID="txtsPostalNo" runat="server" />
<asp:Label ID="lblAddress" runat="server" />
<asp:TextBox ID="txtsAddress" runat="server" />
<asp:Label ID="lblEmail" runat="server" />
<asp:TextBox ID="txtsEmail" runat="server" />
<asp:Label ID="lblTelephone" runat="server" />
<asp:TextBox ID="txtsTelephone" runat="server" />
<asp:Label ID="lblFax" runat="server" />
<asp:TextBox ID="txtsFax" runat="server" />
<asp:Label ID="lblMobile" runat="server" />
<asp:TextBox ID="txtsMobile" runat="server" />
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<div id="Div1" runat="server"></div>
<asp:Label ID="lblFamilyTelephone" runat="server" />
<asp:Label ID="lblFirstTelephone" runat="server" />
<asp:TextBox ID="txtsFirstTelephone" runat="server" />
<asp:TextBox ID="txtsFamilyTelephone" runat="server" />
<asp:Panel ID="pnlConnection" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
