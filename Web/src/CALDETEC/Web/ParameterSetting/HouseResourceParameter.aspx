<%@ Page Language="C#" AutoEventWireup="false" ClassName="HouseResourceParameter_aspx" Inherits="CALDETEC.Web.ParameterSetting.HouseResourceParameter" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
参数值 <asp:TextBox ID="txtsParameterValue" runat="server" />
<asp:DataGrid ID="dgdHouseResource" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nID" /><asp:BoundColumn DataField="sParameterCaption" /><asp:BoundColumn DataField="sParameterValue" /><asp:BoundColumn DataField="sParameterName" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
房源 <asp:DropDownList ID="ddlHouseResource" runat="server" AutoPostBack="true"><asp:ListItem Value="StructureID">房屋结构</asp:ListItem><asp:ListItem Value="BuildTypeID">建筑类型</asp:ListItem><asp:ListItem Value="HouseUseID">房屋用途</asp:ListItem><asp:ListItem Value="FaceTo">朝向</asp:ListItem><asp:ListItem Value="ProjectStatus">项目状态</asp:ListItem><asp:ListItem Value="RoundTypeID">取整方式</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtID" style="display:none" runat="server" />
名称 <asp:TextBox ID="txtsName" runat="server" />
<asp:TextBox ID="txtsStatus" style="display:none" runat="server" />
参数名称 <asp:TextBox ID="txtsParameterCaption" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
