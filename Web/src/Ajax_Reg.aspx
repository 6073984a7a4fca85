<%@ Page Language="C#" AutoEventWireup="true" Inherits="Ajax_Reg" %>
