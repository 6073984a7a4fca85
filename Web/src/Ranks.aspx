<%@ Page Language="C#" AutoEventWireup="true" Inherits="Ranks" %>
<%@ Register Src="~/Top.ascx" TagName="Module_Top" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:Module_Top ID="Top1" runat="server" />
<div class="mmrank"><%= mmRank %></div>
<div class="offrank"><%= offRank %></div>
</form>
</body>
</html>
