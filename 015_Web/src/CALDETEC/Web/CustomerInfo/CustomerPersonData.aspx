<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerPersonData_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerPersonData" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<div id="Div1" runat="server"></div>
<asp:Label ID="lblProjectName" runat="server" />
<asp:TextBox ID="txtCustomerName" runat="server" />
<asp:TextBox ID="txtsNameSpell" runat="server" />
<asp:TextBox ID="txtsCertificateNo" runat="server" />
<asp:TextBox ID="txtsCertificateNo2" runat="server" />
<asp:TextBox ID="txtsIDCard" runat="server" />
<asp:ValidationSummary ID="vdsCustomerData" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:Panel ID="pnlCustomerPerson" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<asp:TextBox ID="txtBirthday" runat="server" />
<asp:TextBox ID="txtRegisteredTime" runat="server" />
<asp:TextBox ID="txtSaleActor" runat="server" />
<asp:TextBox ID="txtEntityType" runat="server" />
<asp:TextBox ID="txtNational" runat="server" />
<asp:TextBox ID="txtCertificationName" runat="server" />
<asp:TextBox ID="txtCertificationName2" runat="server" />
<asp:TextBox ID="txtGraduate" runat="server" />
<asp:TextBox ID="txtDevelopType" runat="server" />
<asp:TextBox ID="txtAgeRange" runat="server" />
<asp:TextBox ID="txtRegisteredAddress" runat="server" />
<asp:TextBox ID="txtSex" runat="server" />
<asp:TextBox ID="txtResidenceAddress" runat="server" />
<asp:TextBox ID="txtnOperatorID" runat="server" />
<asp:TextBox ID="txtIdentityTypeName" runat="server" />
<asp:TextBox ID="txtNativePlace" runat="server" />
</form>
</body>
</html>
