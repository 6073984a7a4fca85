<%@ Page Language="C#" AutoEventWireup="false" ClassName="ProjectManage_aspx" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.ProjectManage" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/ProjectSetting/HouseMaintenance/UCProjectDetail.ascx" TagName="UCProjectDetail" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<div id="Div1" runat="server"></div>
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<uc2:UCProjectDetail ID="myUCProjectDetail" runat="server" />
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
<asp:DataGrid ID="dgdProject" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nProjectID" /><asp:ButtonColumn CommandName="Select" DataTextField="sProjectName" /><asp:BoundColumn DataField="sCompanyName" /></Columns></asp:DataGrid>
<div id="Div2" runat="server"></div>
</form>
</body>
</html>
