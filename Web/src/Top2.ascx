<%@ Control Language="C#" AutoEventWireup="true" Inherits="Module_Top2" %>
<div class="top"><%= userland %></div>
