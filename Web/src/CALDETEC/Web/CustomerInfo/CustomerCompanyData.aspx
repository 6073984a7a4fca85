<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerCompanyData_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerCompanyData" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblProjectName" runat="server" />
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
汉字拼音 <asp:TextBox ID="txtsNameSpell" runat="server" />
办公面积 <asp:TextBox ID="txtWorkArea" runat="server" />
营业执照号 <asp:TextBox ID="txtBusinessLicenseNo" runat="server" />
注册资金 <asp:TextBox ID="txtRegistedMoney" runat="server" />
经营范围 <asp:TextBox ID="txtBusinessRange" runat="server" />
公司注册地址 <asp:TextBox ID="txtsCompanyRegistedAddress" runat="server" />
利率 <asp:TextBox ID="txtInterestRate" runat="server" />
公司地址 <asp:TextBox ID="txtCompanyAddr" runat="server" />
物业租金 <asp:TextBox ID="txtHouseServiceRent" runat="server" />
人均面积 <asp:TextBox ID="txtAverageArea" runat="server" />
<asp:TextBox ID="txtnEntityTypeID" style="display:none" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:Panel ID="pnlCustomerCompany" runat="server" />
<div id="Div1" runat="server"></div>
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
登记时间 <asp:TextBox ID="txtRegisteredTime" runat="server" />
客户类型 <asp:TextBox ID="txtEntityType" runat="server" />
人员规模 <asp:TextBox ID="txtPersonSize" runat="server" />
公司类型 <asp:TextBox ID="txtCompanyType" runat="server" />
公司性质 <asp:TextBox ID="txtCompanyWay" runat="server" />
物业类型 <asp:TextBox ID="txtHouseServiceType" runat="server" />
年营业额 <asp:TextBox ID="txtCompanyTurnOver" runat="server" />
汽车数量 <asp:TextBox ID="txtCarCount" runat="server" />
登记地点 <asp:TextBox ID="txtRegisteredAddress" runat="server" />
办公区域 <asp:TextBox ID="txtCompanyWorkDistrict" runat="server" />
<asp:TextBox ID="txtnOperatorID" style="display:none" runat="server" />
客户身份 <asp:TextBox ID="txtIdentityTypeName" runat="server" />
业务员 <asp:TextBox ID="txtSaleActor" runat="server" />
</form>
</body>
</html>
