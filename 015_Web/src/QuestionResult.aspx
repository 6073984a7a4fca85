<%@ Page Language="C#" AutoEventWireup="true" Inherits="QuestionResult" %>
<%@ Register Src="~/Top.ascx" TagName="Module_Top" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:Module_Top ID="Top1" runat="server" />
<asp:Repeater ID="rptView" runat="server" />
<asp:Repeater ID="rptQuestion" runat="server" />
</form>
</body>
</html>
