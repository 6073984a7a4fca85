<%@ Page Language="C#" AutoEventWireup="false" ClassName="ClubSeekClubMember_aspx" Inherits="CALDETEC.Web.Club.ClubSeekClubMember" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ImageButton6" runat="server" AlternateText="返回" />
<asp:Label ID="lblListCustomer1" runat="server" />
<asp:Label ID="lblListTotalCustomer" runat="server" />
<asp:Label ID="lblListCustomer2" runat="server" />
<asp:Label ID="lblCustomer3" runat="server" />
<asp:Label ID="lblCureent" runat="server" />
<asp:Label ID="lblCustomer4" runat="server" />
<asp:Label ID="lblsName" runat="server" />
姓名 <asp:TextBox ID="txtsName" runat="server" />
汉字拼音 <asp:TextBox ID="txtsNameSpell" runat="server" />
<asp:Label ID="lblsTelephone" runat="server" />
电话 <asp:TextBox ID="txtsTelephone" runat="server" />
<asp:Label ID="lblIdCard" runat="server" />
身份证 <asp:TextBox ID="txtsIDCard" runat="server" />
<asp:TextBox ID="txtQryType" style="display:none" runat="server" />
<asp:TextBox ID="txtSpell" style="display:none" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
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
已选客户 <asp:ListBox ID="lstCust" runat="server" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="返回" />
<asp:TextBox ID="txtsMemberActivityID" style="display:none" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:DataGrid ID="dgdClubMember" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nMasterCustomerID" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData3" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sClubNo" /><asp:BoundColumn DataField="sTelephone" /><asp:BoundColumn DataField="sCertificateNo" /></Columns></asp:DataGrid>
</form>
</body>
</html>
