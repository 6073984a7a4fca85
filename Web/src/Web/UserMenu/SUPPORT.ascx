<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.SUPPORT" %>
<span class="rights"><%= strRights %></span>
