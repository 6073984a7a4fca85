<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.Instrm" %>
<span class="rights"><%= strRights %></span>
