<%@ Page Language="C#" AutoEventWireup="false" ClassName="Update_Person_Data_aspx" Inherits="CALDETEC.Web.CustomerInfo.UpdatePersonData" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/County.ascx" TagName="County" TagPrefix="uc2" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<div id="Div1" runat="server"></div>
<asp:Label ID="lblProjectName" runat="server" />
客户类型 <asp:DropDownList ID="ddlEntityType" runat="server" />
业务员 <asp:DropDownList ID="ddlSaleActor" DataTextField="sUserName" DataValueField="nUserID" runat="server" />
姓名 <asp:TextBox ID="txtCustomerName" runat="server" />
汉字拼音 <asp:TextBox ID="txtsNameSpell" runat="server" />
国籍 <asp:DropDownList ID="ddlNational" runat="server" />
性别 <asp:RadioButtonList ID="rblSex" runat="server"><asp:ListItem Value="男" Selected="True">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList>
证件类别 <asp:DropDownList ID="ddlCertificationName" runat="server" />
证件号码 <asp:TextBox ID="txtsCertificateNo" runat="server" />
第二证件类别 <asp:DropDownList ID="ddlCertificationName2" runat="server" />
第二证件号码 <asp:TextBox ID="txtsCertificateNo2" runat="server" />
最高学历 <asp:DropDownList ID="ddlGraduate" runat="server" />
发展阶段 <asp:DropDownList ID="ddlDevelopType" runat="server" />
同龄区间 <asp:DropDownList ID="ddlAgeRange" runat="server" />
身份证 <asp:TextBox ID="txtsIDCard" runat="server" />
登记项目 <asp:DropDownList ID="ddlRegisteredAddress" runat="server" />
<asp:ValidationSummary ID="vdsCustomerData" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:Panel ID="pnlCustomerPerson" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<uc2:County ID="UCCounty" runat="server" />
出生日期 <asp:TextBox ID="txtBirthday" runat="server" />
登记时间 <asp:TextBox ID="txtRegisteredTime" runat="server" />
<asp:TextBox ID="txtScript" style="display:none" runat="server" />
<uc2:County ID="UCCounty1" runat="server" />
</form>
</body>
</html>
