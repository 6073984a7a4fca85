<%@ Page Language="C#" AutoEventWireup="false" ClassName="RoleManage_aspx" Inherits="CALDETEC.Web.SystemAdministrate.RoleManage" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:TextBox ID="txtStatus" style="display:none" runat="server" />
<asp:DataGrid ID="dgdRole" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nRoleID" /><asp:BoundColumn DataField="sRoleName" /><asp:BoundColumn DataField="sRoleDescription" /><asp:BoundColumn DataField="nProjectID" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
<asp:DataGrid ID="dgdCompany" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="CompanyID" /><asp:BoundColumn DataField="CompanyName" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:Label ID="lblsRoleName" runat="server" />
<asp:Label ID="lblsDefaultURL" runat="server" />
默认地址 <asp:TextBox ID="txtsDefaultURL" runat="server" />
<asp:Label ID="lblsRoleDescription" runat="server" />
角色描述 <asp:TextBox ID="txtsRoleDescription" runat="server" />
<asp:Label ID="lblsCompanyName" runat="server" />
公司 <asp:DropDownList ID="ddlsCompanyName" runat="server" AutoPostBack="true" />
<asp:Label ID="lblsProjectName" runat="server" />
项目 <asp:DropDownList ID="ddlsProjectName" runat="server" />
角色名称 <asp:TextBox ID="txtsRoleName" runat="server" />
<asp:TextBox ID="txtnRoleID" style="display:none" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Label ID="lblnSystemRole" runat="server" />
系统角色 <asp:DropDownList ID="ddlnSystemRole" runat="server" AutoPostBack="true" />
<asp:RequiredFieldValidator ID="rfvnSystemRole" runat="server" ControlToValidate="ddlnSystemRole" />
<asp:RequiredFieldValidator ID="rfvsRoleName" runat="server" ControlToValidate="txtsRoleName" />
显示全部 <asp:CheckBox ID="chkDisplayAll" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
