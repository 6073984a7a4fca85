<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web.WebControl.SearchNd" %>
<asp:DropDownList ID="drpnd" runat="server" />
