<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.PRICE" %>
<span class="rights"><%= strRights %></span>
