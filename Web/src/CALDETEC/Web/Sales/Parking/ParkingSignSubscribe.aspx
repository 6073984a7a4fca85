<%@ Page Language="C#" AutoEventWireup="false" ClassName="ParkingSignSubscribe_aspx" Inherits="Web.Sales.Parking.ParkingSignSubscribe" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Image ID="Image2" runat="server" />
认购书编号 <asp:TextBox ID="TxtContractCode" runat="server" />
认购日期 <asp:TextBox ID="TxtSaleDate" runat="server" />
经办人 <asp:TextBox ID="txtUserName" runat="server" />
<asp:ImageButton ID="ImgBtn" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ImgClose" runat="server" AlternateText="关闭" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtParkingID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RangeValidator ID="rgvDate1" runat="server" ControlToValidate="TxtSaleDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="签约日期不是有效的日期！" />
</form>
</body>
</html>
