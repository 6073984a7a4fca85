<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Bswb.seljg" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
待选列表 <asp:ListBox ID="lstEmp" runat="server" />
已选列表 <asp:ListBox ID="lstSelEmp" runat="server" />
<asp:Button ID="cmdAdd" runat="server" Text="选择" />
<asp:Button ID="cmdDel" runat="server" Text="移除" />
<asp:Label ID="Label5" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:TextBox ID="txtempid" style="display:none" runat="server" />
<asp:TextBox ID="txttype" style="display:none" runat="server" />
<asp:TextBox ID="txtname" style="display:none" runat="server" />
行政区划 <asp:DropDownList ID="drpxzqh" runat="server" AutoPostBack="true" />
<asp:Label ID="lbltitle" runat="server" />
<asp:ImageButton ID="cmdCancel" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
