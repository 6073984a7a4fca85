<%@ Page Language="C#" AutoEventWireup="true" Inherits="QuestionResult" %>
<%@ Register Src="~/Top.ascx" TagName="Module_Top" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:Module_Top ID="Top1" runat="server" />
<asp:Repeater ID="rptView" runat="server"><ItemTemplate><p class="answer"><%# Eval("itemname") %> <%# Eval("answername") %>: <%# Eval("count") %></p></ItemTemplate></asp:Repeater>
<asp:Repeater ID="rptQuestion" runat="server"><ItemTemplate><p class="answerer"><%# Eval("sex") %> <%# Eval("age") %> <%# Eval("education") %> <%# Eval("salary") %>: <%# Eval("count") %></p></ItemTemplate></asp:Repeater>
<div class="info"><%= info %></div>
</form>
</body>
</html>
