<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.CheckLogin" %>
