<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportStep3_aspx" Inherits="CALDETEC.Web.StatisticReport.CustomerDefineReport.ReportStep3" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label1" runat="server" />
字段 <asp:ListBox ID="lbField" runat="server" AutoPostBack="true" />
<asp:Label ID="Label4" runat="server" />
<asp:Label ID="Label6" runat="server" />
条件 <asp:DropDownList ID="ddlStatement" runat="server"><asp:ListItem Value="=">等于</asp:ListItem><asp:ListItem Value="&lt;&gt;">不等于</asp:ListItem><asp:ListItem Value="&gt;">大于</asp:ListItem><asp:ListItem Value="&gt;=">大于等于</asp:ListItem><asp:ListItem Value="&lt;">小于</asp:ListItem><asp:ListItem Value="&lt;=">小于等于</asp:ListItem><asp:ListItem Value="like">包含</asp:ListItem></asp:DropDownList>
<asp:Label ID="Label7" runat="server" />
值 <asp:TextBox ID="tbValue" runat="server" />
<asp:ImageButton ID="btAdd" runat="server" AlternateText="添加" />
<asp:ImageButton ID="btRemove" runat="server" AlternateText="移除" />
条件列表 <asp:ListBox ID="lbStatement" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="Label14" runat="server" />
页高 <asp:TextBox ID="tbPageHeight" runat="server" />
<asp:Label ID="Label13" runat="server" />
页宽 <asp:TextBox ID="tbPageWidth" runat="server" />
<asp:Label ID="Label8" runat="server" />
<asp:Label ID="Label9" runat="server" />
上边距 <asp:TextBox ID="tbPageTop" runat="server" />
<asp:Label ID="Label10" runat="server" />
下边距 <asp:TextBox ID="tbPageBottom" runat="server" />
<asp:Label ID="Label11" runat="server" />
左边距 <asp:TextBox ID="tbPageLeft" runat="server" />
<asp:Label ID="Label12" runat="server" />
右边距 <asp:TextBox ID="tbPageRight" runat="server" />
<asp:Label ID="Label5" runat="server" />
表格行数 <asp:TextBox ID="tbTableLines" runat="server" />
<asp:ImageButton ID="btPrintView" runat="server" AlternateText="预览" />
<asp:TextBox ID="tbDataView" style="display:none" runat="server" />
<asp:ImageButton ID="btnPrior" runat="server" AlternateText="上一步" />
<asp:ImageButton ID="btNext" runat="server" AlternateText="下一步" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
</form>
</body>
</html>
