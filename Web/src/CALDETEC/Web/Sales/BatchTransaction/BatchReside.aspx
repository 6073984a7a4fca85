<%@ Page Language="C#" AutoEventWireup="false" ClassName="BatchReside_aspx" Inherits="CALDETEC.Web.Sales.BatchTransaction.BatchReside" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblProject" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" DataValueField="nProjectID" DataTextField="sProjectName" />
<asp:Label ID="lblRegion" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" DataValueField="nRegionID" DataTextField="sRegionName" />
<asp:Label ID="lblPeriod" runat="server" />
分期 <asp:DropDownList ID="ddlPeriod" runat="server" AutoPostBack="true" DataValueField="nID" DataTextField="sPeriodName" />
<asp:Label ID="lblBuilding" runat="server" />
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
<asp:Image ID="Image1" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:Panel ID="Panel3" runat="server" />
<asp:Label ID="txtHouseCode" runat="server" />
<asp:Label ID="txtPublicArea" runat="server" />
<asp:Label ID="txtHouseType" runat="server" />
<asp:Label ID="txtUseArea" runat="server" />
<asp:Label ID="txtBuildArea" runat="server" />
<asp:Label ID="txtGardenArea" runat="server" />
<asp:Label ID="txtUnitPrice" runat="server" />
<asp:Label ID="txtTotalPrices" runat="server" />
<asp:Label ID="lblContractCode" runat="server" />
<asp:Label ID="lblSaleDate" runat="server" />
<asp:Label ID="lblPaymentName" runat="server" />
<asp:Label ID="lblSaleUnitPrice" runat="server" />
<asp:Label ID="lblDiscount" runat="server" />
<asp:Label ID="lblSaleArea" runat="server" />
<asp:Label ID="lblSaleTotalPrice" runat="server" />
<asp:Label ID="lblMorgatPrecent" runat="server" />
<asp:Label ID="lblMorg" runat="server" />
说明 <asp:TextBox ID="txtDescription" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
完成期限 <asp:TextBox ID="txtFinishTimeLimit" runat="server" />
完成时间 <asp:TextBox ID="txtFinishTime" runat="server" />
<asp:Label ID="lblReside" runat="server" />
<asp:ImageButton ID="ibtSelRoom" runat="server" AlternateText="选择房间" />
<asp:ImageButton ID="ibtSale" runat="server" AlternateText="销售信息" />
<asp:ImageButton ID="ibtImfo" runat="server" AlternateText="入伙信息" />
<asp:DataGrid ID="dgdH2C" runat="server" />
<asp:Panel ID="Panel4" runat="server" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:DataGrid ID="dgdList" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nProcessID" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData1" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sItemName" /><asp:BoundColumn DataField="sHouseName" /><asp:BoundColumn DataField="sAllCustomerName" /><asp:BoundColumn DataField="dtFinishTimeLimit" /><asp:BoundColumn DataField="nContractID" /><asp:BoundColumn DataField="dtFinishTime" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
<asp:ListBox ID="lstCust" style="display:none" runat="server" />
业务 <asp:RadioButtonList ID="rbgOprt" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0">入住通知</asp:ListItem><asp:ListItem Value="1">办理入住</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label3" runat="server" />
完成情况 <asp:RadioButtonList ID="rbgCondt" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0" Selected="True">未完成</asp:ListItem><asp:ListItem Value="1">已完成</asp:ListItem></asp:RadioButtonList>
客户名称 <asp:TextBox ID="txtName" runat="server" />
<asp:TextBox ID="txtOppr" style="display:none" runat="server" />
<asp:Label ID="lblOppr" runat="server" />
<asp:Label ID="Label1" runat="server" />
全选 <asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" />
楼栋 <asp:DropDownList ID="ddlBuilding" runat="server" DataValueField="nBuildingID" DataTextField="sBuildingName" />
</form>
</body>
</html>
