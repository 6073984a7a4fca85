<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameGift" %>
<html>
<head><title></title>
<script type="text/javascript">
function pick(t) { document.getElementById('txtType').value = t; document.getElementById('txtTotal').value = 1; }
</script>
</head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="rptGiftList" runat="server"><ItemTemplate><a href="#" onclick="pick(<%# Eval("gifttype") %>);"><img src="<%# Eval("GiftImg") %>" /><%# Eval("GiftName") %></a> </ItemTemplate></asp:Repeater>
<input type="text" id="txtType" runat="server" style="display:none" />
<input type="text" id="txtTotal" runat="server" style="display:none" />
金币 <asp:TextBox ID="txtCoin" runat="server" ReadOnly="true" />
<asp:Button ID="btnAdd" runat="server" Text="送礼" OnClick="btnAdd_Click" />
</form>
<div class="info"><%= info %></div>
</body>
</html>
