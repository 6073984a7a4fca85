<%@ WebService Language="C#" Class="WebService" %>
