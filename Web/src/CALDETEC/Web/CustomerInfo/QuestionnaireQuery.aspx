<%@ Page Language="C#" AutoEventWireup="false" ClassName="QuestionnaireQuery_aspx" Inherits="CALDETEC.Web.CustomerInfo.QuestionnaireQuery" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Table ID="tabQuestionArea" runat="server" />
<asp:TextBox ID="txtnQuestionSheetID" style="display:none" runat="server" />
<asp:Panel ID="pnlCustomerQuestionnaire" runat="server" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:Label ID="lblQuestionnaireStab" runat="server" />
<div id="Div1" runat="server"></div>
</form>
</body>
</html>
