<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.LAB" %>
<span class="rights"><%= strRights %></span>
