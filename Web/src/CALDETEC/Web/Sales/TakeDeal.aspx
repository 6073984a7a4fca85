<%@ Page Language="C#" AutoEventWireup="false" ClassName="TakeDeal_aspx" Inherits="Web.Sales.TakeDeal" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="Textbox6" style="display:none" runat="server" />
房号 <asp:TextBox ID="txtHouseCode" runat="server" />
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
完成期限 <asp:TextBox ID="txtFinishTimeLimit" runat="server" />
完成时间 <asp:TextBox ID="txtFinishTime" runat="server" />
<asp:ImageButton ID="ImgBtnUpdate" runat="server" AlternateText="修改" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
<asp:Image ID="Image2" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:ImageButton ID="ImgBtnClose" runat="server" AlternateText="关闭" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RangeValidator ID="rgvDate1" runat="server" ControlToValidate="txtFinishTimeLimit" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="完成期限不是有效的日期！" />
<asp:RangeValidator ID="rgvDate2" runat="server" ControlToValidate="txtFinishTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="完成时间不是有效的日期！" />
<asp:Label ID="lblLawer" runat="server" />
<asp:Label ID="lblHandlingCharge" runat="server" />
<asp:Label ID="lblHandlingChargeValue" runat="server" />
<asp:Label ID="lblCoin" runat="server" />
<asp:ImageButton ID="ibtnSave" runat="server" AlternateText="保存" />
说明 <asp:TextBox ID="txtDescription" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
按揭办理方式 <asp:DropDownList ID="ddlTransactionMortagage" runat="server" />
按揭银行明细 <asp:TextBox ID="txtMortageBankDetail" runat="server" />
按揭年限 <asp:TextBox ID="txtMortagagePeriod" runat="server" />
按揭银行 <asp:DropDownList ID="ddlMortagageBank" runat="server" />
</form>
</body>
</html>
