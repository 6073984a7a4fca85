<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomDesignReportStep1_aspx" Inherits="CALDETEC.Web.CustomDesignReportStep1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
可选字段 <asp:ListBox ID="ltSource" runat="server" AutoPostBack="true" />
已选字段 <asp:ListBox ID="ltTarget" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="Label4" runat="server" />
数据视图 <asp:DropDownList ID="ddlDataView" runat="server" AutoPostBack="true" />
<asp:Label ID="Label6" runat="server" />
<asp:ImageButton ID="ImageButton1" runat="server" AlternateText="打开" />
<asp:ImageButton ID="btOut" runat="server" AlternateText="添加" />
<asp:ImageButton ID="btAllout" runat="server" AlternateText="全部添加" />
<asp:ImageButton ID="btIn" runat="server" AlternateText="移除" />
<asp:ImageButton ID="btInAll" runat="server" AlternateText="全部移除" />
<asp:ImageButton ID="btNext" runat="server" AlternateText="下一步" />
<asp:ImageButton ID="btUpItem" runat="server" AlternateText="上移" />
<asp:ImageButton ID="btDownItem" runat="server" AlternateText="下移" />
</form>
</body>
</html>
