<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Bswb.bmxxedit3" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblmsg" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="下一步" />
<asp:ValidationSummary ID="valSum" runat="server" />
<table id="tab2" runat="server"></table>
<table id="tab1" runat="server"></table>
<asp:TextBox ID="txtdwdm" runat="server" />
<asp:TextBox ID="txtdwmc" runat="server" />
<asp:DropDownList ID="drpbkyx" runat="server" />
<asp:DropDownList ID="drpbkzy" runat="server" />
<asp:DropDownList ID="drpyjfx" runat="server" />
<asp:DropDownList ID="drpds" runat="server" />
<asp:DropDownList ID="drpksfs" runat="server" />
<asp:DropDownList ID="drpbklb" runat="server" />
<asp:DropDownList ID="drpzxjh" runat="server" />
<asp:TextBox ID="txtgddh" runat="server" />
<asp:TextBox ID="txtyddh" runat="server" />
<asp:TextBox ID="txtksdzyx" runat="server" />
<asp:TextBox ID="txtdxwpdwszd" runat="server" />
<asp:TextBox ID="txtdxwpdwszdm" runat="server" />
<asp:TextBox ID="txtkstxdz" runat="server" />
<asp:TextBox ID="txtkstxdzyzbm" runat="server" />
<asp:TextBox ID="txtdxwpdw" runat="server" />
<asp:DropDownList ID="drpkskm" runat="server" />
<asp:TextBox ID="txtbyxx" runat="server" />
<asp:TextBox ID="txtbyxx1" runat="server" />
<asp:TextBox ID="txtbyxx2" runat="server" />
<asp:TextBox ID="txtbyxx3" runat="server" />
<asp:Button ID="btnback" runat="server" Text="上一步" />
<table><tr id="HtmlWpdwszd" runat="server"></tr></table>
<table><tr id="HtmlWpdw" runat="server"></tr></table>
<asp:Button ID="btn1" runat="server" Text="清除定向委培单位所在地" />
<asp:Label ID="lblbyxx" runat="server" />
<asp:Label ID="lblbyxx1" runat="server" />
<asp:Label ID="lblbyxx2" runat="server" />
<asp:Label ID="lblbyxx3" runat="server" />
<asp:TextBox ID="txtmcsj0" runat="server" />
<asp:TextBox ID="txtxmjb0" runat="server" />
<asp:TextBox ID="txtxmjf0" runat="server" />
<asp:TextBox ID="txtwcqk0" runat="server" />
<asp:TextBox ID="txtmcsj1" runat="server" />
<asp:TextBox ID="txtxmjb1" runat="server" />
<asp:TextBox ID="txtxmjf1" runat="server" />
<asp:TextBox ID="txtwcqk1" runat="server" />
<asp:TextBox ID="txtmcsj2" runat="server" />
<asp:TextBox ID="txtxmjb2" runat="server" />
<asp:TextBox ID="txtxmjf2" runat="server" />
<asp:TextBox ID="txtwcqk2" runat="server" />
<asp:TextBox ID="txtmcsj3" runat="server" />
<asp:TextBox ID="txtxmjb3" runat="server" />
<asp:TextBox ID="txtxmjf3" runat="server" />
<asp:TextBox ID="txtwcqk3" runat="server" />
<asp:TextBox ID="txtmcsj4" runat="server" />
<asp:TextBox ID="txtxmjb4" runat="server" />
<asp:TextBox ID="txtxmjf4" runat="server" />
<asp:TextBox ID="txtwcqk4" runat="server" />
<asp:TextBox ID="txtmchsj0" runat="server" />
<asp:TextBox ID="txtjbjf0" runat="server" />
<asp:TextBox ID="txtbrpx0" runat="server" />
<asp:TextBox ID="txtwcdqk0" runat="server" />
<asp:TextBox ID="txtmchsj1" runat="server" />
<asp:TextBox ID="txtjbjf1" runat="server" />
<asp:TextBox ID="txtbrpx1" runat="server" />
<asp:TextBox ID="txtwcdqk1" runat="server" />
<asp:TextBox ID="txtmchsj2" runat="server" />
<asp:TextBox ID="txtjbjf2" runat="server" />
<asp:TextBox ID="txtbrpx2" runat="server" />
<asp:TextBox ID="txtwcdqk2" runat="server" />
<asp:TextBox ID="txtmchsj3" runat="server" />
<asp:TextBox ID="txtjbjf3" runat="server" />
<asp:TextBox ID="txtbrpx3" runat="server" />
<asp:TextBox ID="txtwcdqk3" runat="server" />
<asp:TextBox ID="txtmchsj4" runat="server" />
<asp:TextBox ID="txtjbjf4" runat="server" />
<asp:TextBox ID="txtbrpx4" runat="server" />
<asp:TextBox ID="txtwcdqk4" runat="server" />
<asp:TextBox ID="txthjmcsj0" runat="server" />
<asp:TextBox ID="txthjjb0" runat="server" />
<asp:TextBox ID="txtbrdpx0" runat="server" />
<asp:TextBox ID="txthjmcsj1" runat="server" />
<asp:TextBox ID="txthjjb1" runat="server" />
<asp:TextBox ID="txtbrdpx1" runat="server" />
<asp:TextBox ID="txthjmcsj2" runat="server" />
<asp:TextBox ID="txthjjb2" runat="server" />
<asp:TextBox ID="txtbrdpx2" runat="server" />
<asp:TextBox ID="txthjmcsj3" runat="server" />
<asp:TextBox ID="txthjjb3" runat="server" />
<asp:TextBox ID="txtbrdpx3" runat="server" />
<asp:TextBox ID="txthjmcsj4" runat="server" />
<asp:TextBox ID="txthjjb4" runat="server" />
<asp:TextBox ID="txtbrdpx4" runat="server" />
<table id="Htmlzcxm" runat="server"></table>
<table id="Htmlcjxm" runat="server"></table>
<table id="Htmlshjl" runat="server"></table>
</form>
</body>
</html>
