<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestStandardPage2" %>
<%@ Register Src="~/Web/WebControl/SearchNd.ascx" TagName="SearchNd" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server"><Columns><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /></Columns></asp:DataGrid>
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
