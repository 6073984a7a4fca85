<%@ WebService Language="C#" Class="Stubs.Services.UpdateScore" %>
