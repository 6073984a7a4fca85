<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.WebControl.selKm" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
待选列表 <asp:ListBox ID="lstEmp" runat="server" />
已选列表 <asp:ListBox ID="lstSelEmp" runat="server" />
<asp:Button ID="cmdAdd" runat="server" Text="选择" />
<asp:Button ID="cmdDel" runat="server" Text="移除" />
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:Label ID="Label6" runat="server" />
类别 <asp:DropDownList ID="drpPosition" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdSeachEmp" runat="server" Text="查询" />
查询条件 <asp:TextBox ID="txtSeach" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:TextBox ID="txtempid" style="display:none" runat="server" />
<asp:TextBox ID="txttype" style="display:none" runat="server" />
<asp:TextBox ID="txtname" style="display:none" runat="server" />
<asp:ImageButton ID="cmdCancel" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
