<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.PREPAY" %>
<span class="rights"><%= strRights %></span>
