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
招生单位代码 <asp:TextBox ID="txtdwdm" runat="server" />
招生单位名称 <asp:TextBox ID="txtdwmc" runat="server" />
报考院系 <asp:DropDownList ID="drpbkyx" runat="server" AutoPostBack="true" />
报考专业 <asp:DropDownList ID="drpbkzy" runat="server" AutoPostBack="true" />
研究方向 <asp:DropDownList ID="drpyjfx" runat="server" AutoPostBack="true" />
报考博导 <asp:DropDownList ID="drpds" runat="server" AutoPostBack="true" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" />
报考类别 <asp:DropDownList ID="drpbklb" runat="server" AutoPostBack="true" />
固定电话 <asp:TextBox ID="txtgddh" runat="server" />
移动电话 <asp:TextBox ID="txtyddh" runat="server" />
电子邮箱 <asp:TextBox ID="txtksdzyx" runat="server" />
考生通信地址 <asp:TextBox ID="txtkstxdz" runat="server" />
邮政编码 <asp:TextBox ID="txtkstxdzyzbm" runat="server" />
定向委培单位 <asp:TextBox ID="txtdxwpdw" runat="server" />
考试科目 <asp:DropDownList ID="drpkskm" runat="server" AutoPostBack="true" />
备用信息1 <asp:TextBox ID="txtbyxx" runat="server" />
备用信息2 <asp:TextBox ID="txtbyxx1" runat="server" />
备用信息3 <asp:TextBox ID="txtbyxx2" runat="server" />
备用信息4 <asp:TextBox ID="txtbyxx3" runat="server" />
<asp:Button ID="btnback" runat="server" Text="上一步" />
<table><tr id="HtmlWpdwszd" runat="server"></tr></table>
<table><tr id="HtmlWpdw" runat="server"></tr></table>
<asp:Label ID="lblbyxx" runat="server" />
<asp:Label ID="lblbyxx1" runat="server" />
<asp:Label ID="lblbyxx2" runat="server" />
<asp:Label ID="lblbyxx3" runat="server" />
<asp:Button ID="btn1" runat="server" Text="清除定向委培单位所在地" />
定向委培单位所在地代码 <asp:TextBox ID="txtdxwpdwszdm" runat="server" />
定向委培单位所在地 <asp:TextBox ID="txtdxwpdwszd" runat="server" />
专项计划 <asp:DropDownList ID="drpzxjh" runat="server" AutoPostBack="true" />
<table><tr id="HtmlWpdwdz" runat="server"></tr></table>
<asp:RequiredFieldValidator ID="RequiredFieldValidator16" runat="server" Visible="false" />
</form>
</body>
</html>
