<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.SURGRY" %>
<span class="rights"><%= strRights %></span>
