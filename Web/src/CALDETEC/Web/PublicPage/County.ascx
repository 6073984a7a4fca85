<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.PublicPage.County" %>
<asp:TextBox ID="txtscript" style="display:none" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" />
<div id="pnl" runat="server"></div>
<asp:TextBox ID="txtPage" style="display:none" runat="server" />
<asp:TextBox ID="txtProvince" style="display:none" runat="server" Text="0" />
<asp:TextBox ID="txtCity" style="display:none" runat="server" Text="0" />
<asp:TextBox ID="txtCounty" style="display:none" runat="server" Text="0" />
<asp:TextBox ID="txtRegion" style="display:none" runat="server" Text="0" />
省 <asp:DropDownList ID="ddlProvince" runat="server" />
县 <asp:DropDownList ID="ddlCounty" runat="server" />
市 <asp:DropDownList ID="ddlCity" runat="server" />
