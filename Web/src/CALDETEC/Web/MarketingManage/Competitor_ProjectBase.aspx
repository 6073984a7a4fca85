<%@ Page Language="C#" AutoEventWireup="false" ClassName="Competitor_ProjectBase_aspx" Inherits="CALDETEC.Web.MarketingManage.Competitor_ProjectBase" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/County.ascx" TagName="County" TagPrefix="uc2" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<div id="Div1" runat="server"></div>
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
楼盘名称 <asp:TextBox ID="txtObjectName" runat="server" />
联系方式 <asp:TextBox ID="txtTelephone" runat="server" />
项目销售状态 <asp:DropDownList ID="ddlSaleType" runat="server"><asp:ListItem Value="1">期房</asp:ListItem><asp:ListItem Value="2">现房</asp:ListItem></asp:DropDownList>
地点 <asp:TextBox ID="txtLocation" runat="server" />
物业用途 <asp:TextBox ID="txtHouseUse" runat="server" />
开发商 <asp:TextBox ID="txtDeveloper" runat="server" />
规划设计 <asp:TextBox ID="txtPlaner" runat="server" />
建筑设计 <asp:TextBox ID="txtDesigner" runat="server" />
承建公司 <asp:TextBox ID="txtBuilder" runat="server" />
监理公司 <asp:TextBox ID="txtSurveillanceCompany" runat="server" />
物业管理 <asp:TextBox ID="txtHouseManage" runat="server" />
行业主管 <asp:TextBox ID="txtIndustryCharge" runat="server" />
调查人 <asp:TextBox ID="txtInvestigater" runat="server" />
调查时间 <asp:TextBox ID="txtInvestigateDate" runat="server" />
客户来源分析 <asp:TextBox ID="txtCustomerSource" runat="server" />
销售形式分析 <asp:TextBox ID="txtSaleAnalyse" runat="server" />
项目评价 <asp:TextBox ID="txtProjectScore" runat="server" />
调查总结 <asp:TextBox ID="txtInvestigateResult" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
<asp:TextBox ID="txtnObjectID" style="display:none" runat="server" />
<asp:Panel ID="pnlProjectBase" runat="server" />
<uc2:County ID="UCCounty" runat="server" />
</form>
</body>
</html>
