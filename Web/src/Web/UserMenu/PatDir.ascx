<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.PatDir" %>
<span class="rights"><%= strRights %></span>
