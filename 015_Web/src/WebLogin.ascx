<%@ Control Language="C#" AutoEventWireup="true" Inherits="Module_WebLogin" %>
