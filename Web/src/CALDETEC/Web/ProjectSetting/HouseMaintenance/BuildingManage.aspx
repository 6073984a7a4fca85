<%@ Page Language="C#" AutoEventWireup="false" ClassName="BuildingManage_aspx" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.BuildingManage" %>
<%@ Register Src="~/CALDETEC/Web/ProjectSetting/HouseMaintenance/UCBuildingDetail.ascx" TagName="UCBuildingDetail" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblProject" runat="server" />
项目 <asp:DropDownList ID="ddlProject" DataTextField="sProjectName" DataValueField="nProjectID" runat="server" AutoPostBack="true" />
<asp:Label ID="lbl" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" DataTextField="sRegionName" DataValueField="nRegionID" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgdBuilding" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nBuildingID" /><asp:ButtonColumn CommandName="Select" DataTextField="sBuildingName" /><asp:BoundColumn DataField="sBuildingCode" /><asp:BoundColumn DataField="sRegionName" /></Columns></asp:DataGrid>
<uc1:UCBuildingDetail ID="MyUCBuildingDetail" runat="server" />
<uc2:UCButtonList ID="MyUCButtonList" runat="server" />
</form>
</body>
</html>
