<%@ WebService Language="C#" Class="Stubs.Services.InfoService" %>
