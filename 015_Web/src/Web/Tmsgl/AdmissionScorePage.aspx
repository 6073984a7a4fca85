<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.AdmissionScorePage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="sqbh" ReadOnly="true" />
<asp:BoundColumn DataField="bkxh" ReadOnly="true" />
<asp:BoundColumn DataField="xm" ReadOnly="true" />
<asp:BoundColumn DataField="byyx" ReadOnly="true" />
<asp:BoundColumn DataField="sqyx" ReadOnly="true" />
<asp:BoundColumn DataField="mszy" ReadOnly="true" />
<asp:TemplateColumn><ItemTemplate><asp:TextBox ID="txtjccscj" runat="server" AutoPostBack="true" OnTextChanged="txtjccscj_TextChanged" Text='<%# DataBinder.Eval(Container.DataItem,"jccscj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:TextBox ID="txtbkzhcj" runat="server" AutoPostBack="true" OnTextChanged="txtbkzhcj_TextChanged" Text='<%# DataBinder.Eval(Container.DataItem,"bkzhcj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:TextBox ID="txtfscj" runat="server" AutoPostBack="true" OnTextChanged="txtfscj_TextChanged" Text='<%# DataBinder.Eval(Container.DataItem,"fscj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:Label ID="lblzcj" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"zcj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="tjbj" ReadOnly="true" />
</Columns>
</asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:Label ID="lblNum" runat="server" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
<asp:TextBox ID="BsWeightBox" runat="server" />
<asp:TextBox ID="BsCoefficientBox" runat="server" />
<asp:TextBox ID="MsWeightBox" runat="server" />
<asp:TextBox ID="MsCoefficientBox" runat="server" />
<asp:TextBox ID="TotalScoreBox" runat="server" />
<asp:TextBox ID="ResearchWeightBox" runat="server" />
<asp:TextBox ID="ResearchCoefficientBox" runat="server" />
<asp:TextBox ID="ResearchScoreBox" runat="server" />
<asp:TextBox ID="ResearchFactorBox" runat="server" />
<asp:TextBox ID="TotalCoefficientBox" runat="server" />
<asp:TextBox ID="SpareWeightBox" runat="server" />
<asp:TextBox ID="TotalFactorBox" runat="server" />
<asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="TotalWeightBox" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:TextBox ID="TextBox1" runat="server" />
<asp:TextBox ID="Textbox2" runat="server" />
<asp:TextBox ID="Textbox3" runat="server" />
<asp:RadioButton ID="rdowx" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="OwnSchoolRadio" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
