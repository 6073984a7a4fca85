<%@ Page Language="C#" AutoEventWireup="false" ClassName="OpportunityGroup_aspx" Inherits="CALDETEC.Web.OpportunityManage.OpportunityGroup" %>
<html>
<head><title></title></head>
<body>
<form id="template" runat="server">
<asp:TextBox ID="TextBox1" style="display:none" runat="server" />
查询条件 <asp:RadioButtonList ID="rblSearchKey" runat="server" />
<asp:DataGrid ID="DataGrid2" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:Panel ID="Panel2" runat="server" />
<asp:DataGrid ID="DataGrid1" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
<asp:ImageButton ID="btnAppend" runat="server" AlternateText="新增" />
<asp:DataList ID="listGroup" runat="server"><ItemTemplate><img src='<%# DataBinder.Eval(Container.DataItem, "imageURL") %>' /><a href='<%# DataBinder.Eval(Container.DataItem, "URL") %>'><%# DataBinder.Eval(Container.DataItem, "TEXT") %></a> <%# DataBinder.Eval(Container.DataItem, "Des") %></ItemTemplate></asp:DataList>
<asp:LinkButton ID="lbtOpportunityPhaseManager" runat="server" Text="机会阶段管理" />
</form>
</body>
</html>
