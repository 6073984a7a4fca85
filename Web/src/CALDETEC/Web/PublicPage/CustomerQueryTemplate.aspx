<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerQueryTemplate_aspx" Inherits="CALDETEC.Web.PublicPage.CustomerQueryTemplate" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblHabit" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:Table ID="tabHabitArea" runat="server" />
<asp:Panel ID="pnlHabit" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<asp:Panel ID="Panel3" runat="server" />
<asp:Panel ID="Panel4" runat="server" />
<div id="Div1" runat="server"></div>
<asp:Label ID="lblTest" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:TextBox ID="Textbox3" style="display:none" runat="server" />
<asp:TextBox ID="Textbox2" style="display:none" runat="server" />
<asp:TextBox ID="Textbox1" style="display:none" runat="server" />
<asp:Label ID="lblFamilyStructure" runat="server" />
<asp:Table ID="tabFamilyStructure" runat="server" />
<asp:Label ID="lblMarriage" runat="server" />
婚姻状况 <asp:TextBox ID="txtsMarriage" runat="server" />
<asp:Label ID="lblFamilyMonthIncome" runat="server" />
家庭月收入 <asp:DropDownList ID="ddlFamilyMonthIncome" runat="server" />
<asp:Label ID="lblLifeAddress" runat="server" />
居住地址 <asp:TextBox ID="txtsLifeAddress" runat="server" />
<asp:Label ID="lblCurrentLivingStatus" runat="server" />
居住状态 <asp:TextBox ID="txtsCurrentLivingStatus" runat="server" />
备注 <asp:TextBox ID="txtsRemark" runat="server" />
<asp:Label ID="lblRemark" runat="server" />
<asp:RangeValidator ID="rgvSignDate" runat="server" ControlToValidate="txtSignDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="签约日期不是有效的日期！" />
签约日期 <asp:TextBox ID="txtSignDate" runat="server" />
<asp:Label ID="lblSignDate" runat="server" />
总价 <asp:CheckBoxList ID="chlTotalPrice" runat="server" />
<asp:Label ID="lblTotalPrice" runat="server" />
单价 <asp:CheckBoxList ID="chlPrice" runat="server" />
<asp:Label ID="lblPrice" runat="server" />
付款方式 <asp:CheckBoxList ID="chlPaymentTemplete" runat="server" />
<asp:Label ID="LlblPaymentTemplete" runat="server" />
购房目的 <asp:CheckBoxList ID="chlPurpose" runat="server" />
<asp:Label ID="lblPurpose" runat="server" />
喜好楼层 <asp:CheckBoxList ID="chlLikeFloor" runat="server" />
<asp:Label ID="lblLikeFloor" runat="server" />
设备 <asp:CheckBoxList ID="chlEquipment" runat="server" />
<asp:Label ID="lblEquipment" runat="server" />
建筑面积 <asp:CheckBoxList ID="chlBuildArea" runat="server" />
<asp:Label ID="lblBuildArea" runat="server" />
结构 <asp:CheckBoxList ID="chlStructure" runat="server" />
<asp:Label ID="lblStructure" runat="server" />
朝向 <asp:CheckBoxList ID="chlFaceTo" runat="server" />
<asp:Label ID="lblFace" runat="server" />
房型 <asp:CheckBoxList ID="chlHouseType" runat="server" />
<asp:Label ID="lblHouseType" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
<asp:Label ID="lblProject" runat="server" />
<asp:TextBox ID="txtnLikeID" style="display:none" runat="server" />
<asp:TextBox ID="Textbox4" style="display:none" runat="server" />
<asp:TextBox ID="Textbox5" style="display:none" runat="server" />
<asp:TextBox ID="Textbox6" style="display:none" runat="server" />
<asp:Label ID="Label1" runat="server" />
收入 <asp:TextBox ID="txtnSalary" runat="server" />
<asp:Label ID="lblSalary" runat="server" />
专业 <asp:TextBox ID="txtsSpeciality" runat="server" />
<asp:Label ID="lblSpeciality" runat="server" />
职务 <asp:TextBox ID="txtsHeadShip" runat="server" />
<asp:Label ID="lblDuty" runat="server" />
工作单位 <asp:TextBox ID="txtWorkShopName" runat="server" />
<asp:Label ID="lblWorkShopName" runat="server" />
职业 <asp:TextBox ID="txtsProfession" runat="server" />
<asp:Label ID="lblProfession" runat="server" />
毕业学校 <asp:TextBox ID="txtsGraduatedFrom" runat="server" />
<asp:Label ID="lblShcool" runat="server" />
<asp:TextBox ID="Textbox7" style="display:none" runat="server" />
<asp:TextBox ID="Textbox8" style="display:none" runat="server" />
<asp:TextBox ID="Textbox9" style="display:none" runat="server" />
<asp:TextBox ID="Textbox10" style="display:none" runat="server" />
反馈意见 <asp:TextBox ID="txtsFeedbackMind" runat="server" />
<asp:Label ID="lblsFeedbackMind" runat="server" />
机会阶段 <asp:DropDownList ID="ddlPhaseID2" runat="server" />
<asp:Label ID="lblnPhaseStatus" runat="server" />
<asp:RangeValidator ID="rgvSubjectiveRate" runat="server" ControlToValidate="txtdlSubjectiveRate" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="主观概率应在0到100之间！" />
<asp:ValidationSummary ID="vdsOpportunityInfo" runat="server" />
主观概率 <asp:TextBox ID="txtdlSubjectiveRate" runat="server" />
<asp:Label ID="lbldlSubjectiveRate" runat="server" />
<asp:TextBox ID="Textbox11" style="display:none" runat="server" />
<asp:TextBox ID="Textbox12" style="display:none" runat="server" />
<asp:TextBox ID="Textbox13" style="display:none" runat="server" />
<asp:Panel ID="pnlOpportunityaInfo" runat="server" />
<asp:Panel ID="Panel5" runat="server" />
<asp:Button ID="Button1" runat="server" Text="刷新" />
<asp:Button ID="Button2" runat="server" Text="添加" />
<asp:DataGrid ID="DataGrid1" runat="server" />
</form>
</body>
</html>
