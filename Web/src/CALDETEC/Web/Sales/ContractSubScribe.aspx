<%@ Page Language="C#" AutoEventWireup="false" ClassName="ContractSubScribe_aspx" Inherits="Web.Sales.ContractSubScribe" %>
<%@ Register Src="~/CALDETEC/Web/Sales/HouseResource.ascx" TagName="HouseResource" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/Sales/CustomerListInfomation.ascx" TagName="CustomerListInfomation" TagPrefix="uc2" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc3" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtContractNo" style="display:none" runat="server" />
公证情况 <asp:TextBox ID="txtNotarialState" runat="server" />
管理费单价 <asp:TextBox ID="txtUnitPriceOfManagement" runat="server" />
预售证编号 <asp:TextBox ID="txtSalesCertificateNo" runat="server" />
出口证编号 <asp:TextBox ID="txtExportCertificateNo" runat="server" />
付款银行 <asp:TextBox ID="txtPayBank" runat="server" />
付款账号 <asp:TextBox ID="txtPayBankAccount" runat="server" />
签约日期 <asp:TextBox ID="txtContractTime" runat="server" />
交房日期 <asp:TextBox ID="txtGiveHouseTime" runat="server" />
<uc1:HouseResource ID="myUCHouse" runat="server" />
<uc2:CustomerListInfomation ID="myH2C" runat="server" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
仲裁方式 <asp:TextBox ID="TxtAribitrationMethod" runat="server" />
<asp:ImageButton ID="ImgBtnClose" runat="server" AlternateText="关闭" />
<asp:Image ID="Image2" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RangeValidator ID="rgvDate2" runat="server" ControlToValidate="txtGiveHouseTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="交房日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDate1" runat="server" ControlToValidate="txtContractTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="签约日期不是有效的日期！" />
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ImgBtnLogout" runat="server" AlternateText="注销" />
<asp:Panel ID="Panel1" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<asp:ImageButton ID="ibtDetail" runat="server" AlternateText="合同明细" />
合同编号 <asp:TextBox ID="txtsCntNo" runat="server" />
<asp:Label ID="lblDemo" runat="server" />
特殊原因 <asp:TextBox ID="txtDemo" runat="server" />
<asp:Image ID="Image1" runat="server" />
按揭银行明细 <asp:TextBox ID="txtBankName" runat="server" />
按揭年限 <asp:TextBox ID="txtPeriod" runat="server" />
<asp:RequiredFieldValidator ID="rvFContractNo" runat="server" ControlToValidate="txtsCntNo" ErrorMessage="合同编号不能为空！" />
<asp:Label ID="lblStampTax" runat="server" />
<asp:Label ID="lblContractTax" runat="server" />
契税 <asp:TextBox ID="txtContractTax" runat="server" />
印花税 <asp:TextBox ID="txtStampTax" runat="server" />
<asp:Label ID="lblBankName" runat="server" />
<asp:Label ID="lblSignContractDate" runat="server" />
<asp:Label ID="lblAribitrationMethod" runat="server" />
<asp:Label ID="lblContractNo" runat="server" />
<asp:RangeValidator ID="rgvDiscountMoney" runat="server" Visible="false" />
<asp:Label ID="lblPublicMaintainFund" runat="server" />
公共维修基金 <asp:TextBox ID="txtPublicMaintainFund" runat="server" />
<asp:ImageButton ID="ibtAgencyPayment" runat="server" AlternateText="代收费" />
<asp:ImageButton ID="ibtAgencyPayment1" runat="server" AlternateText="代收费明细" />
<asp:TextBox ID="txtOrder" style="display:none" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:ImageButton ID="ibtAppendDetail" runat="server" AlternateText="补充协议" />
<asp:Label ID="Label2" runat="server" />
<asp:ImageButton ID="ibtUpPic" runat="server" AlternateText="上传" />
<asp:ImageButton ID="ibtCnlPic" runat="server" AlternateText="取消上传" />
<asp:Panel ID="pnlSelPic" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="其他信息" />
补充协议编号 <asp:TextBox ID="txtAppendAgreementNo" runat="server" />
<asp:Button ID="btnUpLoad1" runat="server" Text="上传附件" />
<asp:DataGrid ID="dgdAppendAgreement" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nContractAppendAgreementExtendID" /><asp:BoundColumn DataField="sAppendAgreementNo" /><asp:BoundColumn DataField="sSubscribe" /><asp:BoundColumn DataField="dtSubscribeTime" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
<asp:HyperLink ID="hlkAppend" runat="server" Text="附件" />
<asp:Panel ID="pnlAppendAgreement" runat="server" />
<uc3:UCButtonList ID="myUCButtonList" runat="server" />
<asp:Panel ID="pnlUC" runat="server" />
<asp:TextBox ID="txtsStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtPicno" style="display:none" runat="server" />
认购日期 <asp:TextBox ID="txtSubscribeTime" runat="server" />
认购书 <asp:TextBox ID="txtSubscribe" runat="server" />
按揭银行 <asp:DropDownList ID="ddlTakeBank" runat="server" />
按揭律师行 <asp:TextBox ID="txtMortagageBar" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:ImageButton ID="ibtnSave" runat="server" AlternateText="保存" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
</form>
</body>
</html>
