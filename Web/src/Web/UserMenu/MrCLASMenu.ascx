<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.MrCLASMenu" %>
<span class="rights"><%= strRights %></span>
