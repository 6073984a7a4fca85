<%@ Page Language="C#" AutoEventWireup="false" ClassName="CompetitorBuildingMain_aspx" Inherits="CALDETEC.Web.MarketingManage.CompetitorBuildingMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label32" runat="server" />
<asp:ImageButton ID="ibtSeek" runat="server" AlternateText="查询" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgdCE" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nObjectID" /><asp:BoundColumn DataField="sObjectName" /><asp:BoundColumn DataField="sTelephone" /><asp:BoundColumn DataField="sDeveloper" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:ImageButton ID="ibtElse" runat="server" AlternateText="其他" />
<asp:Label ID="lblListFrame" runat="server" />
城市 <asp:TextBox ID="txtCityName" runat="server" />
地点 <asp:TextBox ID="txtLocation" runat="server" />
物业用途 <asp:TextBox ID="txtHouseUse" runat="server" />
房型 <asp:TextBox ID="txtHouseType" runat="server" />
客户来源分析 <asp:TextBox ID="txtCustomerSource" runat="server" />
销售形式分析 <asp:TextBox ID="txtSaleAnalyse" runat="server" />
<asp:TextBox ID="txtsReturnStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtObjectID" style="display:none" runat="server" Text="0" />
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
