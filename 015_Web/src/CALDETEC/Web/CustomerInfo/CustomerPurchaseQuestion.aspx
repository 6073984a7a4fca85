<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerPurchaseQuestion_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerPurchaseQuestion" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Table ID="tabQuestionArea" runat="server" />
<asp:Table ID="tabAnswerArea" runat="server" />
<asp:TextBox ID="txtnQuestionSheetID" runat="server" />
<asp:TextBox ID="txtnAnswerSheetID" runat="server" />
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:TextBox ID="txtsSheetSubject" runat="server" />
<asp:TextBox ID="txtdtAnswerDate" runat="server" />
<asp:TextBox ID="nCustomerAnswerType" runat="server" />
<asp:TextBox ID="txtnCustomerAnswerType" runat="server" />
<asp:Panel ID="pnlCustomerQuestionnaire" runat="server" />
<div id="Div1" runat="server"></div>
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
