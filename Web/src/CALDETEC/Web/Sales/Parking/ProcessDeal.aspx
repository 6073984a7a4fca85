<%@ Page Language="C#" AutoEventWireup="false" ClassName="ProcessDeal_aspx" Inherits="Web.Sales.Parking.ProcessDeal" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
说明 <asp:TextBox ID="txtDescription" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
完成期限 <asp:TextBox ID="txtFinishTimeLimit" runat="server" />
完成时间 <asp:TextBox ID="txtFinishTime" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
<asp:TextBox ID="txtParkingID" style="display:none" runat="server" />
<asp:ImageButton ID="ImgBtnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
