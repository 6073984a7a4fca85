<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.TutorInfoPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn HeaderText="导师编号"><ItemTemplate><asp:Label ID="lbldsbh" runat="server" Text='<%# Eval("dsbh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="dsxm" HeaderText="导师姓名" />
<asp:BoundColumn DataField="dslb" HeaderText="导师类别" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
导师类别 <asp:DropDownList ID="TutorTypeDropDown" runat="server" />
导师编号或姓名 <asp:TextBox ID="SearchTextBox" runat="server" />
<asp:Button ID="FetchTutorsButton" runat="server" Text="获取导师" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
导入文件 <input type="file" id="upFile" runat="server" />
</form>
</body>
</html>
