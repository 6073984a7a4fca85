<%@ Page Language="C#" AutoEventWireup="false" ClassName="CompanyIncorporator_aspx" Inherits="CALDETEC.Web.CustomerInfo.CompanyIncorporator" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:Panel ID="pnlConnection" runat="server" />
<asp:TextBox ID="txtIncorporator" runat="server" />
<asp:DropDownList ID="ddlIncorporatorNational" runat="server" />
<asp:RadioButtonList ID="rblIncorporatorSex" runat="server"><asp:ListItem Value="男" Selected="True">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList>
<asp:DropDownList ID="ddlIncorporatorCertificationName" runat="server" />
<asp:TextBox ID="txtIncorporatorCertificationNo" runat="server" />
<asp:TextBox ID="txtIncorporatorTel" runat="server" />
<div id="Div1" runat="server"></div>
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<asp:TextBox ID="txtBirthday" runat="server" />
<asp:TextBox ID="txtScript" runat="server" />
</form>
</body>
</html>
