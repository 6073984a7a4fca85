<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionReplyPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<input type="image" id="Image1" runat="server" alt="回复" />
院系回复 <asp:TextBox ID="CollegeReplyTextBox" runat="server" />
已审核 <asp:RadioButton ID="YesRadio" runat="server" AutoPostBack="true" />
未审核 <asp:RadioButton ID="NoRadio" runat="server" AutoPostBack="true" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
