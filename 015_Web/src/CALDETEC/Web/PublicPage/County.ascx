<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.PublicPage.County" %>
<asp:TextBox ID="txtscript" runat="server" />
<asp:DropDownList ID="ddlRegion" runat="server" />
<div id="pnl" runat="server"></div>
<asp:TextBox ID="txtPage" runat="server" />
<asp:TextBox ID="txtProvince" runat="server" Text="0" />
<asp:TextBox ID="txtCity" runat="server" Text="0" />
<asp:TextBox ID="txtCounty" runat="server" Text="0" />
<asp:TextBox ID="txtRegion" runat="server" Text="0" />
<asp:DropDownList ID="ddlProvince" runat="server" />
<asp:DropDownList ID="ddlCounty" runat="server" />
<asp:DropDownList ID="ddlCity" runat="server" />
