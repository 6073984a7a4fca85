<%@ Page Language="C#" AutoEventWireup="false" ClassName="SaleAnalyze_aspx" Inherits="CALDETEC.Web.SaleAnalysis.SaleAnalyze" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<div id="DivSaleData" runat="server"></div>
<asp:Label ID="lblProject" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="lblSaleData" runat="server" />
<div id="DivSaleCurve" runat="server"></div>
<asp:Label ID="lblCurve1Title" runat="server" />
<asp:Label ID="lblCurve2Title" runat="server" />
<asp:Label ID="lblCurve3Title" runat="server" />
<asp:Label ID="lblStatPoint" runat="server" />
统计点 <asp:DropDownList ID="ddlStatPoint" runat="server" AutoPostBack="true" />
<asp:Image ID="ibtSaleCurve1" runat="server" />
<asp:Image ID="ibtSaleCurve2" runat="server" />
<asp:Image ID="ibtSaleCurve3" runat="server" />
<asp:LinkButton ID="lbtSlaeList1" runat="server" Text="近六个月销售" />
<asp:DataGrid ID="dgdSaleList" runat="server" />
<div id="DivSaleList" runat="server"></div>
<asp:Label ID="lblSaleList" runat="server" />
<asp:Panel ID="pnlSaleList" runat="server" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:DataGrid ID="dgdSaleAnalyze" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nYearMonth" ReadOnly="true" /><asp:EditCommandColumn EditText="编辑" UpdateText="保存" CancelText="取消" /><asp:BoundColumn DataField="nProjectID" ReadOnly="true" Visible="false" /><asp:TemplateColumn><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "nSaleCount") %></ItemTemplate><EditItemTemplate> 销售套数 <asp:TextBox ID="txtSaleCount" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "nSaleCount") %>' /></EditItemTemplate></asp:TemplateColumn><asp:TemplateColumn><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dlSaleArea") %></ItemTemplate><EditItemTemplate> 销售面积 <asp:TextBox ID="txtSaleArea" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dlSaleArea") %>' /></EditItemTemplate></asp:TemplateColumn><asp:TemplateColumn><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dlSaleAmount") %></ItemTemplate><EditItemTemplate> 销售金额 <asp:TextBox ID="txtSaleAmount" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dlSaleAmount") %>' /></EditItemTemplate></asp:TemplateColumn><asp:TemplateColumn><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dlForecastReturn") %></ItemTemplate><EditItemTemplate> 预测回款 <asp:TextBox ID="txtForecastReturn" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dlForecastReturn") %>' /></EditItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="dlForecastReturnTotal" ReadOnly="true" Visible="false" /><asp:BoundColumn DataField="nUserID" ReadOnly="true" Visible="false" /><asp:TemplateColumn Visible="false" /><asp:BoundColumn DataField="nSFID" ReadOnly="true" Visible="false" /><asp:TemplateColumn Visible="false" /><asp:TemplateColumn Visible="false" /><asp:TemplateColumn Visible="false" /></Columns></asp:DataGrid>
<asp:LinkButton ID="lbtSlaeList2" runat="server" Text="前六个月销售" />
</form>
</body>
</html>
