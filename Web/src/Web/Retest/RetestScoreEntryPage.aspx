<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestScoreEntryPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="ksbh" SortExpression="ksbh" /><asp:BoundColumn DataField="xm" SortExpression="xm" /><asp:BoundColumn DataField="cscj" SortExpression="cscj" /><asp:BoundColumn DataField="fsbskm" SortExpression="fsbskm" /><asp:BoundColumn DataField="tlcj" SortExpression="tlcj" /><asp:TemplateColumn><ItemTemplate>口语成绩 <asp:TextBox ID="txtkycj" runat="server" OnTextChanged="txtkycj_TextChanged" Text='<%# DataBinder.Eval(Container.DataItem, "kycj") %>' /></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn><ItemTemplate>面试成绩 <asp:TextBox ID="txtmscj" runat="server" OnTextChanged="txtmscj_TextChanged" Text='<%# DataBinder.Eval(Container.DataItem, "mscj") %>' /></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn><ItemTemplate>笔试成绩 <asp:TextBox ID="txtbscj" runat="server" OnTextChanged="txtbscj_TextChanged" Text='<%# DataBinder.Eval(Container.DataItem, "bscj") %>' /></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn><ItemTemplate><asp:Label ID="lblfscj" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "fscj") %>' /></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn><ItemTemplate>复试综合成绩 <asp:TextBox ID="txtfszhcj" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zhcj") %>' /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="tjbj" SortExpression="tjbj" /><asp:TemplateColumn><ItemTemplate>听力成绩 <asp:TextBox ID="txttlcj" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "tlcj") %>' /></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:Label ID="lblNum" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试满分 <asp:TextBox ID="WrittenMaxScoreBox" runat="server" />
笔试权重 <asp:TextBox ID="WrittenWeightBox" runat="server" />
面试满分 <asp:TextBox ID="InterviewMaxScoreBox" runat="server" />
面试权重 <asp:TextBox ID="InterviewWeightBox" runat="server" />
折算比例 <asp:TextBox ID="ConversionRatioBox" runat="server" />
科研最高分 <asp:TextBox ID="ResearchMaxScoreBox" runat="server" />
科研权重(2) <asp:TextBox ID="ResearchWeightAltBox" runat="server" />
科研满分 <asp:TextBox ID="ResearchFullScoreBox" runat="server" />
科研权重 <asp:TextBox ID="ResearchWeightBox" runat="server" />
听力权重(2) <asp:TextBox ID="ListeningWeightAltBox" runat="server" />
笔试备注(2) <asp:TextBox ID="WrittenRemarkAltBox" runat="server" />
听力权重 <asp:TextBox ID="ListeningWeightBox" runat="server" />
笔试备注 <asp:TextBox ID="WrittenRemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力满分 <asp:TextBox ID="ListeningMaxScoreBox" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:TextBox ID="TextBox1" style="display:none" runat="server" />
<asp:LinkButton ID="SubmitButton" runat="server" Text="提交" />
<asp:TextBox ID="Textbox2" style="display:none" runat="server" />
<asp:TextBox ID="Textbox3" style="display:none" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
