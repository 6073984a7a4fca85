<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReceiveCustomer_aspx" Inherits="Web.MyHomePage.ReceiveCustomer" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdPublicInfo" runat="server"><Columns><asp:BoundColumn DataField="nCustomerID" /></Columns></asp:DataGrid>
<div id="Div1" runat="server"></div>
<asp:LinkButton ID="LnkBtnReceive" runat="server" />
<asp:LinkButton ID="LnkBtnVisit" runat="server" />
<asp:LinkButton ID="LnkBtnAddCustomer" runat="server" />
<asp:LinkButton ID="LnkBtnToday" runat="server" />
<asp:LinkButton ID="LnkBtnWeek" runat="server" />
<asp:LinkButton ID="LnkBtnMonth" runat="server" />
<asp:LinkButton ID="LnkBtnQuarter" runat="server" />
<asp:LinkButton ID="LnkBtnYear" runat="server" />
<asp:LinkButton ID="LnkBtnStartDate" runat="server" />
<asp:TextBox ID="TxtSaveStyle" runat="server" />
<asp:TextBox ID="txtSaveDate" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:TextBox ID="txtInputStartDate" runat="server" />
<asp:RangeValidator ID="rgvDate1" runat="server" ControlToValidate="txtInputStartDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="开始日期不是有效的日期！" />
<asp:Panel ID="pnlStartDate" runat="server" />
<asp:Label ID="lblShowStyle" runat="server" />
<asp:ImageButton ID="ImgBtnOK" runat="server" />
<asp:ImageButton ID="ibtCustomerData" runat="server" />
<asp:ImageButton ID="ibtCustomerConnection" runat="server" />
<asp:ImageButton ID="ibtCustomerEvent" runat="server" />
<asp:ImageButton ID="ibtCustomerAction" runat="server" />
<asp:ImageButton ID="ibtCustomerFamily" runat="server" />
<asp:ImageButton ID="ibtCustomerProfession" runat="server" />
<asp:ImageButton ID="ibtCustomerCognition" runat="server" />
<asp:ImageButton ID="ibtCustomerPurchase" runat="server" />
<asp:ImageButton ID="ibtCustomerQuestionnaire" runat="server" />
<asp:ImageButton ID="ibtCustomerOpportunityInfo" runat="server" />
<asp:ImageButton ID="ibtElse" runat="server" />
<asp:Label ID="lblListFrame" runat="server" />
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:TextBox ID="txtsReturnStatus" runat="server" />
<asp:Label ID="lblReceiveCall" runat="server" />
<asp:Label ID="lblReceiveVisit" runat="server" />
<asp:Label ID="lblAddCustomer" runat="server" />
<asp:Label ID="lblTime" runat="server" />
</form>
</body>
</html>
