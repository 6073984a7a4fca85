<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.iBILL" %>
<span class="rights"><%= strRights %></span>
