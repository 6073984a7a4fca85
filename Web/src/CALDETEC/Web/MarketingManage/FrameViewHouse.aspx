<%@ Page Language="C#" AutoEventWireup="false" ClassName="FrameViewHouse_aspx" Inherits="CALDETEC.Web.MarketingManage.FrameViewHouse" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label6" runat="server" />
价格 <asp:TextBox ID="txtPrice" runat="server" />
<asp:Label ID="Label7" runat="server" />
调价标志 <asp:CheckBox ID="chknAdjustFlag" runat="server" />
<asp:Label ID="Label8" runat="server" />
可售 <asp:CheckBox ID="chkss1" runat="server" />
保留 <asp:CheckBox ID="chkss2" runat="server" />
认证 <asp:CheckBox ID="chkss3" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:ImageButton ID="ibtConfirm" runat="server" AlternateText="确定" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="btnPage1" runat="server" AlternateText="调整价格" />
<asp:Image ID="Image1" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
<asp:DataGrid ID="dgdRoom" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nHouseID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="sBuildingName" /><asp:BoundColumn DataField="sHouseNo" /><asp:BoundColumn DataField="dlBuildArea" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtsHouse" style="display:none" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="lblsHouseName" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:Label ID="lblBuildArea" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="lblsSaleStatusName" runat="server" />
<asp:Label ID="Label9" runat="server" />
<asp:Label ID="lblTotalPrices" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="lblsHouseTypeName" runat="server" />
<asp:ImageButton ID="btnPage2" runat="server" AlternateText="房间信息" />
<asp:DataGrid ID="Datagrid1" runat="server" />
<asp:ImageButton ID="ibtReccord" runat="server" AlternateText="调价记录" />
<asp:RegularExpressionValidator ID="vnumDiscount" runat="server" ControlToValidate="txtPrice" ValidationExpression="\d+(\.\d+)?" ErrorMessage="价格必须是数字！" />
</form>
</body>
</html>
