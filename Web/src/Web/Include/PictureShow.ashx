<%@ WebHandler Language="C#" Class="Web.Include.PictureShow" %>
