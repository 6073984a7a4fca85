<%@ Page Language="C#" AutoEventWireup="false" ClassName="DepartSubcribe_aspx" Inherits="Sales_product_web.Sales.DepartSubcribe" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtContractID" runat="server" />
<asp:TextBox ID="txtTotalPrice" runat="server" />
<asp:TextBox ID="TxtFitMent" runat="server" />
<asp:TextBox ID="TxtPark" runat="server" />
<asp:TextBox ID="txtDiscount" runat="server" />
<asp:TextBox ID="TxtPayMethod" runat="server" />
<asp:TextBox ID="Textbox6" runat="server" />
<asp:TextBox ID="TxtCurrency" runat="server" />
<asp:TextBox ID="TxtMoney" runat="server" />
<table><tr><td id="txtBuildArea" runat="server"></td></tr></table>
<asp:TextBox ID="txtContractNo" runat="server" />
<asp:TextBox ID="txtNotarialState" runat="server" />
<asp:DropDownList ID="ddlContractType" runat="server" />
<asp:TextBox ID="txtUnitPriceOfManagement" runat="server" />
<asp:TextBox ID="txtSalesCertificateNo" runat="server" />
<asp:TextBox ID="txtExportCertificateNo" runat="server" />
<asp:TextBox ID="txtPayBank" runat="server" />
<asp:TextBox ID="txtPayBankAccountName" runat="server" />
<asp:TextBox ID="txtPayBankAccount" runat="server" />
<asp:DropDownList ID="ddlArbitrationMethod" runat="server" />
<asp:TextBox ID="txtContractTime" runat="server" />
<asp:TextBox ID="txtGiveHouseTime" runat="server" />
</form>
</body>
</html>
