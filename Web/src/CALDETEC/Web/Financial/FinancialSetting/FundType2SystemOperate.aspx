<%@ Page Language="C#" AutoEventWireup="false" ClassName="FundType2SystemOperate_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.FundType2SystemOperate" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtState" style="display:none" runat="server" />
<asp:TextBox ID="txtID" style="display:none" runat="server" />
款项用途 <asp:DropDownList ID="ddlFundUsage" runat="server" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" />
<asp:DataGrid ID="dgdFundType" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nFundTypeID" /><asp:BoundColumn DataField="nSystemOperateID" /><asp:BoundColumn DataField="nCompanyID" /><asp:BoundColumn DataField="nID" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
系统操作 <asp:DropDownList ID="ddlSystemOperate" runat="server" DataValueField="nSystemOperateID" DataTextField="sSystemOperateName" />
<div id="Div1" runat="server"></div>
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
