<%@ Page Language="C#" AutoEventWireup="false" ClassName="PriceChange_aspx" Inherits="CALDETEC.Web.MarketingManage.PriceChange" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblBuildingActiveX" runat="server" />
<asp:Label ID="Label1" runat="server" />
项目 <asp:DropDownList ID="ddlProject" DataValueField="nProjectID" DataTextField="sProjectName" runat="server" AutoPostBack="true" />
<asp:Label ID="lblViewHouse" runat="server" />
</form>
</body>
</html>
