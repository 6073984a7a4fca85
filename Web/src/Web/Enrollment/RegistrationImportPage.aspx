<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.RegistrationImportPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn SortExpression="sqbh1"><HeaderTemplate><asp:LinkButton ID="SortBysqbh1" runat="server" CommandName="Sort" CommandArgument="sqbh1" Text="申请编号" /></HeaderTemplate><ItemTemplate><%# Eval("sqbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xm"><HeaderTemplate><asp:LinkButton ID="SortByxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xb"><HeaderTemplate><asp:LinkButton ID="SortByxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ksly"><HeaderTemplate><asp:LinkButton ID="SortByksly" runat="server" CommandName="Sort" CommandArgument="ksly" Text="考生来源" /></HeaderTemplate><ItemTemplate><%# Eval("ksly") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bkyx"><HeaderTemplate><asp:LinkButton ID="SortBybkyx" runat="server" CommandName="Sort" CommandArgument="bkyx" Text="报考院系" /></HeaderTemplate><ItemTemplate><%# Eval("bkyx") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bkzy"><HeaderTemplate><asp:LinkButton ID="SortBybkzy" runat="server" CommandName="Sort" CommandArgument="bkzy" Text="报考专业" /></HeaderTemplate><ItemTemplate><%# Eval("bkzy") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bklb"><HeaderTemplate><asp:LinkButton ID="SortBybklb" runat="server" CommandName="Sort" CommandArgument="bklb" Text="报考类别" /></HeaderTemplate><ItemTemplate><%# Eval("bklb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ds"><HeaderTemplate><asp:LinkButton ID="SortByds" runat="server" CommandName="Sort" CommandArgument="ds" Text="导师" /></HeaderTemplate><ItemTemplate><%# Eval("ds") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ksfs"><HeaderTemplate><asp:LinkButton ID="SortByksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试费用 <asp:TextBox ID="BsFeeText" runat="server" />
笔试人数 <asp:TextBox ID="BsCountText" runat="server" />
面试费用 <asp:TextBox ID="MsFeeText" runat="server" />
面试人数 <asp:TextBox ID="MsCountText" runat="server" />
总费用 <asp:TextBox ID="TotalFeeText" runat="server" />
口语费用 <asp:TextBox ID="KyFeeText" runat="server" />
口语人数 <asp:TextBox ID="KyCountText" runat="server" />
口语缴费 <asp:TextBox ID="KyPayText" runat="server" />
口语考生 <asp:TextBox ID="KyStudentText" runat="server" />
听力人数 <asp:TextBox ID="TlCountText" runat="server" />
备注合计 <asp:TextBox ID="BzTotalText" runat="server" />
听力考生 <asp:TextBox ID="TlStudentText" runat="server" />
备注 <asp:TextBox ID="BzText" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力费用 <asp:TextBox ID="TlFeeText" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:RadioButton ID="FirstOption" runat="server" />
<asp:RadioButton ID="SecondOption" runat="server" />
确认 <asp:CheckBox ID="ConfirmCheckBox" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
<asp:RadioButton ID="Radiobutton1" runat="server" />
<asp:RadioButton ID="Radiobutton2" runat="server" />
<asp:RadioButton ID="Radiobutton3" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="转入报名库" />
出生日期 <igtxt:WebDateTimeEdit ID="BirthDateEdit" runat="server" />
<asp:Label ID="ImportCountLabel" runat="server" />
<asp:ImageButton ID="Imagebutton2" runat="server" AlternateText="导出" />
<asp:ImageButton ID="Imagebutton3" runat="server" AlternateText="导入" />
导入文件 <input type="file" id="upFile" runat="server" />
</form>
</body>
</html>
