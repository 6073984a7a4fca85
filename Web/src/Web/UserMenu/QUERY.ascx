<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.QUERY" %>
<span class="rights"><%= strRights %></span>
