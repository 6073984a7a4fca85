<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.INSInt" %>
<span class="rights"><%= strRights %></span>
