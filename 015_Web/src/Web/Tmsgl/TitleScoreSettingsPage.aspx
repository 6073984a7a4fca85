<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.TitleScoreSettingsPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnClose" runat="server" AlternateText="关闭" />
<asp:TextBox ID="RegularScoreWeight" runat="server" />
<asp:TextBox ID="BasicTestWeight" runat="server" />
<asp:TextBox ID="BasicTestMaxMark" runat="server" />
<asp:TextBox ID="RetestMaxMark" runat="server" />
<asp:TextBox ID="OffsiteBasicTestWeight" runat="server" />
<asp:TextBox ID="OffsiteRetestWeight" runat="server" />
<asp:TextBox ID="OffsiteBasicTestMaxMark" runat="server" />
<asp:TextBox ID="SchoolTotalScore" runat="server" />
<asp:TextBox ID="OffsiteTotalScore" runat="server" />
<asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
<asp:TextBox ID="RegularScoreMaxMark" runat="server" />
<asp:TextBox ID="OffsiteRetestMaxMark" runat="server" />
<asp:TextBox ID="RetestWeight" runat="server" />
</form>
</body>
</html>
