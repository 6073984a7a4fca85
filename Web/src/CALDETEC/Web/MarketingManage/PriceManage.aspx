<%@ Page Language="C#" AutoEventWireup="false" ClassName="PriceManage_aspx" Inherits="CALDETEC.Web.MarketingManage.PriceManage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:Label ID="lblActiveFrame" runat="server" />
<iframe id="PriceFrame" runat="server"></iframe>
<asp:Label ID="lblMainFrame" runat="server" />
<asp:Label ID="lblListHouse" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="Label1" runat="server" />
<asp:TextBox ID="txtnBuildingID" style="display:none" runat="server" />
<asp:TextBox ID="txtsIsBack" style="display:none" runat="server" />
<asp:DropDownList ID="DropDownList1" style="display:none" runat="server" />
<asp:Label ID="lblFloorPrice" runat="server" />
</form>
</body>
</html>
