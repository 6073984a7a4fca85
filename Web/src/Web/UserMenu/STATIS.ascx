<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.STATIS" %>
<span class="rights"><%= strRights %></span>
