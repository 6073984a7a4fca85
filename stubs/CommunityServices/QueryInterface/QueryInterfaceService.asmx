<%@ WebService Language="C#" Class="Stubs.CommunityServices.QueryInterface" %>
