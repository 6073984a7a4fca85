<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.iNURSEMenu" %>
<span class="rights"><%= strRights %></span>
