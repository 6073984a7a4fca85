<%@ Page Language="C#" AutoEventWireup="true" Inherits="NewsPollGame" %>
