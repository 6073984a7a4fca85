<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.ADMIT" %>
<span class="rights"><%= strRights %></span>
