<%@ Page Language="C#" AutoEventWireup="false" ClassName="ParkingManage_aspx" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.ParkingManage" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/ProjectSetting/HouseMaintenance/UCParkingDetail.ascx" TagName="UCParkingDetail" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<div id="Div2" runat="server"></div>
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtnRegionID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnBuildingID" style="display:none" runat="server" />
楼栋 <asp:DropDownList ID="ddlBuildings" runat="server" />
<asp:Label ID="lblBuilding" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:Label ID="lbl" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="lblProject" runat="server" />
<asp:DataGrid ID="dgdParking" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nparkingID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sparkingCode" /><asp:BoundColumn DataField="sParkingTypeName" /><asp:BoundColumn DataField="dlArea" /><asp:BoundColumn DataField="sSaleStatusDesc" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtGo" runat="server" AlternateText="查询" />
<asp:TextBox ID="txtnType" style="display:none" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<uc2:UCParkingDetail ID="myUCParkingDetail" runat="server" />
</form>
</body>
</html>
