<%@ Page Language="C#" AutoEventWireup="false" ClassName="BatchDataDeleteMain_aspx" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.BatchDataDeleteMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="btnChecked" runat="server" AlternateText="删除" />
<asp:TextBox ID="txtnProductType" style="display:none" runat="server" />
<asp:TextBox ID="txtProductIDSerial" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:DataGrid ID="dgdData" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nHouseID" /><asp:BoundColumn DataField="sHouseName" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:Label ID="lblTotalPrices" runat="server" />
<asp:Label ID="lblBuildArea" runat="server" />
<asp:Label ID="lblsHouseTypeName" runat="server" />
<asp:Label ID="lblsSaleStatusName" runat="server" />
<asp:Label ID="lblsHouseName" runat="server" />
<asp:DataGrid ID="dgdPrecedency" runat="server" />
<asp:Panel ID="pnlHouse" runat="server" />
<asp:Panel ID="pnlParking" runat="server" />
<asp:Label ID="lblParkingCode" runat="server" />
<asp:Label ID="lblSaleStatus" runat="server" />
<asp:Label ID="lblParkingType" runat="server" />
<asp:Label ID="lblArea" runat="server" />
<asp:Label ID="lblTotalPricePK" runat="server" />
<asp:ImageButton ID="btnCancel" runat="server" AlternateText="取消" />
</form>
</body>
</html>
