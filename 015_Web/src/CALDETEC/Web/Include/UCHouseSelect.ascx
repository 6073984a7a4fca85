<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.Include.UCHouseSelect" %>
<asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlBuilding" runat="server" />
<asp:TextBox ID="txtFloor" runat="server" />
<asp:TextBox ID="txtUnit" runat="server" />
<asp:DropDownList ID="ddlProductType" runat="server" />
