<%@ Page Language="C#" AutoEventWireup="false" ClassName="MarketingActivity_aspx" Inherits="CALDETEC.Web.MarketingManage.MarketingActivity" %>
<%@ Register Src="~/CALDETEC/Web/MarketingManage/UCMArkrtingActivity.ascx" TagName="UCMArkrtingActivity" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<div id="Div2" runat="server"></div>
<asp:DataGrid ID="dgdMarketingActivity" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nMarkingActivityID" /><asp:BoundColumn DataField="sMarkingActivityTopic" /><asp:BoundColumn DataField="dtBeginDate" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<div id="Div1" runat="server"></div>
<uc1:UCMArkrtingActivity ID="myUCMarkrtingActivity" runat="server" />
公司的营销活动 <asp:RadioButton ID="rbtCompany" runat="server" AutoPostBack="true" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" />
项目的营销活动 <asp:RadioButton ID="rbtProject" runat="server" AutoPostBack="true" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtnEntityID" style="display:none" runat="server" />
<asp:TextBox ID="txtnEntityType" style="display:none" runat="server" />
名称 <asp:TextBox ID="txtEntityName" runat="server" />
<asp:DataGrid ID="dgdCustomerInfo" runat="server" AutoGenerateColumns="false"><Columns><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sWorkshopName" /><asp:BoundColumn DataField="sOperatorName" /><asp:BoundColumn DataField="sTelephone" /></Columns></asp:DataGrid>
<asp:Panel ID="pnlCustomer" runat="server" />
<div id="Div3" runat="server"></div>
<asp:Panel ID="pnlMarkting" runat="server" />
全选 <asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="ibtSubmit" runat="server" AlternateText="确定" />
<uc2:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
