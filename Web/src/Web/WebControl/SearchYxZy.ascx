<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web.WebControl.SearchYxZy" %>
院系 <asp:DropDownList ID="drpyx" runat="server" />
专业 <asp:DropDownList ID="drpzy" runat="server" />
