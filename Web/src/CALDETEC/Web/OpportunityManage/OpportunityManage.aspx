<%@ Page Language="C#" AutoEventWireup="false" ClassName="OpportunityManage_aspx" Inherits="CALDETEC.Web.OpportunityManage.OpportunityManage" %>
<%@ Register Src="~/CALDETEC/Web/OpportunityManage/CustomerEvaluateCtrl.ascx" TagName="CustomerEvaluateCtrl" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
查询条件 <asp:RadioButtonList ID="RblSearch" runat="server" AutoPostBack="true"><asp:ListItem Value="2" Selected="True">所有机会组</asp:ListItem><asp:ListItem Value="1">我的机会组</asp:ListItem></asp:RadioButtonList>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" DataTextField="机会组" /><asp:BoundColumn DataField="描述" /><asp:BoundColumn DataField="完成期限" /></Columns></asp:DataGrid>
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="btnPage1" runat="server" AlternateText="机会组资料" />
<asp:Panel ID="PanPage11" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Panel ID="Panel4" runat="server" />
<asp:Panel ID="Panel6" runat="server" />
<asp:Panel ID="Panel7" runat="server" />
<asp:Panel ID="PanPage1" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:ImageButton ID="btnPage2" runat="server" AlternateText="机会组客户" />
<asp:Panel ID="PanPage21" runat="server" />
<asp:ImageButton ID="btnPage3" runat="server" AlternateText="机会组行动" />
<asp:Panel ID="PanPage31" runat="server" />
<asp:ImageButton ID="btnPage4" runat="server" AlternateText="客户评估" />
<asp:Panel ID="PanPage2" runat="server" />
<asp:Panel ID="PanPage3" runat="server" />
<asp:Panel ID="PanPage4" runat="server" />
<asp:DataGrid ID="dtgAction" runat="server" />
<asp:Label ID="LabDownNum" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="LabNoChange" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="LabUpnum" runat="server" />
<asp:Label ID="Label1" runat="server" />
机会总结 <asp:TextBox ID="txtsGroupSumUP" runat="server" />
<asp:Label ID="Label4" runat="server" />
客户描述 <asp:TextBox ID="txtsCustDescription" runat="server" />
<asp:Label ID="Label5" runat="server" />
机会组描述 <asp:TextBox ID="txtsGroupDescription" runat="server" />
<asp:Label ID="lblsGroupDescription" runat="server" />
计划完成日期 <asp:TextBox ID="txtdtPlanFinishDate" runat="server" />
<asp:Label ID="lbldtPlanFinishDate" runat="server" />
<asp:Label ID="Label7" runat="server" />
计划开始日期 <asp:TextBox ID="txtdtPlanBeginDate" runat="server" />
<asp:Label ID="lbldtPlanBeginDate" runat="server" />
营销活动 <asp:DropDownList ID="ddlMarketing" runat="server" />
<asp:Label ID="lblMarketAct" runat="server" />
机会组名称 <asp:TextBox ID="txtsGroupName" runat="server" />
<asp:Label ID="lblsGroupName" runat="server" />
<asp:ImageButton ID="ibtElse" runat="server" AlternateText="其他" />
<asp:Label ID="lblListFrame2" runat="server" />
<asp:DataGrid ID="dgdGroupCust" runat="server" AutoGenerateColumns="false"><Columns><asp:ButtonColumn CommandName="Select" DataTextField="sName" /><asp:BoundColumn DataField="sTelephone" /><asp:BoundColumn DataField="dtContactDate" /></Columns></asp:DataGrid>
<uc1:CustomerEvaluateCtrl ID="UserCtrl" runat="server" />
<asp:ImageButton ID="ibtCustomerConnection2" runat="server" AlternateText="联系方式" />
<asp:ImageButton ID="ibtCustomerEvent2" runat="server" AlternateText="客户事件" />
<asp:ImageButton ID="ibtCustomerData2" runat="server" AlternateText="客户资料" />
<asp:ImageButton ID="ibtCustomerAction2" runat="server" AlternateText="客户行动" />
<asp:ImageButton ID="ibtCustomerFamily2" runat="server" AlternateText="家庭结构" />
<asp:ImageButton ID="ibtCustomerProfession2" runat="server" AlternateText="职业信息" />
<asp:ImageButton ID="ibtCustomerCognition2" runat="server" AlternateText="认知途径" />
<asp:ImageButton ID="ibtCustomerPurchase2" runat="server" AlternateText="购房偏好" />
<asp:ImageButton ID="ibtCustomerQuestionnaire2" runat="server" AlternateText="问卷调查" />
<asp:ImageButton ID="ibtCustomerOpportunityInfo2" runat="server" AlternateText="机会信息" />
</form>
</body>
</html>
