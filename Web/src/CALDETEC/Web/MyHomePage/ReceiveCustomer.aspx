<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReceiveCustomer_aspx" Inherits="Web.MyHomePage.ReceiveCustomer" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdPublicInfo" runat="server"><Columns><asp:BoundColumn DataField="nCustomerID" /></Columns></asp:DataGrid>
<div id="Div1" runat="server"></div>
<asp:LinkButton ID="LnkBtnReceive" runat="server" Text="接待来电" />
<asp:LinkButton ID="LnkBtnVisit" runat="server" Text="接待来访" />
<asp:LinkButton ID="LnkBtnAddCustomer" runat="server" Text="新增客户" />
<asp:LinkButton ID="LnkBtnToday" runat="server" Text="今天" />
<asp:LinkButton ID="LnkBtnWeek" runat="server" Text="本周" />
<asp:LinkButton ID="LnkBtnMonth" runat="server" Text="本月" />
<asp:LinkButton ID="LnkBtnQuarter" runat="server" Text="本季度" />
<asp:LinkButton ID="LnkBtnYear" runat="server" Text="本年" />
<asp:LinkButton ID="LnkBtnStartDate" runat="server" Text="日期范围" />
<asp:TextBox ID="TxtSaveStyle" style="display:none" runat="server" />
<asp:TextBox ID="txtSaveDate" style="display:none" runat="server" />
<asp:TextBox ID="txtStartDate" style="display:none" runat="server" />
<asp:TextBox ID="txtEndDate" style="display:none" runat="server" />
开始日期 <asp:TextBox ID="txtInputStartDate" runat="server" />
<asp:RangeValidator ID="rgvDate1" runat="server" ControlToValidate="txtInputStartDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="开始日期不是有效的日期！" />
<asp:Panel ID="pnlStartDate" runat="server" />
<asp:Label ID="lblShowStyle" runat="server" />
<asp:ImageButton ID="ImgBtnOK" runat="server" AlternateText="确定" />
<asp:ImageButton ID="ibtCustomerData" runat="server" AlternateText="客户资料" />
<asp:ImageButton ID="ibtCustomerConnection" runat="server" AlternateText="联系方式" />
<asp:ImageButton ID="ibtCustomerEvent" runat="server" AlternateText="客户事件" />
<asp:ImageButton ID="ibtCustomerAction" runat="server" AlternateText="客户行动" />
<asp:ImageButton ID="ibtCustomerFamily" runat="server" AlternateText="家庭结构" />
<asp:ImageButton ID="ibtCustomerProfession" runat="server" AlternateText="职业信息" />
<asp:ImageButton ID="ibtCustomerCognition" runat="server" AlternateText="认知途径" />
<asp:ImageButton ID="ibtCustomerPurchase" runat="server" AlternateText="购房偏好" />
<asp:ImageButton ID="ibtCustomerQuestionnaire" runat="server" AlternateText="问卷调查" />
<asp:ImageButton ID="ibtCustomerOpportunityInfo" runat="server" AlternateText="机会信息" />
<asp:ImageButton ID="ibtElse" runat="server" AlternateText="其他" />
<asp:Label ID="lblListFrame" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtsReturnStatus" style="display:none" runat="server" />
<asp:Label ID="lblReceiveCall" runat="server" />
<asp:Label ID="lblReceiveVisit" runat="server" />
<asp:Label ID="lblAddCustomer" runat="server" />
<asp:Label ID="lblTime" runat="server" />
</form>
</body>
</html>
