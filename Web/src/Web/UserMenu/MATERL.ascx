<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.MATERL" %>
<span class="rights"><%= strRights %></span>
