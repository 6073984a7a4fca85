<%@ Page Language="C#" AutoEventWireup="false" ClassName="CompetitorBuildingMain_aspx" Inherits="CALDETEC.Web.MarketingManage.CompetitorBuildingMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label32" runat="server" />
<asp:ImageButton ID="ibtSeek" runat="server" AlternateText="查询" />
<asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgdCE" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nObjectID" /><asp:BoundColumn DataField="sObjectName" /><asp:BoundColumn DataField="sTelephone" /><asp:BoundColumn DataField="sDeveloper" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtElse" runat="server" AlternateText="其他" />
<asp:Label ID="lblListFrame" runat="server" />
<asp:TextBox ID="txtCityName" runat="server" />
<asp:TextBox ID="txtLocation" runat="server" />
<asp:TextBox ID="txtHouseUse" runat="server" />
<asp:TextBox ID="txtHouseType" runat="server" />
<asp:TextBox ID="txtCustomerSource" runat="server" />
<asp:TextBox ID="txtSaleAnalyse" runat="server" />
<asp:TextBox ID="txtsReturnStatus" runat="server" />
<asp:TextBox ID="txtObjectID" runat="server" Text="0" />
<asp:ImageButton ID="ibtProjectBase" runat="server" AlternateText="基本情况" />
<asp:ImageButton ID="ibtAround" runat="server" AlternateText="周边环境" />
<asp:ImageButton ID="ibtProjectWhole" runat="server" AlternateText="整体规划" />
<asp:ImageButton ID="ibtHouseTypeAnalysys" runat="server" AlternateText="户型分析" />
<asp:ImageButton ID="ibtEquipment" runat="server" AlternateText="设备设施" />
<asp:ImageButton ID="ibtExtend" runat="server" AlternateText="扩展信息" />
<asp:ImageButton ID="ibtFitment" runat="server" AlternateText="装修标准" />
<asp:ImageButton ID="ibtSale" runat="server" AlternateText="销售情况" />
<div id="Div2" runat="server"></div>
</form>
</body>
</html>
