<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.PublicPage.Project" %>
<asp:DropDownList ID="ddlProject" runat="server" />
<asp:TextBox ID="txtscript" runat="server" />
<asp:TextBox ID="txtPage" runat="server" />
<asp:DropDownList ID="ddlBuildingRegions" runat="server" />
<asp:DropDownList ID="ddlBuildings" runat="server" />
<asp:TextBox ID="txtProject" runat="server" />
<asp:TextBox ID="txtBuildingRegions" runat="server" />
<asp:TextBox ID="txtBuildings" runat="server" />
<div id="pnl" runat="server"></div>
<asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtName" runat="server" />
