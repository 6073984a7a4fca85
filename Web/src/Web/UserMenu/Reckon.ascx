<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.RECKON" %>
<span class="rights"><%= strRights %></span>
