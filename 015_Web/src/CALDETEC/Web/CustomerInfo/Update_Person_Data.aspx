<%@ Page Language="C#" AutoEventWireup="false" ClassName="Update_Person_Data_aspx" Inherits="CALDETEC.Web.CustomerInfo.UpdatePersonData" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/County.ascx" TagName="County" TagPrefix="uc2" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<div id="Div1" runat="server"></div>
<asp:Label ID="lblProjectName" runat="server" />
<asp:DropDownList ID="ddlEntityType" runat="server" />
<asp:DropDownList ID="ddlSaleActor" DataTextField="sUserName" DataValueField="nUserID" runat="server" />
<asp:TextBox ID="txtCustomerName" runat="server" />
<asp:TextBox ID="txtsNameSpell" runat="server" />
<asp:DropDownList ID="ddlNational" runat="server" />
<asp:RadioButtonList ID="rblSex" runat="server"><asp:ListItem Value="男" Selected="True">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList>
<asp:DropDownList ID="ddlCertificationName" runat="server" />
<asp:TextBox ID="txtsCertificateNo" runat="server" />
<asp:DropDownList ID="ddlCertificationName2" runat="server" />
<asp:TextBox ID="txtsCertificateNo2" runat="server" />
<asp:DropDownList ID="ddlGraduate" runat="server" />
<asp:DropDownList ID="ddlDevelopType" runat="server" />
<asp:DropDownList ID="ddlAgeRange" runat="server" />
<asp:TextBox ID="txtsIDCard" runat="server" />
<asp:DropDownList ID="ddlRegisteredAddress" runat="server" />
<asp:ValidationSummary ID="vdsCustomerData" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:Panel ID="pnlCustomerPerson" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<uc2:County ID="UCCounty" runat="server" />
<asp:TextBox ID="txtBirthday" runat="server" />
<asp:TextBox ID="txtRegisteredTime" runat="server" />
<asp:TextBox ID="txtScript" runat="server" />
<uc2:County ID="UCCounty1" runat="server" />
</form>
</body>
</html>
