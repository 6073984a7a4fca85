<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.ACCNT" %>
<span class="rights"><%= strRights %></span>
