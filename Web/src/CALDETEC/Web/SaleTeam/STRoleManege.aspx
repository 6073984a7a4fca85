<%@ Page Language="C#" AutoEventWireup="false" ClassName="STRoleManege_aspx" Inherits="CALDETEC.Web.SaleTeam.STRoleManege" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtClear" runat="server" AlternateText="全部移除" />
<asp:ImageButton ID="ibtDelete" runat="server" AlternateText="移除" />
<asp:ImageButton ID="ibtInsert" runat="server" AlternateText="添加" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:DataGrid ID="Datagrid1" runat="server" />
<asp:DataGrid ID="dgdC2O" runat="server" />
<asp:DataGrid ID="dgdSalesCmd" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nUserID" /><asp:BoundColumn DataField="sUserCode" /><asp:BoundColumn DataField="sName" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:ListBox ID="ListBox2" style="display:none" runat="server" />
所有用户 <asp:ListBox ID="listAllUser" DataTextField="sName" DataValueField="nUserID" SelectionMode="Multiple" runat="server" />
下级用户 <asp:ListBox ID="listLowerUser" DataTextField="sName" DataValueField="nUserID" SelectionMode="Multiple" runat="server" />
</form>
</body>
</html>
