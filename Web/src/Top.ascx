<%@ Control Language="C#" AutoEventWireup="true" Inherits="Module_Top" %>
<div class="top"><%= userland %> <span class="users"><%= Users %></span></div>
<div class="hotkeys"><%= keywords %></div>
