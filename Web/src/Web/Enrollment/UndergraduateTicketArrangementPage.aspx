<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.UndergraduateTicketArrangementPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Label ID="lblNum" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoPostBack="true" />
<asp:HyperLink ID="lnkExit" runat="server" />
流水号 <asp:TextBox ID="SerialNumberTextBox" runat="server" />
<input type="image" id="Image2" runat="server" alt="查询" />
<asp:Button ID="btnDel1" runat="server" Text="删除" />
<asp:Button ID="btnDelXs1" runat="server" Text="删除学生" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
<asp:Label ID="Label2" runat="server" />
全部 <asp:RadioButton ID="AllRadio" runat="server" AutoPostBack="true" />
未编号 <asp:RadioButton ID="rdowp" runat="server" AutoPostBack="true" />
<input type="image" id="AutoArrangeImage" runat="server" alt="自动编排" />
<webdiyer:AspNetPager ID="pager" runat="server" />
导入文件 <input type="file" id="upFile" runat="server" />
<asp:ImageButton ID="Imagebutton3" runat="server" AlternateText="导入" />
</form>
</body>
</html>
