<%@ Page Language="C#" AutoEventWireup="false" ClassName="Role2User_aspx" Inherits="CALDETEC.Web.SystemAdministrate.Role2User" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<asp:ImageButton ID="ibtInsert" runat="server" AlternateText="添加" />
<asp:ImageButton ID="ibtDelete" runat="server" AlternateText="移除" />
<asp:Label ID="lblsCompanyName" runat="server" />
<asp:Label ID="lblsProjectName" runat="server" />
项目 <asp:DropDownList ID="ddlsProjectName" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgdRole" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nRoleID" /><asp:ButtonColumn CommandName="Select" DataTextField="sRoleName" /><asp:BoundColumn DataField="sRoleDescription" /></Columns></asp:DataGrid>
下拉列表1 <asp:DropDownList ID="DropDownList1" runat="server" />
<asp:Label ID="Label1" runat="server" />
下拉列表2 <asp:DropDownList ID="DropDownList2" runat="server" />
<asp:Label ID="Label2" runat="server" />
角色用户 <asp:ListBox ID="lstRole2User" runat="server" />
所有用户 <asp:ListBox ID="lstAllUser" runat="server" />
<asp:ImageButton ID="ibtClear" runat="server" AlternateText="全部移除" />
<asp:Image ID="imgInsert" runat="server" />
<asp:Image ID="imgDelete" runat="server" />
<asp:Image ID="imgClear" runat="server" />
公司 <asp:DropDownList ID="ddlsCompanyName" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
