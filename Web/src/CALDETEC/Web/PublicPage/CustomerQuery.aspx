<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerQuery_aspx" Inherits="CALDETEC.Web.PublicPage.CustomerQuery" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Panel ID="Panel1" runat="server" />
家庭结构 <asp:CheckBox ID="chkFamilyStructure" runat="server" AutoPostBack="true" />
职业信息 <asp:CheckBox ID="chkWork" runat="server" AutoPostBack="true" />
机会信息 <asp:CheckBox ID="chkPhase" runat="server" AutoPostBack="true" />
基本信息 <asp:CheckBox ID="chkBaseInfo" runat="server" AutoPostBack="true" />
<asp:RangeValidator ID="rgvSubjectiveRate" runat="server" ControlToValidate="txtdlSubjectiveRate" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="主观概率应在0到100之间！" />
<asp:RangeValidator ID="RangeValidator3" runat="server" ControlToValidate="txtdlSubjectiveRateTo" Type="Double" MinimumValue="0" MaximumValue="100" ErrorMessage="主观概率应在0到100之间！" />
<asp:ValidationSummary ID="ValidationSummary5" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:ImageButton ID="btnPage2" runat="server" AlternateText="家庭" />
<asp:Label ID="lblFamilyStructure" runat="server" />
<asp:Table ID="tabFamilyStructure" runat="server" />
<asp:Label ID="lblMarriage" runat="server" />
婚姻状况 <asp:DropDownList ID="ddlMarrige" runat="server" DataValueField="nID" DataTextField="sParameterCaption" />
家庭汽车数量 <asp:DropDownList ID="ddlCarCount" runat="server" />
房型 <asp:DropDownList ID="ddlHousingType" runat="server" />
面积区间 <asp:DropDownList ID="ddlHousingArea" runat="server" />
房屋类型 <asp:DropDownList ID="ddlHousingKind" runat="server" />
购房范围 <asp:TextBox ID="txtHousingRange" runat="server" />
<asp:Panel ID="pnlFamily" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:Label ID="Label4" runat="server" />
<asp:ImageButton ID="btnPage4" runat="server" AlternateText="工作" />
<asp:Label ID="lblShcool" runat="server" />
毕业学校 <asp:TextBox ID="txtsGraduatedFrom" runat="server" />
<asp:Label ID="lblProfession" runat="server" />
职务 <asp:DropDownList ID="ddlWork" runat="server" DataValueField="nID" DataTextField="sParameterCaption" />
<asp:Label ID="lblWorkShopName" runat="server" />
工作单位 <asp:TextBox ID="txtWorkShopName" runat="server" />
<asp:Label ID="lblDuty" runat="server" />
职业 <asp:DropDownList ID="ddlHeadShip" runat="server" DataValueField="nID" DataTextField="sParameterCaption" />
<asp:Panel ID="pnlWork" runat="server" />
<asp:Image ID="Image4" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:ImageButton ID="btnPage5" runat="server" AlternateText="阶段" />
<asp:Label ID="lbldlSubjectiveRate" runat="server" />
主观概率 <asp:TextBox ID="txtdlSubjectiveRate" runat="server" />
主观概率至 <asp:TextBox ID="txtdlSubjectiveRateTo" runat="server" />
<asp:Label ID="lblnPhaseStatus" runat="server" />
机会阶段 <asp:DropDownList ID="ddlPhaseID2" runat="server" />
机会阶段至 <asp:DropDownList ID="ddlPhaseID2To" runat="server" />
<asp:Label ID="lblsFeedbackMind" runat="server" />
反馈意见 <asp:TextBox ID="txtsFeedbackMind" runat="server" />
<asp:Panel ID="pnlPhase" runat="server" />
<asp:Image ID="Image6" runat="server" />
<asp:Label ID="Label7" runat="server" />
<asp:ImageButton ID="btnBaseInfo" runat="server" AlternateText="基本信息" />
<asp:Label ID="Label8" runat="server" />
最高学历 <asp:DropDownList ID="ddlGraduate" runat="server" DataValueField="nID" DataTextField="sParameterCaption" />
<asp:Label ID="Label1" runat="server" />
客户类型 <asp:DropDownList ID="ddlEntityType" runat="server"><asp:ListItem Value="0" Text="" /><asp:ListItem Value="1">个人客户</asp:ListItem><asp:ListItem Value="2">公司客户</asp:ListItem></asp:DropDownList>
<asp:Label ID="Label9" runat="server" />
发展阶段 <asp:DropDownList ID="ddlDevelopType" runat="server" DataValueField="nID" DataTextField="sParameterCaption" />
<asp:Label ID="Label10" runat="server" />
籍贯 <asp:TextBox ID="txtNativePlace" runat="server" />
<asp:Label ID="Label11" runat="server" />
出生日期 <asp:TextBox ID="txtBirthDay" runat="server" />
出生日期至 <asp:TextBox ID="txtBirthDayTo" runat="server" />
<asp:Label ID="lblRegisteredTime" runat="server" />
登记开始时间 <asp:TextBox ID="txtRegisteredTimeStart" runat="server" />
登记结束时间 <asp:TextBox ID="txtRegisteredTimeEnd" runat="server" />
<asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="txtRegisteredTimeStart" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="登记时间不是有效的日期！" />
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtRegisteredTimeEnd" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="登记时间不是有效的日期！" />
<asp:Panel ID="pnlBaseInfo" runat="server" />
<asp:Panel ID="Panel3" runat="server" />
<asp:ImageButton ID="btnOK" runat="server" AlternateText="确定" />
<asp:ImageButton ID="btnCancel" runat="server" AlternateText="取消" />
<div id="Div1" runat="server"></div>
跟踪天数 <asp:TextBox ID="txtTraceDay" runat="server" />
<asp:Panel ID="pnlTrace" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:ImageButton ID="btnTrace" runat="server" AlternateText="跟踪" />
跟踪 <asp:CheckBox ID="chkTrace" runat="server" AutoPostBack="true" />
事件类型 <asp:DropDownList ID="ddlEventTypeID" runat="server" />
</form>
</body>
</html>
