<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.DrugMenu" %>
<span class="rights"><%= strRights %></span>
