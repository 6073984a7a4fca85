<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.EXAMMenu" %>
<span class="rights"><%= strRights %></span>
