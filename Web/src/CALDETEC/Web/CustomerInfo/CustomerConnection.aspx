<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerConnection_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerConnection" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblPostalNo" runat="server" />
邮编 <asp:TextBox ID="txtsPostalNo" runat="server" />
<asp:Label ID="lblAddress" runat="server" />
地址 <asp:TextBox ID="txtsAddress" runat="server" />
<asp:Label ID="lblEmail" runat="server" />
电子邮件 <asp:TextBox ID="txtsEmail" runat="server" />
<asp:Label ID="lblTelephone" runat="server" />
电话 <asp:TextBox ID="txtsTelephone" runat="server" />
<asp:Label ID="lblFax" runat="server" />
传真 <asp:TextBox ID="txtsFax" runat="server" />
<asp:Label ID="lblMobile" runat="server" />
移动电话 <asp:TextBox ID="txtsMobile" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
<asp:Label ID="lblFamilyTelephone" runat="server" />
<asp:Label ID="lblFirstTelephone" runat="server" />
第一联系电话 <asp:TextBox ID="txtsFirstTelephone" runat="server" />
家庭电话 <asp:TextBox ID="txtsFamilyTelephone" runat="server" />
<asp:Panel ID="pnlConnection" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
