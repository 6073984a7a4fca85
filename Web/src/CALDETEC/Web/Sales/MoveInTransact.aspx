<%@ Page Language="C#" AutoEventWireup="false" ClassName="MoveInTransact_aspx" Inherits="CALDETEC.Web.Sales.MoveInTransact" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
维修基金 <asp:TextBox ID="txtMaintainMoney" runat="server" />
手续费 <asp:TextBox ID="txtHandCharge" runat="server" />
<asp:ImageButton ID="imgBtnFinish" runat="server" AlternateText="完成" />
<asp:ImageButton ID="imgBtnCancel" runat="server" AlternateText="取消" />
交易手续费 <asp:TextBox ID="txtTradeCharge" runat="server" />
契税 <asp:TextBox ID="txtContractTax" runat="server" />
车库编号 <asp:TextBox ID="txtOutGarageCode" runat="server" />
说明 <asp:TextBox ID="txtDescription" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
完成期限 <asp:TextBox ID="txtFinishTimeLimit" runat="server" />
完成时间 <asp:TextBox ID="txtFinishTime" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="刷新" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" Visible="false" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
代收费清单序号 <asp:TextBox ID="txtOrder" runat="server" />
<asp:ImageButton ID="ibtnSave" runat="server" AlternateText="保存" />
</form>
</body>
</html>
