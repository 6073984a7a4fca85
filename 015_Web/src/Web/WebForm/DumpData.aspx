<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.WebForm.DumpData" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Literal ID="LScript" runat="server" />
<asp:Label ID="lblErr" runat="server" />
<input type="file" name="dataFile" />
<asp:Button ID="btnDump" runat="server" />
</form>
</body>
</html>
