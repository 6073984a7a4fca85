<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.oDOCT" %>
<span class="rights"><%= strRights %></span>
