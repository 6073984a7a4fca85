<%@ Page Language="C#" AutoEventWireup="true" Inherits="appqq_MMpk" %>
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
<form runat="server">
<div class="pk"><%= MMChallenge %><%= MMAgainst %></div>
<input type="hidden" id="tfid" runat="server" />
<asp:Button ID="btn_Next" runat="server" Text="下一组" OnClick="btn_Next_Click" />
<asp:Button ID="btn_Poll" runat="server" Text="投票" OnClick="btn_Poll_Click" style="display:none" />
</form>
</body>
</html>
