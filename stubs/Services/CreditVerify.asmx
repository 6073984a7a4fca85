<%@ WebService Language="C#" Class="Stubs.Services.CreditVerify" %>
