<%@ Page Language="C#" AutoEventWireup="false" ClassName="DepartSubcribe_aspx" Inherits="Sales_product_web.Sales.DepartSubcribe" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
总价 <asp:TextBox ID="txtTotalPrice" runat="server" />
装修 <asp:TextBox ID="TxtFitMent" runat="server" />
车位 <asp:TextBox ID="TxtPark" runat="server" />
折扣 <asp:TextBox ID="txtDiscount" runat="server" />
付款方式 <asp:TextBox ID="TxtPayMethod" runat="server" />
<asp:TextBox ID="Textbox6" style="display:none" runat="server" />
币种 <asp:TextBox ID="TxtCurrency" runat="server" />
金额 <asp:TextBox ID="TxtMoney" runat="server" />
<table><tr><td id="txtBuildArea" runat="server"></td></tr></table>
合同编号 <asp:TextBox ID="txtContractNo" runat="server" />
公证情况 <asp:TextBox ID="txtNotarialState" runat="server" />
合同类型 <asp:DropDownList ID="ddlContractType" runat="server" />
管理费单价 <asp:TextBox ID="txtUnitPriceOfManagement" runat="server" />
预售证编号 <asp:TextBox ID="txtSalesCertificateNo" runat="server" />
出口证编号 <asp:TextBox ID="txtExportCertificateNo" runat="server" />
付款银行 <asp:TextBox ID="txtPayBank" runat="server" />
付款账户名 <asp:TextBox ID="txtPayBankAccountName" runat="server" />
付款账号 <asp:TextBox ID="txtPayBankAccount" runat="server" />
仲裁方式 <asp:DropDownList ID="ddlArbitrationMethod" runat="server" />
签约日期 <asp:TextBox ID="txtContractTime" runat="server" />
交房日期 <asp:TextBox ID="txtGiveHouseTime" runat="server" />
</form>
</body>
</html>
