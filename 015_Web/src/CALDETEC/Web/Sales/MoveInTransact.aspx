<%@ Page Language="C#" AutoEventWireup="false" ClassName="MoveInTransact_aspx" Inherits="CALDETEC.Web.Sales.MoveInTransact" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
<asp:TextBox ID="txtMaintainMoney" runat="server" />
<asp:TextBox ID="txtHandCharge" runat="server" />
<asp:ImageButton ID="imgBtnFinish" runat="server" AlternateText="完成" />
<asp:ImageButton ID="imgBtnCancel" runat="server" AlternateText="取消" />
<asp:TextBox ID="txtTradeCharge" runat="server" />
<asp:TextBox ID="txtContractTax" runat="server" />
<asp:TextBox ID="txtOutGarageCode" runat="server" />
<asp:TextBox ID="txtDescription" runat="server" />
<asp:TextBox ID="txtRemark" runat="server" />
<asp:TextBox ID="txtFinishTimeLimit" runat="server" />
<asp:TextBox ID="txtFinishTime" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="刷新" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" Visible="false" />
<asp:TextBox ID="txtHouseID" runat="server" />
<asp:TextBox ID="txtProcessID" runat="server" />
<asp:TextBox ID="txtContractID" runat="server" />
<asp:TextBox ID="txtOrder" runat="server" />
<asp:ImageButton ID="ibtnSave" runat="server" AlternateText="保存" />
</form>
</body>
</html>
