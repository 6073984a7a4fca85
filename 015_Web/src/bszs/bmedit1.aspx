<%@ Page Language="C#" AutoEventWireup="false" Inherits="bszs.bmxxedit1" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="MessageLabel" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="下一步" />
<asp:ValidationSummary ID="valSum" runat="server" />
<table id="NotOpenTable" runat="server"></table>
<table id="FormTable" runat="server"></table>
<igtxt:WebDateTimeEdit ID="BachelorDegreeDateEdit" runat="server" />
<asp:TextBox ID="BachelorCertNo" runat="server" />
<asp:TextBox ID="UndergradCertNo" runat="server" />
<asp:DropDownList ID="UndergradStudyModeDrop" runat="server" />
<igtxt:WebDateTimeEdit ID="MasterGraduationDate" runat="server" />
<asp:TextBox ID="MasterCertNo" runat="server" />
<asp:DropDownList ID="CurrentEducationDrop" runat="server" />
<asp:TextBox ID="RegistrationNo" runat="server" />
<asp:TextBox ID="BachelorUnit" runat="server" />
<asp:TextBox ID="BachelorUnitCode" runat="server" />
<asp:TextBox ID="UndergradUnit" runat="server" />
<asp:TextBox ID="UndergradUnitCode" runat="server" />
<asp:TextBox ID="MasterUnit" runat="server" />
<asp:TextBox ID="MasterUnitCode" runat="server" />
<igtxt:WebDateTimeEdit ID="MasterDegreeDate" runat="server" />
<igtxt:WebDateTimeEdit ID="DoctorDegreeDate" runat="server" />
<igtxt:WebDateTimeEdit ID="DoctorGraduationDate" runat="server" />
<igtxt:WebDateTimeEdit ID="UndergradGraduationDate" runat="server" />
<asp:Button ID="btnback" runat="server" Text="上一步" />
<asp:TextBox ID="MasterMajorCode" runat="server" />
<asp:DropDownList ID="MasterDegreeModeDrop" runat="server" />
<asp:TextBox ID="MasterDegreeCertNo" runat="server" />
<asp:TextBox ID="MasterGraduationUnit" runat="server" />
<asp:TextBox ID="MasterGraduationUnitCode" runat="server" />
<asp:TextBox ID="MasterGraduationMajor" runat="server" />
<asp:TextBox ID="MasterDegreeMajorCode" runat="server" />
<asp:TextBox ID="MasterDegreeMajor" runat="server" />
<asp:TextBox ID="DegreeName" runat="server" />
<asp:TextBox ID="DegreeCode" runat="server" />
<asp:TextBox ID="UndergradMajor" runat="server" />
<asp:TextBox ID="UndergradMajorCode" runat="server" />
<asp:TextBox ID="BachelorMajor" runat="server" />
<asp:TextBox ID="BachelorMajorCode" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator16" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator1" runat="server" Visible="false" />
<asp:Button ID="ClearBachelorUnitButton" runat="server" Text="清除学士学位单位" />
<asp:Button ID="Button1" runat="server" Text="清除学士学位专业" />
<asp:Button ID="Button2" runat="server" Text="清除本科毕业单位" />
<asp:Button ID="Button3" runat="server" Text="清除本科毕业专业" />
<asp:Button ID="Button4" runat="server" Text="清除硕士学位单位" />
<asp:Button ID="Button5" runat="server" Text="清除硕士学位专业" />
<asp:Button ID="Button6" runat="server" Text="清除硕士毕业单位" />
<asp:Button ID="Button7" runat="server" Text="清除硕士毕业专业" />
<asp:Button ID="Button8" runat="server" Text="清除学位" />
<asp:TextBox ID="DoctorUnit" runat="server" />
<asp:TextBox ID="DoctorMajor" runat="server" />
<asp:TextBox ID="DoctorUnitCode" runat="server" />
<asp:TextBox ID="DoctorMajorCode" runat="server" />
<asp:TextBox ID="DoctorGraduationUnit" runat="server" />
<asp:TextBox ID="DoctorGraduationUnitCode" runat="server" />
</form>
</body>
</html>
