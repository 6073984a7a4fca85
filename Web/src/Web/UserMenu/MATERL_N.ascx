<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.MATERL_N" %>
<span class="rights"><%= strRights %></span>
