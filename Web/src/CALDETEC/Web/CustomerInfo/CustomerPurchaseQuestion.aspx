<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerPurchaseQuestion_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerPurchaseQuestion" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Table ID="tabQuestionArea" runat="server" />
<asp:Table ID="tabAnswerArea" runat="server" />
<asp:TextBox ID="txtnQuestionSheetID" style="display:none" runat="server" />
<asp:TextBox ID="txtnAnswerSheetID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
问卷主题 <asp:TextBox ID="txtsSheetSubject" runat="server" />
答卷日期 <asp:TextBox ID="txtdtAnswerDate" runat="server" />
<asp:TextBox ID="nCustomerAnswerType" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerAnswerType" style="display:none" runat="server" />
<asp:Panel ID="pnlCustomerQuestionnaire" runat="server" />
<div id="Div1" runat="server"></div>
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
