<%@ WebService Language="C#" Class="Stubs.Services.RegBbsService" %>
