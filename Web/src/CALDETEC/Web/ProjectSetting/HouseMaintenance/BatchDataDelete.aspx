<%@ Page Language="C#" AutoEventWireup="false" ClassName="BatchDataDelete_aspx" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.BatchDataDelete" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
<asp:Label ID="lblMainFrame" runat="server" />
<div id="Div1" runat="server"></div>
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<div id="Div3" runat="server"></div>
<asp:Label ID="lblActiveFrame" runat="server" />
选择类型 <asp:DropDownList ID="ddlSelectType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">房间</asp:ListItem><asp:ListItem Value="2">车位</asp:ListItem></asp:DropDownList>
<div id="Div2" runat="server"></div>
</form>
</body>
</html>
