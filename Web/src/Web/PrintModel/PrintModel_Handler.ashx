<%@ WebHandler Language="C#" Class="Web.PrintModel.PrintModel_Handler" %>
