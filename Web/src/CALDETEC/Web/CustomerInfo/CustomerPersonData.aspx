<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerPersonData_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerPersonData" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<div id="Div1" runat="server"></div>
<asp:Label ID="lblProjectName" runat="server" />
姓名 <asp:TextBox ID="txtCustomerName" runat="server" />
汉字拼音 <asp:TextBox ID="txtsNameSpell" runat="server" />
证件号码 <asp:TextBox ID="txtsCertificateNo" runat="server" />
第二证件号码 <asp:TextBox ID="txtsCertificateNo2" runat="server" />
身份证 <asp:TextBox ID="txtsIDCard" runat="server" />
<asp:ValidationSummary ID="vdsCustomerData" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:Panel ID="pnlCustomerPerson" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
出生日期 <asp:TextBox ID="txtBirthday" runat="server" />
登记时间 <asp:TextBox ID="txtRegisteredTime" runat="server" />
业务员 <asp:TextBox ID="txtSaleActor" runat="server" />
客户类型 <asp:TextBox ID="txtEntityType" runat="server" />
国籍 <asp:TextBox ID="txtNational" runat="server" />
证件类别 <asp:TextBox ID="txtCertificationName" runat="server" />
第二证件类别 <asp:TextBox ID="txtCertificationName2" runat="server" />
最高学历 <asp:TextBox ID="txtGraduate" runat="server" />
发展阶段 <asp:TextBox ID="txtDevelopType" runat="server" />
同龄区间 <asp:TextBox ID="txtAgeRange" runat="server" />
登记地点 <asp:TextBox ID="txtRegisteredAddress" runat="server" />
性别 <asp:TextBox ID="txtSex" runat="server" />
居住地址 <asp:TextBox ID="txtResidenceAddress" runat="server" />
<asp:TextBox ID="txtnOperatorID" style="display:none" runat="server" />
客户身份 <asp:TextBox ID="txtIdentityTypeName" runat="server" />
籍贯 <asp:TextBox ID="txtNativePlace" runat="server" />
</form>
</body>
</html>
