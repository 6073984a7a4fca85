<%@ WebService Language="C#" Class="Stubs.Services.SayHello" %>
