<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerAnalysisQuerySetting_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerAnalysisQuerySetting" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdAnalysisGroup" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerAnalysisGroupID" /><asp:BoundColumn DataField="nType" /><asp:BoundColumn DataField="sAnalysisGroupName" /><asp:BoundColumn DataField="sDescription" /><asp:BoundColumn DataField="nOrder" /></Columns></asp:DataGrid>
创建日期 <asp:TextBox ID="txtCreateDate" runat="server" />
描述 <asp:TextBox ID="txtDescription" runat="server" />
顺序 <asp:TextBox ID="txtOrder" runat="server" />
系统分组 <asp:DropDownList ID="ddlSystemGroup" runat="server" AutoPostBack="true" DataValueField="nCustomerAnalysisKindID" DataTextField="sKindName" />
<asp:ImageButton ID="ibtnLeft" runat="server" AlternateText="左移" />
<asp:ImageButton ID="ibtnLeftAll" runat="server" AlternateText="全部左移" />
<asp:ImageButton ID="ibtnRightAll" runat="server" AlternateText="全部右移" />
<asp:ImageButton ID="ibtnRight" runat="server" AlternateText="右移" />
可选项目 <asp:ListBox ID="lstSelect" DataTextField="FieldCHNName" DataValueField="SystemAnalysisItemID" runat="server" />
<asp:DataGrid ID="dgdSelected" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="SystemAnalysisItemID" /><asp:BoundColumn DataField="FieldCHNName" /><asp:TemplateColumn><ItemTemplate>条件 <asp:DropDownList ID="ddl" runat="server"><asp:ListItem Value="=" Text="=" /><asp:ListItem Value="<>" Text="<>" /><asp:ListItem Value=">" Text=">" /><asp:ListItem Value="<" Text="<" /><asp:ListItem Value=">=" Text=">=" /><asp:ListItem Value="<=" Text="<=" /><asp:ListItem Value="like" Text="like" /></asp:DropDownList></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="MatchingCondition" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
是否显示 <asp:CheckBox ID="chkDisplayFlag" runat="server" AutoPostBack="true" />
分析组名称 <asp:TextBox ID="txtAnalysisGroupName" runat="server" />
<table id="tabHidden" runat="server"></table>
<asp:Panel ID="pnlAnalysisGroup" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<div id="Div1" runat="server"></div>
<asp:HyperLink ID="hlkQuery" runat="server" Text="查询" />
</form>
</body>
</html>
