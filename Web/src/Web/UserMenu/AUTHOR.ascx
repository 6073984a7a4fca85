<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.AUTHOR" %>
<span class="rights"><%= strRights %></span>
