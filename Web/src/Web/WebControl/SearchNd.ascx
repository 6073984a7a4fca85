<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web.WebControl.SearchNd" %>
年度 <asp:DropDownList ID="drpnd" runat="server" />
