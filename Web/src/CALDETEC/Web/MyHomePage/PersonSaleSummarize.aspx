<%@ Page Language="C#" AutoEventWireup="false" ClassName="PersonSaleSummarize_aspx" Inherits="Web.MyHomePage.PersonSaleSummarize" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdSale" runat="server" />
开始日期 <asp:TextBox ID="txtInputStartDate" runat="server" />
<asp:LinkButton ID="LnkBtnToday" runat="server" Text="今天" />
<asp:LinkButton ID="LnkBtnWeek" runat="server" Text="本周" />
<asp:LinkButton ID="LnkBtnMonth" runat="server" Text="本月" />
<asp:LinkButton ID="LnkBtnQuarter" runat="server" Text="本季度" />
<asp:LinkButton ID="LnkBtnYear" runat="server" Text="本年" />
<asp:LinkButton ID="LnkBtnStartDate" runat="server" Text="日期范围" />
<asp:RangeValidator ID="rgvDate1" runat="server" ControlToValidate="txtInputStartDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="开始日期不是有效的日期！" />
<asp:ImageButton ID="ImgBtnOK" runat="server" AlternateText="确定" />
<asp:Panel ID="pnlStartDate" runat="server" />
</form>
</body>
</html>
