<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ScoreConversionPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register Src="~/Web/WebControl/SearchNd.ascx" TagName="SearchNd" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="查询" />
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
院系(2) <asp:DropDownList ID="drpyx11" runat="server" />
专业(2) <asp:DropDownList ID="drpzy11" runat="server" />
<asp:DataGrid ID="dgData11" runat="server" />
院系 <asp:DropDownList ID="drpyx1" runat="server" AutoPostBack="true" />
<asp:HyperLink ID="lnkExit1" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn HeaderText="专业代码"><ItemTemplate><asp:Label ID="lblzydm" runat="server" Text='<%# Eval("zydm") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="mc" HeaderText="专业名称" ReadOnly="true" />
<asp:TemplateColumn HeaderText="口语总分"><ItemTemplate><%# Eval("azf") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtkyzff1" runat="server" Text='<%# Eval("azf") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="口语系数"><ItemTemplate><%# Eval("axs") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtkyxss1" runat="server" Text='<%# Eval("axs") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="听力总分"><ItemTemplate><%# Eval("bzf") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txttlzff1" runat="server" Text='<%# Eval("bzf") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="听力系数"><ItemTemplate><%# Eval("bxs") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txttlxss1" runat="server" Text='<%# Eval("bxs") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="笔试总分"><ItemTemplate><%# Eval("czf") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtbszff1" runat="server" Text='<%# Eval("czf") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="笔试系数"><ItemTemplate><%# Eval("cxs") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtbsxss1" runat="server" Text='<%# Eval("cxs") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="面试总分"><ItemTemplate><%# Eval("dzf") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtmszff1" runat="server" Text='<%# Eval("dzf") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="面试系数"><ItemTemplate><%# Eval("dxs") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtmsxss1" runat="server" Text='<%# Eval("dxs") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="折算分数"><ItemTemplate><%# Eval("zsfs") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtzsfss1" runat="server" Text='<%# Eval("zsfs") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注"><ItemTemplate><%# Eval("bz") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtbzz1" runat="server" Text='<%# Eval("bz") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager ID="pager1" runat="server" />
<uc1:SearchNd ID="SearchNd2" runat="server" />
</form>
</body>
</html>
