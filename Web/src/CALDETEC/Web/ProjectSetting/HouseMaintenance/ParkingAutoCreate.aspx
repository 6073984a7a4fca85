<%@ Page Language="C#" AutoEventWireup="false" ClassName="ParkingAutoCreate_aspx" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.ParkingAutoCreate" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblParkingTab" runat="server" />
<asp:Label ID="lblActiveFrame" runat="server" />
<div id="Div1" runat="server"></div>
<asp:Label ID="lblProject" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:Label ID="lblBuilding" runat="server" />
楼栋 <asp:DropDownList ID="ddlBuildings" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
分配方式 <asp:RadioButtonList ID="rblnAllotTypeID" runat="server" AutoPostBack="true"><asp:ListItem Value="1" Selected="True">项目</asp:ListItem><asp:ListItem Value="2">区域</asp:ListItem><asp:ListItem Value="3">楼栋</asp:ListItem></asp:RadioButtonList>
<asp:Label ID="lblRegion" runat="server" />
<div id="Div3" runat="server"></div>
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtDelete" runat="server" AlternateText="删除" />
<asp:Label ID="lblAllotType" runat="server" />
<asp:Label ID="lblAllotTypeName" runat="server" />
<asp:Label ID="lblsPrefix" runat="server" />
前缀 <asp:TextBox ID="txtsPrefix" runat="server" />
<asp:Label ID="lblnStartCode" runat="server" />
开始编号 <asp:TextBox ID="txtnStartCode" runat="server" />
<asp:Label ID="lblnEndCode" runat="server" />
结束编号 <asp:TextBox ID="txtnEndCode" runat="server" />
<asp:RangeValidator ID="rgvstartCode" runat="server" ControlToValidate="txtnStartCode" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="开始编号必须是整数！" />
<asp:RangeValidator ID="rgvEndCode" runat="server" ControlToValidate="txtnEndCode" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="结束编号必须是整数！" />
<asp:RequiredFieldValidator ID="rfvsPreffix" runat="server" ControlToValidate="txtsPrefix" ErrorMessage="前缀不能为空！" />
<asp:RequiredFieldValidator ID="rfvEndCode" runat="server" ControlToValidate="txtnEndCode" />
<asp:RequiredFieldValidator ID="rfvStartCode" runat="server" ControlToValidate="txtnStartCode" />
<asp:ValidationSummary ID="vds" runat="server" />
<div id="Div2" runat="server"></div>
</form>
</body>
</html>
