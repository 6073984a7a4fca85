<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.ReferenceBookPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="FacultyDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="MajorDropDown" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:LinkButton ID="btnSave" runat="server" />
<asp:LinkButton ID="SubmitButton" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" />
<input type="image" id="Image3" runat="server" />
</form>
</body>
</html>
