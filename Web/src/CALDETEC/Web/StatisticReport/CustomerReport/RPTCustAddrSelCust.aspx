<%@ Page Language="C#" AutoEventWireup="false" ClassName="RPTCustAddrSelCust_aspx" Inherits="CALDETEC.Web.StatisticReport.CustomerReport.RPTCustAddrSelCust" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblCust1" runat="server" />
<asp:Label ID="lblTotalAmount" runat="server" />
<asp:Label ID="lblCust2" runat="server" />
<asp:Label ID="lblCust3" runat="server" />
<asp:Label ID="lblCurAmount" runat="server" />
<asp:Label ID="lblCust4" runat="server" />
<asp:TextBox ID="txtsActlst" style="display:none" runat="server" />
<asp:TextBox ID="txtnMarkingActivityID" style="display:none" runat="server" />
<asp:TextBox ID="txtnFinishStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtsGroupSumUP" style="display:none" runat="server" />
<asp:TextBox ID="txtsCustDescription" style="display:none" runat="server" />
<asp:TextBox ID="txtsGroupDescription" style="display:none" runat="server" />
<asp:TextBox ID="txtdtPlanFinishDate" style="display:none" runat="server" />
<asp:TextBox ID="txtdtPlanBeginDate" style="display:none" runat="server" />
<asp:TextBox ID="txtsCurNo" style="display:none" runat="server" />
<asp:TextBox ID="txtReturnType" style="display:none" runat="server" />
<asp:TextBox ID="txtsGroupName" style="display:none" runat="server" />
<asp:TextBox ID="txtsCustlst" style="display:none" runat="server" />
<asp:Label ID="Label1" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="lblCustName" runat="server" />
姓名 <asp:TextBox ID="txtName" runat="server" />
<asp:Label ID="lblSpell" runat="server" />
拼音 <asp:TextBox ID="txtSpell" runat="server" />
<asp:Label ID="lblTel" runat="server" />
电话 <asp:TextBox ID="txtTel" runat="server" />
<asp:Label ID="lblIden" runat="server" />
证件号码 <asp:TextBox ID="txtIdentity" runat="server" />
<asp:Label ID="lblPhase" runat="server" />
阶段 <asp:DropDownList ID="ddlPhaseID" DataValueField="nOpportunityPhaseID" DataTextField="sPhaseName" runat="server" />
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
<asp:TextBox ID="txtQryType" style="display:none" runat="server" />
<asp:TextBox ID="txtSpell2" style="display:none" runat="server" />
<asp:ImageButton ID="ibtA" runat="server" AlternateText="A" />
<asp:ImageButton ID="ibtB" runat="server" AlternateText="B" />
<asp:ImageButton ID="ibtC" runat="server" AlternateText="C" />
<asp:ImageButton ID="ibtD" runat="server" AlternateText="D" />
<asp:ImageButton ID="ibtE" runat="server" AlternateText="E" />
<asp:ImageButton ID="ibtF" runat="server" AlternateText="F" />
<asp:ImageButton ID="ibtG" runat="server" AlternateText="G" />
<asp:ImageButton ID="ibtH" runat="server" AlternateText="H" />
<asp:ImageButton ID="ibtI" runat="server" AlternateText="I" />
<asp:ImageButton ID="ibtJ" runat="server" AlternateText="J" />
<asp:ImageButton ID="ibtK" runat="server" AlternateText="K" />
<asp:ImageButton ID="ibtL" runat="server" AlternateText="L" />
<asp:ImageButton ID="ibtM" runat="server" AlternateText="M" />
<asp:ImageButton ID="ibtN" runat="server" AlternateText="N" />
<asp:ImageButton ID="ibtO" runat="server" AlternateText="O" />
<asp:ImageButton ID="ibtP" runat="server" AlternateText="P" />
<asp:ImageButton ID="ibtQ" runat="server" AlternateText="Q" />
<asp:ImageButton ID="ibtR" runat="server" AlternateText="R" />
<asp:ImageButton ID="ibtS" runat="server" AlternateText="S" />
<asp:ImageButton ID="ibtT" runat="server" AlternateText="T" />
<asp:ImageButton ID="ibtU" runat="server" AlternateText="U" />
<asp:ImageButton ID="ibtV" runat="server" AlternateText="V" />
<asp:ImageButton ID="ibtW" runat="server" AlternateText="W" />
<asp:ImageButton ID="ibtX" runat="server" AlternateText="X" />
<asp:ImageButton ID="ibtY" runat="server" AlternateText="Y" />
<asp:ImageButton ID="ibtZ" runat="server" AlternateText="Z" />
<asp:TextBox ID="txtnCurCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
客户 <asp:ListBox ID="lstCust" runat="server" />
<asp:TextBox ID="txtnCurCustID" style="display:none" runat="server" />
<asp:TextBox ID="txtnPageType" style="display:none" runat="server" />
<asp:TextBox ID="txtnTemplateID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCurUserID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCurProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnGroupID" style="display:none" runat="server" />
<asp:TextBox ID="txtsName" style="display:none" runat="server" />
<asp:TextBox ID="txtsTelphone" style="display:none" runat="server" />
<asp:TextBox ID="txtsSpell" style="display:none" runat="server" />
<asp:TextBox ID="txtsOperator" style="display:none" runat="server" />
<asp:TextBox ID="txtPhaseName" style="display:none" runat="server" />
<asp:TextBox ID="txtsIdenID" style="display:none" runat="server" />
<asp:Label ID="lblAddress" runat="server" />
</form>
</body>
</html>
