<%@ WebService Language="C#" Class="Stubs.Services.UserInfo" %>
