<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.PrintStatusPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="10">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" ReadOnly="true" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" ReadOnly="true" SortExpression="xm" />
<asp:BoundColumn DataField="zf" HeaderText="总分" SortExpression="zf" ReadOnly="true" />
<asp:BoundColumn DataField="dczt" HeaderText="调出" ReadOnly="true" SortExpression="dczt" />
<asp:BoundColumn DataField="tjdw" HeaderText="调入单位" ReadOnly="true" SortExpression="tjdw" />
<asp:BoundColumn DataField="bz" HeaderText="寄试卷" ReadOnly="true" SortExpression="bz" />
<asp:BoundColumn DataField="bz1" HeaderText="寄调剂表" ReadOnly="true" SortExpression="bz1" />
<asp:TemplateColumn HeaderText="试卷已打印"><ItemTemplate><asp:Label ID="lblsjdybj" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem,"sjdybj") %>' /><asp:DropDownList ID="drpbj" runat="server"><asp:ListItem Value="0" Text="否" /><asp:ListItem Value="1" Text="是" /></asp:DropDownList></ItemTemplate><EditItemTemplate><asp:Label ID="lblsjdybj" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem,"sjdybj") %>' /><asp:DropDownList ID="drpbj_edit" runat="server"><asp:ListItem Value="0" Text="否" /><asp:ListItem Value="1" Text="是" /></asp:DropDownList></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="调剂表已打印"><ItemTemplate><asp:Label ID="lbltjbdybj" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem,"tjbdybj") %>' /><asp:DropDownList ID="drpbj1" runat="server"><asp:ListItem Value="0" Text="否" /><asp:ListItem Value="1" Text="是" /></asp:DropDownList></ItemTemplate><EditItemTemplate><asp:Label ID="lbltjbdybj" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem,"tjbdybj") %>' /><asp:DropDownList ID="drpbj1_eidt" runat="server"><asp:ListItem Value="0" Text="否" /><asp:ListItem Value="1" Text="是" /></asp:DropDownList></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:Label ID="lblksbh" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem,"ksbh") %>' /><asp:Label ID="lblbz" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem,"bz") %>' /><asp:Label ID="lblbz1" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem,"bz1") %>' /><asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:Label ID="lblksbh" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem,"ksbh") %>' /><asp:Label ID="lblbz" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem,"bz") %>' /><asp:Label ID="lblbz1" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem,"bz1") %>' /><asp:LinkButton ID="lnkUpdate" runat="server" CommandName="Update" Text="更新" /> <asp:LinkButton ID="lnkCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="刷新" />
院系 <asp:DropDownList ID="drpCollege" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="drpMajor" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
已打印合格数 <asp:TextBox ID="txtPrintedPassFail" runat="server" />
已打印人数 <asp:TextBox ID="txtPrintedCount" runat="server" />
未打印合格数 <asp:TextBox ID="txtUnprintedPassFail" runat="server" />
未打印人数 <asp:TextBox ID="txtUnprintedCount" runat="server" />
总分 <asp:TextBox ID="txtTotalScore" runat="server" />
可用合格数 <asp:TextBox ID="txtAvailPassFail" runat="server" />
可用科目数 <asp:TextBox ID="txtAvailSubjects" runat="server" />
可用分数 <asp:TextBox ID="txtAvailScore" runat="server" />
可用人数 <asp:TextBox ID="txtAvailCount" runat="server" />
科目总数 <asp:TextBox ID="txtTotalSubjects" runat="server" />
备注合计 <asp:TextBox ID="txtRemarkTotal" runat="server" />
总人数 <asp:TextBox ID="txtTotalCount" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
合格总数 <asp:TextBox ID="txtTotalPassFail" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
考生编号或姓名 <asp:TextBox ID="txtExamineeSearch" runat="server" />
年度 <asp:DropDownList ID="drpYear" runat="server" AutoPostBack="true" />
<input type="image" id="Image1" runat="server" alt="查询" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="新增" />
<asp:HyperLink ID="cmdExit" runat="server" />
<asp:Button ID="btnConfirmScore" runat="server" Text="确定成绩" />
<asp:Button ID="btnCancelScore" runat="server" Text="取消成绩" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印列表" />
<asp:LinkButton ID="cmdPrintReceipt" runat="server" Text="打印回执" />
<asp:LinkButton ID="cmdPrintLabel8" runat="server" Text="打印标签(8个)" />
<asp:LinkButton ID="cmdPrintLabel3" runat="server" Text="打印标签(3个)" />
<asp:LinkButton ID="cmdPrintExamNotice" runat="server" Text="打印通知" />
<asp:LinkButton ID="cmdPrintScoreList" runat="server" Text="打印成绩单" />
打印内容 <asp:DropDownList ID="drpdyList" runat="server">
<asp:ListItem Value="1" Text="邮寄登记表" />
<asp:ListItem Value="2" Text="地址标签(每页8个)" />
<asp:ListItem Value="3" Text="地址标签(每页3个)" />
<asp:ListItem Value="4" Text="交接单" />
<asp:ListItem Value="5" Text="调剂外校统计表" />
<asp:ListItem Value="6" Text="寄送试卷考生及科目查找清单" />
</asp:DropDownList>
<asp:LinkButton ID="Linkbutton1" runat="server" Text="打印" />
<asp:LinkButton ID="btnSave" runat="server" Text="保存" />
试卷 <asp:RadioButton ID="rdoReceivedTime" runat="server" GroupName="dy" />
调剂表 <asp:RadioButton ID="rdoSummaryTable" runat="server" GroupName="dy" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:LinkButton ID="Linkbutton2" runat="server" Text="标记" />
</form>
</body>
</html>
