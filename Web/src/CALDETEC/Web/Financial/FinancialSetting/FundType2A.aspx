<%@ Page Language="C#" AutoEventWireup="false" ClassName="FundType2A_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.FundType2A" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:TextBox ID="txtState" style="display:none" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="lblBamkName" runat="server" />
<asp:Label ID="Label2" runat="server" />
款项类型 <asp:DropDownList ID="ddlFundType" runat="server" />
结算状态 <asp:RadioButtonList ID="rbtIsBanlace" runat="server"><asp:ListItem Selected="True" Value="0">结算前</asp:ListItem><asp:ListItem Value="1">结算后</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblCompany" runat="server" />
<asp:DataGrid ID="dgdFundType2AccSubjectSet" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="nFundTypeID" /><asp:BoundColumn DataField="nSubjectID" /><asp:BoundColumn DataField="nisBalance" /><asp:BoundColumn DataField="nFundType2AccSubjectID" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtAllotID" style="display:none" runat="server" />
会计科目 <asp:DropDownList ID="ddlAccSubject" runat="server" />
<div id="Div1" runat="server"></div>
<asp:RequiredFieldValidator ID="rfvFundName" runat="server" ControlToValidate="ddlFundType" ErrorMessage="请选择款项类型！" />
<asp:RequiredFieldValidator ID="rfvSubjectID" runat="server" ControlToValidate="ddlAccSubject" ErrorMessage="请选择会计科目！" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
楼层 <asp:DropDownList ID="ddlFloor" runat="server" AutoPostBack="true" />
期数 <asp:DropDownList ID="ddlPeriodID" runat="server" AutoPostBack="true" />
区域 <asp:DropDownList ID="ddlAreaID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label3" runat="server" />
项目 <asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label9" runat="server" />
分配类型 <asp:DropDownList ID="ddlAllotTypeID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label7" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
