<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.DrugPassMenu" %>
<span class="rights"><%= strRights %></span>
