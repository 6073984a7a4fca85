<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.REGISTMenu" %>
按科室 <asp:RadioButton ID="RbtnDept" runat="server" />
科室 <asp:DropDownList ID="ddlDeptID" runat="server" />
<asp:HiddenField ID="HiddenDeptName" runat="server" />
