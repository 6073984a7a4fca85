<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.MrCLAS" %>
<span class="rights"><%= strRights %></span>
