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
获学士学位年月 <igtxt:WebDateTimeEdit ID="BachelorDegreeDateEdit" runat="server" />
学士学位证书编号 <asp:TextBox ID="BachelorCertNo" runat="server" />
本科毕业证书编号 <asp:TextBox ID="UndergradCertNo" runat="server" />
取得本科学历的学习形式 <asp:DropDownList ID="UndergradStudyModeDrop" runat="server" />
硕士毕业年月 <igtxt:WebDateTimeEdit ID="MasterGraduationDate" runat="server" />
硕士毕业证书编号 <asp:TextBox ID="MasterCertNo" runat="server" />
最后学历 <asp:DropDownList ID="CurrentEducationDrop" runat="server" />
在校生注册学号 <asp:TextBox ID="RegistrationNo" runat="server" />
获学士学位单位 <asp:TextBox ID="BachelorUnit" runat="server" />
获学士学位单位代码 <asp:TextBox ID="BachelorUnitCode" runat="server" />
本科毕业单位 <asp:TextBox ID="UndergradUnit" runat="server" />
本科毕业单位代码 <asp:TextBox ID="UndergradUnitCode" runat="server" />
获硕士学位单位 <asp:TextBox ID="MasterUnit" runat="server" />
获硕士学位单位代码 <asp:TextBox ID="MasterUnitCode" runat="server" />
获硕士学位年月 <igtxt:WebDateTimeEdit ID="MasterDegreeDate" runat="server" />
获博士学位年月 <igtxt:WebDateTimeEdit ID="DoctorDegreeDate" runat="server" />
博士毕业年月 <igtxt:WebDateTimeEdit ID="DoctorGraduationDate" runat="server" />
本科毕业年月 <igtxt:WebDateTimeEdit ID="UndergradGraduationDate" runat="server" />
<asp:Button ID="btnback" runat="server" Text="上一步" />
硕士毕业专业代码 <asp:TextBox ID="MasterMajorCode" runat="server" />
获硕士学位方式 <asp:DropDownList ID="MasterDegreeModeDrop" runat="server" />
硕士学位证书编号 <asp:TextBox ID="MasterDegreeCertNo" runat="server" />
硕士毕业单位 <asp:TextBox ID="MasterGraduationUnit" runat="server" />
硕士毕业单位代码 <asp:TextBox ID="MasterGraduationUnitCode" runat="server" />
硕士毕业专业 <asp:TextBox ID="MasterGraduationMajor" runat="server" />
获硕士学位专业代码 <asp:TextBox ID="MasterDegreeMajorCode" runat="server" />
获硕士学位专业 <asp:TextBox ID="MasterDegreeMajor" runat="server" />
最后学位 <asp:TextBox ID="DegreeName" runat="server" />
最后学位代码 <asp:TextBox ID="DegreeCode" runat="server" />
本科毕业专业 <asp:TextBox ID="UndergradMajor" runat="server" />
本科毕业专业代码 <asp:TextBox ID="UndergradMajorCode" runat="server" />
获学士学位专业 <asp:TextBox ID="BachelorMajor" runat="server" />
获学士学位专业代码 <asp:TextBox ID="BachelorMajorCode" runat="server" />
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
获博士学位单位 <asp:TextBox ID="DoctorUnit" runat="server" />
获博士学位专业 <asp:TextBox ID="DoctorMajor" runat="server" />
获博士学位单位代码 <asp:TextBox ID="DoctorUnitCode" runat="server" />
获博士学位专业代码 <asp:TextBox ID="DoctorMajorCode" runat="server" />
博士毕业单位 <asp:TextBox ID="DoctorGraduationUnit" runat="server" />
博士毕业单位代码 <asp:TextBox ID="DoctorGraduationUnitCode" runat="server" />
</form>
</body>
</html>
