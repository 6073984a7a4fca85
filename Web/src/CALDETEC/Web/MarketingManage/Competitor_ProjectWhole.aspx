<%@ Page Language="C#" AutoEventWireup="false" ClassName="Competitor_ProjectWhole_aspx" Inherits="CALDETEC.Web.MarketingManage.Competitor_ProjectWhole" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
建筑面积 <asp:TextBox ID="txtBuildArea" runat="server" />
总面积 <asp:TextBox ID="txtTotalArea" runat="server" />
总户数 <asp:TextBox ID="txtHouseCount" runat="server" />
绿化率 <asp:TextBox ID="txtVirescenceRate" runat="server" />
容积率 <asp:TextBox ID="txtCapacityRate" runat="server" />
建筑布局 <asp:TextBox ID="txtBulidLayout" runat="server" />
建筑年代 <asp:TextBox ID="txtBulidPeriod" runat="server" />
建筑规模 <asp:TextBox ID="txtBulidSize" runat="server" />
建筑类别 <asp:TextBox ID="txtBulidType" runat="server" />
建筑结构 <asp:TextBox ID="txtBulidStructure" runat="server" />
会所面积 <asp:TextBox ID="txtClubArea" runat="server" />
会所功能 <asp:TextBox ID="txtClubFunction" runat="server" />
会所管理方式 <asp:TextBox ID="txtClubManageType" runat="server" />
车位配置比例 <asp:TextBox ID="txtParkingRate" runat="server" />
车位价格 <asp:TextBox ID="txtParkingPrice" runat="server" />
其他服务设施 <asp:TextBox ID="txtOtherEquipment" runat="server" />
项目周边商业环境描述 <asp:TextBox ID="txtAroundDescription" runat="server" />
<asp:Panel ID="pnlProjectWhole" runat="server" />
<asp:TextBox ID="txtnObjectID" style="display:none" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
