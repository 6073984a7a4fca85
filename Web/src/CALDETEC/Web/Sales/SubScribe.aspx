<%@ Page Language="C#" AutoEventWireup="false" ClassName="SubScribe_aspx" Inherits="Web.Sales.SubScribe" %>
<%@ Register Src="~/CALDETEC/Web/Sales/HouseResource.ascx" TagName="HouseResource" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/Sales/CustomerListInfomation.ascx" TagName="CustomerListInfomation" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
金额 <asp:TextBox ID="TxtMoney" runat="server" />
<uc1:HouseResource ID="myUCHouse" runat="server" />
<uc2:CustomerListInfomation ID="myH2C" runat="server" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="TxtMoney" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="金额必须是金额！" />
<asp:Image ID="Image2" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RangeValidator ID="rgvDate1" runat="server" ControlToValidate="TxtSaleDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="认购日期不是有效的日期！" />
<asp:Label ID="lblContractCode" runat="server" />
认购书编号 <asp:TextBox ID="TxtContractCode" runat="server" />
<asp:Label ID="lblDemo" runat="server" />
<asp:Label ID="lblSaleDate" runat="server" />
认购日期 <asp:TextBox ID="TxtSaleDate" runat="server" />
<asp:Label ID="LblUserName" runat="server" />
经办人 <asp:TextBox ID="txtUserName" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:ImageButton ID="ImgClose" runat="server" AlternateText="关闭" />
<asp:ImageButton ID="ImgBtn" runat="server" AlternateText="完成" />
特殊原因 <asp:TextBox ID="txtDemo" runat="server" />
<asp:ImageButton ID="imgbtnTempPrint" runat="server" AlternateText="打印临时认购书" />
<asp:ImageButton ID="imgbtnSubscribePrint" runat="server" AlternateText="打印认购书" />
业务员 <asp:DropDownList ID="ddlOperator" DataTextField="sUserName" DataValueField="nUserID" runat="server" />
</form>
</body>
</html>
