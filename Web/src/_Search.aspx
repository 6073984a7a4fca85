<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Search" %>
<%@ Register Src="~/Top.ascx" TagName="Module_Top" TagPrefix="uc1" %>
<html>
<head><title></title>
<script type="text/javascript">
// Ajax_Search.aspx answers "count@@html" for the chosen features (two at most).
function search(page) {
    var f = ['type', 'char', 'age', 'job', 'star', 'bust', 'waist', 'hips', 'height', 'weight', 'pro1', 'city1', 'pro2', 'city2'], ids = { type: 'ddlType', 'char': 'ddlChar', job: 'ddlJob', pro1: 'ddlPro1', pro2: 'ddlPro2' };
    var data = 'page=' + page;
    for (var i = 0; i < f.length; i++) data += '&' + f[i] + '=' + encodeURIComponent(document.getElementById(ids[f[i]] || f[i]).value);
    var x = new XMLHttpRequest();
    x.open('POST', 'Ajax_Search.aspx', false);
    x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    x.send(data);
    var r = x.responseText.split('@@');
    document.getElementById('count').innerHTML = r[0];
    document.getElementById('result').innerHTML = r[1];
}
</script>
</head>
<body>
<form runat="server">
<uc1:Module_Top ID="Top1" runat="server" />
<p>类型 <select id="ddlType" runat="server"><option value="0">不限</option><option value="1">风格</option><option value="2">身材</option><option value="3">场景</option></select>
性格 <select id="ddlChar" runat="server"><option value="0">不限</option><option value="1">活泼</option><option value="2">温柔</option><option value="3">文静</option><option value="4">个性</option></select>
职业 <select id="ddlJob" runat="server"><option value="0">不限</option><option value="1">大学生</option><option value="2">研究生</option><option value="3">白领</option><option value="4">教师</option><option value="5">护士</option><option value="6">空姐</option><option value="7">销售</option><option value="8">模特</option><option value="9">演员</option><option value="10">歌手</option><option value="11">舞蹈</option><option value="12">自由职业</option><option value="13">其他</option></select>
年龄 <select id="age"><option value="0">不限</option><option value="18">18</option><option value="19">19</option><option value="20">20</option><option value="21">21</option><option value="22">22</option><option value="23">23</option><option value="24">24</option><option value="25">25</option><option value="26">26</option><option value="27">27</option><option value="28">28</option><option value="29">29</option><option value="30">30</option><option value="31">31</option><option value="32">32</option><option value="33">33</option><option value="34">34</option><option value="35">35</option><option value="36">36</option><option value="37">37</option><option value="38">38</option><option value="39">39</option><option value="40">40</option></select>
星座 <select id="star"><option value="0">不限</option><option value="1">白羊座</option><option value="2">金牛座</option><option value="3">双子座</option><option value="4">巨蟹座</option><option value="5">狮子座</option><option value="6">处女座</option><option value="7">天秤座</option><option value="8">天蝎座</option><option value="9">射手座</option><option value="10">摩羯座</option><option value="11">水瓶座</option><option value="12">双鱼座</option></select></p>
<p>胸围 <input id="bust" value="0" /> 腰围 <input id="waist" value="0" /> 臀围 <input id="hips" value="0" /> 身高 <input id="height" value="0" /> 体重 <input id="weight" value="0" /></p>
<p>居住地 <select id="ddlPro1" runat="server"></select> 居住城市 <input id="city1" value="" /> 家乡 <select id="ddlPro2" runat="server"></select> 家乡城市 <input id="city2" value="" /></p>
<input type="button" value="搜索" onclick="search(0);" />
</form>
<p>共 <span id="count"></span></p>
<div id="result"></div>
</body>
</html>
