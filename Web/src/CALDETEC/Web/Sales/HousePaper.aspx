<%@ Page Language="C#" AutoEventWireup="false" ClassName="HousePaper_aspx" Inherits="Web.Sales.HousePaper" %>
<%@ Register Src="~/CALDETEC/Web/UCAgencyPayment.ascx" TagName="UCAgencyPayment" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
网上备案日期 <asp:TextBox ID="txtOnRecordDate" runat="server" />
有效备案日期 <asp:TextBox ID="txtHaveRecordDate" runat="server" />
产权合并证编号 <asp:TextBox ID="txtHousePaperCode" runat="server" />
产权登记费 <asp:TextBox ID="txtHousePaperCharge" runat="server" Text="0" />
办理日期 <asp:TextBox ID="txtTransactDate" runat="server" />
印花税 <asp:TextBox ID="txtStampTax" runat="server" />
其它费用 <asp:TextBox ID="txtOtherCharge" runat="server" Text="0" />
契税 <asp:TextBox ID="txtContractTax" runat="server" Text="0" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
转银行日期 <asp:TextBox ID="txtTranBankDate" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RangeValidator ID="rgvDate1" runat="server" Visible="false" />
<asp:RangeValidator ID="rgvDate2" runat="server" Visible="false" />
<asp:RangeValidator ID="rgvDate5" runat="server" Visible="false" />
<asp:RangeValidator ID="rgvDate6" runat="server" Visible="false" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ImgBtnClose" runat="server" AlternateText="关闭" />
贴花费 <asp:TextBox ID="txtApplique" runat="server" Text="0" />
蓝印联件费 <asp:TextBox ID="txtBlueStampJoinCharge" runat="server" Text="0" />
合计 <asp:TextBox ID="txtTotal" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator5" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator6" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="revGreenArea" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" Visible="false" />
测绘费 <asp:TextBox ID="txtMappingMoney" runat="server" Text="0" />
公共维修基金 <asp:TextBox ID="txtPublicMaintainFund" runat="server" Text="0" />
交易手续费 <asp:TextBox ID="txtTradeCharge" runat="server" Text="0" />
<asp:RegularExpressionValidator ID="Regularexpressionvalidator7" runat="server" Visible="false" />
<asp:ImageButton ID="ibtAgencyPayment1" runat="server" AlternateText="代收费明细" />
<asp:Panel ID="pnlUC" runat="server"><uc1:UCAgencyPayment ID="MyUCAgencyPayment" runat="server" /></asp:Panel>
代收费清单序号 <asp:TextBox ID="txtOrder" runat="server" />
<asp:Panel ID="pnlHousePaper" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:ImageButton ID="ibtHousePaper" runat="server" AlternateText="房产证" />
<asp:ImageButton ID="ibtDetail" runat="server" AlternateText="合同明细" />
<asp:DataGrid ID="dgdAppendDetail" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nHousePapersDataExtendID" /><asp:ButtonColumn CommandName="Select" DataTextField="sHousePaperDataName" /><asp:BoundColumn DataField="sCustomerSortName" /><asp:BoundColumn DataField="sAcceptState" /><asp:BoundColumn DataField="sAcceptName" /><asp:BoundColumn DataField="dtAcceptTime" /></Columns></asp:DataGrid>
受理状态 <asp:RadioButtonList ID="rdoAcceptState" runat="server" />
<asp:Panel ID="pnlAppendDetail" runat="server" />
受理备注 <asp:TextBox ID="txtMark" runat="server" />
<asp:TextBox ID="txtsStatus" style="display:none" runat="server" />
受理日期 <asp:TextBox ID="txtAcceptTime" runat="server" />
领产权证日期 <asp:TextBox ID="txtTakePaperDate" runat="server" />
领证凭单 <asp:TextBox ID="txtTakePaperCertificate" runat="server" />
<asp:ImageButton ID="ibtnSave" runat="server" AlternateText="保存" />
联件产权证编号 <asp:TextBox ID="txtHousePaperTogetherCode" runat="server" />
<asp:TextBox ID="txtHousePaperID" style="display:none" runat="server" Text="0" />
领证人 <asp:TextBox ID="txtTakePaperMan" runat="server" />
联合编号 <asp:TextBox ID="txtUnitiveCode" runat="server" />
资料名称 <asp:DropDownList ID="ddlDataName" runat="server" />
受理人 <asp:TextBox ID="txtAcceptName" runat="server" />
客户类别 <asp:DropDownList ID="ddlCustomerSort" runat="server" />
房屋登记日期 <asp:TextBox ID="txtRockRegistDate" runat="server" />
委托人 <asp:TextBox ID="txtConsigner" runat="server" />
贷款情况 <asp:RadioButtonList ID="rdoPaymentStatus" runat="server" />
<uc2:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
