<%@ Page Language="C#" AutoEventWireup="false" ClassName="UserManage_aspx" Inherits="CALDETEC.Web.SystemAdministrate.UserManage" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<asp:DataGrid ID="dgdUser" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nUserID" /><asp:ButtonColumn CommandName="Select" DataTextField="sName" /><asp:BoundColumn DataField="sUserCode" /></Columns></asp:DataGrid>
<asp:Label ID="lblnUserID" runat="server" />
<asp:TextBox ID="txtnUserID" style="display:none" runat="server" />
<asp:Label ID="lblsUserCode" runat="server" />
<asp:Label ID="lblsName" runat="server" />
用户编码 <asp:TextBox ID="txtsUserCode" runat="server" />
姓名 <asp:TextBox ID="txtsName" runat="server" />
<asp:Label ID="lblsPassword" runat="server" />
密码 <asp:TextBox ID="txtsPassword" runat="server" />
<asp:Label ID="lblsEMailAddress" runat="server" />
电子邮件 <asp:TextBox ID="txtsEMailAddress" runat="server" />
<asp:Label ID="lblsPosition" runat="server" />
职位 <asp:TextBox ID="txtsPosition" runat="server" />
<asp:Label ID="lblsDuty" runat="server" />
职务 <asp:TextBox ID="txtsDuty" runat="server" />
<asp:Label ID="lblnWorkGradeID" runat="server" />
<asp:Label ID="lblsCreateDate" runat="server" />
创建日期 <asp:TextBox ID="txtsCreateDate" runat="server" />
<asp:TextBox ID="txtStatus" style="display:none" runat="server" />
项目 <asp:DropDownList ID="ddlsProjectName" runat="server" />
公司 <asp:DropDownList ID="ddlsCompanyName" runat="server" AutoPostBack="true" />
<asp:Label ID="lblsProjectName" runat="server" />
<asp:Label ID="lblsCompanyName" runat="server" />
<asp:DataGrid ID="dgdCompany" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="CompanyID" /><asp:ButtonColumn CommandName="Select" DataTextField="CompanyName" /></Columns></asp:DataGrid>
显示全部 <asp:CheckBox ID="chkDisplayAll" runat="server" AutoPostBack="true" />
<asp:RequiredFieldValidator ID="rfvsUserCode" runat="server" ControlToValidate="txtsUserCode" />
<asp:RequiredFieldValidator ID="rfvsName" runat="server" ControlToValidate="txtsName" ErrorMessage="姓名不能为空！" />
<asp:RequiredFieldValidator ID="rfvsPassword" runat="server" ControlToValidate="txtsPassword" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
查询姓名 <asp:TextBox ID="txtName" runat="server" />
职级 <asp:DropDownList ID="ddlnWorkGrade" runat="server" />
</form>
</body>
</html>
