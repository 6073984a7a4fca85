<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web.WebControl.SearchYx" %>
院系 <asp:DropDownList ID="drpyx" runat="server" />
