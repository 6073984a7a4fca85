<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.SubjectRosterPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
开始科目代码 <asp:TextBox ID="txtkmdm1" runat="server" />
结束科目代码 <asp:TextBox ID="txtkmdm2" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
