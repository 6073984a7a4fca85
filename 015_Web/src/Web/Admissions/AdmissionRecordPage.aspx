<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionRecordPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
数据文件 <input type="file" id="upFile" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
年度 <asp:DropDownList ID="drpnd" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="drpzy" runat="server" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" />
考生编号 <asp:TextBox ID="txtksbh" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
导入年度 <asp:DropDownList ID="drpnd1" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
