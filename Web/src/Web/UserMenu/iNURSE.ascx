<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.iNURSE" %>
<span class="rights"><%= strRights %></span>
