<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomDesignPerview_aspx" Inherits="CALDETEC.Web.CustomDesignPerview" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label12" runat="server" />
<asp:Panel ID="plTop" runat="server" />
<asp:Panel ID="plBottom" runat="server" />
<asp:Panel ID="plLeft" runat="server" />
<asp:Panel ID="plRight" runat="server" />
<asp:Panel ID="plHead" runat="server" />
<asp:Panel ID="plDetail" runat="server" />
<asp:Panel ID="plFooter" runat="server" />
当前页 <asp:TextBox ID="tbCurrentPageNo" runat="server" />
<asp:TextBox ID="tbMaxPageNo" style="display:none" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
总页数 <asp:TextBox ID="txtTotalPage" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="打印" />
<asp:ImageButton ID="ImageButton4" runat="server" AlternateText="下一页" />
<asp:ImageButton ID="ImageButton5" runat="server" AlternateText="末页" />
<asp:ImageButton ID="ImageButton6" runat="server" AlternateText="导出" />
<asp:ImageButton ID="ImageButton2" runat="server" AlternateText="首页" />
<asp:ImageButton ID="ImageButton3" runat="server" AlternateText="上一页" />
<asp:Label ID="lblPageNo" runat="server" />
</form>
</body>
</html>
