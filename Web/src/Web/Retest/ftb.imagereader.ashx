<%@ WebHandler Language="C#" Class="Web.Retest.ftb_colorpicker" %>
