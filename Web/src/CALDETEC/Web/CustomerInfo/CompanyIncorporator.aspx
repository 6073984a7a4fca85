<%@ Page Language="C#" AutoEventWireup="false" ClassName="CompanyIncorporator_aspx" Inherits="CALDETEC.Web.CustomerInfo.CompanyIncorporator" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:Panel ID="pnlConnection" runat="server" />
法人代表 <asp:TextBox ID="txtIncorporator" runat="server" />
法人国籍 <asp:DropDownList ID="ddlIncorporatorNational" runat="server" />
法人性别 <asp:RadioButtonList ID="rblIncorporatorSex" runat="server"><asp:ListItem Value="男" Selected="True">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList>
法人证件类别 <asp:DropDownList ID="ddlIncorporatorCertificationName" runat="server" />
法人证件号码 <asp:TextBox ID="txtIncorporatorCertificationNo" runat="server" />
法人电话 <asp:TextBox ID="txtIncorporatorTel" runat="server" />
<div id="Div1" runat="server"></div>
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
出生日期 <asp:TextBox ID="txtBirthday" runat="server" />
<asp:TextBox ID="txtScript" style="display:none" runat="server" />
</form>
</body>
</html>
