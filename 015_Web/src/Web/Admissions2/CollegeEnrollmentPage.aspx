<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.CollegeEnrollmentPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgData" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:TextBox ID="txtzsfzr" runat="server" />
<asp:TextBox ID="txtnzsrs" runat="server" />
<asp:TextBox ID="txtyjsms" runat="server" />
<asp:TextBox ID="txtlxfs" runat="server" />
<input type="image" id="btnexit" runat="server" />
<input type="image" id="btsave" runat="server" />
<asp:TextBox ID="txtxdjhrs" runat="server" />
<asp:TextBox ID="txtyjzgbrs" runat="server" />
<asp:TextBox ID="txtyzbm" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" Visible="false" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:TextBox ID="txtnzjhnrs" runat="server" />
<asp:TextBox ID="txttxdz" runat="server" />
<asp:TextBox ID="txtbz" runat="server" />
<asp:TextBox ID="txtnfsrs" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" />
<asp:Label ID="lblSum" runat="server" />
<asp:TextBox ID="TextBox1" runat="server" />
<input type="image" id="Image2" runat="server" />
</form>
</body>
</html>
