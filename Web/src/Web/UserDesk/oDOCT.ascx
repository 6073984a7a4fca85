<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserDesk.oDOCT" %>
