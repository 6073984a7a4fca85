<%@ Page Language="C#" AutoEventWireup="false" ClassName="VerificationCreate_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.VerificationCreate" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
核算名称 <asp:TextBox ID="txtVerificationName" runat="server" />
<asp:Label ID="Label6" runat="server" />
核算编码 <asp:TextBox ID="txtVerificationCode" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:DataGrid ID="dgdHouse" runat="server" />
楼层 <asp:DropDownList ID="ddlFloor" runat="server" AutoPostBack="true" />
区域 <asp:DropDownList ID="ddlAreaID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label2" runat="server" />
项目 <asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
<asp:Label ID="lblCompany" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:TextBox ID="txtProduct" style="display:none" runat="server" />
<asp:ImageButton ID="igbBegin" runat="server" AlternateText="生成" />
<asp:ImageButton ID="igbCancel" runat="server" AlternateText="返回" />
<asp:RequiredFieldValidator ID="rfvCode" runat="server" ControlToValidate="txtVerificationCode" ErrorMessage="核算编码不能为空！" />
<asp:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtVerificationName" ErrorMessage="核算名称不能为空！" />
<asp:Label ID="Label9" runat="server" />
<asp:Label ID="Label10" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:ImageButton ID="ibtInsert" runat="server" CausesValidation="false" AlternateText="添加" />
<asp:ImageButton ID="ibtDelete" runat="server" CausesValidation="false" AlternateText="删除" />
<asp:ImageButton ID="ibtClear" runat="server" CausesValidation="false" AlternateText="全部删除" />
可选项 <asp:ListBox ID="lstAllSelect" runat="server" />
已选项 <asp:ListBox ID="lstSelected" runat="server" />
连接符 <asp:DropDownList ID="ddlLinkChar" runat="server"><asp:ListItem Value="-">-</asp:ListItem><asp:ListItem Value="_">_</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblFormulateValue" runat="server" />
<asp:Label ID="lblFormulateName" runat="server" />
<asp:Panel ID="pnlFormulate" runat="server" />
<asp:LinkButton ID="lbtUpdate" runat="server" Text="修改" CausesValidation="false" />
<asp:Label ID="Label4" runat="server" />
<asp:Label ID="lblFormulateNamePre" runat="server" />
<asp:Label ID="lblFormulateValuePre" runat="server" />
<asp:ImageButton ID="ibtSave" runat="server" CausesValidation="false" AlternateText="保存" />
<asp:ImageButton ID="ibtCancel" runat="server" CausesValidation="false" AlternateText="取消" />
<asp:Label ID="Label1" runat="server" />
</form>
</body>
</html>
