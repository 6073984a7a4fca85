<%@ WebService Language="C#" Class="ZJServer.ZJService" %>
