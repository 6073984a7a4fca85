<%@ Page Language="C#" AutoEventWireup="false" ClassName="ContractSubScribe_aspx" Inherits="ZenlaNor.Sales.Parking.ContractSubScribe" %>
<html>
<head><title></title></head>
<body>
<form id="ProjectManage" runat="server">
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
<asp:ImageButton ID="ImgBtnLogout" runat="server" AlternateText="注销" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
付款账号 <asp:TextBox ID="txtPayBankAccount" runat="server" />
付款银行 <asp:TextBox ID="txtPayBank" runat="server" />
出口证编号 <asp:TextBox ID="txtExportCertificateNo" runat="server" />
预售证编号 <asp:TextBox ID="txtSalesCertificateNo" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
交房日期 <asp:TextBox ID="txtGiveHouseTime" runat="server" />
签约日期 <asp:TextBox ID="txtContractTime" runat="server" />
公证情况 <asp:TextBox ID="txtNotarialState" runat="server" />
仲裁方式 <asp:TextBox ID="TxtAribitrationMethod" runat="server" />
管理费单价 <asp:TextBox ID="txtUnitPriceOfManagement" runat="server" Text="0" />
合同编号 <asp:TextBox ID="txtsCntNo" runat="server" />
<asp:ImageButton ID="ibtDetail" runat="server" AlternateText="合同明细" />
<asp:RangeValidator ID="rgvDiscountMoney" runat="server" Visible="false" />
<asp:RangeValidator ID="rgvDate1" runat="server" ControlToValidate="txtContractTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="签约日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDate2" runat="server" ControlToValidate="txtGiveHouseTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="交付日期不是有效的日期！" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Image ID="Image2" runat="server" />
</form>
</body>
</html>
