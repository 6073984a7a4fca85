<%@ Page Language="C#" AutoEventWireup="true" Inherits="RegActive" %>
<%@ Register Src="~/Top.ascx" TagName="Module_Top" TagPrefix="uc1" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form runat="server">
<uc1:Module_Top ID="Top1" runat="server" />
<p class="info"><%= info %></p>
<%= enter %>
</form>
</body>
</html>
