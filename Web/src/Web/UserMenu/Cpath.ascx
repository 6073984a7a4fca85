<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.Cpath1" %>
<span class="rights"><%= strRights %></span>
