<%@ Page Language="C#" AutoEventWireup="false" ClassName="HouseWithdraw_aspx" Inherits="Web.Sales.SalesSpecial.HouseWithdraw" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblHouseName" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="刷新" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:ImageButton ID="ibtHouseOpen" runat="server" AlternateText="房屋信息" />
<asp:Label ID="lblCustomerName" runat="server" />
<asp:Label ID="lblDate" runat="server" />
<asp:Label ID="lblPaymentType" runat="server" />
<asp:Label ID="lblCurrency" runat="server" />
<asp:Label ID="lblUnitPrice" runat="server" />
<asp:Label ID="lblTotalPrice" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
<asp:Label ID="lblStatue" runat="server" />
<asp:Label ID="lblSales" runat="server" />
<asp:Panel ID="pnlHouseInfo" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="Label7" runat="server" />
<asp:ImageButton ID="ibtApplyOpen" runat="server" AlternateText="申请信息" />
申请日期 <asp:TextBox ID="txtApplyDate" runat="server" />
原因 <asp:TextBox ID="txtReason" runat="server" />
<asp:ImageButton ID="ibtNextApply" runat="server" AlternateText="下一步（审核信息）" />
<asp:Panel ID="pnlApplyInfo" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:Label ID="Label8" runat="server" />
<asp:ImageButton ID="ibtCheckOpen" runat="server" AlternateText="审核信息" />
<asp:ImageButton ID="ibtPreCheck" runat="server" AlternateText="上一步" />
<asp:ImageButton ID="ibtNextCheck" runat="server" AlternateText="下一步（退房信息）" />
<asp:Panel ID="pnlChechInfo" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:ImageButton ID="ibtFinish" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<div id="Div2" runat="server"></div>
<asp:Image ID="imgHouse" runat="server" />
<asp:LinkButton ID="lbtHouse" runat="server" Text="房屋信息" />
<asp:Image ID="imgApply" runat="server" />
<asp:LinkButton ID="lbtApply" runat="server" Text="申请信息" />
<asp:Image ID="imgCheck" runat="server" />
<asp:LinkButton ID="lbtCheck" runat="server" Text="审核信息" />
退款 <asp:CheckBox ID="cboBackMoney" runat="server" AutoPostBack="true" />
退房方式 <asp:DropDownList ID="lstBackHouseType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">退房</asp:ListItem><asp:ListItem Value="2">挞定</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblMoneyName" runat="server" />
折扣金额 <asp:TextBox ID="txtDiscountedMoney" runat="server" Text="0" />
总价 <asp:TextBox ID="txtSalePrice" runat="server" />
已付金额 <asp:TextBox ID="txtMoneyPayed" runat="server" />
手续费 <asp:TextBox ID="txtHandlingCharge" runat="server" Text="0" />
退款金额 <asp:TextBox ID="txtTotalBack" runat="server" />
<table id="tableBackMoney" runat="server"></table>
<asp:LinkButton ID="lbtWithDraw" runat="server" Text="退房信息" />
<asp:Panel ID="pnlWithdrawHouse" runat="server" />
<asp:ImageButton ID="ibtWithdrawOpen" runat="server" AlternateText="退房信息" />
<asp:Image ID="imgWithdrawHouse" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RangeValidator ID="rgvApplyDate" runat="server" ControlToValidate="txtApplyDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="申请日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDate1" runat="server" ControlToValidate="txtChargeConfirmDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="确认日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDate2" runat="server" ControlToValidate="txtManagerConfirmDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="确认日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDate3" runat="server" ControlToValidate="txtLawDepartmentConfirmDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="确认日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDate4" runat="server" ControlToValidate="txtFinancialPrincipalConfirmDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="确认日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDate5" runat="server" ControlToValidate="txtEngineerConfirmDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="确认日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDate6" runat="server" ControlToValidate="txtProjectPrincipalDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="确认日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDiscountMoney" runat="server" ControlToValidate="txtDiscountedMoney" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="折扣金额必须是金额！" />
<asp:RangeValidator ID="rgvBackAmount" runat="server" ControlToValidate="txtTotalBack" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="退款金额必须是金额！" />
<asp:RangeValidator ID="rgvPoundage" runat="server" ControlToValidate="txtHandlingCharge" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="手续费必须是金额！" />
销控确认人 <asp:TextBox ID="txtConfirmByCharge" runat="server" />
销售经理确认人 <asp:TextBox ID="txtConfirmByManager" runat="server" />
法律部确认人 <asp:TextBox ID="txtConfirmByLawDepartmentPrincipal" runat="server" />
财务负责人确认人 <asp:TextBox ID="txtConfirmByFinancialPrincipal" runat="server" />
销控意见 <asp:TextBox ID="txtChargeProcessMind" runat="server" />
销售经理意见 <asp:TextBox ID="txtManagerProcessMind" runat="server" />
法律部意见 <asp:TextBox ID="txtLawDepartmentConfirmProcessMind" runat="server" />
财务负责人意见 <asp:TextBox ID="txtFinancialParincipalProcessMind" runat="server" />
销控确认日期 <asp:TextBox ID="txtChargeConfirmDate" runat="server" />
销售经理确认日期 <asp:TextBox ID="txtManagerConfirmDate" runat="server" />
法律部确认日期 <asp:TextBox ID="txtLawDepartmentConfirmDate" runat="server" />
财务负责人确认日期 <asp:TextBox ID="txtFinancialPrincipalConfirmDate" runat="server" />
工程部确认人 <asp:TextBox ID="txtConfirmByEngineer" runat="server" />
工程部确认日期 <asp:TextBox ID="txtEngineerConfirmDate" runat="server" />
工程部意见 <asp:TextBox ID="txtEngineerProcessMind" runat="server" />
项目负责人确认人 <asp:TextBox ID="txtConfirmByProjectPrincipal" runat="server" />
项目负责人确认日期 <asp:TextBox ID="txtProjectPrincipalDate" runat="server" />
项目负责人意见 <asp:TextBox ID="txtProjectPrincipalProcessMind" runat="server" />
</form>
</body>
</html>
