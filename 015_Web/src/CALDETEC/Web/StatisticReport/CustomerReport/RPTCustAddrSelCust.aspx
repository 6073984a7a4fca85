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
<asp:TextBox ID="txtsActlst" runat="server" />
<asp:TextBox ID="txtnMarkingActivityID" runat="server" />
<asp:TextBox ID="txtnFinishStatus" runat="server" />
<asp:TextBox ID="txtsGroupSumUP" runat="server" />
<asp:TextBox ID="txtsCustDescription" runat="server" />
<asp:TextBox ID="txtsGroupDescription" runat="server" />
<asp:TextBox ID="txtdtPlanFinishDate" runat="server" />
<asp:TextBox ID="txtdtPlanBeginDate" runat="server" />
<asp:TextBox ID="txtsCurNo" runat="server" />
<asp:TextBox ID="txtReturnType" runat="server" />
<asp:TextBox ID="txtsGroupName" runat="server" />
<asp:TextBox ID="txtsCustlst" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="lblCustName" runat="server" />
<asp:TextBox ID="txtName" runat="server" />
<asp:Label ID="lblSpell" runat="server" />
<asp:TextBox ID="txtSpell" runat="server" />
<asp:Label ID="lblTel" runat="server" />
<asp:TextBox ID="txtTel" runat="server" />
<asp:Label ID="lblIden" runat="server" />
<asp:TextBox ID="txtIdentity" runat="server" />
<asp:Label ID="lblPhase" runat="server" />
<asp:DropDownList ID="ddlPhaseID" DataValueField="nOpportunityPhaseID" DataTextField="sPhaseName" runat="server" />
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
<asp:TextBox ID="txtQryType" runat="server" />
<asp:TextBox ID="txtSpell2" runat="server" />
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
<asp:TextBox ID="txtnCurCompanyID" runat="server" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:ListBox ID="lstCust" runat="server" />
<asp:TextBox ID="txtnCurCustID" runat="server" />
<asp:TextBox ID="txtnPageType" runat="server" />
<asp:TextBox ID="txtnTemplateID" runat="server" />
<asp:TextBox ID="txtnCurUserID" runat="server" />
<asp:TextBox ID="txtnCurProjectID" runat="server" />
<asp:TextBox ID="txtnGroupID" runat="server" />
<asp:TextBox ID="txtsName" runat="server" />
<asp:TextBox ID="txtsTelphone" runat="server" />
<asp:TextBox ID="txtsSpell" runat="server" />
<asp:TextBox ID="txtsOperator" runat="server" />
<asp:TextBox ID="txtPhaseName" runat="server" />
<asp:TextBox ID="txtsIdenID" runat="server" />
<asp:Label ID="lblAddress" runat="server" />
</form>
</body>
</html>
