<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.SupervisorQuotaPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
院系 <asp:DropDownList ID="DropFaculty" runat="server" AutoPostBack="true" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true">
<Columns>
<asp:BoundColumn DataField="dsbh" HeaderText="导师编号" SortExpression="dsbh" ReadOnly="true" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师姓名" SortExpression="dsxm" ReadOnly="true" />
<asp:BoundColumn DataField="dssx" HeaderText="导师属性" ReadOnly="true" />
<asp:BoundColumn DataField="zydm" HeaderText="专业代码" SortExpression="zydm" ReadOnly="true" />
<asp:BoundColumn DataField="zjlx" HeaderText="证件类型" ReadOnly="true" />
<asp:BoundColumn DataField="zjhm" HeaderText="证件号码" ReadOnly="true" />
<asp:TemplateColumn HeaderText="拟招人数"><ItemTemplate><asp:TextBox ID="txtnzsrs" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zsrs") %>' /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
专业 <asp:DropDownList ID="DropMajor" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="BtnStatistics" runat="server" Text="统计" />
<asp:LinkButton ID="btnSave" runat="server" Text="保存" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<input type="image" id="Image3" runat="server" alt="查询" />
</form>
</body>
</html>
