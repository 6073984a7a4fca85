<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.InstrmMenu" %>
<span class="rights"><%= strRights %></span>
