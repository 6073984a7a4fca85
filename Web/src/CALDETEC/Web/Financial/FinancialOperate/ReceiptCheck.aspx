<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReceiptCheck_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.ReceiptCheck" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCHouseSelect.ascx" TagName="UCHouseSelect" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label7" runat="server" />
付款类型 <asp:DropDownList ID="ddlPayType" runat="server" />
期数 <asp:DropDownList ID="ddlPeriod" runat="server" />
<asp:Label ID="lblPeriod" runat="server" />
房间 <asp:DropDownList ID="ddlHouse" runat="server" />
<asp:Label ID="lblHouseNo" runat="server" />
单元 <asp:DropDownList ID="ddlUnit" runat="server" AutoPostBack="true" />
<asp:Label ID="lblUnit" runat="server" />
楼层 <asp:DropDownList ID="ddlFloor" runat="server" AutoPostBack="true" />
<asp:Label ID="lblFloor" runat="server" />
楼栋 <asp:DropDownList ID="ddlBuilding" runat="server" AutoPostBack="true" />
<asp:Label ID="lblBuilding" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:Label ID="lblRegion" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="lblProject" runat="server" />
产品类型 <asp:DropDownList ID="ddlProductType" runat="server"><asp:ListItem Value="1">房屋</asp:ListItem><asp:ListItem Value="2">车位</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblProductType" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:DataGrid ID="dgdPayment" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nPaymentID" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="序号" /><asp:BoundColumn DataField="sProductName" /><asp:BoundColumn DataField="款项类型" /><asp:BoundColumn DataField="应交日期" /><asp:BoundColumn DataField="sReceiptCode" /><asp:BoundColumn DataField="dlDebitAmount1" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
审核情况 <asp:RadioButtonList ID="rdoAuditStatus" runat="server"><asp:ListItem Selected="True" Value="0">未审核</asp:ListItem><asp:ListItem Value="1">已审核</asp:ListItem></asp:RadioButtonList>
错误信息 <asp:ListBox ID="lstErrorMessage" runat="server" />
<asp:Panel ID="pnlValidResult" runat="server" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:ImageButton ID="ibtBatchCheck" runat="server" AlternateText="批量审核" />
<asp:Image ID="imgAutoChenck" runat="server" />
<asp:Image ID="imgBatchCheck" runat="server" />
<asp:ImageButton ID="ibtCancelCheck" runat="server" AlternateText="取消审核" />
<asp:Image ID="imgCancelCheck" runat="server" />
<asp:ImageButton ID="ibtAutoChenck" runat="server" AlternateText="自动校验" />
<asp:ImageButton ID="ibtEnter" runat="server" AlternateText="查询" />
<uc1:UCHouseSelect ID="myUCHouseSelect" runat="server" />
全选 <asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" />
<asp:Label ID="lblsCustomerName" runat="server" />
客户名称 <asp:TextBox ID="txtsCustomerName" runat="server" />
<asp:Label ID="lbldtAuditDate" runat="server" />
审核日期 <asp:TextBox ID="txtdtAuditDate" runat="server" />
<asp:Label ID="lblsAuditMan" runat="server" />
审核人 <asp:TextBox ID="txtsAuditMan" runat="server" />
<asp:Label ID="lblsAuditRemark" runat="server" />
审核意见 <asp:TextBox ID="txtsAuditRemark" runat="server" />
<asp:Label ID="lblnAuditStatus" runat="server" />
审核状态 <asp:TextBox ID="txtnAuditStatus" runat="server" />
<asp:Label ID="lblnContractID" runat="server" />
<asp:TextBox ID="txtnContractID" style="display:none" runat="server" />
<asp:Label ID="lbldlConvertAmount" runat="server" />
折算金额 <asp:TextBox ID="txtdlConvertAmount" runat="server" />
<asp:Label ID="lbldtCreateDate" runat="server" />
创建日期 <asp:TextBox ID="txtdtCreateDate" runat="server" />
<asp:Label ID="lblsCreator" runat="server" />
创建人 <asp:TextBox ID="txtsCreator" runat="server" />
<asp:Label ID="lbldlCreditAmount1" runat="server" />
贷方金额一 <asp:TextBox ID="txtdlCreditAmount1" runat="server" />
<asp:Label ID="lbldlCreditAmount2" runat="server" />
贷方金额二 <asp:TextBox ID="txtdlCreditAmount2" runat="server" />
<asp:Label ID="lblsCreditProductCode1" runat="server" />
贷方产品编码一 <asp:TextBox ID="txtsCreditProductCode1" runat="server" />
<asp:Label ID="lblsCreditProductCode12" runat="server" />
贷方产品编码一辅助 <asp:TextBox ID="txtsCreditProductCode12" runat="server" />
<asp:Label ID="lblsCreditProductCode2" runat="server" />
贷方产品编码二 <asp:TextBox ID="txtsCreditProductCode2" runat="server" />
<asp:Label ID="lblsCreditProductCode22" runat="server" />
贷方产品编码二辅助 <asp:TextBox ID="txtsCreditProductCode22" runat="server" />
<asp:Label ID="lblsCreditProductName1" runat="server" />
贷方产品名称一 <asp:TextBox ID="txtsCreditProductName1" runat="server" />
<asp:Label ID="lblsCreditProductName12" runat="server" />
贷方产品名称一辅助 <asp:TextBox ID="txtsCreditProductName12" runat="server" />
<asp:Label ID="lblsCreditProductName2" runat="server" />
贷方产品名称二 <asp:TextBox ID="txtsCreditProductName2" runat="server" />
<asp:Label ID="lblsCreditProductName22" runat="server" />
贷方产品名称二辅助 <asp:TextBox ID="txtsCreditProductName22" runat="server" />
<asp:Label ID="lblsCreditProductTypeName1" runat="server" />
贷方产品类型一 <asp:TextBox ID="txtsCreditProductTypeName1" runat="server" />
<asp:Label ID="lblsCreditProductTypeName12" runat="server" />
贷方产品类型一辅助 <asp:TextBox ID="txtsCreditProductTypeName12" runat="server" />
<asp:Label ID="lblsCreditProductTypeName2" runat="server" />
贷方产品类型二 <asp:TextBox ID="txtsCreditProductTypeName2" runat="server" />
<asp:Label ID="lblsCreditProductTypeName22" runat="server" />
贷方产品类型二辅助 <asp:TextBox ID="txtsCreditProductTypeName22" runat="server" />
<asp:Label ID="lblsCreditSubjectCode1" runat="server" />
贷方科目编码一 <asp:TextBox ID="txtsCreditSubjectCode1" runat="server" />
<asp:Label ID="lblsCreditSubjectCode2" runat="server" />
贷方科目编码二 <asp:TextBox ID="txtsCreditSubjectCode2" runat="server" />
<asp:Label ID="lblsCreditSubjectName1" runat="server" />
贷方科目名称一 <asp:TextBox ID="txtsCreditSubjectName1" runat="server" />
<asp:Label ID="lblsCreditSubjectName2" runat="server" />
贷方科目名称二 <asp:TextBox ID="txtsCreditSubjectName2" runat="server" />
<asp:Label ID="lbldlDebitAmount1" runat="server" />
借方金额一 <asp:TextBox ID="txtdlDebitAmount1" runat="server" />
<asp:Label ID="lbldlDebitAmount2" runat="server" />
借方金额二 <asp:TextBox ID="txtdlDebitAmount2" runat="server" />
<asp:Label ID="lblsDebitProductCode1" runat="server" />
借方产品编码一 <asp:TextBox ID="txtsDebitProductCode1" runat="server" />
<asp:Label ID="lblsDebitProductCode12" runat="server" />
借方产品编码一辅助 <asp:TextBox ID="txtsDebitProductCode12" runat="server" />
<asp:Label ID="lblsDebitProductCode2" runat="server" />
借方产品编码二 <asp:TextBox ID="txtsDebitProductCode2" runat="server" />
<asp:Label ID="lblsDebitProductCode22" runat="server" />
借方产品编码二辅助 <asp:TextBox ID="txtsDebitProductCode22" runat="server" />
<asp:Label ID="lblsDebitProductName1" runat="server" />
借方产品名称一 <asp:TextBox ID="txtsDebitProductName1" runat="server" />
<asp:Label ID="lblsDebitProductName12" runat="server" />
借方产品名称一辅助 <asp:TextBox ID="txtsDebitProductName12" runat="server" />
<asp:Label ID="lblsDebitProductName2" runat="server" />
借方产品名称二 <asp:TextBox ID="txtsDebitProductName2" runat="server" />
<asp:Label ID="lblsDebitProductName22" runat="server" />
借方产品名称二辅助 <asp:TextBox ID="txtsDebitProductName22" runat="server" />
<asp:Label ID="lblsDebitProductTypeName1" runat="server" />
借方产品类型一 <asp:TextBox ID="txtsDebitProductTypeName1" runat="server" />
<asp:Label ID="lblsDebitProductTypeName12" runat="server" />
借方产品类型一辅助 <asp:TextBox ID="txtsDebitProductTypeName12" runat="server" />
<asp:Label ID="lblsDebitProductTypeName2" runat="server" />
借方产品类型二 <asp:TextBox ID="txtsDebitProductTypeName2" runat="server" />
<asp:Label ID="lblsDebitProductTypeName22" runat="server" />
借方产品类型二辅助 <asp:TextBox ID="txtsDebitProductTypeName22" runat="server" />
<asp:Label ID="lblsDebitSubjectCode1" runat="server" />
借方科目编码一 <asp:TextBox ID="txtsDebitSubjectCode1" runat="server" />
<asp:Label ID="lblsDebitSubjectCode2" runat="server" />
借方科目编码二 <asp:TextBox ID="txtsDebitSubjectCode2" runat="server" />
<asp:Label ID="lblsDebitSubjectName1" runat="server" />
借方科目名称一 <asp:TextBox ID="txtsDebitSubjectName1" runat="server" />
<asp:Label ID="lblsDebitSubjectName2" runat="server" />
借方科目名称二 <asp:TextBox ID="txtsDebitSubjectName2" runat="server" />
<asp:Label ID="lblsDocket" runat="server" />
摘要 <asp:TextBox ID="txtsDocket" runat="server" />
<asp:Label ID="lblnExchangeProductID" runat="server" />
<asp:TextBox ID="txtnExchangeProductID" style="display:none" runat="server" />
<asp:Label ID="lblsFixedCurrencySystemCode" runat="server" />
应付币种 <asp:TextBox ID="txtsFixedCurrencySystemCode" runat="server" />
<asp:Label ID="lblnHistoryStatus" runat="server" />
<asp:TextBox ID="txtnHistoryStatus" style="display:none" runat="server" />
<asp:Label ID="lbldlInExchangeRate" runat="server" />
汇入汇率 <asp:TextBox ID="txtdlInExchangeRate" runat="server" />
<asp:Label ID="lbldlLateFee" runat="server" />
滞纳金 <asp:TextBox ID="txtdlLateFee" runat="server" />
<asp:Label ID="lbldlOutExchangeRate" runat="server" />
汇出汇率 <asp:TextBox ID="txtdlOutExchangeRate" runat="server" />
<asp:Label ID="lblnOutputStatus" runat="server" />
<asp:TextBox ID="txtnOutputStatus" style="display:none" runat="server" />
<asp:Label ID="lblsPayedCurrencySystemCode" runat="server" />
付款币种 <asp:TextBox ID="txtsPayedCurrencySystemCode" runat="server" />
<asp:Label ID="lblnPayedMannerID" runat="server" />
<asp:TextBox ID="txtnPayedMannerID" style="display:none" runat="server" />
<asp:Label ID="lblsPayedMannerName" runat="server" />
付款方式 <asp:TextBox ID="txtsPayedMannerName" runat="server" />
<asp:Label ID="lblnPaymentID" runat="server" />
<asp:TextBox ID="txtnPaymentID" style="display:none" runat="server" />
<asp:Label ID="lbldlPosFee" runat="server" />
POS手续费 <asp:TextBox ID="txtdlPosFee" runat="server" />
<asp:Label ID="lblnProcessID" runat="server" />
<asp:TextBox ID="txtnProcessID" style="display:none" runat="server" />
<asp:Label ID="lblsProcessName" runat="server" />
进程名称 <asp:TextBox ID="txtsProcessName" runat="server" />
<asp:Label ID="lblnProductID" runat="server" />
<asp:TextBox ID="txtnProductID" style="display:none" runat="server" />
<asp:Label ID="lblsProductName" runat="server" />
产品名称 <asp:TextBox ID="txtsProductName" runat="server" />
<asp:Label ID="lblnProductType" runat="server" />
<asp:TextBox ID="txtnProductType" style="display:none" runat="server" />
<asp:Label ID="lblnProjectID" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:Label ID="lblsProjectName" runat="server" />
项目名称 <asp:TextBox ID="txtsProjectName" runat="server" />
<asp:Label ID="lblsReceiptCode" runat="server" />
收据编号 <asp:TextBox ID="txtsReceiptCode" runat="server" />
<asp:Label ID="lbldtReceiptDate" runat="server" />
收据日期 <asp:TextBox ID="txtdtReceiptDate" runat="server" />
<asp:Label ID="lblnReceiptID" runat="server" />
<asp:TextBox ID="txtnReceiptID" style="display:none" runat="server" />
<asp:Label ID="lbldtStatusUpdateDate" runat="server" />
状态更新日期 <asp:TextBox ID="txtdtStatusUpdateDate" runat="server" />
<asp:Label ID="lblnUserID" runat="server" />
<asp:TextBox ID="txtnUserID" style="display:none" runat="server" />
<asp:Label ID="lblsUserName" runat="server" />
经办人 <asp:TextBox ID="txtsUserName" runat="server" />
<asp:Label ID="lblsVoucherWord" runat="server" />
凭证字 <asp:TextBox ID="txtsVoucherWord" runat="server" />
<asp:Panel ID="pnlPaymentView" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtFill" runat="server" AlternateText="填写" />
<asp:Panel ID="pnlMain" runat="server" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:Label ID="lblCompany" runat="server" />
</form>
</body>
</html>
