<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestStandardPage2" %>
<%@ Register Src="~/Web/WebControl/SearchNd.ascx" TagName="SearchNd" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowPaging="true" PageSize="15">
<Columns>
<asp:TemplateColumn HeaderText="专业"><ItemTemplate><asp:Label ID="lblzydm" runat="server" Text='<%# Eval("zydm") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtzydm1" runat="server" Text='<%# Eval("zydm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtzydm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="专业描述"><ItemTemplate><%# Eval("zyms") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtzyms1" runat="server" Text='<%# Eval("zyms") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtzyms" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="政治"><ItemTemplate><%# Eval("zzcj") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtzzcj1" runat="server" Text='<%# Eval("zzcj") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtzzcj" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="外国语"><ItemTemplate><%# Eval("wgycj") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtwgycj1" runat="server" Text='<%# Eval("wgycj") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtwgycj" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="业务课一"><ItemTemplate><%# Eval("ywk1cj") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtywk1cj1" runat="server" Text='<%# Eval("ywk1cj") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtywk1cj" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="业务课二"><ItemTemplate><%# Eval("ywk2cj") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtywk2cj1" runat="server" Text='<%# Eval("ywk2cj") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtywk2cj" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="总分"><ItemTemplate><%# Eval("zf") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtzf1" runat="server" Text='<%# Eval("zf") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtzf" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate><FooterTemplate><asp:LinkButton ID="cmdAddRow" runat="server" CommandName="Update" Text="添加" /></FooterTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="查询" />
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
<asp:HyperLink ID="lnkExit" runat="server" />
划线类别 <asp:DropDownList ID="drphxlb" runat="server" AutoPostBack="true" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" AutoPostBack="true" />
<asp:TextBox ID="TextBox1" style="display:none" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<input type="image" id="Image4" runat="server" alt="保存标准" />
<asp:Label ID="lbl4" runat="server" />
单科可低分数 <asp:TextBox ID="txtdkj" runat="server" />
<asp:Label ID="lbl3" runat="server" />
<asp:Label ID="lbl2" runat="server" />
超出总分线分数 <asp:TextBox ID="txtzfc" runat="server" />
<asp:Label ID="lbl1" runat="server" />
扣分规则 <asp:CheckBox ID="chksel" runat="server" AutoPostBack="true" />
<uc1:SearchNd ID="SearchNd1" runat="server" />
</form>
</body>
</html>
