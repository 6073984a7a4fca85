<%@ Page Language="C#" AutoEventWireup="false" ClassName="SelectHouseParkingMain_aspx" Inherits="CALDETEC.Web.Sales.FlowControl.SelectHouseParkingMain" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdParking" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="ParkingID" /><asp:BoundColumn DataField="ParkingCode" /><asp:BoundColumn DataField="SalePrice" /><asp:BoundColumn DataField="JoinHouseContract" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="ParkingTotalPrice" /><asp:BoundColumn DataField="JoinHouseContractName" /></Columns></asp:DataGrid>
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
与房屋合并 <asp:CheckBox ID="cboJoinHouse" runat="server" />
<asp:Label ID="lblParkingName" runat="server" />
<asp:Label ID="lblTotalPrice" runat="server" />
车位总价 <asp:TextBox ID="txtSalePrice" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtXMLPath" style="display:none" runat="server" />
<asp:TextBox ID="txtParkingID" style="display:none" runat="server" />
</form>
</body>
</html>
