<%@ Page Language="C#" AutoEventWireup="true" Inherits="DownPicView" %>
