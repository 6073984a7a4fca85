<%@ Page Language="C#" AutoEventWireup="false" ClassName="RegionManage_aspx" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.RegionManage" %>
<%@ Register Src="~/CALDETEC/Web/ProjectSetting/HouseMaintenance/UCRegionDetail.ascx" TagName="UCRegionDetail" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdRegion" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nRegionID" /><asp:BoundColumn DataField="sRegionCode" /><asp:BoundColumn DataField="sRegionName" /><asp:BoundColumn DataField="sPeriodNo" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<uc1:UCRegionDetail ID="MyUCRegionDetail" runat="server" />
项目 <asp:DropDownList ID="ddlProject" DataTextField="sProjectName" DataValueField="nProjectID" runat="server" AutoPostBack="true" />
<asp:Label ID="lblProject" runat="server" />
<uc2:UCButtonList ID="MyUCButtonList" runat="server" />
</form>
</body>
</html>
