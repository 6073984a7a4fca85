<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.WebForm.ApplyEdit" %>
<html>
<head><title></title>
<script type="text/javascript">
// Before saving: the boxes the save reads as numbers hold numbers.
function check() {
    var numbers = { txtApply_Copy_Num: /^\d+$/, txtUnit_PersonNum: /^\d+$/, txtRegister_Financing: /^\d+(\.\d+)?$/ };
    for (var id in numbers) {
        var box = document.getElementById(id);
        if (!numbers[id].test(box.value.trim())) { alert('请输入数字！！'); box.focus(); return false; }
    }
    return true;
}
// Before printing: the frame beside the page (the menu on the left of the frame set that holds it) is closed.
function closeLeft() {
    var frames = window != parent ? parent.document.querySelectorAll('frameset') : [];
    for (var i = 0; i < frames.length; i++) if (frames[i].cols) frames[i].cols = '0,*';
}
</script>
</head>
<body>
<form runat="server">
<asp:TextBox ID="txtApply_ID" runat="server" />
<asp:RadioButtonList ID="rblIsLinkCNSecret" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList>
<asp:TextBox ID="txtOrganization_Name" runat="server" />
<asp:TextBox ID="txtArtificial_Person_Name" runat="server" />
<asp:TextBox ID="txtCertificale_Type" runat="server" />
<asp:TextBox ID="txtCertificale_ID" runat="server" />
<asp:TextBox ID="txtUnit_PersonNum" runat="server" />
<asp:TextBox ID="txtEconomic_Calling_Name" runat="server" />
<asp:TextBox ID="txtEconomic_Calling_ID" runat="server" />
<asp:TextBox ID="txtEconomic_Name" runat="server" />
<asp:TextBox ID="txtEconomic_ID" runat="server" />
<asp:TextBox ID="txtRegister_Financing" runat="server" />
<asp:TextBox ID="txtForeign_Invest_Name" runat="server" />
<asp:TextBox ID="txtForeign_Invest_ID" runat="server" />
<asp:TextBox ID="txtCoin_TypeName" runat="server" />
<asp:TextBox ID="txtCoin_TypeID" runat="server" />
<asp:TextBox ID="txtApply_Unit_Address" runat="server" />
<asp:TextBox ID="txtFact_Unit_Address" runat="server" />
<asp:TextBox ID="txtPost_ID" runat="server" />
<asp:TextBox ID="txtTel_Num" runat="server" />
<asp:TextBox ID="txtTel_SendNum" runat="server" />
<asp:TextBox ID="txtTel_GuaNum" runat="server" />
<asp:TextBox ID="txtTe_FaxNum" runat="server" />
<asp:TextBox ID="txtCorporation_Scale_ID" runat="server" />
<asp:TextBox ID="txtFunction_Area" runat="server" />
<asp:TextBox ID="txtProduce_Name1" runat="server" />
<asp:TextBox ID="txtProduce_Standard1" runat="server" />
<asp:TextBox ID="txtProduce_ID1" runat="server" />
<asp:TextBox ID="txtProduce_Name2" runat="server" />
<asp:TextBox ID="txtProduce_Standard2" runat="server" />
<asp:TextBox ID="txtProduce_ID2" runat="server" />
<asp:TextBox ID="txtProduce_Name3" runat="server" />
<asp:TextBox ID="txtProduce_Standard3" runat="server" />
<asp:TextBox ID="txtProduce_ID3" runat="server" />
<asp:TextBox ID="txtManage_Scale" runat="server" />
<asp:TextBox ID="txtApply_Copy_Num" runat="server" />
<asp:TextBox ID="txtParent_Uint_Name" runat="server" />
<asp:TextBox ID="txtParent_Uint_ID" runat="server" />
<asp:TextBox ID="txtConfirm_Unit_ID" runat="server" />
<asp:TextBox ID="txtConfirm_Unit_SN" runat="server" />
<asp:TextBox ID="txtSucceed_BeginDateN" runat="server" />
<asp:TextBox ID="txtSucceed_EndDateN" runat="server" />
<asp:TextBox ID="txtApplyPerson_Name" runat="server" />
<asp:TextBox ID="txtApply_DateN" runat="server" />
<asp:TextBox ID="txtRmark" runat="server" />
<asp:Button ID="btnEdit" runat="server" Text="修改" />
<asp:TextBox ID="txtSucceed_BeginDateY" runat="server" />
<asp:TextBox ID="txtSucceed_BeginDateR" runat="server" />
<asp:TextBox ID="txtSucceed_EndDateY" runat="server" />
<asp:TextBox ID="txtSucceed_EndDateR" runat="server" />
<asp:TextBox ID="txtApply_DateY" runat="server" />
<asp:TextBox ID="txtApply_DateR" runat="server" />
<asp:Button ID="btnAddPrint" runat="server" Text="保存并打印" />
<asp:Button ID="btnEditPrint" runat="server" Text="修改并打印" />
<asp:Button ID="Button1" runat="server" Text="打印" />
<asp:CheckBoxList ID="rblApply_Project" runat="server"><asp:ListItem Value="BF">BF</asp:ListItem><asp:ListItem Value="BG">BG</asp:ListItem><asp:ListItem Value="HZ">HZ</asp:ListItem><asp:ListItem Value="IC">IC</asp:ListItem><asp:ListItem Value="NO">NO</asp:ListItem><asp:ListItem Value="QZ">QZ</asp:ListItem><asp:ListItem Value="XSB">XSB</asp:ListItem><asp:ListItem Value="YES">YES</asp:ListItem><asp:ListItem Value="YZ">YZ</asp:ListItem></asp:CheckBoxList>
<asp:DropDownList ID="DDownListConfirm_Unit_Name" runat="server" />
<asp:Button ID="btnExport" runat="server" Text="导出" />
<asp:Button ID="btnAdd" runat="server" Text="保存" />
</form>
</body>
</html>
