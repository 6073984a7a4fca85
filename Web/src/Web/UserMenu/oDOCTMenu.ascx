<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.oDOCTMenu" %>
<span class="rights"><%= strRights %></span>
