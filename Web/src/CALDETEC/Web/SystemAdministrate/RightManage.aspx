<%@ Page Language="C#" AutoEventWireup="false" ClassName="RightManage_aspx" Inherits="CALDETEC.Web.SystemAdministrate.RightManage" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<asp:Label ID="lblsCompanyName" runat="server" />
公司 <asp:DropDownList ID="ddlsCompanyName" runat="server" AutoPostBack="true" />
<asp:Label ID="lblsProjectName" runat="server" />
项目 <asp:DropDownList ID="ddlsProjectName" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgdRole" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nRoleID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sRoleName" /><asp:BoundColumn DataField="sRoleDescription" /></Columns></asp:DataGrid>
<asp:Label ID="lblFrame" runat="server" />
<div id="treeModify" runat="server"></div>
<asp:Label ID="Label1" runat="server" />
<iewc:TreeView ID="treMenu" runat="server" />
</form>
</body>
</html>
