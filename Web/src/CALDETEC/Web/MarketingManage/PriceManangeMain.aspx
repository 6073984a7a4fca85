<%@ Page Language="C#" AutoEventWireup="false" ClassName="PriceManangeMain_aspx" Inherits="CALDETEC.Web.MarketingManage.PriceManangeMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblBasePrice" runat="server" />
基价 <asp:TextBox ID="txtdlBasePrice" runat="server" />
<asp:ImageButton ID="ibtPricecalculation" runat="server" AlternateText="试算" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
<asp:Label ID="lblNavigateUrl" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtBuildingID" style="display:none" runat="server" />
<asp:Panel ID="pnl1" runat="server" />
<asp:Panel ID="pnl2" runat="server" />
<asp:DataGrid ID="dgd1" runat="server" />
<asp:DataGrid ID="dgd2" runat="server" />
<asp:DataGrid ID="dgd3" runat="server" />
<asp:DataGrid ID="dgd4" runat="server" />
<asp:DataGrid ID="dgd5" runat="server" />
<asp:DataGrid ID="dgd6" runat="server" />
<asp:Panel ID="pnl6" runat="server" />
<asp:Panel ID="pnl3" runat="server" />
<asp:Panel ID="pnl4" runat="server" />
<asp:Panel ID="pnl5" runat="server" />
<asp:TextBox ID="txtsdgdName" style="display:none" runat="server" />
<asp:RequiredFieldValidator ID="rfvBasePrice" runat="server" ControlToValidate="txtdlBasePrice" />
<asp:RangeValidator ID="rgvBasePrice" runat="server" ControlToValidate="txtdlBasePrice" Type="Double" MinimumValue="0" MaximumValue="999999999999" ErrorMessage="基价必须是数字！" />
<asp:ValidationSummary ID="vdsPriceMannage" runat="server" />
<asp:RequiredFieldValidator ID="rfvBuildingID" runat="server" ControlToValidate="txtBuildingID" />
<asp:RangeValidator ID="rgvbuildingID" runat="server" ControlToValidate="txtBuildingID" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="请选择楼栋！" />
<asp:TextBox ID="txtnFixPriceFactorGroupID" style="display:none" runat="server" />
<asp:TextBox ID="txtnMaxFloorGroupID" style="display:none" runat="server" />
设置方式一 <asp:RadioButtonList ID="rblSetMode1" runat="server" AutoPostBack="true"><asp:ListItem Selected="True" Value="1">差价</asp:ListItem><asp:ListItem Value="2">比例</asp:ListItem></asp:RadioButtonList>
设置方式二 <asp:RadioButtonList ID="rblSetMode2" runat="server" AutoPostBack="true"><asp:ListItem Selected="True" Value="1">差价</asp:ListItem><asp:ListItem Value="2">比例</asp:ListItem></asp:RadioButtonList>
设置方式三 <asp:RadioButtonList ID="rblSetMode3" runat="server" AutoPostBack="true"><asp:ListItem Selected="True" Value="1">差价</asp:ListItem><asp:ListItem Value="2">比例</asp:ListItem></asp:RadioButtonList>
设置方式四 <asp:RadioButtonList ID="rblSetMode4" runat="server" AutoPostBack="true"><asp:ListItem Selected="True" Value="1">差价</asp:ListItem><asp:ListItem Value="2">比例</asp:ListItem></asp:RadioButtonList>
设置方式五 <asp:RadioButtonList ID="rblSetMode5" runat="server" AutoPostBack="true"><asp:ListItem Selected="True" Value="1">差价</asp:ListItem><asp:ListItem Value="2">比例</asp:ListItem></asp:RadioButtonList>
设置方式六 <asp:RadioButtonList ID="rblSetMode6" runat="server" AutoPostBack="true"><asp:ListItem Selected="True" Value="1">差价</asp:ListItem><asp:ListItem Value="2">比例</asp:ListItem></asp:RadioButtonList>
<div id="DivPriceMng" runat="server"></div>
</form>
</body>
</html>
