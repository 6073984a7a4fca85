<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.iBILLMenu" %>
<span class="rights"><%= strRights %></span>
