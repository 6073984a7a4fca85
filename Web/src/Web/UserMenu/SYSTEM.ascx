<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.SYSTEM" %>
<span class="rights"><%= strRights %></span>
