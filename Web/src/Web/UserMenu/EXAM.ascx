<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.EXAM" %>
<span class="rights"><%= strRights %></span>
