<%@ Page Language="C#" AutoEventWireup="true" Inherits="AjaxAlbum" %>
