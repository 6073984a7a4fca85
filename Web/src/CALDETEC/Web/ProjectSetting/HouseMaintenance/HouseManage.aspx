<%@ Page Language="C#" AutoEventWireup="false" ClassName="HouseManage_aspx" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.HouseManage" %>
<%@ Register Src="~/CALDETEC/Web/ProjectSetting/HouseMaintenance/HouseDetail.ascx" TagName="UCHouseDetail" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<div id="Div1" runat="server"></div>
<uc1:UCHouseDetail ID="myUCHouseDetail" runat="server" />
<asp:DataGrid ID="dgdHouse" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nHouseID" /><asp:BoundColumn DataField="sHouseCode" /><asp:BoundColumn DataField="sHouseName" /><asp:BoundColumn DataField="sHouseTypeName" /><asp:BoundColumn DataField="dlBuildArea" /><asp:BoundColumn DataField="sSaleStatusDesc" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="lblProject" runat="server" />
<asp:Label ID="lbl" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:Label ID="lblBuilding" runat="server" />
楼栋 <asp:DropDownList ID="ddlBuildings" runat="server" AutoPostBack="true" />
<div id="Div2" runat="server"></div>
<asp:Label ID="lblUnit" runat="server" />
<asp:Label ID="lblFloor" runat="server" />
单元 <asp:DropDownList ID="ddlUnit" runat="server" AutoPostBack="true" />
楼层 <asp:DropDownList ID="ddlFloor" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
<uc2:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
