<%@ Page Language="C#" AutoEventWireup="false" ClassName="ParkingChange_aspx" Inherits="CALDETEC.Web.Sales.Parking.ParkingChange" %>
<%@ Register Src="~/CALDETEC/Web/UCSaleTempProcessDetail.ascx" TagName="UCSaleTempProcessDetail" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Panel ID="pnlUCSaleTempProcessDetail" runat="server"><uc1:UCSaleTempProcessDetail ID="UCSaleTempProcessDetail1" runat="server" /></asp:Panel>
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="刷新" />
<asp:Label ID="Label1" runat="server" />
<asp:Image ID="imgHouse" runat="server" />
<asp:Image ID="imgNewHouse" runat="server" />
<asp:Image ID="imgApply" runat="server" />
<asp:LinkButton ID="lbtApply" runat="server" Text="申请信息" />
<asp:Image ID="imgCheck" runat="server" />
<asp:LinkButton ID="lbtCheck" runat="server" Text="审核信息" />
<asp:Image ID="imgNewContract" runat="server" />
<asp:LinkButton ID="lbtNewContract" runat="server" Text="新合同" />
<asp:Image ID="imgPoungage" runat="server" />
<asp:LinkButton ID="lbtPoundage" runat="server" Text="手续费" />
<asp:Image ID="imgProcess" runat="server" />
<asp:LinkButton ID="lbtProcess" runat="server" Text="进程" />
<asp:Image ID="Image1" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:ImageButton ID="ibtHouseOpen" runat="server" AlternateText="车位信息" />
<asp:Label ID="lblCustomerName" runat="server" />
<asp:Label ID="lblDate" runat="server" />
<asp:Label ID="lblPaymentType" runat="server" />
<asp:Label ID="lblCurrency" runat="server" />
<asp:Label ID="lblUnitPrice" runat="server" />
<asp:Label ID="lblTotalPrice" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
<asp:Label ID="lblStatue" runat="server" />
<asp:Label ID="lblSales" runat="server" />
<asp:Label ID="lblOldHouseCode" runat="server" />
<asp:Panel ID="pnlHouseInfo" runat="server" />
<asp:Image ID="Image4" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:ImageButton ID="ibtNewHouseOpen" runat="server" AlternateText="新车位" />
<asp:Label ID="txtUnitPrice" runat="server" />
<asp:Panel ID="pnlNewHouseInfo" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="Label7" runat="server" />
<asp:ImageButton ID="ibtApplyOpen" runat="server" AlternateText="申请信息" />
申请日期 <asp:TextBox ID="txtApplyDate" runat="server" />
原因 <asp:TextBox ID="txtReason" runat="server" />
<asp:ImageButton ID="ibtPreApply" runat="server" AlternateText="上一步（新车位）" />
<asp:ImageButton ID="ibtNextApply" runat="server" AlternateText="下一步（审核信息）" />
<asp:Panel ID="pnlApplyInfo" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:Label ID="Label8" runat="server" />
<asp:ImageButton ID="ibtCheckOpen" runat="server" AlternateText="审核信息" />
销控审批人 <asp:TextBox ID="txtConfirm1" runat="server" />
销控审批日期 <asp:TextBox ID="txtDate1" runat="server" />
销控意见 <asp:TextBox ID="txtMind1" runat="server" />
销售经理审批人 <asp:TextBox ID="txtConfirm2" runat="server" />
销售经理审批日期 <asp:TextBox ID="txtDate2" runat="server" />
销售经理意见 <asp:TextBox ID="txtMind2" runat="server" />
退款确认人 <asp:TextBox ID="txtConfirm5" runat="server" />
退款确认日期 <asp:TextBox ID="txtDate5" runat="server" />
退款确认意见 <asp:TextBox ID="txtMind5" runat="server" />
领导审批人 <asp:TextBox ID="txtConfirm6" runat="server" />
领导审批日期 <asp:TextBox ID="txtDate6" runat="server" />
领导意见 <asp:TextBox ID="txtMind6" runat="server" />
<asp:ImageButton ID="ibtPreCheck" runat="server" AlternateText="上一步（申请信息）" />
<asp:ImageButton ID="ibtNextCheck" runat="server" AlternateText="下一步（新合同）" />
<asp:Panel ID="pnlCheckInfo" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:ImageButton ID="ibtNewContractOpen" runat="server" AlternateText="新合同" />
付款方式 <asp:DropDownList ID="ddlPaymentMethod" runat="server" AutoPostBack="true" />
币种 <asp:DropDownList ID="ddlCurrencySystem" runat="server" AutoPostBack="true" />
按揭成数 <asp:TextBox ID="txtMortgagePercent" runat="server" />
折扣 <asp:TextBox ID="txtDiscount" runat="server" />
单价 <asp:TextBox ID="txtSaleUnitPrice" runat="server" />
总价 <asp:TextBox ID="txtSaleTotalPrices" runat="server" />
销售日期 <asp:TextBox ID="txtSalesTime" runat="server" />
<asp:Label ID="txtFirstPay" runat="server" />
<asp:Label ID="txtMortgage" runat="server" />
业务员 <asp:DropDownList ID="ddlUserName" runat="server" />
<asp:Label ID="txtUnDistruMoney" runat="server" />
<asp:ImageButton ID="ibtCreateProcessAgain" runat="server" AlternateText="生成进程" />
<asp:TextBox ID="Textbox22" style="display:none" runat="server" />
<asp:TextBox ID="Textbox21" style="display:none" runat="server" />
<asp:TextBox ID="txtEditType" style="display:none" runat="server" />
<asp:ImageButton ID="ibtPreNewContract" runat="server" AlternateText="上一步（审核信息）" />
<asp:ImageButton ID="ibtNextNewContract" runat="server" AlternateText="下一步（手续费）" />
<asp:Panel ID="pnlNewContractInfo" runat="server" />
<asp:Image ID="Image6" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:ImageButton ID="ibtPoundageOpen" runat="server" AlternateText="手续费" />
退款经办人 <asp:TextBox ID="txtSales" runat="server" />
退款金额 <asp:TextBox ID="txtAmount" runat="server" />
手续费 <asp:TextBox ID="txtPoundage" runat="server" />
<asp:ImageButton ID="ibtPrePoundage" runat="server" AlternateText="上一步（新合同）" />
<asp:ImageButton ID="ibtNextPoundage" runat="server" AlternateText="下一步（进程）" />
<asp:Panel ID="pnlPoundageInfo" runat="server" />
<asp:Image ID="Image7" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:ImageButton ID="ibtProcessOpen" runat="server" AlternateText="进程" />
<asp:DataGrid ID="dgdSaleTempProcess" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nProcessID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sItemName" /><asp:BoundColumn DataField="dlMoneyToPay" /><asp:BoundColumn DataField="sFinishTimeLimit" /><asp:BoundColumn DataField="sFinishTime" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtAddProcess" runat="server" AlternateText="新增进程" />
<asp:ImageButton ID="ibtEditProcess" runat="server" AlternateText="修改进程" />
<asp:ImageButton ID="ibtDeleteProcess" runat="server" AlternateText="删除进程" />
<asp:ImageButton ID="ibtPreProcess" runat="server" AlternateText="上一步（手续费）" />
<asp:Panel ID="pnlProcessInfo" runat="server" />
<asp:ImageButton ID="ibtFinish" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RangeValidator ID="rgvApplyDate" runat="server" ControlToValidate="txtApplyDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="申请日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDate1" runat="server" ControlToValidate="txtDate1" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="审批日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDate2" runat="server" ControlToValidate="txtDate2" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="审批日期不是有效的日期！" />
<div id="Div2" runat="server"></div>
<asp:TextBox ID="txtNewContractID" style="display:none" runat="server" Text="0" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtOldContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtIsQuery" style="display:none" runat="server" />
<asp:TextBox ID="txtParkingID" style="display:none" runat="server" />
<asp:TextBox ID="txtNewParkingID" style="display:none" runat="server" />
<asp:LinkButton ID="lbtParking" runat="server" Text="车位信息" />
<asp:LinkButton ID="lbtNewParking" runat="server" Text="新车位" />
<asp:ImageButton ID="ibtSelectParking" runat="server" AlternateText="选择车位" />
<asp:ImageButton ID="ibtNextNewParking" runat="server" AlternateText="下一步（申请信息）" />
<asp:RangeValidator ID="rgvPoundage" runat="server" ControlToValidate="txtPoundage" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="手续费必须是金额！" />
<asp:RangeValidator ID="rgvAmount" runat="server" ControlToValidate="txtAmount" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="金额必须是金额！" />
<asp:RangeValidator ID="rgvSalesDate" runat="server" ControlToValidate="txtSalesTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="销售日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDate6" runat="server" ControlToValidate="txtDate6" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="审批日期不是有效的日期！" />
<asp:RangeValidator ID="rgvTotalPrice" runat="server" ControlToValidate="txtSaleTotalPrices" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="总价必须是金额！" />
<asp:RangeValidator ID="rgvSalesUnitPrice" runat="server" ControlToValidate="txtSaleUnitPrice" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="单价必须是金额！" />
<asp:RangeValidator ID="rgvDiscount" runat="server" ControlToValidate="txtDiscount" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="折扣应在0到100之间！" />
<asp:RangeValidator ID="rgvMortgagePercent" runat="server" ControlToValidate="txtMortgagePercent" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="按揭成数应在0到100之间！" />
<asp:RangeValidator ID="rgvDate5" runat="server" ControlToValidate="txtDate5" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="审批日期不是有效的日期！" />
<asp:Label ID="txtparkingCode" runat="server" />
<asp:Label ID="txtArea" runat="server" />
<asp:Label ID="txtTotalPrices" runat="server" />
<asp:Label ID="txtCurrencySystem" runat="server" />
<asp:Label ID="txtParkingTypeName" runat="server" />
面积 <asp:TextBox ID="txtParkingArea" runat="server" />
<asp:RangeValidator ID="rgvParkingArea" runat="server" ControlToValidate="txtParkingArea" Type="Double" MinimumValue="0" MaximumValue="999999999999" EnableClientScript="false" ErrorMessage="面积必须是数字！" />
自动计算 <asp:CheckBox ID="ckbCacl" runat="server" />
<asp:Label ID="lblParkingName" runat="server" />
</form>
</body>
</html>
