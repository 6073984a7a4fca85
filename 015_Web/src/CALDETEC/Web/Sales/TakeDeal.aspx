<%@ Page Language="C#" AutoEventWireup="false" ClassName="TakeDeal_aspx" Inherits="Web.Sales.TakeDeal" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="Textbox6" runat="server" />
<asp:TextBox ID="txtHouseCode" runat="server" />
<asp:TextBox ID="txtCustomerName" runat="server" />
<asp:TextBox ID="txtFinishTimeLimit" runat="server" />
<asp:TextBox ID="txtFinishTime" runat="server" />
<asp:ImageButton ID="ImgBtnUpdate" runat="server" AlternateText="修改" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
<asp:Image ID="Image2" runat="server" />
<asp:TextBox ID="txtProcessID" runat="server" />
<asp:TextBox ID="txtContractID" runat="server" />
<asp:TextBox ID="txtHouseID" runat="server" />
<asp:ImageButton ID="ImgBtnClose" runat="server" AlternateText="关闭" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RangeValidator ID="rgvDate1" runat="server" ControlToValidate="txtFinishTimeLimit" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="完成期限不是有效的日期！" />
<asp:RangeValidator ID="rgvDate2" runat="server" ControlToValidate="txtFinishTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="完成时间不是有效的日期！" />
<asp:Label ID="lblLawer" runat="server" />
<asp:Label ID="lblHandlingCharge" runat="server" />
<asp:Label ID="lblHandlingChargeValue" runat="server" />
<asp:Label ID="lblCoin" runat="server" />
<asp:ImageButton ID="ibtnSave" runat="server" AlternateText="保存" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:TextBox ID="txtRemark" runat="server" />
<asp:DropDownList ID="ddlTransactionMortagage" runat="server" />
<asp:TextBox ID="txtMortageBankDetail" runat="server" />
<asp:TextBox ID="txtMortagagePeriod" runat="server" />
<asp:DropDownList ID="ddlMortagageBank" runat="server" />
</form>
</body>
</html>
