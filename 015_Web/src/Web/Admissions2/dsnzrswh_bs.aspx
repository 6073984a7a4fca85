<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.SupervisorQuotaPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="DropFaculty" runat="server" AutoPostBack="true" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DropDownList ID="DropMajor" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="BtnStatistics" runat="server" />
<asp:LinkButton ID="btnSave" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" />
<input type="image" id="Image3" runat="server" />
</form>
</body>
</html>
