<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerInfoParameter_aspx" Inherits="CALDETEC.Web.ParameterSetting.CustomerInfoParameter" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdCustomerMaintain" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nID" /><asp:BoundColumn DataField="sParameterCaption" /><asp:BoundColumn DataField="sParameterValue" /><asp:BoundColumn DataField="sParameterName" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
名称 <asp:TextBox ID="txtsName" runat="server" />
<asp:TextBox ID="txtID" style="display:none" runat="server" />
参数名称 <asp:TextBox ID="txtsParameterCaption" runat="server" />
参数值 <asp:TextBox ID="txtsParameterValue" runat="server" />
<asp:TextBox ID="txtsStatus" style="display:none" runat="server" />
客户信息 <asp:DropDownList ID="ddlCustomerInfo" runat="server" AutoPostBack="true"><asp:ListItem Value="EventTypeID">客户事件类型</asp:ListItem><asp:ListItem Value="IdentityTypeID">证件类型</asp:ListItem><asp:ListItem Value="MarriageID">婚姻状况</asp:ListItem><asp:ListItem Value="FamilyStructureID">家庭结构</asp:ListItem><asp:ListItem Value="FamilyMonthIncomeID">家庭月收入</asp:ListItem><asp:ListItem Value="HeadShip">职务</asp:ListItem><asp:ListItem Value="Graduate">学历</asp:ListItem><asp:ListItem Value="CompanyWay">单位性质</asp:ListItem><asp:ListItem Value="DevelopTypeID">认知途径</asp:ListItem><asp:ListItem Value="InfoComeType">信息来源</asp:ListItem><asp:ListItem Value="HabitID">爱好</asp:ListItem><asp:ListItem Value="HouseTypeID">意向户型</asp:ListItem><asp:ListItem Value="BuildAreaID">意向面积</asp:ListItem><asp:ListItem Value="TotalPriceID">意向总价</asp:ListItem><asp:ListItem Value="PriceID">意向单价</asp:ListItem><asp:ListItem Value="PurposeID">购房目的</asp:ListItem><asp:ListItem Value="PaymentHouseType">付款方式</asp:ListItem><asp:ListItem Value="MonthPayID">月供</asp:ListItem><asp:ListItem Value="FirstPeriodID">首付</asp:ListItem><asp:ListItem Value="LikeFloorID">意向楼层</asp:ListItem><asp:ListItem Value="EquipmentID">配套设施</asp:ListItem><asp:ListItem Value="CustomerCare">关注点</asp:ListItem></asp:DropDownList>
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
