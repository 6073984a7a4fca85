<%@ Control Language="C#" AutoEventWireup="false" Inherits="Web.WebControl.PageTitle" %>
