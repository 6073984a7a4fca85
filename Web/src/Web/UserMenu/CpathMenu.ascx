<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.CpathMenu" %>
