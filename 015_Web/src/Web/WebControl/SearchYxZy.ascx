<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web.WebControl.SearchYxZy" %>
<asp:DropDownList ID="drpyx" runat="server" />
<asp:DropDownList ID="drpzy" runat="server" />
