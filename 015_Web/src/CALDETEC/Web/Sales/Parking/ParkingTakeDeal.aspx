<%@ Page Language="C#" AutoEventWireup="false" ClassName="ParkingTakeDeal_aspx" Inherits="Web.Sales.Parking.ParkingTakeDeal" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Image ID="Image2" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:TextBox ID="txtRemark" runat="server" />
<asp:TextBox ID="txtFinishTimeLimit" runat="server" />
<asp:TextBox ID="txtFinishTime" runat="server" />
<asp:TextBox ID="txtProcessID" runat="server" />
<asp:TextBox ID="txtContractID" runat="server" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" />
<asp:ImageButton ID="ImgBtnClose" runat="server" />
<asp:TextBox ID="txtParkingID" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RangeValidator ID="rgvDate1" runat="server" Visible="false" />
<asp:RangeValidator ID="rgvDate2" runat="server" Visible="false" />
</form>
</body>
</html>
