<%@ Page Language="C#" AutoEventWireup="false" ClassName="GroupRPTStatic_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.GroupRPTStatic" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
报表类型 <asp:DropDownList ID="ddlRptType" runat="server"><asp:ListItem Value="1">日报</asp:ListItem><asp:ListItem Value="2">周报</asp:ListItem><asp:ListItem Value="3">月报</asp:ListItem><asp:ListItem Value="4">年报</asp:ListItem></asp:DropDownList>
<asp:Label ID="Label2" runat="server" />
销售状态 <asp:DropDownList ID="ddlSaleState" runat="server"><asp:ListItem Value="3">临定</asp:ListItem><asp:ListItem Value="4">足定</asp:ListItem><asp:ListItem Value="7">签约</asp:ListItem></asp:DropDownList>
<asp:Label ID="Label24" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lblRptName" runat="server" />
<asp:Label ID="lblGroupName" runat="server" />
组名 <asp:TextBox ID="txtGroupName" runat="server" />
统计开始日期 <asp:TextBox ID="txtdtBeginDate1" runat="server" />
统计结束日期 <asp:TextBox ID="txtEndDate1" runat="server" />
<asp:Label ID="lblStaticsDate" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="btnPage1" runat="server" AlternateText="第一栏" />
<asp:Panel ID="PanPage11" runat="server" />
<asp:Panel ID="PanPage1" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:ImageButton ID="btnPage2" runat="server" AlternateText="第二栏" />
<asp:Panel ID="PanPage21" runat="server" />
<asp:Panel ID="PanPage2" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="刷新" />
<asp:Image ID="Image3" runat="server" />
<asp:ImageButton ID="Imagebutton2" runat="server" AlternateText="刷新" />
<asp:Image ID="Image4" runat="server" />
<asp:ImageButton ID="Imagebutton3" runat="server" AlternateText="刷新" />
<asp:Image ID="Image6" runat="server" />
<asp:ImageButton ID="Imagebutton4" runat="server" AlternateText="刷新" />
<asp:Panel ID="PanPage31" runat="server" />
<asp:Panel ID="PanPage41" runat="server" />
<asp:Panel ID="PanPage4" runat="server" />
<asp:Panel ID="PanPage51" runat="server" />
<asp:Label ID="lblFifth" runat="server" />
<asp:Panel ID="PanPage5" runat="server" />
<asp:Panel ID="PanPage61" runat="server" />
<asp:Label ID="lblSixth" runat="server" />
<asp:Panel ID="PanPage6" runat="server" />
<asp:Label ID="lblThird" runat="server" />
<asp:Panel ID="PanPage3" runat="server" />
<asp:Label ID="lblSecond" runat="server" />
<asp:Label ID="lblFirst" runat="server" />
<asp:Label ID="lblFourth" runat="server" />
<asp:DataGrid ID="dgdSale" runat="server" />
</form>
</body>
</html>
