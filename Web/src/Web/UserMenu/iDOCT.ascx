<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.iDOCT" %>
<span class="rights"><%= strRights %></span>
