<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.ExamRoomAssignmentPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblNum" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false"><Columns><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="ksbh" HeaderText="考生编号" /><asp:BoundColumn DataField="xm" HeaderText="姓名" /><asp:BoundColumn DataField="bkyxsmc" HeaderText="报考院系" /><asp:BoundColumn DataField="kch" HeaderText="考场号" /><asp:BoundColumn DataField="dydm" HeaderText="单元" /><asp:BoundColumn DataField="zwh" HeaderText="座位号" /><asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="分配" /></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:HyperLink ID="lnkExit" runat="server" />
备用文本 <asp:TextBox ID="txtAssignNo" runat="server" />
<asp:Button ID="btnDel1" runat="server" Text="删除" />
<asp:Button ID="btnDelXs1" runat="server" Text="删除学生" />
<asp:Button ID="btnAutoAssign" runat="server" Text="自动分配" />
<asp:Button ID="btnRemoveAssign" runat="server" Text="取消分配" />
<asp:DataGrid ID="roomGrid" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15"><Columns><asp:BoundColumn DataField="jsdm" HeaderText="教室代码" /><asp:BoundColumn DataField="dz" HeaderText="考场地址" /><asp:BoundColumn DataField="ksrl" HeaderText="考试容量" /><asp:BoundColumn DataField="yprs" HeaderText="已排人数" /><asp:BoundColumn DataField="kch" HeaderText="考场号" /><asp:TemplateColumn><ItemTemplate>选择教室 <asp:CheckBox ID="JSchkSel" runat="server" AutoPostBack="true" OnCheckedChanged="JSchkSel_CheckedChanged" /></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:Label ID="roomCountLabel" runat="server" />
未分配考场 <asp:RadioButton ID="rdowp" runat="server" GroupName="fpzt" AutoPostBack="true" />
已分配考场 <asp:RadioButton ID="rdoyp" runat="server" GroupName="fpzt" AutoPostBack="true" />
考场地址 <asp:TextBox ID="txtSearchRoom" runat="server" />
<asp:LinkButton ID="Linkbutton4" runat="server" Text="查询教室" />
<table id="tblRoomInfo" runat="server"></table>
全选 <asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" />
一单元未安排 <asp:CheckBox ID="chkUnit1" runat="server" AutoPostBack="true" />
二单元未安排 <asp:CheckBox ID="chkUnit2" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
结束编号 <asp:TextBox ID="txtExamNoEnd" runat="server" />
开始编号 <asp:TextBox ID="txtExamNoStart" runat="server" />
实践科目 <asp:CheckBox ID="chkPracticalCourse" runat="server" AutoPostBack="true" />
<asp:Label ID="lblAssignedSeatTotal" runat="server" />
<asp:Label ID="lblSeatsRemaining" runat="server" />
全部单元未安排 <asp:CheckBox ID="chkAllUnits" runat="server" AutoPostBack="true" />
三单元未安排 <asp:CheckBox ID="chkUnit3" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
