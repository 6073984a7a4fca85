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
申请编号 <asp:TextBox ID="txtApply_ID" runat="server" />
涉及国家秘密 <asp:RadioButtonList ID="rblIsLinkCNSecret" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList>
机构名称 <asp:TextBox ID="txtOrganization_Name" runat="server" />
法定代表人 <asp:TextBox ID="txtArtificial_Person_Name" runat="server" />
证件类型 <asp:TextBox ID="txtCertificale_Type" runat="server" />
证件号码 <asp:TextBox ID="txtCertificale_ID" runat="server" />
职工人数 <asp:TextBox ID="txtUnit_PersonNum" runat="server" />
行业代码 <asp:TextBox ID="txtEconomic_Calling_Name" runat="server" />
行业 <asp:TextBox ID="txtEconomic_Calling_ID" runat="server" />
经济类型代码 <asp:TextBox ID="txtEconomic_Name" runat="server" />
经济类型 <asp:TextBox ID="txtEconomic_ID" runat="server" />
注册资金 <asp:TextBox ID="txtRegister_Financing" runat="server" />
外方国别代码 <asp:TextBox ID="txtForeign_Invest_Name" runat="server" />
外方国别 <asp:TextBox ID="txtForeign_Invest_ID" runat="server" />
货币种类代码 <asp:TextBox ID="txtCoin_TypeName" runat="server" />
货币种类 <asp:TextBox ID="txtCoin_TypeID" runat="server" />
注册地址 <asp:TextBox ID="txtApply_Unit_Address" runat="server" />
实际地址 <asp:TextBox ID="txtFact_Unit_Address" runat="server" />
邮政编码 <asp:TextBox ID="txtPost_ID" runat="server" />
电话 <asp:TextBox ID="txtTel_Num" runat="server" />
电传 <asp:TextBox ID="txtTel_SendNum" runat="server" />
电报挂号 <asp:TextBox ID="txtTel_GuaNum" runat="server" />
传真 <asp:TextBox ID="txtTe_FaxNum" runat="server" />
机构规模 <asp:TextBox ID="txtCorporation_Scale_ID" runat="server" />
经营范围 <asp:TextBox ID="txtFunction_Area" runat="server" />
产品名称1 <asp:TextBox ID="txtProduce_Name1" runat="server" />
产品标准1 <asp:TextBox ID="txtProduce_Standard1" runat="server" />
产品代码1 <asp:TextBox ID="txtProduce_ID1" runat="server" />
产品名称2 <asp:TextBox ID="txtProduce_Name2" runat="server" />
产品标准2 <asp:TextBox ID="txtProduce_Standard2" runat="server" />
产品代码2 <asp:TextBox ID="txtProduce_ID2" runat="server" />
产品名称3 <asp:TextBox ID="txtProduce_Name3" runat="server" />
产品标准3 <asp:TextBox ID="txtProduce_Standard3" runat="server" />
产品代码3 <asp:TextBox ID="txtProduce_ID3" runat="server" />
经营规模 <asp:TextBox ID="txtManage_Scale" runat="server" />
申请份数 <asp:TextBox ID="txtApply_Copy_Num" runat="server" />
主管单位 <asp:TextBox ID="txtParent_Uint_Name" runat="server" />
主管单位代码 <asp:TextBox ID="txtParent_Uint_ID" runat="server" />
批准单位代码 <asp:TextBox ID="txtConfirm_Unit_ID" runat="server" />
批准文号 <asp:TextBox ID="txtConfirm_Unit_SN" runat="server" />
成立年 <asp:TextBox ID="txtSucceed_BeginDateN" runat="server" />
终止年 <asp:TextBox ID="txtSucceed_EndDateN" runat="server" />
申请人 <asp:TextBox ID="txtApplyPerson_Name" runat="server" />
申请年 <asp:TextBox ID="txtApply_DateN" runat="server" />
备注 <asp:TextBox ID="txtRmark" runat="server" />
<asp:Button ID="btnEdit" runat="server" Text="修改" />
成立月 <asp:TextBox ID="txtSucceed_BeginDateY" runat="server" />
成立日 <asp:TextBox ID="txtSucceed_BeginDateR" runat="server" />
终止月 <asp:TextBox ID="txtSucceed_EndDateY" runat="server" />
终止日 <asp:TextBox ID="txtSucceed_EndDateR" runat="server" />
申请月 <asp:TextBox ID="txtApply_DateY" runat="server" />
申请日 <asp:TextBox ID="txtApply_DateR" runat="server" />
<asp:Button ID="btnAddPrint" runat="server" Text="保存并打印" />
<asp:Button ID="btnEditPrint" runat="server" Text="修改并打印" />
<asp:Button ID="Button1" runat="server" Text="打印" />
申请项目 <asp:CheckBoxList ID="rblApply_Project" runat="server"><asp:ListItem Value="BF">BF</asp:ListItem><asp:ListItem Value="BG">BG</asp:ListItem><asp:ListItem Value="HZ">HZ</asp:ListItem><asp:ListItem Value="IC">IC</asp:ListItem><asp:ListItem Value="NO">NO</asp:ListItem><asp:ListItem Value="QZ">QZ</asp:ListItem><asp:ListItem Value="XSB">XSB</asp:ListItem><asp:ListItem Value="YES">YES</asp:ListItem><asp:ListItem Value="YZ">YZ</asp:ListItem></asp:CheckBoxList>
批准单位 <asp:DropDownList ID="DDownListConfirm_Unit_Name" runat="server"><asp:ListItem Value="工商行政管理局">工商行政管理局</asp:ListItem></asp:DropDownList>
<asp:Button ID="btnExport" runat="server" Text="导出" />
<asp:Button ID="btnAdd" runat="server" Text="保存" />
</form>
</body>
</html>
