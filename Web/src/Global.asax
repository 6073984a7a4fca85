<%@ Application Language="C#" Inherits="web.Global" %>
