<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.Cpath1" %>
