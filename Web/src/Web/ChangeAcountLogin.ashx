<%@ WebHandler Language="C#" Class="Web.ChangeAcountLogin" %>
