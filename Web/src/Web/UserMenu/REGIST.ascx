<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.REGIST" %>
<span class="rights"><%= strRights %></span>
