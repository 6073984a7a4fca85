<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerOpportunityInfo_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerOpportunityInfo" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lbldlSubjectiveRate" runat="server" />
主观概率 <asp:TextBox ID="txtdlSubjectiveRate" runat="server" />
<asp:Label ID="lblnPhaseStatus" runat="server" />
机会阶段 <asp:DropDownList ID="ddlPhaseID2" runat="server" />
<asp:Label ID="lblsFeedbackMind" runat="server" />
反馈意见 <asp:TextBox ID="txtsFeedbackMind" runat="server" />
<asp:Panel ID="pnlOpportunityaInfo" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
<asp:ValidationSummary ID="vdsOpportunityInfo" runat="server" />
<asp:RangeValidator ID="rgvSubjectiveRate" runat="server" ControlToValidate="txtdlSubjectiveRate" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="主观概率应在0到100之间！" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
