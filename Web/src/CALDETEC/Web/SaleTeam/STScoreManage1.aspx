<%@ Page Language="C#" AutoEventWireup="false" ClassName="STScoreManage1_aspx" Inherits="CALDETEC.Web.SaleTeam.STScoreManage1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdGeneralDis" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" DataTextField="sOperatorName" /><asp:BoundColumn DataField="nOrigialOpportunity" /><asp:BoundColumn DataField="nCurrentOpportunity" /><asp:BoundColumn DataField="nNewCustomer" /><asp:BoundColumn DataField="nFailedOpportunity" /><asp:BoundColumn DataField="dlPlanSaleAmount" /><asp:BoundColumn DataField="dlFactSaleAmount" /><asp:BoundColumn DataField="dlPlanBackAmount" /><asp:BoundColumn DataField="dlFactBackAmount" /></Columns></asp:DataGrid>
<asp:Label ID="labSeledName" runat="server" />
<asp:Image ID="imgBar1" runat="server" />
<asp:Image ID="imgBar2" runat="server" />
<asp:Label ID="labDate" runat="server" />
<asp:Label ID="Label8" runat="server" />
<asp:Label ID="labOrigialCustomer" runat="server" />
<asp:Label ID="labCurrentCustomer" runat="server" />
<asp:Label ID="labNewCustomer" runat="server" />
<asp:Label ID="labPlanSaleAmount" runat="server" />
<asp:Label ID="labFactSaleAmount" runat="server" />
<asp:Label ID="labPlanBackAmount" runat="server" />
<asp:Label ID="labFactBackAmount" runat="server" />
<asp:Label ID="labProjectName" runat="server" />
<asp:Label ID="labFailCustomer" runat="server" />
</form>
</body>
</html>
