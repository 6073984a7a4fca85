<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.oDISP" %>
<span class="rights"><%= strRights %></span>
