<%@ WebHandler Language="C#" Class="web.Code.ValidateCode" %>
