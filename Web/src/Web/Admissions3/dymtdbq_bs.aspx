<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.SubjectSearchPage" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
开始日期 <igtxt:WebDateTimeEdit ID="txtksrq" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
开始科目代码 <asp:TextBox ID="txtkmdm1" runat="server" />
结束科目代码 <asp:TextBox ID="txtkmdm2" runat="server" />
</form>
</body>
</html>
