<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Bswb.DegreeTypePage" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
待选列表 <asp:ListBox ID="lstEmp" runat="server" DataTextField="dmmc" DataValueField="dm" />
已选列表 <asp:ListBox ID="lstSelEmp" runat="server" />
<asp:Button ID="cmdAdd" runat="server" Text="选择" />
<asp:Button ID="cmdDel" runat="server" Text="移除" />
<asp:Label ID="Label5" runat="server" />
<asp:Label ID="Label6" runat="server" />
<asp:TextBox ID="txtempid" style="display:none" runat="server" />
<asp:TextBox ID="txttype" style="display:none" runat="server" />
<asp:TextBox ID="txtname" style="display:none" runat="server" />
<asp:Label ID="lbltitle" runat="server" />
<asp:Label ID="lblmlmc" runat="server" />
类别 <asp:DropDownList ID="drplb" runat="server" AutoPostBack="true"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">博士</asp:ListItem><asp:ListItem Value="2">硕士</asp:ListItem><asp:ListItem Value="3">学士</asp:ListItem><asp:ListItem Value="4">无</asp:ListItem></asp:DropDownList>
<asp:ImageButton ID="cmdCancel" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
