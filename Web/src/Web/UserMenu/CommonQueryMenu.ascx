<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.CommonQueryMenu" %>
<span class="rights"><%= strRights %></span>
