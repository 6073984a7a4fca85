<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.SqlZx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
笔试总分 <asp:TextBox ID="txtbszf" runat="server" />
笔试系数 <asp:TextBox ID="txtbsxs" runat="server" />
面试总分 <asp:TextBox ID="txtmszf" runat="server" />
面试系数 <asp:TextBox ID="txtmsxs" runat="server" />
折算分数 <asp:TextBox ID="txtzsfs" runat="server" />
修改口语总分 <asp:TextBox ID="txtkyzff" runat="server" />
修改口语系数 <asp:TextBox ID="txtkyxss" runat="server" />
口语总分 <asp:TextBox ID="txtkyzf" runat="server" />
口语系数 <asp:TextBox ID="txtkyxs" runat="server" />
修改听力系数 <asp:TextBox ID="txttlxss" runat="server" />
修改备注 <asp:TextBox ID="txtbzz" runat="server" />
听力系数 <asp:TextBox ID="txttlxs" runat="server" />
备注 <asp:TextBox ID="txtbz" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="txttlzf" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:HyperLink ID="cmdExit" runat="server" />
<input type="image" id="Image1" runat="server" alt="查询" />
<asp:TextBox ID="TextBox1" style="display:none" runat="server" />
全选 <asp:CheckBox ID="chkSel" runat="server" />
<asp:ImageButton ID="btnqdfs" runat="server" AlternateText="执行" />
SQL语句 <asp:TextBox ID="txtsqlyj" runat="server" />
查询语句 <asp:TextBox ID="txtSqlCxyj" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<asp:Button ID="btnycgxk" runat="server" Text="隐藏执行框" />
<asp:Button ID="btnxsgxk" runat="server" Text="显示执行框" />
<table id="Table4" runat="server"></table>
<asp:Button ID="btnyccxk" runat="server" Text="隐藏查询框" />
<asp:Button ID="btnxscxk" runat="server" Text="显示查询框" />
<table><tr id="trcxk" runat="server"></tr></table>
<asp:Button ID="btn" runat="server" Text="解锁" />
验证码 <asp:TextBox ID="txtyzm" runat="server" />
<asp:Button ID="LockButton" runat="server" Text="加锁" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
