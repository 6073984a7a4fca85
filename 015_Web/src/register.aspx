<%@ Page Language="C#" AutoEventWireup="true" Inherits="register" %>
<html>
<head><title></title></head>
<body>
<form id="frmReg" runat="server">
<asp:DropDownList ID="ddlProvince" runat="server" />
<input type="text" id="username" runat="server" />
<input type="text" id="usernick" runat="server" />
<input type="radio" id="radiobutton1" runat="server" />
<input type="radio" id="radiobutton0" runat="server" />
<select id="year" runat="server"></select>
<select id="month" runat="server"></select>
<select id="day" runat="server"></select>
<input type="text" id="email" runat="server" />
<input type="text" id="txtchecknum" runat="server" />
<asp:Image ID="Image1" runat="server" />
</form>
</body>
</html>
