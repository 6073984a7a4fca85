<%@ Page Language="C#" AutoEventWireup="false" ClassName="HouseGuaranty_aspx" Inherits="Web.Sales.HouseGuaranty" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtProcessID" runat="server" />
<asp:TextBox ID="txtContractID" runat="server" />
<asp:TextBox ID="txtHouseID" runat="server" />
<asp:TextBox ID="txtID" runat="server" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ImgBtnClose" runat="server" AlternateText="关闭" />
<asp:TextBox ID="txtRemark" runat="server" />
<asp:TextBox ID="txtTelephone" runat="server" />
<asp:TextBox ID="txtFinishDate" runat="server" />
<asp:TextBox ID="txtIDCard" runat="server" />
<asp:TextBox ID="txtLocation" runat="server" />
<asp:TextBox ID="txtHypothecMan" runat="server" />
<asp:TextBox ID="txtHypothecManLocation" runat="server" />
<asp:TextBox ID="txtHypothecUser" runat="server" />
<asp:TextBox ID="txtHypothecUserTelephone" runat="server" />
<asp:TextBox ID="txtHypothecLocation" runat="server" />
<asp:TextBox ID="txtHypothecUserIDCard" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:DropDownList ID="ddlSaleActor" runat="server" />
<asp:ImageButton ID="ibtnSave" runat="server" AlternateText="保存" />
<asp:TextBox ID="txtGuarantyRecordDate" runat="server" />
<asp:TextBox ID="txtPresellContractToBarDate" runat="server" />
<asp:TextBox ID="txtPresellContractToBankDate" runat="server" />
<asp:TextBox ID="txtGuarantyScount" runat="server" />
<asp:TextBox ID="txtDiliverToBank" runat="server" />
</form>
</body>
</html>
