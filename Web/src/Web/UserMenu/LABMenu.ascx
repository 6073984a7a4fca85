<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.LABMenu" %>
<span class="rights"><%= strRights %></span>
