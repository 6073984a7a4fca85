<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestApprovalPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:DropDownList ID="drpyx" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
<asp:TextBox ID="PhdTotalScoreTextBox" runat="server" />
<asp:TextBox ID="PhdQuotaTextBox" runat="server" />
<asp:TextBox ID="MasterTotalScoreTextBox" runat="server" />
<asp:TextBox ID="MasterQuotaTextBox" runat="server" />
<asp:TextBox ID="AdmissionMethodTextBox" runat="server" />
<asp:TextBox ID="ResearchScoreTotalTextBox" runat="server" />
<asp:TextBox ID="ResearchQuotaTextBox" runat="server" />
<asp:TextBox ID="ResearchScoreTextBox" runat="server" />
<asp:TextBox ID="ResearchCountTextBox" runat="server" />
<asp:TextBox ID="TransferQuotaTextBox" runat="server" />
<asp:TextBox ID="BaseTotalTextBox" runat="server" />
<asp:TextBox ID="TransferCountTextBox" runat="server" />
<asp:TextBox ID="RemarkTextBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="TransferScoreTextBox" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:RadioButton ID="FirstOptionRadio" runat="server" />
<asp:RadioButton ID="SecondOptionRadio" runat="server" />
<asp:CheckBox ID="ExemptCheckBox" runat="server" />
<asp:DropDownList ID="ExamTypeDropDown" runat="server" />
<input type="image" id="Image1" runat="server" alt="审核通过" />
<asp:RadioButton ID="rdowqr" runat="server" />
<input type="image" id="Image4" runat="server" alt="撤销审核" />
<igtxt:WebDateTimeEdit ID="BirthDateEdit" runat="server" />
<asp:RadioButton ID="rdoysh" runat="server" />
<asp:RadioButton ID="rdowsh" runat="server" />
<asp:RadioButton ID="ConfirmedRadio" runat="server" />
<asp:Label ID="RecordCountLabel" runat="server" />
</form>
</body>
</html>
