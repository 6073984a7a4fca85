<%@ Page Language="C#" AutoEventWireup="true" Inherits="DownPic" %>
