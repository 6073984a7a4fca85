<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.MATERLMenu" %>
<span class="rights"><%= strRights %></span>
