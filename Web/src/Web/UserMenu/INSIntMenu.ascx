<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.INSIntMenu" %>
<span class="rights"><%= strRights %></span>
