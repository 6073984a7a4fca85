<%@ Page Language="C#" AutoEventWireup="false" ClassName="FinancialSetting_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.FinancialSetting" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
产品类型 <asp:DropDownList ID="ddlProductType" runat="server"><asp:ListItem Value="-1">所有</asp:ListItem><asp:ListItem Value="1">房屋</asp:ListItem><asp:ListItem Value="2">车位</asp:ListItem></asp:DropDownList>
款项类型 <asp:DropDownList ID="ddlFundType" runat="server" />
付款方式 <asp:DropDownList ID="ddlPay" runat="server" />
币种 <asp:DropDownList ID="ddlCurrency" runat="server" />
银行 <asp:DropDownList ID="ddlBank" runat="server" AutoPostBack="true" />
银行账户 <asp:DropDownList ID="ddlBankAccount" runat="server" />
<asp:TextBox ID="txtID" style="display:none" runat="server" />
结算状态 <asp:DropDownList ID="ddlBalance" runat="server"><asp:ListItem Value="-1">所有</asp:ListItem><asp:ListItem Value="0">结算前</asp:ListItem><asp:ListItem Value="1">结算后</asp:ListItem></asp:DropDownList>
贷方核算名称二辅助 <asp:DropDownList ID="ddlnCreditCheckName22" runat="server" />
<asp:Label ID="lblnCreditCheckName22" runat="server" />
贷方核算类型二辅助 <asp:DropDownList ID="ddlnCreditCheckTypeName22" runat="server" />
<asp:Label ID="lblnCreditCheckTypeName22" runat="server" />
贷方核算编码二辅助 <asp:DropDownList ID="ddlnCreditCheckCode22" runat="server" />
<asp:Label ID="lblnCreditCheckCode22" runat="server" />
贷方核算类型二 <asp:DropDownList ID="ddlnCreditCheckTypeName2" runat="server" />
<asp:Label ID="lblnCreditCheckTypeName2" runat="server" />
贷方核算名称二 <asp:DropDownList ID="ddlnCreditCheckName2" runat="server" />
<asp:Label ID="lblnCreditCheckName2" runat="server" />
贷方科目二 <asp:DropDownList ID="ddlsCreditSubjectName2" runat="server" AutoPostBack="true" />
<asp:Label ID="lblsCreditSubjectName2" runat="server" />
贷方核算编码二 <asp:DropDownList ID="ddlnCreditCheckCode2" runat="server" />
<asp:Label ID="lblnCreditCheckCode2" runat="server" />
<asp:Label ID="lblsCreditSubjectCode2" runat="server" />
贷方核算名称一辅助 <asp:DropDownList ID="ddlnCreditCheckName12" runat="server" />
<asp:Label ID="lblnCreditCheckName12" runat="server" />
贷方核算类型一辅助 <asp:DropDownList ID="ddlnCreditCheckTypeName12" runat="server" />
<asp:Label ID="lblnCreditCheckTypeName12" runat="server" />
贷方核算编码一辅助 <asp:DropDownList ID="ddlnCreditCheckCode12" runat="server" />
<asp:Label ID="lblnCreditCheckCode12" runat="server" />
贷方核算类型一 <asp:DropDownList ID="ddlnCreditCheckTypeName1" runat="server" />
<asp:Label ID="lblnCreditCheckTypeName1" runat="server" />
贷方核算名称一 <asp:DropDownList ID="ddlnCreditCheckName1" runat="server" />
<asp:Label ID="lblnCreditCheckName1" runat="server" />
贷方科目一 <asp:DropDownList ID="ddlsCreditSubjectName1" runat="server" AutoPostBack="true" />
<asp:Label ID="lblsCreditSubjectName1" runat="server" />
贷方核算编码一 <asp:DropDownList ID="ddlnCreditCheckCode1" runat="server" />
<asp:Label ID="lblnCreditCheckCode1" runat="server" />
<asp:Label ID="lblsCreditSubjectCode1" runat="server" />
借方核算名称二辅助 <asp:DropDownList ID="ddlnDebitCheckName22" runat="server" />
<asp:Label ID="lblnDebitCheckName22" runat="server" />
借方核算类型二辅助 <asp:DropDownList ID="ddlnDebitCheckTypeName22" runat="server" />
<asp:Label ID="lblnDebitCheckTypeName22" runat="server" />
借方核算编码二辅助 <asp:DropDownList ID="ddlnDebitCheckCode22" runat="server" />
<asp:Label ID="lblnDebitCheckCode22" runat="server" />
借方核算类型二 <asp:DropDownList ID="ddlnDebitCheckTypeName2" runat="server" />
<asp:Label ID="lblnDebitCheckTypeName2" runat="server" />
借方核算名称二 <asp:DropDownList ID="ddlnDebitCheckName2" runat="server" />
<asp:Label ID="lblnDebitCheckName2" runat="server" />
借方科目二 <asp:DropDownList ID="ddlsDebitSubjectName2" runat="server" AutoPostBack="true" />
<asp:Label ID="lblsDebitSubjectName2" runat="server" />
借方核算编码二 <asp:DropDownList ID="ddlnDebitCheckCode2" runat="server" />
<asp:Label ID="lblnDebitCheckCode2" runat="server" />
<asp:Label ID="lblsDebitSubjectCode2" runat="server" />
借方核算名称一辅助 <asp:DropDownList ID="ddlnDebitCheckName12" runat="server" />
<asp:Label ID="lblnDebitCheckName12" runat="server" />
借方核算类型一辅助 <asp:DropDownList ID="ddlnDebitCheckTypeName12" runat="server" />
<asp:Label ID="lblnDebitCheckTypeName12" runat="server" />
借方核算编码一辅助 <asp:DropDownList ID="ddlnDebitCheckCode12" runat="server" />
<asp:Label ID="lblnDebitCheckCode12" runat="server" />
借方核算类型一 <asp:DropDownList ID="ddlnDebitCheckTypeName1" runat="server" />
<asp:Label ID="lblnDebitCheckTypeName1" runat="server" />
借方核算名称一 <asp:DropDownList ID="ddlnDebitCheckName1" runat="server" />
<asp:Label ID="lblnDebitCheckName1" runat="server" />
借方科目一 <asp:DropDownList ID="ddlsDebitSubjectName1" runat="server" AutoPostBack="true" />
<asp:Label ID="lblsDebitSubjectName1" runat="server" />
借方核算编码一 <asp:DropDownList ID="ddlnDebitCheckCode1" runat="server" />
<asp:Label ID="lblnDebitCheckCode1" runat="server" />
<asp:Label ID="lblsDebitSubjectCode1" runat="server" />
操作方向 <asp:DropDownList ID="ddlOperateD" runat="server"><asp:ListItem Value="-1">所有</asp:ListItem></asp:DropDownList>
<asp:DataGrid ID="dgdFinance" runat="server" AutoGenerateColumns="false"><Columns><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sDescription" /><asp:BoundColumn DataField="nID" /><asp:BoundColumn DataField="sVoucherWord" /><asp:BoundColumn DataField="sDebitSubjectName1" /><asp:BoundColumn DataField="sCreditSubjectName1" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
<asp:ImageButton ID="ibtSetting" runat="server" AlternateText="设置" />
<asp:Label ID="Label1" runat="server" />
账套 <asp:DropDownList ID="ddlAccountID" runat="server" AutoPostBack="true" />
借方科目编码二 <asp:TextBox ID="txtsDebitSubjectCode2" runat="server" />
贷方科目编码一 <asp:TextBox ID="txtsCreditSubjectCode1" runat="server" />
贷方科目编码二 <asp:TextBox ID="txtsCreditSubjectCode2" runat="server" />
借方科目编码一 <asp:TextBox ID="txtsDebitSubjectCode1" runat="server" />
<asp:Button ID="btnAll" runat="server" Text="全选" />
<asp:Button ID="btnNo" runat="server" Text="全不选" />
<asp:Label ID="Label2" runat="server" />
凭证字 <asp:DropDownList ID="ddlEvidence" runat="server" />
操作类型 <asp:DropDownList ID="ddlOperateType" runat="server" />
</form>
</body>
</html>
