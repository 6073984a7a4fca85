<%@ Page Language="C#" AutoEventWireup="false" ClassName="ParkingDiscount_aspx" Inherits="CALDETEC.Web.Sales.Parking.ParkingDiscount" %>
<%@ Register Src="~/CALDETEC/Web/UCSaleTempProcessDetail.ascx" TagName="UCSaleTempProcessDetail" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:RangeValidator ID="rgvPoundage" runat="server" ControlToValidate="txtPoundage" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="手续费必须是金额！" />
<asp:RangeValidator ID="rgvAmount" runat="server" ControlToValidate="txtAmount" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="金额必须是金额！" />
<asp:RangeValidator ID="rgvSalesDate" runat="server" ControlToValidate="txtSalesTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="销售日期不是有效的日期！" />
<asp:RangeValidator ID="rgvSalesArea" runat="server" ControlToValidate="txtSaleArea" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="面积必须是数字！" />
<asp:RangeValidator ID="rgvTotalPrice" runat="server" ControlToValidate="txtSaleTotalPrices" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="总价必须是金额！" />
<asp:RangeValidator ID="rgvSalesUnitPrice" runat="server" ControlToValidate="txtSaleUnitPrice" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="单价必须是金额！" />
<asp:RangeValidator ID="rgvDiscount" runat="server" ControlToValidate="txtDiscount" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="折扣应在0到100之间！" />
<asp:RangeValidator ID="rgvMortgagePercent" runat="server" ControlToValidate="txtMortgagePercent" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="按揭成数应在0到100之间！" />
<asp:RangeValidator ID="rgvDate6" runat="server" ControlToValidate="txtDate6" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="审批日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDate3" runat="server" ControlToValidate="txtDate3" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="审批日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDate2" runat="server" ControlToValidate="txtDate2" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="审批日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDate1" runat="server" ControlToValidate="txtDate1" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="审批日期不是有效的日期！" />
<asp:RangeValidator ID="rgvApplyDate" runat="server" ControlToValidate="txtApplyDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="申请日期不是有效的日期！" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtFinish" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ibtPreProcess" runat="server" AlternateText="上一步（手续费）" />
<asp:ImageButton ID="ibtDeleteProcess" runat="server" AlternateText="删除进程" />
<asp:ImageButton ID="ibtEditProcess" runat="server" AlternateText="修改进程" />
<asp:ImageButton ID="ibtAddProcess" runat="server" AlternateText="新增进程" />
<asp:DataGrid ID="dgdSaleTempProcess" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nProcessID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sItemName" /><asp:BoundColumn DataField="dlMoneyToPay" /><asp:BoundColumn DataField="sFinishTimeLimit" /><asp:BoundColumn DataField="sFinishTime" /></Columns></asp:DataGrid>
<asp:Panel ID="pnlProcessInfo" runat="server" />
<asp:ImageButton ID="ibtProcessOpen" runat="server" AlternateText="进程" />
<asp:Label ID="Label5" runat="server" />
<asp:Image ID="Image7" runat="server" />
<asp:ImageButton ID="ibtNextPoundage" runat="server" AlternateText="下一步（进程）" />
<asp:ImageButton ID="ibtPrePoundage" runat="server" AlternateText="上一步（新合同）" />
手续费 <asp:TextBox ID="txtPoundage" runat="server" />
退款金额 <asp:TextBox ID="txtAmount" runat="server" />
退款经办人 <asp:TextBox ID="txtSales" runat="server" />
<asp:Panel ID="pnlPoundageInfo" runat="server" />
<asp:ImageButton ID="ibtPoundageOpen" runat="server" AlternateText="手续费" />
<asp:Label ID="Label4" runat="server" />
<asp:Image ID="Image6" runat="server" />
<asp:ImageButton ID="ibtNextNewContract" runat="server" AlternateText="下一步（手续费）" />
<asp:ImageButton ID="ibtPreNewContract" runat="server" AlternateText="上一步（审核信息）" />
<asp:TextBox ID="txtEditType" style="display:none" runat="server" />
<asp:TextBox ID="Textbox21" style="display:none" runat="server" />
<asp:TextBox ID="Textbox22" style="display:none" runat="server" />
<asp:ImageButton ID="ibtCreateProcessAgain" runat="server" AlternateText="生成进程" />
<asp:Label ID="txtUnDistruMoney" runat="server" />
业务员 <asp:TextBox ID="txtUserName" runat="server" />
<asp:Label ID="txtMortgage" runat="server" />
<asp:Label ID="txtFirstPay" runat="server" />
销售日期 <asp:TextBox ID="txtSalesTime" runat="server" />
总价 <asp:TextBox ID="txtSaleTotalPrices" runat="server" />
面积 <asp:TextBox ID="txtSaleArea" runat="server" />
单价 <asp:TextBox ID="txtSaleUnitPrice" runat="server" />
折扣 <asp:TextBox ID="txtDiscount" runat="server" />
按揭成数 <asp:TextBox ID="txtMortgagePercent" runat="server" />
币种 <asp:DropDownList ID="ddlCurrencySystem" runat="server" AutoPostBack="true" />
付款方式 <asp:DropDownList ID="ddlPaymentMethod" runat="server" AutoPostBack="true" />
<asp:Panel ID="pnlNewContractInfo" runat="server" />
<asp:ImageButton ID="ibtNewContractOpen" runat="server" AlternateText="新合同" />
<asp:Label ID="Label3" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="ibtNextCheck" runat="server" AlternateText="下一步（新合同）" />
<asp:ImageButton ID="ibtPreCheck" runat="server" AlternateText="上一步（申请信息）" />
领导意见 <asp:TextBox ID="txtMind6" runat="server" />
领导审批日期 <asp:TextBox ID="txtDate6" runat="server" />
领导审批人 <asp:TextBox ID="txtConfirm6" runat="server" />
财务负责人意见 <asp:TextBox ID="txtMind3" runat="server" />
财务负责人审批日期 <asp:TextBox ID="txtDate3" runat="server" />
财务负责人审批人 <asp:TextBox ID="txtConfirm3" runat="server" />
销售经理意见 <asp:TextBox ID="txtMind2" runat="server" />
销售经理审批日期 <asp:TextBox ID="txtDate2" runat="server" />
销售经理审批人 <asp:TextBox ID="txtConfirm2" runat="server" />
销控意见 <asp:TextBox ID="txtMind1" runat="server" />
销控审批日期 <asp:TextBox ID="txtDate1" runat="server" />
销控审批人 <asp:TextBox ID="txtConfirm1" runat="server" />
<asp:Panel ID="pnlCheckInfo" runat="server" />
<asp:ImageButton ID="ibtCheckOpen" runat="server" AlternateText="审核信息" />
<asp:Label ID="Label8" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:ImageButton ID="ibtNextApply" runat="server" AlternateText="下一步（审核信息）" />
原因 <asp:TextBox ID="txtReason" runat="server" />
申请日期 <asp:TextBox ID="txtApplyDate" runat="server" />
<asp:Panel ID="pnlApplyInfo" runat="server" />
<asp:ImageButton ID="ibtApplyOpen" runat="server" AlternateText="申请信息" />
<asp:Label ID="Label7" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="lblSales" runat="server" />
<asp:Label ID="lblStatue" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
<asp:Label ID="lblTotalPrice" runat="server" />
<asp:Label ID="lblUnitPrice" runat="server" />
<asp:Label ID="lblCurrency" runat="server" />
<asp:Label ID="lblPaymentType" runat="server" />
<asp:Label ID="lblDate" runat="server" />
<asp:Label ID="lblCustomerName" runat="server" />
<asp:Panel ID="pnlHouseInfo" runat="server" />
<asp:ImageButton ID="ibtHouseOpen" runat="server" AlternateText="车位信息" />
<asp:Label ID="Label6" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:TextBox ID="txtIsQuery" style="display:none" runat="server" />
<asp:LinkButton ID="lbtProcess" runat="server" Text="进程" />
<asp:Image ID="imgProcess" runat="server" />
<asp:LinkButton ID="lbtPoundage" runat="server" Text="手续费" />
<asp:Image ID="imgPoungage" runat="server" />
<asp:LinkButton ID="lbtNewContract" runat="server" Text="新合同" />
<asp:Image ID="imgNewContract" runat="server" />
<asp:LinkButton ID="lbtCheck" runat="server" Text="审核信息" />
<asp:Image ID="imgCheck" runat="server" />
<asp:LinkButton ID="lbtApply" runat="server" Text="申请信息" />
<asp:Image ID="imgApply" runat="server" />
<asp:LinkButton ID="lbtHouse" runat="server" Text="车位信息" />
<asp:Image ID="imgHouse" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:TextBox ID="txtNewParkingContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtOldParkingContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtParkingID" style="display:none" runat="server" />
<div id="Div2" runat="server"></div>
<asp:LinkButton ID="lbtHousezzz" runat="server" Text="刷新" />
<table id="Table4" runat="server"></table>
自动计算 <asp:CheckBox ID="ckbCacl" runat="server" />
<asp:Label ID="lblParkingName" runat="server" />
<asp:Label ID="lblParkingPrice" runat="server" />
<asp:Panel ID="pnlUCSaleTempProcessDetail" runat="server"><uc1:UCSaleTempProcessDetail ID="UCSaleTempProcessDetail1" runat="server" /></asp:Panel>
</form>
</body>
</html>
