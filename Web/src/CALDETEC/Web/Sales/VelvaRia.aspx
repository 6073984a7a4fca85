<%@ Page Language="C#" AutoEventWireup="false" ClassName="VelvaRia_aspx" Inherits="Web.Sales.VelvaRia" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="LabelBuildingSelect" runat="server" />
<div id="Layer1" runat="server"></div>
<asp:Label ID="lblShowFlowControl" runat="server" />
<asp:Label ID="lblActiveX" runat="server" />
<asp:Table ID="tblSaleColor" runat="server" />
<asp:Table ID="tblHoldColor" runat="server" />
<asp:Table ID="tblLockColor" runat="server" />
<asp:Table ID="tblMoveInTransactColor" runat="server" />
<asp:ImageButton ID="ImgBtnColor" runat="server" AlternateText="颜色说明" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtCompanyFlag" style="display:none" runat="server" />
<asp:TextBox ID="txtOldProjectID" style="display:none" runat="server" />
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
<asp:Label ID="lblCustomer" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
<div id="divInside" runat="server"></div>
</form>
</body>
</html>
