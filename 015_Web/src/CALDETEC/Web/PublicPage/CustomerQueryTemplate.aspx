<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerQueryTemplate_aspx" Inherits="CALDETEC.Web.PublicPage.CustomerQueryTemplate" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblHabit" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:Table ID="tabHabitArea" runat="server" />
<asp:Panel ID="pnlHabit" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<asp:Panel ID="Panel3" runat="server" />
<asp:Panel ID="Panel4" runat="server" />
<div id="Div1" runat="server"></div>
<asp:Label ID="lblTest" runat="server" />
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:TextBox ID="Textbox3" runat="server" />
<asp:TextBox ID="Textbox2" runat="server" />
<asp:TextBox ID="Textbox1" runat="server" />
<asp:Label ID="lblFamilyStructure" runat="server" />
<asp:Table ID="tabFamilyStructure" runat="server" />
<asp:Label ID="lblMarriage" runat="server" />
<asp:TextBox ID="txtsMarriage" runat="server" />
<asp:Label ID="lblFamilyMonthIncome" runat="server" />
<asp:DropDownList ID="ddlFamilyMonthIncome" runat="server" />
<asp:Label ID="lblLifeAddress" runat="server" />
<asp:TextBox ID="txtsLifeAddress" runat="server" />
<asp:Label ID="lblCurrentLivingStatus" runat="server" />
<asp:TextBox ID="txtsCurrentLivingStatus" runat="server" />
<asp:TextBox ID="txtsRemark" runat="server" />
<asp:Label ID="lblRemark" runat="server" />
<asp:RangeValidator ID="rgvSignDate" runat="server" ControlToValidate="txtSignDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="签约日期不是有效的日期！" />
<asp:TextBox ID="txtSignDate" runat="server" />
<asp:Label ID="lblSignDate" runat="server" />
<asp:CheckBoxList ID="chlTotalPrice" runat="server" />
<asp:Label ID="lblTotalPrice" runat="server" />
<asp:CheckBoxList ID="chlPrice" runat="server" />
<asp:Label ID="lblPrice" runat="server" />
<asp:CheckBoxList ID="chlPaymentTemplete" runat="server" />
<asp:Label ID="LlblPaymentTemplete" runat="server" />
<asp:CheckBoxList ID="chlPurpose" runat="server" />
<asp:Label ID="lblPurpose" runat="server" />
<asp:CheckBoxList ID="chlLikeFloor" runat="server" />
<asp:Label ID="lblLikeFloor" runat="server" />
<asp:CheckBoxList ID="chlEquipment" runat="server" />
<asp:Label ID="lblEquipment" runat="server" />
<asp:CheckBoxList ID="chlBuildArea" runat="server" />
<asp:Label ID="lblBuildArea" runat="server" />
<asp:CheckBoxList ID="chlStructure" runat="server" />
<asp:Label ID="lblStructure" runat="server" />
<asp:CheckBoxList ID="chlFaceTo" runat="server" />
<asp:Label ID="lblFace" runat="server" />
<asp:CheckBoxList ID="chlHouseType" runat="server" />
<asp:Label ID="lblHouseType" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
<asp:Label ID="lblProject" runat="server" />
<asp:TextBox ID="txtnLikeID" runat="server" />
<asp:TextBox ID="Textbox4" runat="server" />
<asp:TextBox ID="Textbox5" runat="server" />
<asp:TextBox ID="Textbox6" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:TextBox ID="txtnSalary" runat="server" />
<asp:Label ID="lblSalary" runat="server" />
<asp:TextBox ID="txtsSpeciality" runat="server" />
<asp:Label ID="lblSpeciality" runat="server" />
<asp:TextBox ID="txtsHeadShip" runat="server" />
<asp:Label ID="lblDuty" runat="server" />
<asp:TextBox ID="txtWorkShopName" runat="server" />
<asp:Label ID="lblWorkShopName" runat="server" />
<asp:TextBox ID="txtsProfession" runat="server" />
<asp:Label ID="lblProfession" runat="server" />
<asp:TextBox ID="txtsGraduatedFrom" runat="server" />
<asp:Label ID="lblShcool" runat="server" />
<asp:TextBox ID="Textbox7" runat="server" />
<asp:TextBox ID="Textbox8" runat="server" />
<asp:TextBox ID="Textbox9" runat="server" />
<asp:TextBox ID="Textbox10" runat="server" />
<asp:TextBox ID="txtsFeedbackMind" runat="server" />
<asp:Label ID="lblsFeedbackMind" runat="server" />
<asp:DropDownList ID="ddlPhaseID2" runat="server" />
<asp:Label ID="lblnPhaseStatus" runat="server" />
<asp:RangeValidator ID="rgvSubjectiveRate" runat="server" ControlToValidate="txtdlSubjectiveRate" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="主观概率应在0到100之间！" />
<asp:ValidationSummary ID="vdsOpportunityInfo" runat="server" />
<asp:TextBox ID="txtdlSubjectiveRate" runat="server" />
<asp:Label ID="lbldlSubjectiveRate" runat="server" />
<asp:TextBox ID="Textbox11" runat="server" />
<asp:TextBox ID="Textbox12" runat="server" />
<asp:TextBox ID="Textbox13" runat="server" />
<asp:Panel ID="pnlOpportunityaInfo" runat="server" />
<asp:Panel ID="Panel5" runat="server" />
<asp:Button ID="Button1" runat="server" Text="刷新" />
<asp:Button ID="Button2" runat="server" Text="添加" />
<asp:DataGrid ID="DataGrid1" runat="server" />
</form>
</body>
</html>
