<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestScoreEntryPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="ksbh" SortExpression="ksbh" /><asp:BoundColumn DataField="xm" SortExpression="xm" /><asp:BoundColumn DataField="cscj" SortExpression="cscj" /><asp:BoundColumn DataField="fsbskm" /><asp:BoundColumn DataField="tlcj" SortExpression="tlcj" /><asp:TemplateColumn><ItemTemplate><asp:TextBox ID="txtkycj" runat="server" OnTextChanged="txtkycj_TextChanged" Text='<%# DataBinder.Eval(Container.DataItem, "kycj") %>' /></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn><ItemTemplate><asp:TextBox ID="txtmscj" runat="server" OnTextChanged="txtmscj_TextChanged" Text='<%# DataBinder.Eval(Container.DataItem, "mscj") %>' /></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn><ItemTemplate><asp:TextBox ID="txtbscj" runat="server" OnTextChanged="txtbscj_TextChanged" Text='<%# DataBinder.Eval(Container.DataItem, "bscj") %>' /></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn><ItemTemplate><asp:Label ID="lblfscj" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "fscj") %>' /></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn><ItemTemplate><asp:TextBox ID="txtfszhcj" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zhcj") %>' /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="tjbj" /><asp:TemplateColumn><ItemTemplate><asp:TextBox ID="txttlcj" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "tlcj") %>' /></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:Label ID="lblNum" runat="server" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
<asp:TextBox ID="WrittenMaxScoreBox" runat="server" />
<asp:TextBox ID="WrittenWeightBox" runat="server" />
<asp:TextBox ID="InterviewMaxScoreBox" runat="server" />
<asp:TextBox ID="InterviewWeightBox" runat="server" />
<asp:TextBox ID="ConversionRatioBox" runat="server" />
<asp:TextBox ID="ResearchMaxScoreBox" runat="server" />
<asp:TextBox ID="ResearchWeightAltBox" runat="server" />
<asp:TextBox ID="ResearchFullScoreBox" runat="server" />
<asp:TextBox ID="ResearchWeightBox" runat="server" />
<asp:TextBox ID="ListeningWeightAltBox" runat="server" />
<asp:TextBox ID="WrittenRemarkAltBox" runat="server" />
<asp:TextBox ID="ListeningWeightBox" runat="server" />
<asp:TextBox ID="WrittenRemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="ListeningMaxScoreBox" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:TextBox ID="TextBox1" runat="server" />
<asp:LinkButton ID="SubmitButton" runat="server" Text="提交" />
<asp:TextBox ID="Textbox2" runat="server" />
<asp:TextBox ID="Textbox3" runat="server" />
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
