<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomDesignReportOpenModal_aspx" Inherits="CALDETEC.Web.CustomDesignReportOpenModal" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:TextBox ID="tbComponet" runat="server" />
<asp:TextBox ID="tbField" runat="server" />
<asp:TextBox ID="tbOrderList" runat="server" />
<asp:TextBox ID="tbFormat" runat="server" />
<asp:TextBox ID="tbObjectID" runat="server" />
<asp:TextBox ID="tbFieldStatistic" runat="server" />
<asp:TextBox ID="tbCustomCondition" runat="server" />
<asp:ListBox ID="lbField" runat="server" AutoPostBack="true" />
<asp:Label ID="Label6" runat="server" />
<asp:DropDownList ID="ddlStatement" runat="server" />
<asp:Label ID="Label7" runat="server" />
<asp:TextBox ID="tbValue" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
<asp:ListBox ID="lbStatement" runat="server" />
<asp:DropDownList ID="ddlDesignReportModal" runat="server" AutoPostBack="true" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="Label14" runat="server" />
<asp:Label ID="Label13" runat="server" />
<asp:TextBox ID="tbPageWidth" runat="server" />
<asp:Label ID="Label8" runat="server" />
<asp:Label ID="Label9" runat="server" />
<asp:TextBox ID="tbPageTop" runat="server" />
<asp:Label ID="Label10" runat="server" />
<asp:TextBox ID="tbPageBottom" runat="server" />
<asp:Label ID="Label11" runat="server" />
<asp:TextBox ID="tbPageLeft" runat="server" />
<asp:Label ID="Label12" runat="server" />
<asp:TextBox ID="tbPageRight" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:TextBox ID="tbTableLines" runat="server" />
<asp:ImageButton ID="ImageButton3" runat="server" AlternateText="新增" />
<asp:ImageButton ID="btNext" runat="server" AlternateText="下一步" />
<asp:ImageButton ID="btOutToExcel" runat="server" AlternateText="导出" />
<asp:ImageButton ID="btPrintView" runat="server" AlternateText="预览" />
<asp:ImageButton ID="btAdd" runat="server" AlternateText="添加" />
<asp:ImageButton ID="btRemove" runat="server" AlternateText="移除" />
<asp:TextBox ID="tbPageHeight" runat="server" />
</form>
</body>
</html>
