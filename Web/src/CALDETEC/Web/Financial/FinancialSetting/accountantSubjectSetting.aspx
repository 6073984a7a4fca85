<%@ Page Language="C#" AutoEventWireup="false" ClassName="accountantSubjectSetting_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.AccountantSubjectSetting" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
是否统计 <asp:RadioButtonList ID="rbtIsTotal" runat="server"><asp:ListItem Selected="True" Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="Label3" runat="server" />
科目英文名 <asp:TextBox ID="txtSubjectENG" runat="server" />
<asp:Label ID="Label2" runat="server" />
科目名称 <asp:TextBox ID="txtSubjectName" runat="server" />
<asp:Label ID="Label1" runat="server" />
科目编码 <asp:TextBox ID="txtSubjectCode" runat="server" />
<asp:Label ID="lblBamkName" runat="server" />
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:TextBox ID="txtState" style="display:none" runat="server" />
<asp:DataGrid ID="dgdAccountantSubjectSet" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sSubjectCode" /><asp:BoundColumn DataField="sSubjectName" /><asp:BoundColumn DataField="sSubjectNameEng" /><asp:BoundColumn DataField="nStatisticStatus" /><asp:BoundColumn DataField="nSubjectID" /></Columns></asp:DataGrid>
账套 <asp:DropDownList ID="ddlAccountSet" runat="server" AutoPostBack="true" />
<asp:Label ID="lblCompany" runat="server" />
楼层 <asp:DropDownList ID="ddlFloor" runat="server" AutoPostBack="true" />
期数 <asp:DropDownList ID="ddlPeriodID" runat="server" AutoPostBack="true" />
区域 <asp:DropDownList ID="ddlAreaID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label6" runat="server" />
项目 <asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label9" runat="server" />
分配类型 <asp:DropDownList ID="ddlAllotTypeID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label7" runat="server" />
<div id="Div1" runat="server"></div>
<asp:RequiredFieldValidator ID="rfvSubjectCode" runat="server" ControlToValidate="txtSubjectCode" />
<asp:RequiredFieldValidator ID="rfvSubjectName" runat="server" ControlToValidate="txtSubjectName" />
<asp:RequiredFieldValidator ID="rfvAccountSet" runat="server" ControlToValidate="ddlAccountSet" />
<asp:Label ID="Label10" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:Label ID="Label5" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
