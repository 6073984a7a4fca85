<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomDesignReportOpenModal_aspx" Inherits="CALDETEC.Web.CustomDesignReportOpenModal" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label4" runat="server" />
组件 <asp:TextBox ID="tbComponet" runat="server" />
字段名 <asp:TextBox ID="tbField" runat="server" />
排序 <asp:TextBox ID="tbOrderList" runat="server" />
格式 <asp:TextBox ID="tbFormat" runat="server" />
<asp:TextBox ID="tbObjectID" style="display:none" runat="server" />
统计字段 <asp:TextBox ID="tbFieldStatistic" runat="server" />
自定义条件 <asp:TextBox ID="tbCustomCondition" runat="server" />
字段列表 <asp:ListBox ID="lbField" runat="server" AutoPostBack="true" />
<asp:Label ID="Label6" runat="server" />
条件 <asp:DropDownList ID="ddlStatement" runat="server" />
<asp:Label ID="Label7" runat="server" />
值 <asp:TextBox ID="tbValue" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
条件列表 <asp:ListBox ID="lbStatement" runat="server" />
报表模板 <asp:DropDownList ID="ddlDesignReportModal" runat="server" AutoPostBack="true" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="Label14" runat="server" />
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
<asp:ImageButton ID="ImageButton3" runat="server" AlternateText="新增" />
<asp:ImageButton ID="btNext" runat="server" AlternateText="下一步" />
<asp:ImageButton ID="btOutToExcel" runat="server" AlternateText="导出" />
<asp:ImageButton ID="btPrintView" runat="server" AlternateText="预览" />
<asp:ImageButton ID="btAdd" runat="server" AlternateText="添加" />
<asp:ImageButton ID="btRemove" runat="server" AlternateText="移除" />
页高 <asp:TextBox ID="tbPageHeight" runat="server" />
</form>
</body>
</html>
