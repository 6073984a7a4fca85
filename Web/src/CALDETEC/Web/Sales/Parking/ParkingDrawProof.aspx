<%@ Page Language="C#" AutoEventWireup="false" ClassName="ParkingDrawProof_aspx" Inherits="Web.Sales.Parking.ParkingDrawProof" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Image ID="Image2" runat="server" />
说明 <asp:TextBox ID="txtDescription" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
完成期限 <asp:TextBox ID="txtFinishTimeLimit" runat="server" />
完成时间 <asp:TextBox ID="txtFinishTime" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ImgBtnClose" runat="server" AlternateText="关闭" />
<asp:TextBox ID="txtParkingID" style="display:none" runat="server" />
<asp:RangeValidator ID="rgvDate2" runat="server" ControlToValidate="txtFinishTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="完成时间不是有效的日期！" />
<asp:RangeValidator ID="rgvDate1" runat="server" ControlToValidate="txtFinishTimeLimit" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="完成期限不是有效的日期！" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
</form>
</body>
</html>
