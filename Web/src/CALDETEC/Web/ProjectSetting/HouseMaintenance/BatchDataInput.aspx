<%@ Page Language="C#" AutoEventWireup="false" ClassName="BatchDataInput_aspx" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.BatchDataInput" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<div id="Div1" runat="server"></div>
<div id="Div2" runat="server"></div>
<div id="Div3" runat="server"></div>
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
<asp:Label ID="lblActiveFrame" runat="server" />
<asp:Label ID="lblMainFrame" runat="server" />
<asp:DataGrid ID="dgdBuilding" runat="server" AutoGenerateColumns="false"><Columns><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="nBuildingID" /><asp:BoundColumn DataField="sBuildingName" /></Columns></asp:DataGrid>
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<div id="Div4" runat="server"></div>
全选 <asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="btnChecked" runat="server" AlternateText="确定" />
选择类型 <asp:DropDownList ID="ddlSelectType" runat="server" AutoPostBack="true"><asp:ListItem Value="11">楼栋</asp:ListItem><asp:ListItem Value="1">房间</asp:ListItem><asp:ListItem Value="2">车位</asp:ListItem></asp:DropDownList>
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
