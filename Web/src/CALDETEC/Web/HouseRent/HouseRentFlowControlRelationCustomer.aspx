<%@ Page Language="C#" AutoEventWireup="false" ClassName="HouseRentFlowControlRelationCustomer_aspx" Inherits="Web.HouseRent.HouseRentFlowControlRelationCustomer" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Table ID="tblSaleProcess" runat="server" />
<asp:Label ID="lblHouseRoom" runat="server" />
<asp:Label ID="lblHouseStatus" runat="server" />
<asp:Label ID="lblHouseStyle" runat="server" />
<asp:Label ID="lblHouseSquare" runat="server" />
<asp:Label ID="lblHousePrice" runat="server" />
<div id="divInner" runat="server"></div>
<asp:TextBox ID="txtContractID" style="display:none" runat="server" Text="0" />
<asp:LinkButton ID="lbtHouseEvent" runat="server" Text="事件" />
<asp:LinkButton ID="LnkCustomName" runat="server" />
<asp:TextBox ID="txtsHouse" style="display:none" runat="server" />
<asp:Table ID="tblHouseLink" runat="server" />
<asp:HyperLink ID="HyperLink1" runat="server" />
<asp:Label ID="lblHouseTotalPrice" runat="server" />
<asp:Label ID="lblRentFinishDate" runat="server" />
<asp:LinkButton ID="lblRentCustomer" runat="server" />
<asp:TextBox ID="txtSalse2nContractID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtChargeRent1" runat="server" AlternateText="收租" />
<asp:ImageButton ID="ibtEntrust1" runat="server" AlternateText="委托" />
<asp:ImageButton ID="ibtChangeTenancy1" runat="server" AlternateText="变更" />
<asp:ImageButton ID="ibtRelet1" runat="server" AlternateText="续租" />
<asp:ImageButton ID="ibtHandbackTenancy1" runat="server" AlternateText="退租" />
<asp:ImageButton ID="ibtPreConcert1B" runat="server" AlternateText="预租" />
<asp:ImageButton ID="ibtEntrust1B" runat="server" AlternateText="委托" />
<asp:ImageButton ID="ibtHandbackTenancy1B" runat="server" AlternateText="退租" />
<asp:ImageButton ID="ibtRelet1B" runat="server" AlternateText="续租" />
<asp:ImageButton ID="ibtChangeTenancy1B" runat="server" AlternateText="变更" />
<asp:ImageButton ID="ibtChargeRent1B" runat="server" AlternateText="收租" />
<asp:ImageButton ID="ibtPreConcert1" runat="server" AlternateText="预租" />
<asp:DataGrid ID="dgdOtherCustomer" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nContractID" /><asp:ButtonColumn CommandName="Select" DataTextField="sCustomerName" /></Columns></asp:DataGrid>
</form>
</body>
</html>
