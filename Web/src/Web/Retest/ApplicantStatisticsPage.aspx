<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ApplicantStatisticsPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="10"><PagerStyle Visible="false" /><Columns><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" /><asp:BoundColumn DataField="ybkdw" HeaderText="原报考单位" SortExpression="ybkdw" /><asp:BoundColumn DataField="bklb" HeaderText="报考类别" SortExpression="bklb" /><asp:BoundColumn DataField="xsmc" HeaderText="院系" SortExpression="xsmc" /><asp:BoundColumn DataField="zymc" HeaderText="专业" SortExpression="zymc" /><asp:BoundColumn DataField="tjyx" HeaderText="调剂院系" SortExpression="tjyx" /><asp:BoundColumn DataField="tjzy" HeaderText="调剂专业" SortExpression="tjzy" /><asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" /><asp:BoundColumn DataField="ksly" HeaderText="考生来源" SortExpression="ksly" /></Columns></asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="刷新" />
<asp:Label ID="lblNum" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
本科总数 <asp:TextBox ID="BachelorTotalBox" runat="server" />
本科人数 <asp:TextBox ID="BachelorCountBox" runat="server" />
免试总数 <asp:TextBox ID="ExemptTotalBox" runat="server" />
免试人数 <asp:TextBox ID="ExemptCountBox" runat="server" />
录取方式 <asp:TextBox ID="AdmissionMethodBox" runat="server" />
考试合格总数 <asp:TextBox ID="ExamTotalPassBox" runat="server" />
考试合格人数 <asp:TextBox ID="ExamPassCountBox" runat="server" />
考试总数 <asp:TextBox ID="ExamTotalBox" runat="server" />
考试人数 <asp:TextBox ID="ExamCountBox" runat="server" />
调剂合格人数 <asp:TextBox ID="AdjustPassCountBox" runat="server" />
备用总数 <asp:TextBox ID="BackupTotalBox" runat="server" />
调剂人数 <asp:TextBox ID="AdjustCountBox" runat="server" />
备注 <asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
调剂总数 <asp:TextBox ID="AdjustTotalBox" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
考生编号或姓名 <asp:TextBox ID="ExamNumberBox" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<input type="image" id="Image1" runat="server" alt="查询" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="新增" />
<asp:HyperLink ID="cmdExit" runat="server" />
<asp:Button ID="ConfirmButton" runat="server" Text="确定" />
<asp:Button ID="CancelButton" runat="server" Text="取消" />
审核 <asp:RadioButton ID="ReviewedOptionRadio" runat="server" GroupName="lb" AutoPostBack="true" />
校外调出 <asp:RadioButton ID="DegreeOptionRadio" runat="server" GroupName="lb" AutoPostBack="true" />
校内调出 <asp:RadioButton ID="AnnualOptionRadio" runat="server" GroupName="lb" AutoPostBack="true" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
