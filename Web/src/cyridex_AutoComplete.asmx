<%@ WebService Language="C#" Class="cyridex_AutoComplete" %>
