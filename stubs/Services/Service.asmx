<%@ WebService Language="C#" Class="Stubs.Services.Service" %>
