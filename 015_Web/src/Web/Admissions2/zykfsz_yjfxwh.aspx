<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.ResearchDirectionPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<input type="image" id="Image2" runat="server" />
<asp:DropDownList ID="majorList" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="departmentList" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="Imagebutton1" runat="server" />
<input type="file" id="upFile" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<table><tr id="restrictedRow" runat="server"></tr></table>
<asp:LinkButton ID="submitButton" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" />
</form>
</body>
</html>
