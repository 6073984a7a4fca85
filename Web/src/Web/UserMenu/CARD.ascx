<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.CARD" %>
<span class="rights"><%= strRights %></span>
