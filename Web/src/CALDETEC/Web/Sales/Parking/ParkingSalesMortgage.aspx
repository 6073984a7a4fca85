<%@ Page Language="C#" AutoEventWireup="false" ClassName="ParkingSalesMortgage_aspx" Inherits="Web.Sales.Parking.ParkingSalesMortgage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Image ID="Image2" runat="server" />
按揭金额 <asp:TextBox ID="TxtMoney" runat="server" />
按揭成数 <asp:TextBox ID="TxtMortgageLayer" runat="server" />
办理日期 <asp:TextBox ID="TxtDealDate" runat="server" />
按揭人 <asp:TextBox ID="TxtMortgageBanker" runat="server" />
按揭银行 <asp:DropDownList ID="ddlBank" runat="server" />
按揭编号 <asp:TextBox ID="TxtBankAccount" runat="server" />
放款日期 <asp:TextBox ID="TxtTakeDate" runat="server" />
经办人 <asp:TextBox ID="txtUserName" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
<asp:TextBox ID="txtParkingID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RangeValidator ID="rgvDate1" runat="server" ControlToValidate="TxtDealDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="办理日期不是有效的日期！" />
<asp:RangeValidator ID="rgvDate2" runat="server" ControlToValidate="TxtTakeDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="放款日期不是有效的日期！" />
</form>
</body>
</html>
