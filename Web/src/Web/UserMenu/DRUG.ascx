<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.Drug" %>
<span class="rights"><%= strRights %></span>
