<%@ Page Language="C#" AutoEventWireup="false" ClassName="ProcessDeal_aspx" Inherits="Web.Sales.Parking.ProcessDeal" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:TextBox ID="txtRemark" runat="server" />
<asp:TextBox ID="txtFinishTimeLimit" runat="server" />
<asp:TextBox ID="txtFinishTime" runat="server" />
<asp:TextBox ID="txtProcessID" runat="server" />
<asp:TextBox ID="txtContractID" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
<asp:TextBox ID="txtParkingID" runat="server" />
<asp:ImageButton ID="ImgBtnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
