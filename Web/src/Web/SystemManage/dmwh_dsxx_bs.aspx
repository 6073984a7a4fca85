<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.dmwh_dsxx_bs" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn HeaderText="导师编号"><ItemTemplate><asp:Label ID="lbldsbh" runat="server" Text='<%# Eval("dsbh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="dsxm" HeaderText="导师姓名" />
<asp:TemplateColumn HeaderText="招生专业"><ItemTemplate><asp:DropDownList ID="drpcszy" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="导师属性"><ItemTemplate><asp:DropDownList ID="drpdssx" runat="server"><asp:ListItem Value="1">博士生导师</asp:ListItem><asp:ListItem Value="2">兼职博士生导师</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="zydm" Visible="false" />
<asp:BoundColumn DataField="dssx" Visible="false" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
导师编号或姓名 <asp:TextBox ID="txtdsbhxm" runat="server" />
<asp:Button ID="btnhqds" runat="server" Text="获取导师" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
导入文件 <input type="file" id="upFile" runat="server" />
招生专业 <asp:DropDownList ID="drpcszy" runat="server" />
专业 <asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
</form>
</body>
</html>
