<%@ Page Language="C#" AutoEventWireup="true" Inherits="Question" %>
<%@ Register Src="~/Top.ascx" TagName="Module_Top" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<uc1:Module_Top ID="Top1" runat="server" />
<input type="text" id="txtName" runat="server" />
<asp:DropDownList ID="ddlSex" runat="server" />
<asp:DropDownList ID="ddlAge" runat="server" />
<asp:DropDownList ID="ddlEdu" runat="server" />
<asp:DropDownList ID="ddlSalary" runat="server" />
<input type="text" id="txtTel" runat="server" />
<input type="text" id="txtAddress" runat="server" />
<textarea id="txtQC" runat="server"></textarea>
<asp:TextBox ID="txtChoose" runat="server" />
<asp:Button ID="btnRun" runat="server" OnClick="btnRun_Click" />
</form>
</body>
</html>
