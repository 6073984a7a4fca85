<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Bswb.bmxxedit3_xg" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Button ID="btnSave" runat="server" Text="下一步" />
<asp:ValidationSummary ID="valSum" runat="server" />
<table id="tab1" runat="server"></table>
招生单位代码 <asp:TextBox ID="txtdwdm" runat="server" />
招生单位名称 <asp:TextBox ID="txtdwmc" runat="server" />
报考院系 <asp:DropDownList ID="drpbkyx" runat="server" />
报考专业 <asp:DropDownList ID="drpbkzy" runat="server" />
研究方向 <asp:DropDownList ID="drpyjfx" runat="server" />
报考博导 <asp:DropDownList ID="drpds" runat="server" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" />
报考类别 <asp:DropDownList ID="drpbklb" runat="server" />
专项计划 <asp:DropDownList ID="drpzxjh" runat="server" />
固定电话 <asp:TextBox ID="txtgddh" runat="server" />
移动电话 <asp:TextBox ID="txtyddh" runat="server" />
电子邮箱 <asp:TextBox ID="txtksdzyx" runat="server" />
定向委培单位所在地 <asp:TextBox ID="txtdxwpdwszd" runat="server" />
定向委培单位所在地代码 <asp:TextBox ID="txtdxwpdwszdm" runat="server" />
考生通信地址 <asp:TextBox ID="txtkstxdz" runat="server" />
邮政编码 <asp:TextBox ID="txtkstxdzyzbm" runat="server" />
定向委培单位 <asp:TextBox ID="txtdxwpdw" runat="server" />
考试科目 <asp:DropDownList ID="drpkskm" runat="server" />
备用信息1 <asp:TextBox ID="txtbyxx" runat="server" />
备用信息2 <asp:TextBox ID="txtbyxx1" runat="server" />
备用信息3 <asp:TextBox ID="txtbyxx2" runat="server" />
备用信息4 <asp:TextBox ID="txtbyxx3" runat="server" />
<asp:Button ID="btnback" runat="server" Text="上一步" />
<table><tr id="HtmlWpdwszd" runat="server"></tr></table>
<table><tr id="HtmlWpdw" runat="server"></tr></table>
<asp:Button ID="btn1" runat="server" Text="清除定向委培单位所在地" />
<asp:Label ID="lblbyxx" runat="server" />
<asp:Label ID="lblbyxx1" runat="server" />
<asp:Label ID="lblbyxx2" runat="server" />
<asp:Label ID="lblbyxx3" runat="server" />
主持项目名称及时间1 <asp:TextBox ID="txtmcsj0" runat="server" />
主持项目级别1 <asp:TextBox ID="txtxmjb0" runat="server" />
主持项目经费1 <asp:TextBox ID="txtxmjf0" runat="server" />
主持项目完成情况1 <asp:TextBox ID="txtwcqk0" runat="server" />
主持项目名称及时间2 <asp:TextBox ID="txtmcsj1" runat="server" />
主持项目级别2 <asp:TextBox ID="txtxmjb1" runat="server" />
主持项目经费2 <asp:TextBox ID="txtxmjf1" runat="server" />
主持项目完成情况2 <asp:TextBox ID="txtwcqk1" runat="server" />
主持项目名称及时间3 <asp:TextBox ID="txtmcsj2" runat="server" />
主持项目级别3 <asp:TextBox ID="txtxmjb2" runat="server" />
主持项目经费3 <asp:TextBox ID="txtxmjf2" runat="server" />
主持项目完成情况3 <asp:TextBox ID="txtwcqk2" runat="server" />
主持项目名称及时间4 <asp:TextBox ID="txtmcsj3" runat="server" />
主持项目级别4 <asp:TextBox ID="txtxmjb3" runat="server" />
主持项目经费4 <asp:TextBox ID="txtxmjf3" runat="server" />
主持项目完成情况4 <asp:TextBox ID="txtwcqk3" runat="server" />
主持项目名称及时间5 <asp:TextBox ID="txtmcsj4" runat="server" />
主持项目级别5 <asp:TextBox ID="txtxmjb4" runat="server" />
主持项目经费5 <asp:TextBox ID="txtxmjf4" runat="server" />
主持项目完成情况5 <asp:TextBox ID="txtwcqk4" runat="server" />
参加项目名称及时间1 <asp:TextBox ID="txtmchsj0" runat="server" />
参加项目级别及经费1 <asp:TextBox ID="txtjbjf0" runat="server" />
参加项目本人排序1 <asp:TextBox ID="txtbrpx0" runat="server" />
参加项目完成情况1 <asp:TextBox ID="txtwcdqk0" runat="server" />
参加项目名称及时间2 <asp:TextBox ID="txtmchsj1" runat="server" />
参加项目级别及经费2 <asp:TextBox ID="txtjbjf1" runat="server" />
参加项目本人排序2 <asp:TextBox ID="txtbrpx1" runat="server" />
参加项目完成情况2 <asp:TextBox ID="txtwcdqk1" runat="server" />
参加项目名称及时间3 <asp:TextBox ID="txtmchsj2" runat="server" />
参加项目级别及经费3 <asp:TextBox ID="txtjbjf2" runat="server" />
参加项目本人排序3 <asp:TextBox ID="txtbrpx2" runat="server" />
参加项目完成情况3 <asp:TextBox ID="txtwcdqk2" runat="server" />
参加项目名称及时间4 <asp:TextBox ID="txtmchsj3" runat="server" />
参加项目级别及经费4 <asp:TextBox ID="txtjbjf3" runat="server" />
参加项目本人排序4 <asp:TextBox ID="txtbrpx3" runat="server" />
参加项目完成情况4 <asp:TextBox ID="txtwcdqk3" runat="server" />
参加项目名称及时间5 <asp:TextBox ID="txtmchsj4" runat="server" />
参加项目级别及经费5 <asp:TextBox ID="txtjbjf4" runat="server" />
参加项目本人排序5 <asp:TextBox ID="txtbrpx4" runat="server" />
参加项目完成情况5 <asp:TextBox ID="txtwcdqk4" runat="server" />
获奖名称及时间1 <asp:TextBox ID="txthjmcsj0" runat="server" />
获奖级别1 <asp:TextBox ID="txthjjb0" runat="server" />
获奖本人排序1 <asp:TextBox ID="txtbrdpx0" runat="server" />
获奖名称及时间2 <asp:TextBox ID="txthjmcsj1" runat="server" />
获奖级别2 <asp:TextBox ID="txthjjb1" runat="server" />
获奖本人排序2 <asp:TextBox ID="txtbrdpx1" runat="server" />
获奖名称及时间3 <asp:TextBox ID="txthjmcsj2" runat="server" />
获奖级别3 <asp:TextBox ID="txthjjb2" runat="server" />
获奖本人排序3 <asp:TextBox ID="txtbrdpx2" runat="server" />
获奖名称及时间4 <asp:TextBox ID="txthjmcsj3" runat="server" />
获奖级别4 <asp:TextBox ID="txthjjb3" runat="server" />
获奖本人排序4 <asp:TextBox ID="txtbrdpx3" runat="server" />
获奖名称及时间5 <asp:TextBox ID="txthjmcsj4" runat="server" />
获奖级别5 <asp:TextBox ID="txthjjb4" runat="server" />
获奖本人排序5 <asp:TextBox ID="txtbrdpx4" runat="server" />
<table id="Htmlzcxm" runat="server"></table>
<table id="Htmlcjxm" runat="server"></table>
<table id="Htmlshjl" runat="server"></table>
</form>
</body>
</html>
