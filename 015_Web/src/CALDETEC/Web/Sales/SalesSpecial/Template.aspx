<%@ Page Language="C#" AutoEventWireup="false" ClassName="Template_aspx" Inherits="CALDETEC.Web.Sales.SalesSpecial.Template" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Panel ID="pnlProcessInfo" runat="server" />
<asp:ImageButton ID="ibtProcessOpen" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:Image ID="Image7" runat="server" />
<asp:Panel ID="pnlPoundageInfo" runat="server" />
<asp:ImageButton ID="ibtPoundageOpen" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:Image ID="Image6" runat="server" />
<asp:Panel ID="pnlNewContractInfo" runat="server" />
<asp:ImageButton ID="ibtNewContractOpen" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:Panel ID="pnlNewHouseInfo" runat="server" />
<asp:ImageButton ID="ibtNewHouseOpen" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Image ID="Image4" runat="server" />
<asp:Panel ID="pnlChechInfo" runat="server" />
<asp:ImageButton ID="ibtCheckOpen" runat="server" />
<asp:Label ID="Label8" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:Panel ID="pnlApplyInfo" runat="server" />
<asp:ImageButton ID="ibtApplyOpen" runat="server" />
<asp:Label ID="Label7" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="txtTotalPrices" runat="server" />
<asp:Label ID="txtUnitPrice" runat="server" />
<asp:Label ID="txtGardenArea" runat="server" />
<asp:Label ID="txtBuildArea" runat="server" />
<asp:Label ID="txtUseArea" runat="server" />
<asp:Label ID="txtHouseType" runat="server" />
<asp:Label ID="txtPublicArea" runat="server" />
<asp:Label ID="txtHouseCode" runat="server" />
<asp:Panel ID="pnlHouseInfo" runat="server" />
<asp:ImageButton ID="ibtHouseOpen" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:TextBox ID="txtProcessID" runat="server" />
<asp:TextBox ID="txtContractID" runat="server" />
<asp:TextBox ID="txtHouseID" runat="server" />
<asp:LinkButton ID="lbtProcess" runat="server" />
<asp:Image ID="imgProcess" runat="server" />
<asp:LinkButton ID="lbtPoundage" runat="server" />
<asp:Image ID="imgPoungage" runat="server" />
<asp:LinkButton ID="lbtNewContract" runat="server" />
<asp:Image ID="imgNewContract" runat="server" />
<asp:LinkButton ID="lbtNewHouse" runat="server" />
<asp:Image ID="imgNewHouse" runat="server" />
<asp:LinkButton ID="lbtCheck" runat="server" />
<asp:Image ID="imgCheck" runat="server" />
<asp:LinkButton ID="lbtApply" runat="server" />
<asp:Image ID="imgApply" runat="server" />
<asp:LinkButton ID="lbtHouse" runat="server" />
<asp:Image ID="imgHouse" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" />
<asp:Label ID="lblHouseName" runat="server" />
<div id="Div2" runat="server"></div>
</form>
</body>
</html>
