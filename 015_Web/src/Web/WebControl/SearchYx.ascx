<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web.WebControl.SearchYx" %>
<asp:DropDownList ID="drpyx" runat="server" />
