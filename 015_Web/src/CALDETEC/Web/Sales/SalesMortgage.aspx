<%@ Page Language="C#" AutoEventWireup="false" ClassName="SalesMortgage_aspx" Inherits="Web.Sales.SalesMortgage" %>
<%@ Register Src="~/CALDETEC/Web/Sales/HouseResource.ascx" TagName="HouseResource" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/Sales/CustomerListInfomation.ascx" TagName="CustomerListInfomation" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="Textbox4" runat="server" />
<uc1:HouseResource ID="myUCHouse" runat="server" />
<uc2:CustomerListInfomation ID="myH2C" runat="server" />
<asp:TextBox ID="TxtMortgageBanker" runat="server" />
<asp:TextBox ID="TxtBankAccount" runat="server" />
<asp:TextBox ID="TxtDealDate" runat="server" />
<asp:TextBox ID="TxtMoney" runat="server" />
<asp:TextBox ID="TxtMortgageLayer" runat="server" />
<asp:TextBox ID="txtUserName" runat="server" />
<asp:DropDownList ID="ddlBank" runat="server" />
<asp:TextBox ID="TxtTakeDate" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:TextBox ID="txtHouseID" runat="server" />
<asp:TextBox ID="txtContractID" runat="server" />
<asp:TextBox ID="txtProcessID" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RangeValidator ID="rgvDate1" runat="server" ControlToValidate="TxtDealDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="办理日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDate2" runat="server" ControlToValidate="TxtTakeDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="放款日期不是有效的日期！" />
<asp:ImageButton ID="ibtnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
<asp:TextBox ID="txtMortagageDetail" runat="server" />
<asp:DropDownList ID="ddlCredenceType" runat="server" />
<asp:TextBox ID="txtAccounted" runat="server" />
<asp:TextBox ID="txtAccounting" runat="server" />
<asp:TextBox ID="txtCredenceNo" runat="server" />
<asp:DropDownList ID="ddlCredenceBookNo" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlPayBank" runat="server" />
<asp:TextBox ID="txtPrefixCode" runat="server" />
</form>
</body>
</html>
