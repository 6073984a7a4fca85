<%@ Page Language="C#" AutoEventWireup="false" ClassName="SalesMortgage_aspx" Inherits="Web.Sales.SalesMortgage" %>
<%@ Register Src="~/CALDETEC/Web/Sales/HouseResource.ascx" TagName="HouseResource" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/Sales/CustomerListInfomation.ascx" TagName="CustomerListInfomation" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="Textbox4" style="display:none" runat="server" />
<uc1:HouseResource ID="myUCHouse" runat="server" />
<uc2:CustomerListInfomation ID="myH2C" runat="server" />
按揭人 <asp:TextBox ID="TxtMortgageBanker" runat="server" />
按揭编号 <asp:TextBox ID="TxtBankAccount" runat="server" />
办理日期 <asp:TextBox ID="TxtDealDate" runat="server" />
按揭金额 <asp:TextBox ID="TxtMoney" runat="server" />
按揭成数 <asp:TextBox ID="TxtMortgageLayer" runat="server" />
经办人 <asp:TextBox ID="txtUserName" runat="server" />
按揭银行 <asp:DropDownList ID="ddlBank" runat="server" />
放款日期 <asp:TextBox ID="TxtTakeDate" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RangeValidator ID="rgvDate1" runat="server" ControlToValidate="TxtDealDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="办理日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDate2" runat="server" ControlToValidate="TxtTakeDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="放款日期不是有效的日期！" />
<asp:ImageButton ID="ibtnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
按揭银行明细 <asp:TextBox ID="txtMortagageDetail" runat="server" />
凭证类型 <asp:DropDownList ID="ddlCredenceType" runat="server" />
已付金额 <asp:TextBox ID="txtAccounted" runat="server" />
应付余额 <asp:TextBox ID="txtAccounting" runat="server" />
凭证号 <asp:TextBox ID="txtCredenceNo" runat="server" />
凭证本 <asp:DropDownList ID="ddlCredenceBookNo" runat="server" AutoPostBack="true" />
付款银行 <asp:DropDownList ID="ddlPayBank" runat="server" />
凭证前缀 <asp:TextBox ID="txtPrefixCode" runat="server" />
</form>
</body>
</html>
