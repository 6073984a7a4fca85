<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Login" %>
<%@ Register Src="~/Web/Controls/bottom1.ascx" TagName="bottom1" TagPrefix="uc1" %>
<%-- The shop's sign-in (code in Login.2.aspx.cs), where its pages send a customer (../Login.aspx?Return=...);
     the HIS desktop's sign-in (Login.aspx.cs) is seen at UserDesk/login.aspx, where zksignin hands it over. --%>
<html>
<head><title></title>
<script type="text/javascript" src="checkEmpty.js"></script>
</head>
<body>
<form id="Form1" runat="server">
用户名 <asp:TextBox ID="LoginName" runat="server" />
密码 <asp:TextBox ID="LoginPwd" runat="server" TextMode="Password" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="登录" />
<uc1:bottom1 ID="Bottom1" runat="server" />
</form>
</body>
</html>
