<%@ Page Language="C#" AutoEventWireup="false" ClassName="SaleControl_aspx" Inherits="Web.SalesControl.SaleControl" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblActiveX" runat="server" />
<asp:Label ID="lblShowFlowControl" runat="server" />
<asp:Table ID="tblSaleColor" runat="server" />
<asp:Table ID="tblHoldColor" runat="server" />
<asp:Table ID="tblLockColor" runat="server" />
<asp:Table ID="tblMoveInTransactColor" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
<asp:Label ID="Label1" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnBuildingID" style="display:none" runat="server" />
<asp:TextBox ID="txtsIsBack" style="display:none" runat="server" />
</form>
</body>
</html>
