<%@ Page Language="C#" AutoEventWireup="false" ClassName="CompetitorBuildingMain_aspx" Inherits="CALDETEC.Web.MarketingManage.CompetitorBuildingMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label32" runat="server" />
<asp:ImageButton ID="ibtSeek" runat="server" />
<asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgdCE" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nObjectID" /><asp:BoundColumn DataField="sObjectName" /><asp:BoundColumn DataField="sTelephone" /><asp:BoundColumn DataField="sDeveloper" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtElse" runat="server" />
<asp:Label ID="lblListFrame" runat="server" />
<asp:TextBox ID="txtCityName" runat="server" />
<asp:TextBox ID="txtLocation" runat="server" />
<asp:TextBox ID="txtHouseUse" runat="server" />
<asp:TextBox ID="txtHouseType" runat="server" />
<asp:TextBox ID="txtCustomerSource" runat="server" />
<asp:TextBox ID="txtSaleAnalyse" runat="server" />
<asp:TextBox ID="txtsReturnStatus" runat="server" />
<asp:TextBox ID="txtObjectID" runat="server" Text="0" />
<asp:ImageButton ID="ibtProjectBase" runat="server" />
<asp:ImageButton ID="ibtAround" runat="server" />
<asp:ImageButton ID="ibtProjectWhole" runat="server" />
<asp:ImageButton ID="ibtHouseTypeAnalysys" runat="server" />
<asp:ImageButton ID="ibtEquipment" runat="server" />
<asp:ImageButton ID="ibtExtend" runat="server" />
<asp:ImageButton ID="ibtFitment" runat="server" />
<asp:ImageButton ID="ibtSale" runat="server" />
<div id="Div2" runat="server"></div>
</form>
</body>
</html>
