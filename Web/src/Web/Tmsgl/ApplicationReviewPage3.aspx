<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.ApplicationReviewPage3" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="15">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="id" ReadOnly="true" Visible="false" />
<asp:BoundColumn DataField="sqbh" HeaderText="申请编号" SortExpression="sqbh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="sqyx" HeaderText="申请院系" SortExpression="sqyx" />
<asp:BoundColumn DataField="tjyx" HeaderText="调剂院系" SortExpression="tjyx" />
<asp:BoundColumn DataField="sqzy" HeaderText="申请专业" SortExpression="sqzy" />
<asp:BoundColumn DataField="tjzy" HeaderText="调剂专业" SortExpression="tjzy" />
<asp:BoundColumn DataField="status" HeaderText="审核状态" SortExpression="status" />
</Columns>
</asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="查询" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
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
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
年度 <asp:DropDownList ID="drpnd" runat="server" />
<asp:RadioButton ID="rdo1" runat="server" />
<asp:RadioButton ID="rdo2" runat="server" />
推免生 <asp:CheckBox ID="chksftms" runat="server" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" />
未审核 <asp:RadioButton ID="rdows" runat="server" />
已审核 <asp:RadioButton ID="rdoys" runat="server" />
申请编号或姓名 <asp:TextBox ID="txtksbh" runat="server" />
<input type="image" id="Image5" runat="server" alt="撤消" />
<input type="image" id="Image4" runat="server" alt="审核不合格" />
申请状态 <asp:DropDownList ID="drpsqzt" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="0">招办等待考生书面申请材料</asp:ListItem><asp:ListItem Value="1">申请信息招办审核合格递交院系审核</asp:ListItem><asp:ListItem Value="-1">申请信息招办审核不合格谢谢申请</asp:ListItem><asp:ListItem Value="2">己被院系拟面试等待招办确认</asp:ListItem><asp:ListItem Value="-2">申请信息院系审核不合格退回招办</asp:ListItem><asp:ListItem Value="3">招办己确认面试资格</asp:ListItem><asp:ListItem Value="-3">申请信息院系审核不合格条件不符合谢谢申请</asp:ListItem><asp:ListItem Value="4">己被院系拟录取等待招办确认</asp:ListItem><asp:ListItem Value="-4">面试不合格退回招办</asp:ListItem><asp:ListItem Value="5">招办确认拟录取</asp:ListItem><asp:ListItem Value="-5">条件不符合谢谢申请</asp:ListItem></asp:DropDownList>
考生来源 <asp:DropDownList ID="drpksly" runat="server"><asp:ListItem Value="2">全部</asp:ListItem><asp:ListItem Value="1">本校</asp:ListItem><asp:ListItem Value="0">外校</asp:ListItem></asp:DropDownList>
出生日期 <igtxt:WebDateTimeEdit ID="txtcsrq" runat="server" />
</form>
</body>
</html>
