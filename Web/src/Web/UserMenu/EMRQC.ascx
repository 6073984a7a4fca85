<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.EMRQC" %>
<span class="rights"><%= strRights %></span>
