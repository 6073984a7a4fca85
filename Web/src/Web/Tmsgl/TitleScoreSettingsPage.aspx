<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.TitleScoreSettingsPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnClose" runat="server" AlternateText="关闭" />
校内平时综合成绩系数 <asp:TextBox ID="RegularScoreWeight" runat="server" />
校内基础测试成绩系数 <asp:TextBox ID="BasicTestWeight" runat="server" />
校内基础测试成绩满分 <asp:TextBox ID="BasicTestMaxMark" runat="server" />
校内复试成绩满分 <asp:TextBox ID="RetestMaxMark" runat="server" />
校外基础测试成绩系数 <asp:TextBox ID="OffsiteBasicTestWeight" runat="server" />
校外复试成绩系数 <asp:TextBox ID="OffsiteRetestWeight" runat="server" />
校外基础测试成绩满分 <asp:TextBox ID="OffsiteBasicTestMaxMark" runat="server" />
校内总成绩折算分数 <asp:TextBox ID="SchoolTotalScore" runat="server" />
校外总成绩折算分数 <asp:TextBox ID="OffsiteTotalScore" runat="server" />
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
校内平时综合成绩满分 <asp:TextBox ID="RegularScoreMaxMark" runat="server" />
校外复试成绩满分 <asp:TextBox ID="OffsiteRetestMaxMark" runat="server" />
校内复试成绩系数 <asp:TextBox ID="RetestWeight" runat="server" />
</form>
</body>
</html>
