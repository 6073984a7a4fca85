<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ExamineeTransferPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" ReadOnly="true" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" ReadOnly="true" SortExpression="xm" />
<asp:BoundColumn DataField="zzllcj" HeaderText="政治" ReadOnly="true" SortExpression="zzllcj" />
<asp:BoundColumn DataField="wgycj" HeaderText="外语" ReadOnly="true" SortExpression="wgycj" />
<asp:BoundColumn DataField="ywk1cj" HeaderText="业务课一" ReadOnly="true" SortExpression="ywk1cj" />
<asp:BoundColumn DataField="ywk2cj" HeaderText="业务课二" ReadOnly="true" SortExpression="ywk2cj" />
<asp:BoundColumn DataField="zf" HeaderText="总分" SortExpression="zf" ReadOnly="true" />
<asp:BoundColumn DataField="dczt" HeaderText="调出状态" ReadOnly="true" SortExpression="dczt" />
<asp:BoundColumn DataField="tjdw" HeaderText="调剂单位" ReadOnly="true" SortExpression="tjdw" />
<asp:BoundColumn DataField="bz" HeaderText="时间段" ReadOnly="true" SortExpression="bz" />
<asp:BoundColumn DataField="bz1" HeaderText="调剂记录" ReadOnly="true" SortExpression="bz1" />
</Columns>
</asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="刷新" />
<asp:Label ID="lblNum" runat="server" />
院系 <asp:DropDownList ID="collegeList" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="majorList" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="bsTotalScore" runat="server" />
笔试人数 <asp:TextBox ID="bsCount" runat="server" />
面试总分 <asp:TextBox ID="msTotalScore" runat="server" />
面试人数 <asp:TextBox ID="msCount" runat="server" />
折算总分 <asp:TextBox ID="zsTotalScore" runat="server" />
口语总分 <asp:TextBox ID="kyTotalScore" runat="server" />
口语人数 <asp:TextBox ID="kyCount" runat="server" />
口语平均分 <asp:TextBox ID="kyAverage" runat="server" />
口语考生数 <asp:TextBox ID="kyHeadcount" runat="server" />
听力人数 <asp:TextBox ID="tlCount" runat="server" />
备注 <asp:TextBox ID="bzScore" runat="server" />
听力考生数 <asp:TextBox ID="tlHeadcount" runat="server" />
备注合计 <asp:TextBox ID="bzTotal" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="tlTotalScore" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
考生编号或姓名 <asp:TextBox ID="examineeNoBox" runat="server" />
年度 <asp:DropDownList ID="yearList" runat="server" AutoPostBack="true" />
<input type="image" id="Image1" runat="server" alt="查询" />
全选 <input type="checkbox" id="SelAll" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="新增" />
<asp:HyperLink ID="cmdExit" runat="server" />
<asp:Button ID="confirmTransferButton" runat="server" Text="确定调剂" />
<asp:Button ID="cancelTransferButton" runat="server" Text="取消调剂" />
<asp:RadioButton ID="transferYesRadio" runat="server" AutoPostBack="true" GroupName="dczt" Text="已调出" />
<asp:RadioButton ID="transferNoRadio" runat="server" AutoPostBack="true" GroupName="dczt" Text="未调出" Checked="true" />
<asp:ImageButton ID="confirmExportButton" runat="server" AlternateText="确定调出" />
<asp:ImageButton ID="cancelExportButton" runat="server" AlternateText="取消调出" />
调剂单位 <asp:DropDownList ID="targetSchoolList" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
打印时间段 <asp:CheckBox ID="timeSlotCheck" runat="server" />
打印调剂记录 <asp:CheckBox ID="transferRecordCheck" runat="server" />
未录取 <asp:RadioButton ID="admittedRadio" runat="server" GroupName="tj" />
未复试 <asp:RadioButton ID="rdowfs" runat="server" GroupName="tj" />
未上国家线 <asp:RadioButton ID="nationalLineRadio" runat="server" GroupName="tj" />
<asp:LinkButton ID="printNoticeLink" runat="server" Text="打印通知" />
<asp:LinkButton ID="printReceipt8Link" runat="server" Text="打印标签(8个)" />
<asp:LinkButton ID="printReceipt3Link" runat="server" Text="打印标签(3个)" />
<asp:LinkButton ID="printAdmitLink" runat="server" Text="打印录取" />
<asp:LinkButton ID="printTimetableLink" runat="server" Text="打印日程" />
<asp:LinkButton ID="Linkbutton1" runat="server" Text="打印" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
