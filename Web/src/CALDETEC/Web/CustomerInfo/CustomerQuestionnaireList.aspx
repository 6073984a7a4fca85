<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerQuestionnaireList_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerQuestionnaireList" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lbltest" runat="server" />
<asp:Table ID="tabQuestionArea" runat="server" />
<asp:Panel ID="pnlCustomerQuestionnaire" runat="server" />
<asp:Table ID="tabAnswerArea" runat="server" />
<asp:TextBox ID="txtnQuestionSheetID" style="display:none" runat="server" />
<asp:TextBox ID="txtnAnswerSheetID" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
问卷主题 <asp:TextBox ID="txtsSheetSubject" runat="server" />
答卷日期 <asp:TextBox ID="txtdtAnswerDate" runat="server" />
<asp:TextBox ID="nCustomerAnswerType" style="display:none" runat="server" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtInsert" runat="server" AlternateText="新增" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
<asp:ImageButton ID="ibtDelete" runat="server" AlternateText="删除" />
<asp:TextBox ID="txtnCustomerAnswerType" style="display:none" runat="server" />
</form>
</body>
</html>
