<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.PRICEMenu" %>
