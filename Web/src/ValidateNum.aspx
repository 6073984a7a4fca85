<%@ Page Language="C#" AutoEventWireup="true" Inherits="ValidateNum" %>
