<%@ Page Language="C#" AutoEventWireup="true" Inherits="AjaxUser" %>
