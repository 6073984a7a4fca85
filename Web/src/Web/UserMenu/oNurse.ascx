<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.oNURSE" %>
<span class="rights"><%= strRights %></span>
