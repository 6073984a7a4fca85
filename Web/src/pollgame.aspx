<%@ Page Language="C#" AutoEventWireup="true" Inherits="PollGame" %>
<%@ Register Src="~/Top2.ascx" TagName="Module_Top2" TagPrefix="uc1" %>
<html>
<head><title></title>
<script type="text/javascript">
// The pair's buttons: a vote posts the shown member's id (tfid) back with btn_Poll, the next pair comes with btn_Next.
function Poll() { document.getElementById('tfid').value = document.getElementById('Hidden1').value; document.getElementById('btn_Poll').click(); }
function Pollagainst() { document.getElementById('tfid').value = document.getElementById('Hidden2').value; document.getElementById('btn_Poll').click(); }
function Next() { document.getElementById('btn_Next').click(); }
</script>
</head>
<body>
<%= msg %>
<form id="form1" runat="server">
<uc1:Module_Top2 ID="Top1" runat="server" />
<div class="pk"><%= MMChallenge %><%= MMAgainst %></div>
<p class="percent"><%= chall %>% : <%= again %>%</p>
<input type="text" id="tfid" runat="server" style="display:none" />
<asp:Button ID="btn_Next" runat="server" Text="下一组" OnClick="btn_Next_Click" />
<asp:Button ID="btn_Poll" runat="server" Text="投票" OnClick="btn_Poll_Click" style="display:none" />
<asp:Repeater ID="rptFreshAlbum" runat="server"><ItemTemplate><p class="polled"><a href="GirlShow.aspx?fid=<%# Eval("fid") %>"><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("nickname"))) %></a> <%# Eval("countPoll") %></p></ItemTemplate></asp:Repeater>
<%= MMmore %>
</form>
</body>
</html>
