<%@ Page Language="C#" AutoEventWireup="false" ClassName="customerCognition_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerCognition" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:Label ID="lblInfoComeType" runat="server" />
<asp:DropDownList ID="ddlInfoComeType" DataTextField="sParameterValue" DataValueField="nID" runat="server" />
<asp:Label ID="lblTopicConcept" runat="server" />
<asp:TextBox ID="txtTopicConcept" runat="server" />
<asp:Label ID="lblFeedBack" runat="server" />
<asp:TextBox ID="txtFeedBack" runat="server" />
<div id="Div1" runat="server"></div>
<asp:Panel ID="pnlCognition" runat="server" />
<asp:TextBox ID="txtAttentionMedia" runat="server" />
<asp:DropDownList ID="ddlCognizeMedia" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<asp:DropDownList ID="ddlMarketingActivity" runat="server" />
<asp:TextBox ID="txtScript" runat="server" />
</form>
</body>
</html>
