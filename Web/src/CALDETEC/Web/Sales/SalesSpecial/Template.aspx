<%@ Page Language="C#" AutoEventWireup="false" ClassName="Template_aspx" Inherits="CALDETEC.Web.Sales.SalesSpecial.Template" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Panel ID="pnlProcessInfo" runat="server" />
<asp:ImageButton ID="ibtProcessOpen" runat="server" AlternateText="进程" />
<asp:Label ID="Label5" runat="server" />
<asp:Image ID="Image7" runat="server" />
<asp:Panel ID="pnlPoundageInfo" runat="server" />
<asp:ImageButton ID="ibtPoundageOpen" runat="server" AlternateText="手续费" />
<asp:Label ID="Label4" runat="server" />
<asp:Image ID="Image6" runat="server" />
<asp:Panel ID="pnlNewContractInfo" runat="server" />
<asp:ImageButton ID="ibtNewContractOpen" runat="server" AlternateText="新合同" />
<asp:Label ID="Label3" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:Panel ID="pnlNewHouseInfo" runat="server" />
<asp:ImageButton ID="ibtNewHouseOpen" runat="server" AlternateText="新房屋" />
<asp:Label ID="Label2" runat="server" />
<asp:Image ID="Image4" runat="server" />
<asp:Panel ID="pnlChechInfo" runat="server" />
<asp:ImageButton ID="ibtCheckOpen" runat="server" AlternateText="审核信息" />
<asp:Label ID="Label8" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:Panel ID="pnlApplyInfo" runat="server" />
<asp:ImageButton ID="ibtApplyOpen" runat="server" AlternateText="申请信息" />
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
<asp:ImageButton ID="ibtHouseOpen" runat="server" AlternateText="房屋信息" />
<asp:Label ID="Label6" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:LinkButton ID="lbtProcess" runat="server" Text="进程" />
<asp:Image ID="imgProcess" runat="server" />
<asp:LinkButton ID="lbtPoundage" runat="server" Text="手续费" />
<asp:Image ID="imgPoungage" runat="server" />
<asp:LinkButton ID="lbtNewContract" runat="server" Text="新合同" />
<asp:Image ID="imgNewContract" runat="server" />
<asp:LinkButton ID="lbtNewHouse" runat="server" Text="新房屋" />
<asp:Image ID="imgNewHouse" runat="server" />
<asp:LinkButton ID="lbtCheck" runat="server" Text="审核信息" />
<asp:Image ID="imgCheck" runat="server" />
<asp:LinkButton ID="lbtApply" runat="server" Text="申请信息" />
<asp:Image ID="imgApply" runat="server" />
<asp:LinkButton ID="lbtHouse" runat="server" Text="房屋信息" />
<asp:Image ID="imgHouse" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="刷新" />
<asp:Label ID="lblHouseName" runat="server" />
<div id="Div2" runat="server"></div>
</form>
</body>
</html>
