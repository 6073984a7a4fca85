<%@ Page Language="C#" AutoEventWireup="false" ClassName="PeriNoManage_aspx" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.PeriNoManage" %>
<%@ Register Src="~/CALDETEC/Web/ProjectSetting/UCPeriNoDetail.ascx" TagName="UCPeriNoDetail" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:UCPeriNoDetail ID="UCPeriNoDetail" runat="server" />
<asp:DataGrid ID="dgdPeriodNo" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nID" /><asp:BoundColumn DataField="sPeriodName" /><asp:BoundColumn DataField="sPeriodCode" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
项目 <asp:DropDownList ID="ddlProject" DataTextField="sProjectName" DataValueField="nProjectID" runat="server" AutoPostBack="true" />
<asp:Label ID="lblProject" runat="server" />
<uc2:UCButtonList ID="MyUCButtonList" runat="server" />
</form>
</body>
</html>
