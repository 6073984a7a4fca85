<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.oBill" %>
<span class="rights"><%= strRights %></span>
