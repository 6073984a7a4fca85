<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Bswb.bmxxedit2_xg" %>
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
<asp:DropDownList ID="drpbkyx" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpbkzy" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpyjfx" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpds" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpksfs" runat="server" />
<asp:DropDownList ID="drpbklb" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtgddh" runat="server" />
<asp:TextBox ID="txtyddh" runat="server" />
<asp:TextBox ID="txtksdzyx" runat="server" />
<asp:TextBox ID="txtkstxdz" runat="server" />
<asp:TextBox ID="txtkstxdzyzbm" runat="server" />
<asp:TextBox ID="txtdxwpdw" runat="server" />
<asp:DropDownList ID="drpkskm" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtbyxx" runat="server" />
<asp:TextBox ID="txtbyxx1" runat="server" />
<asp:TextBox ID="txtbyxx2" runat="server" />
<asp:TextBox ID="txtbyxx3" runat="server" />
<asp:Button ID="btnback" runat="server" Text="上一步" />
<table><tr id="HtmlWpdwszd" runat="server"></tr></table>
<table><tr id="HtmlWpdw" runat="server"></tr></table>
<asp:Label ID="lblbyxx" runat="server" />
<asp:Label ID="lblbyxx1" runat="server" />
<asp:Label ID="lblbyxx2" runat="server" />
<asp:Label ID="lblbyxx3" runat="server" />
<asp:Button ID="btn1" runat="server" Text="清除定向委培单位所在地" />
<asp:TextBox ID="txtdxwpdwszdm" runat="server" />
<asp:TextBox ID="txtdxwpdwszd" runat="server" />
<asp:DropDownList ID="drpzxjh" runat="server" AutoPostBack="true" />
<table><tr id="HtmlWpdwdz" runat="server"></tr></table>
<asp:RequiredFieldValidator ID="RequiredFieldValidator16" runat="server" Visible="false" />
</form>
</body>
</html>
