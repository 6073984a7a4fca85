<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.REGISTMenu" %>
<asp:RadioButton ID="RbtnDept" runat="server" />
<asp:DropDownList ID="ddlDeptID" runat="server" />
<asp:HiddenField ID="HiddenDeptName" runat="server" />
