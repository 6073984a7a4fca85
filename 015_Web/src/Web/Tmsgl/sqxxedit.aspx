<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.sqxxedit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="AwardsTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" Visible="false" />
<asp:DropDownList ID="AppliedMajorDropDown" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" Visible="false" />
<asp:DropDownList ID="AppliedCollegeDropDown" runat="server" AutoPostBack="true" />
<asp:TextBox ID="WorkUnitAddressTextBox" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" Visible="false" />
<asp:TextBox ID="PostalCodeTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" Visible="false" />
<asp:TextBox ID="WorkUnitTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<asp:TextBox ID="PhoneTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator18" runat="server" Visible="false" />
<asp:DropDownList ID="QualificationFlagDropDown" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator7" runat="server" Visible="false" />
<asp:TextBox ID="MajorRankTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator23" runat="server" Visible="false" />
<asp:TextBox ID="MajorHeadcountTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator21" runat="server" Visible="false" />
<asp:TextBox ID="GraduateMajorTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" Visible="false" />
<asp:DropDownList ID="GraduateCollegeDropDown" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator4" runat="server" Visible="false" />
<asp:TextBox ID="IdNumberTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator17" runat="server" Visible="false" />
<asp:DropDownList ID="GenderDropDown" runat="server" />
<asp:Label ID="lblid" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" Visible="false" />
<asp:TextBox ID="NameTextBox" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" />
<asp:TextBox ID="txtcet4" runat="server" />
<asp:TextBox ID="txtcet6" runat="server" />
<asp:ValidationSummary ID="valSum" runat="server" />
<igtxt:WebDateTimeEdit ID="BirthDateEdit" runat="server" />
</form>
</body>
</html>
