<%@ Page Language="C#" AutoEventWireup="false" ClassName="customerCognition_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerCognition" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:Label ID="lblInfoComeType" runat="server" />
客户来源类型 <asp:DropDownList ID="ddlInfoComeType" DataTextField="sParameterValue" DataValueField="nID" runat="server" />
<asp:Label ID="lblTopicConcept" runat="server" />
话题概念 <asp:TextBox ID="txtTopicConcept" runat="server" />
<asp:Label ID="lblFeedBack" runat="server" />
反馈表 <asp:TextBox ID="txtFeedBack" runat="server" />
<div id="Div1" runat="server"></div>
<asp:Panel ID="pnlCognition" runat="server" />
了解媒体 <asp:TextBox ID="txtAttentionMedia" runat="server" />
接洽媒体 <asp:DropDownList ID="ddlCognizeMedia" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
营销活动 <asp:DropDownList ID="ddlMarketingActivity" runat="server" />
<asp:TextBox ID="txtScript" style="display:none" runat="server" />
</form>
</body>
</html>
