-- Admissions5: the tables of the database HIS, with the columns the pages and layers read and write. SQL Server (T-SQL).

CREATE TABLE c_standardcode (
	id nvarchar(100) NULL,
	codefield1 nvarchar(100) NULL,
	codefield2 nvarchar(100) NULL,
	codename nvarchar(100) NULL,
	codetable nvarchar(100) NULL,
	enable nvarchar(100) NULL,
	levelid nvarchar(100) NULL,
	sortid int NULL
);
GO

CREATE TABLE dm_bklbm (
	bklb nvarchar(100) NULL,
	bklbm nvarchar(100) NULL
);
GO

CREATE TABLE dm_bklbm_bs (
	bklb nvarchar(100) NULL,
	bklbm nvarchar(100) NULL,
	lqlbm nvarchar(100) NULL
);
GO

CREATE TABLE dm_bkxxxs_bs (
	dm nvarchar(100) NULL,
	dmmc nvarchar(100) NULL
);
GO

CREATE TABLE dm_bkxxxs_ss (
	dm nvarchar(100) NULL,
	dmmc nvarchar(100) NULL
);
GO

CREATE TABLE dm_dwxz_bs (
	dwxz nvarchar(100) NULL,
	dwxzm nvarchar(100) NULL
);
GO

CREATE TABLE dm_gdyxdw (
	yxdm nvarchar(100) NULL,
	yxmc nvarchar(100) NULL
);
GO

CREATE TABLE dm_hxlb (
	hxlbdm nvarchar(100) NULL,
	hxmc nvarchar(100) NULL
);
GO

CREATE TABLE dm_jg (
	dm nvarchar(100) NULL,
	dmmc nvarchar(100) NULL
);
GO

CREATE TABLE dm_ksfs (
	ksfs nvarchar(100) NULL,
	ksfsm nvarchar(100) NULL
);
GO

CREATE TABLE dm_ksfs_bs (
	dm nvarchar(100) NULL,
	dmmc nvarchar(100) NULL
);
GO

CREATE TABLE dm_ksly (
	ksly nvarchar(100) NULL,
	kslym nvarchar(100) NULL
);
GO

CREATE TABLE dm_ksly_bs (
	ksly nvarchar(100) NULL,
	kslym nvarchar(100) NULL
);
GO

CREATE TABLE dm_lqlb (
	lqlbm nvarchar(100) NULL,
	lqlbmc nvarchar(100) NULL
);
GO

CREATE TABLE dm_lqlb1 (
	lqlbm nvarchar(100) NULL,
	lqlbmc nvarchar(100) NULL
);
GO

CREATE TABLE dm_mz (
	mz nvarchar(100) NULL,
	mzm nvarchar(100) NULL
);
GO

CREATE TABLE dm_xq (
	dm nvarchar(100) NULL,
	dmmc nvarchar(100) NULL
);
GO

CREATE TABLE dm_xsxwdw_bs (
	yxdm nvarchar(100) NULL,
	yxmc nvarchar(100) NULL
);
GO

CREATE TABLE dm_xwfs_bs (
	xwfs nvarchar(100) NULL,
	xwfsm nvarchar(100) NULL
);
GO

CREATE TABLE dm_xwlx_bs (
	dm nvarchar(100) NULL,
	dmmc nvarchar(100) NULL
);
GO

CREATE TABLE dm_xxfl (
	dwdm nvarchar(100) NULL,
	gxxz nvarchar(100) NULL
);
GO

CREATE TABLE dm_xyjr (
	xyjrdm nvarchar(100) NULL,
	xyjrmc nvarchar(100) NULL
);
GO

CREATE TABLE dm_xzqh (
	dqmc nvarchar(100) NULL,
	xzqh nvarchar(100) NULL
);
GO

CREATE TABLE dm_zhxl (
	xl nvarchar(100) NULL,
	xlm nvarchar(100) NULL
);
GO

CREATE TABLE dm_zhxl_bs (
	xl nvarchar(100) NULL,
	xlm nvarchar(100) NULL
);
GO

CREATE TABLE dm_zhxw (
	xw nvarchar(100) NULL,
	xwm nvarchar(100) NULL
);
GO

CREATE TABLE dm_zjlxm (
	zjlx nvarchar(100) NULL,
	zjlxm nvarchar(100) NULL
);
GO

CREATE TABLE dm_zxjh (
	zxjh nvarchar(100) NULL,
	zxjhm nvarchar(100) NULL
);
GO

CREATE TABLE dm_zzmm (
	zzmm nvarchar(100) NULL,
	zzmmm nvarchar(100) NULL
);
GO

CREATE TABLE fsksjfxx_ss (
	ksbh nvarchar(100) NULL,
	jfbz nvarchar(100) NULL
);
GO

CREATE TABLE jccscj_tms (
	nd nvarchar(100) NULL,
	jccscj decimal(10,2) NULL,
	xh nvarchar(100) NULL
);
GO

CREATE TABLE lqzt (
	dm nvarchar(100) NULL,
	dmmc nvarchar(100) NULL
);
GO

CREATE TABLE py_xs (
	xsbh nvarchar(100) NULL,
	xsmc nvarchar(100) NULL,
	xwhbh nvarchar(100) NULL
);
GO

CREATE TABLE py_xs_zy (
	zydm nvarchar(100) NULL,
	xsbh nvarchar(100) NULL,
	xslb nvarchar(100) NULL
);
GO

CREATE TABLE py_zy (
	zydm nvarchar(100) NULL,
	mc nvarchar(100) NULL
);
GO

-- The stand-in of the graduate management system's data (py_xs, py_zy, py_xs_zy belong to that system; no
-- screen here keeps them): two departments, each its own degree unit (xwhbh, as SearchYx lists a
-- department's own unit), each teaching two masters' majors (xslb 0) under codes of the national discipline
-- catalogue. A college made on dmwh_yx with a department's code takes its majors on MajorManagePage (获取).
INSERT INTO py_xs (xsbh, xsmc, xwhbh) VALUES ('001', N'经济学院', '001');
INSERT INTO py_xs (xsbh, xsmc, xwhbh) VALUES ('002', N'文学院', '002');
INSERT INTO py_zy (zydm, mc) VALUES ('020101', N'政治经济学');
INSERT INTO py_zy (zydm, mc) VALUES ('020104', N'西方经济学');
INSERT INTO py_zy (zydm, mc) VALUES ('050101', N'文艺学');
INSERT INTO py_zy (zydm, mc) VALUES ('050103', N'汉语言文字学');
INSERT INTO py_xs_zy (xsbh, zydm, xslb) VALUES ('001', '020101', '0');
INSERT INTO py_xs_zy (xsbh, zydm, xslb) VALUES ('001', '020104', '0');
INSERT INTO py_xs_zy (xsbh, zydm, xslb) VALUES ('002', '050101', '0');
INSERT INTO py_xs_zy (xsbh, zydm, xslb) VALUES ('002', '050103', '0');
GO

CREATE TABLE sys_user (
	userid nvarchar(100) NULL,
	passwd nvarchar(100) NULL,
	role nvarchar(100) NULL,
	ssyx nvarchar(100) NULL,
	status nvarchar(100) NULL,
	username nvarchar(100) NULL
);
GO

CREATE TABLE t_comm_groupmodule (
	groupcode nvarchar(100) NULL,
	modulecode nvarchar(100) NULL
);
GO

CREATE TABLE t_comm_module (
	filename nvarchar(100) NULL,
	imagename nvarchar(100) NULL,
	levelid int NULL,
	modulecode nvarchar(100) NULL,
	moduledesc nvarchar(100) NULL,
	state int NULL,
	target nvarchar(100) NULL,
	toplevelid nvarchar(100) NULL,
	visible nvarchar(100) NULL
);
GO

CREATE TABLE t_comm_usergroup (
	groupcode nvarchar(100) NOT NULL,
	groupdesc nvarchar(100) NULL,
	CONSTRAINT PK_t_comm_usergroup PRIMARY KEY (groupcode)
);
GO

CREATE TABLE t_comm_useringroup (
	userid nvarchar(100) NULL,
	groupcode nvarchar(100) NULL
);
GO

CREATE TABLE xj (
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	csrq datetime NULL,
	dsbh nvarchar(100) NULL,
	gzdwym nvarchar(100) NULL,
	hxszy nvarchar(100) NULL,
	hyzkm nvarchar(100) NULL,
	jg nvarchar(100) NULL,
	jtdqm nvarchar(100) NULL,
	kslym nvarchar(100) NULL,
	ljcj decimal(10,2) NULL,
	lxdh nvarchar(100) NULL,
	lxdz nvarchar(100) NULL,
	mzm nvarchar(100) NULL,
	nj nvarchar(100) NULL,
	passwd nvarchar(100) NULL,
	pylbm nvarchar(100) NULL,
	rxfsm nvarchar(100) NULL,
	rxqxwm nvarchar(100) NULL,
	rxrq nvarchar(100) NULL,
	sfzh nvarchar(100) NULL,
	status nvarchar(100) NULL,
	whcdm nvarchar(100) NULL,
	xb nvarchar(100) NULL,
	xf nvarchar(100) NULL,
	xh nvarchar(100) NULL,
	xm nvarchar(100) NULL,
	xsfl nvarchar(100) NULL,
	xslb nvarchar(100) NULL,
	xyjrm nvarchar(100) NULL,
	xzqh nvarchar(100) NULL,
	ybyrq nvarchar(100) NULL,
	ybyyxm nvarchar(100) NULL,
	ygzdw nvarchar(100) NULL,
	yhkh nvarchar(100) NULL,
	zkzh nvarchar(100) NULL,
	zxjh nvarchar(100) NULL,
	zzmmm nvarchar(100) NULL
);
GO

CREATE TABLE xk_ml (
	mldm nvarchar(100) NULL,
	mlmc nvarchar(100) NULL
);
GO

CREATE TABLE xk_xwzydm (
	bz nvarchar(2000) NULL,
	jwzydm nvarchar(100) NULL,
	jwzymc nvarchar(100) NULL,
	mldm nvarchar(100) NULL,
	xkjsxz nvarchar(100) NULL,
	yjxkdm nvarchar(100) NULL
);
GO

CREATE TABLE xk_yjxk (
	bz nvarchar(2000) NULL,
	xkdm nvarchar(100) NULL,
	xkjsxz nvarchar(100) NULL,
	xkmc nvarchar(100) NULL
);
GO

CREATE TABLE zcjqzwh_tms (
	nd nvarchar(100) NULL,
	fscjmf decimal(10,2) NULL,
	fscjxs decimal(10,2) NULL,
	jccjmf decimal(10,2) NULL,
	jccjxs decimal(10,2) NULL,
	lbid nvarchar(100) NULL,
	pscjmf decimal(10,2) NULL,
	pscjxs decimal(10,2) NULL,
	zcjmf decimal(10,2) NULL
);
GO

CREATE TABLE zs_bbk (
	userid nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	bkbdbh nvarchar(100) NULL,
	bkbdsx nvarchar(100) NULL,
	bkbdxm nvarchar(100) NULL,
	bkbydwm nvarchar(100) NULL,
	bkbydwmc nvarchar(100) NULL,
	bkbyny nvarchar(100) NULL,
	bkbyzsbh nvarchar(100) NULL,
	bkbyzydm nvarchar(100) NULL,
	bkbyzymc nvarchar(100) NULL,
	bklbm nvarchar(100) NULL,
	bkxxxs nvarchar(100) NULL,
	bkyjfxm nvarchar(100) NULL,
	bkyjfxmc nvarchar(100) NULL,
	bkyxsm nvarchar(100) NULL,
	bkyxsmc nvarchar(100) NULL,
	bkzydm nvarchar(100) NULL,
	bkzymc nvarchar(100) NULL,
	byxx nvarchar(100) NULL,
	byxx1 nvarchar(100) NULL,
	byxx2 nvarchar(100) NULL,
	byxx3 nvarchar(100) NULL,
	csdm nvarchar(100) NULL,
	csrq datetime NULL,
	daszdm nvarchar(100) NULL,
	daszdw nvarchar(100) NULL,
	daszdwdz nvarchar(100) NULL,
	daszdwyzbm nvarchar(100) NULL,
	dwdm nvarchar(100) NULL,
	dwmc nvarchar(100) NULL,
	dxwpdw nvarchar(100) NULL,
	dxwpdwszdm nvarchar(100) NULL,
	dzxx nvarchar(100) NULL,
	fblwzz nvarchar(2000) NULL,
	fsbj nvarchar(100) NULL,
	hfm nvarchar(100) NULL,
	hkszdm nvarchar(100) NULL,
	jgdm nvarchar(100) NULL,
	jlcf nvarchar(2000) NULL,
	jlcs nvarchar(100) NULL,
	jtcy nvarchar(2000) NULL,
	ksfsm nvarchar(100) NULL,
	kslym nvarchar(100) NULL,
	lqbj nvarchar(100) NULL,
	lxdh nvarchar(100) NULL,
	mzm nvarchar(100) NULL,
	pgbj nvarchar(100) NULL,
	rxjj nvarchar(100) NULL,
	sqrq datetime NULL,
	ssbydw nvarchar(100) NULL,
	ssbydwm nvarchar(100) NULL,
	ssbyny nvarchar(100) NULL,
	ssbyzsbh nvarchar(100) NULL,
	ssbyzydm nvarchar(100) NULL,
	ssbyzymc nvarchar(100) NULL,
	ssxwdw nvarchar(100) NULL,
	ssxwdwm nvarchar(100) NULL,
	ssxwfs nvarchar(100) NULL,
	ssxwny nvarchar(100) NULL,
	ssxwzsbh nvarchar(100) NULL,
	ssxwzydm nvarchar(100) NULL,
	ssxwzymc nvarchar(100) NULL,
	sxbj nvarchar(100) NULL,
	txdz nvarchar(100) NULL,
	wgym nvarchar(100) NULL,
	wgymc nvarchar(100) NULL,
	xbm nvarchar(100) NULL,
	xlm nvarchar(100) NULL,
	xm nvarchar(100) NULL,
	xmpy nvarchar(100) NULL,
	xsxwdw nvarchar(100) NULL,
	xsxwdwm nvarchar(100) NULL,
	xsxwny nvarchar(100) NULL,
	xsxwzsbh nvarchar(100) NULL,
	xsxwzydm nvarchar(100) NULL,
	xsxwzymc nvarchar(100) NULL,
	xwm nvarchar(100) NULL,
	xxgzdw nvarchar(100) NULL,
	xxgzdwxz nvarchar(100) NULL,
	xxgzjl nvarchar(2000) NULL,
	xyjrm nvarchar(100) NULL,
	yddh nvarchar(100) NULL,
	ywk1m nvarchar(100) NULL,
	ywk1mc nvarchar(100) NULL,
	ywk2m nvarchar(100) NULL,
	ywk2mc nvarchar(100) NULL,
	ywk3m nvarchar(100) NULL,
	ywk3mc nvarchar(100) NULL,
	yzbm nvarchar(100) NULL,
	zcxh nvarchar(100) NULL,
	zjhm nvarchar(100) NULL,
	zjlx nvarchar(100) NULL,
	zxjh nvarchar(100) NULL,
	zzmmm nvarchar(100) NULL
);
GO

CREATE TABLE zs_bs_cscj (
	id int IDENTITY(1,1) NOT NULL,
	ksbh nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	cj float NULL,
	dydm nvarchar(100) NULL,
	kskmdm nvarchar(100) NULL
);
GO

CREATE TABLE zs_bs_cscjtmp1 (
	id int IDENTITY(1,1) NOT NULL,
	ksbh nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	cj float NULL,
	dydm nvarchar(100) NULL,
	kskmdm nvarchar(100) NULL
);
GO

CREATE TABLE zs_bs_cscjtmp2 (
	ksbh nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	cj float NULL,
	dydm nvarchar(100) NULL,
	kskmdm nvarchar(100) NULL
);
GO

CREATE TABLE zs_bs_dsxx (
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	dsbh nvarchar(100) NULL,
	dssx nvarchar(100) NULL,
	dsxm nvarchar(100) NULL,
	zjlx nvarchar(100) NULL,
	zjhm nvarchar(100) NULL,
	zsrs int NULL
);
GO

CREATE TABLE zs_bs_fscj (
	ksbh nvarchar(100) NULL,
	cscj decimal(10,2) NULL,
	fscj decimal(10,2) NULL,
	zhcj decimal(10,2) NULL,
	pm nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	tjbj nvarchar(100) NULL
);
GO

CREATE TABLE zs_bs_fsqjwh (
	nd nvarchar(100) NULL,
	fs1 decimal(10,2) NULL,
	fs11 decimal(10,2) NULL,
	fs2 decimal(10,2) NULL,
	fs21 decimal(10,2) NULL,
	fs3 decimal(10,2) NULL,
	fs31 decimal(10,2) NULL,
	fs4 decimal(10,2) NULL,
	fs41 decimal(10,2) NULL,
	fs5 decimal(10,2) NULL,
	fs51 decimal(10,2) NULL,
	mfz decimal(10,2) NULL
);
GO

CREATE TABLE zs_bs_fstzsbz (
	fsdd nvarchar(100) NULL,
	fssj nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	zysx nvarchar(max) NULL
);
GO

CREATE TABLE zs_bs_jkls (
	id int IDENTITY(1,1) NOT NULL,
	bm nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	sfzjk nvarchar(100) NULL,
	xb nvarchar(100) NULL,
	xm nvarchar(100) NULL,
	zbh nvarchar(100) NULL
);
GO

CREATE TABLE zs_bs_jscj (
	ksbh nvarchar(100) NULL,
	zzllcj float NULL,
	jscj1 decimal(10,2) NULL,
	jscj2 decimal(10,2) NULL,
	tjbj nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	jskm1 nvarchar(100) NULL,
	jskm2 nvarchar(100) NULL
);
GO

CREATE TABLE zs_bs_jxjlb (
	lbdm nvarchar(100) NULL,
	lbmc nvarchar(100) NULL,
	px int NULL
);
GO

CREATE TABLE zs_bs_kcap (
	ksbh nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	dydm nvarchar(100) NULL,
	jkls1 nvarchar(100) NULL,
	jkls2 nvarchar(100) NULL,
	jsbh nvarchar(100) NULL,
	kch nvarchar(100) NULL
);
GO

CREATE TABLE zs_bs_kcap_tmp (
	kch nvarchar(100) NULL,
	jsbh nvarchar(100) NULL
);
GO

CREATE TABLE zs_bs_kmcj (
	id nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	yjfxdm nvarchar(100) NULL,
	dsbh nvarchar(100) NULL,
	kskmzbh nvarchar(100) NULL,
	kskmdm nvarchar(100) NULL,
	tjbj nvarchar(100) NULL
);
GO

CREATE TABLE zs_bs_kskm (
	kskmdm nvarchar(100) NULL,
	kskmmc nvarchar(100) NULL,
	dydm nvarchar(100) NULL,
	mtyx nvarchar(100) NULL,
	mfz decimal(10,2) NULL,
	xzbj nvarchar(100) NULL,
	cksm nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	tjbj nvarchar(100) NULL,
	sjkm nvarchar(100) NULL
);
GO

CREATE TABLE zs_bs_kssjsz (
	dym nvarchar(100) NULL,
	ksrq nvarchar(100) NULL,
	kssj nvarchar(100) NULL,
	bz nvarchar(2000) NULL
);
GO

CREATE TABLE zs_bs_lqb (
	ksbh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	blbj nvarchar(100) NULL,
	blzgnx nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	dabj nvarchar(100) NULL,
	dsbh nvarchar(100) NULL,
	jxjlb nvarchar(100) NULL,
	lqbj nvarchar(100) NULL,
	lqlb nvarchar(100) NULL,
	lqlbm nvarchar(100) NULL,
	nlqpm nvarchar(100) NULL,
	tjbj nvarchar(100) NULL,
	xh nvarchar(100) NULL,
	xysbj nvarchar(100) NULL,
	yxsm nvarchar(100) NULL,
	zsbbj nvarchar(100) NULL,
	zsjg nvarchar(100) NULL
);
GO

CREATE TABLE zs_bs_pgfsyy (
	ksbh nvarchar(100) NULL,
	pgyy nvarchar(2000) NULL,
	zbyj nvarchar(2000) NULL
);
GO

CREATE TABLE zs_bs_rxjj (
	userid nvarchar(100) NULL,
	rxjj nvarchar(100) NULL
);
GO

CREATE TABLE zs_bs_xjybk (
	nd nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	ksfsm nvarchar(100) NULL,
	xh nvarchar(100) NULL
);
GO

CREATE TABLE zs_bs_xxfsbzk (
	nd nvarchar(100) NULL,
	hxlb nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	zyms nvarchar(100) NULL,
	hxyxsm nvarchar(100) NULL,
	ksfsm nvarchar(100) NULL,
	wgycj float NULL,
	ywk1cj float NULL,
	ywk2cj float NULL,
	zf float NULL
);
GO

CREATE TABLE zs_bs_yjfx (
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	tjbj nvarchar(100) NULL,
	yjfxm nvarchar(100) NULL,
	yjfxmc nvarchar(100) NULL
);
GO

CREATE TABLE zs_bs_yxnzrs (
	id nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	dsbh nvarchar(100) NULL,
	zsrs int NULL
);
GO

CREATE TABLE zs_bs_yxsh (
	yxsh nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	jzgbrs int NULL,
	lxfs nvarchar(100) NULL,
	nfsrs int NULL,
	nzjhnrs int NULL,
	nzsrs int NULL,
	yjdz nvarchar(100) NULL,
	yjsms nvarchar(100) NULL,
	yxmc nvarchar(100) NULL,
	yxsm nvarchar(100) NULL,
	yzbm nvarchar(100) NULL,
	zsfzr nvarchar(100) NULL,
	zsjhxds nvarchar(100) NULL
);
GO

CREATE TABLE zs_bs_zydm (
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	jc nvarchar(100) NULL,
	jzgbrs int NULL,
	wpjf nvarchar(100) NULL,
	zcjf nvarchar(100) NULL,
	zymc nvarchar(100) NULL
);
GO

CREATE TABLE zs_bsfsmdqd_tj (
	yxsh nvarchar(100) NULL,
	tjbj nvarchar(100) NULL,
	shzt nvarchar(100) NULL
);
GO

CREATE TABLE zs_bswb_cjxm (
	userid nvarchar(100) NULL,
	cjxmmcsj nvarchar(100) NULL,
	cjxmjbjf nvarchar(100) NULL,
	cjxmbrpx nvarchar(100) NULL,
	cjxmwcqk nvarchar(100) NULL
);
GO

CREATE TABLE zs_bswb_qtxx (
	userid nvarchar(100) NULL,
	brzdwt nvarchar(2000) NULL,
	brzyjjly nvarchar(2000) NULL,
	bslwtm nvarchar(2000) NULL,
	cbcg nvarchar(2000) NULL,
	dbrq nvarchar(100) NULL,
	ggfx nvarchar(2000) NULL,
	jsxmjzc nvarchar(2000) NULL,
	jttxc nvarchar(2000) NULL,
	kszs nvarchar(2000) NULL,
	sslwtm nvarchar(2000) NULL,
	wysp nvarchar(2000) NULL,
	zbqk nvarchar(2000) NULL,
	zwwy nvarchar(2000) NULL,
	zyshgxzdwt nvarchar(2000) NULL
);
GO

CREATE TABLE zs_bswb_shjl (
	userid nvarchar(100) NULL,
	shjlmcsj nvarchar(100) NULL,
	shjlhjjb nvarchar(100) NULL,
	shjlbrpx nvarchar(100) NULL
);
GO

CREATE TABLE zs_bswb_zcxm (
	userid nvarchar(100) NULL,
	zcxmmcsj nvarchar(100) NULL,
	zcxmxmjb nvarchar(100) NULL,
	zcxmxmjf nvarchar(100) NULL,
	zcxmwcqk nvarchar(100) NULL
);
GO

CREATE TABLE zs_bswbxxb (
	userid nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	bkbdbh nvarchar(100) NULL,
	bkbdsx nvarchar(100) NULL,
	bkbdxm nvarchar(100) NULL,
	bkbydwm nvarchar(100) NULL,
	bkbydwmc nvarchar(100) NULL,
	bkbyny nvarchar(100) NULL,
	bkbyzsbh nvarchar(100) NULL,
	bkbyzydm nvarchar(100) NULL,
	bkbyzymc nvarchar(100) NULL,
	bklbm nvarchar(100) NULL,
	bkxxxs nvarchar(100) NULL,
	bkyjfxm nvarchar(100) NULL,
	bkyjfxmc nvarchar(100) NULL,
	bkyxsm nvarchar(100) NULL,
	bkyxsmc nvarchar(100) NULL,
	bkzydm nvarchar(100) NULL,
	bkzymc nvarchar(100) NULL,
	bmfbj nvarchar(100) NULL,
	bsbydw nvarchar(100) NULL,
	bsbydwm nvarchar(100) NULL,
	bsbyny nvarchar(100) NULL,
	bsxwdw nvarchar(100) NULL,
	bsxwdwm nvarchar(100) NULL,
	bsxwny nvarchar(100) NULL,
	bsxwzydm nvarchar(100) NULL,
	bsxwzymc nvarchar(100) NULL,
	byxx nvarchar(100) NULL,
	byxx1 nvarchar(100) NULL,
	byxx2 nvarchar(100) NULL,
	byxx3 nvarchar(100) NULL,
	clbj nvarchar(100) NULL,
	csdm nvarchar(100) NULL,
	csrq datetime NULL,
	daszdm nvarchar(100) NULL,
	daszdw nvarchar(100) NULL,
	daszdwdz nvarchar(100) NULL,
	daszdwyzbm nvarchar(100) NULL,
	dwdm nvarchar(100) NULL,
	dwmc nvarchar(100) NULL,
	dxwpdw nvarchar(100) NULL,
	dxwpdwszdm nvarchar(100) NULL,
	dzxx nvarchar(100) NULL,
	fblwzz nvarchar(2000) NULL,
	hfm nvarchar(100) NULL,
	hkszdm nvarchar(100) NULL,
	jgdm nvarchar(100) NULL,
	jlcf nvarchar(2000) NULL,
	jtcy nvarchar(2000) NULL,
	ksfsm nvarchar(100) NULL,
	kslym nvarchar(100) NULL,
	lxdh nvarchar(100) NULL,
	mzm nvarchar(100) NULL,
	pass nvarchar(100) NULL,
	rxjj nvarchar(100) NULL,
	sqrq datetime NULL,
	sqshzt nvarchar(100) NULL,
	ssbydw nvarchar(100) NULL,
	ssbydwm nvarchar(100) NULL,
	ssbyny nvarchar(100) NULL,
	ssbyzsbh nvarchar(100) NULL,
	ssbyzydm nvarchar(100) NULL,
	ssbyzymc nvarchar(100) NULL,
	ssxwdw nvarchar(100) NULL,
	ssxwdwm nvarchar(100) NULL,
	ssxwfs nvarchar(100) NULL,
	ssxwny nvarchar(100) NULL,
	ssxwzsbh nvarchar(100) NULL,
	ssxwzydm nvarchar(100) NULL,
	ssxwzymc nvarchar(100) NULL,
	txdz nvarchar(100) NULL,
	wgym nvarchar(100) NULL,
	wgymc nvarchar(100) NULL,
	xbm nvarchar(100) NULL,
	xlm nvarchar(100) NULL,
	xm nvarchar(100) NULL,
	xmpy nvarchar(100) NULL,
	xsxwdw nvarchar(100) NULL,
	xsxwdwm nvarchar(100) NULL,
	xsxwny nvarchar(100) NULL,
	xsxwzsbh nvarchar(100) NULL,
	xsxwzydm nvarchar(100) NULL,
	xsxwzymc nvarchar(100) NULL,
	xwm nvarchar(100) NULL,
	xxgzdw nvarchar(100) NULL,
	xxgzdwxz nvarchar(100) NULL,
	xxgzjl nvarchar(2000) NULL,
	xxywps nvarchar(2000) NULL,
	xyjrm nvarchar(100) NULL,
	yddh nvarchar(100) NULL,
	ywk1m nvarchar(100) NULL,
	ywk1mc nvarchar(100) NULL,
	ywk2m nvarchar(100) NULL,
	ywk2mc nvarchar(100) NULL,
	yzbm nvarchar(100) NULL,
	zcxh nvarchar(100) NULL,
	zjhm nvarchar(100) NULL,
	zjlx nvarchar(100) NULL,
	zxjh nvarchar(100) NULL,
	zzmmm nvarchar(100) NULL
);
GO

CREATE TABLE zs_bszsbmsz (
	byxx1 nvarchar(100) NULL,
	byxx2 nvarchar(100) NULL,
	byxx3 nvarchar(100) NULL,
	byxx4 nvarchar(100) NULL,
	currentxq nvarchar(100) NULL,
	dwmc nvarchar(100) NULL,
	rxjj nvarchar(100) NULL,
	wbjzrq datetime NULL,
	wbksrq datetime NULL,
	zsnd nvarchar(100) NULL
);
GO

CREATE TABLE zs_cjlr_log (
	nd nvarchar(100) NULL,
	userid nvarchar(100) NULL,
	username nvarchar(100) NULL,
	kskmdm nvarchar(100) NULL,
	lrsj datetime NULL,
	cjlb nvarchar(100) NULL,
	dlip nvarchar(100) NULL
);
GO

CREATE TABLE zs_cjxg_log (
	xgsj datetime NULL,
	nd nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	userid nvarchar(100) NULL,
	username nvarchar(100) NULL,
	kskmdm nvarchar(100) NULL,
	xgqcj decimal(10,2) NULL,
	xghcj decimal(10,2) NULL,
	cjlb nvarchar(100) NULL,
	dlip nvarchar(100) NULL
);
GO

CREATE TABLE zs_dm_bmd (
	bmddm nvarchar(100) NULL,
	bmdmc nvarchar(100) NULL,
	cz nvarchar(100) NULL,
	dh nvarchar(100) NULL,
	dz nvarchar(100) NULL,
	dzxx nvarchar(100) NULL,
	e_mail nvarchar(100) NULL,
	lxbm nvarchar(100) NULL,
	lxr nvarchar(100) NULL,
	yb nvarchar(100) NULL
);
GO

CREATE TABLE zs_dm_jxjlb (
	lbdm nvarchar(100) NULL,
	lbmc nvarchar(100) NULL
);
GO

CREATE TABLE zs_dsxx (
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	dsbh nvarchar(100) NULL,
	dslb nvarchar(100) NULL,
	dsxm nvarchar(100) NULL
);
GO

CREATE TABLE zs_dwxx (
	nd nvarchar(100) NULL,
	bdwsfbmd nvarchar(100) NULL,
	bmddm nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	cjtzdbzxx nvarchar(2000) NULL,
	dwdm nvarchar(100) NULL,
	dwdz nvarchar(100) NULL,
	dwmc nvarchar(100) NULL,
	email nvarchar(100) NULL,
	fax nvarchar(100) NULL,
	fslqpzjr nvarchar(100) NULL,
	fslqtyr nvarchar(100) NULL,
	fzr nvarchar(100) NULL,
	lxbm nvarchar(100) NULL,
	lxdh nvarchar(100) NULL,
	pydwkhyh nvarchar(100) NULL,
	pydwmc nvarchar(100) NULL,
	pydwyhhm nvarchar(100) NULL,
	pydwyhzh nvarchar(100) NULL,
	sfyxwstj nvarchar(100) NULL,
	sfzsbs nvarchar(100) NULL,
	tbr nvarchar(100) NULL,
	yzbm nvarchar(100) NULL,
	zsnd nvarchar(100) NULL
);
GO

CREATE TABLE zs_fstzjk (
	ksbh nvarchar(100) NULL
);
GO

CREATE TABLE zs_fstzsz (
	nd nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	mssj nvarchar(100) NULL,
	msdz nvarchar(100) NULL,
	sm nvarchar(max) NULL,
	tmsfs nvarchar(100) NULL,
	shzt nvarchar(100) NULL,
	tjbj nvarchar(100) NULL
);
GO

CREATE TABLE zs_fstzsz_bs (
	yxsh nvarchar(100) NULL,
	mssj nvarchar(100) NULL,
	msdz nvarchar(100) NULL,
	fstz nvarchar(max) NULL,
	fsxz nvarchar(max) NULL,
	shzt nvarchar(100) NULL,
	tjbj nvarchar(100) NULL
);
GO

CREATE TABLE zs_hsszydm (
	zydm nvarchar(100) NULL,
	zymc nvarchar(100) NULL
);
GO

CREATE TABLE zs_jsjbxx (
	dz nvarchar(100) NULL,
	jsdm nvarchar(100) NULL,
	ksrl int NULL
);
GO

CREATE TABLE zs_sbm (
	nd nvarchar(100) NOT NULL,
	ksbh nvarchar(100) NULL,
	bmh nvarchar(100) NOT NULL,
	bkdwdm nvarchar(100) NULL,
	bklbm nvarchar(100) NULL,
	bkzydm nvarchar(100) NULL,
	bmddm nvarchar(100) NULL,
	bmsj datetime NULL,
	bydwm nvarchar(100) NULL,
	bydwmc nvarchar(100) NULL,
	byny nvarchar(100) NULL,
	byxx nvarchar(100) NULL,
	byxx1 nvarchar(100) NULL,
	byxx2 nvarchar(100) NULL,
	byxx3 nvarchar(100) NULL,
	byxx4 nvarchar(100) NULL,
	byzydm nvarchar(100) NULL,
	byzymc nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	csdm nvarchar(100) NULL,
	csdxxdz nvarchar(100) NULL,
	csrq datetime NULL,
	dabj nvarchar(100) NULL,
	dadwdh nvarchar(100) NULL,
	daszdw nvarchar(100) NULL,
	daszdwdz nvarchar(100) NULL,
	daszdwssm nvarchar(100) NULL,
	daszdwyzbm nvarchar(100) NULL,
	dcbj nvarchar(100) NULL,
	ddbj nvarchar(100) NULL,
	dxwpdw nvarchar(100) NULL,
	dxwpdwszdm nvarchar(100) NULL,
	dzxx nvarchar(100) NULL,
	fqsdm nvarchar(100) NULL,
	fqsdw nvarchar(100) NULL,
	fqsxm nvarchar(100) NULL,
	fsbj nvarchar(100) NULL,
	hfm nvarchar(100) NULL,
	hkszdm nvarchar(100) NULL,
	hkszdxxdz nvarchar(100) NULL,
	jfbz nvarchar(100) NULL,
	jgszdm nvarchar(100) NULL,
	jlcf nvarchar(2000) NULL,
	jqdwdh nvarchar(100) NULL,
	jqdwmc nvarchar(100) NULL,
	jtcy nvarchar(2000) NULL,
	jtdz nvarchar(100) NULL,
	ksfsm nvarchar(100) NULL,
	kslym nvarchar(100) NULL,
	kzyxx nvarchar(100) NULL,
	ljcj decimal(10,2) NULL,
	lqbj nvarchar(100) NULL,
	lqlx nvarchar(100) NULL,
	lxdh nvarchar(100) NULL,
	mzm nvarchar(100) NULL,
	passwd nvarchar(100) NULL,
	pgbj nvarchar(100) NULL,
	qrbj nvarchar(100) NULL,
	qrsj datetime NULL,
	qsdm nvarchar(100) NULL,
	qsdw nvarchar(100) NULL,
	qsxm nvarchar(100) NULL,
	sfgfs nvarchar(100) NULL,
	sfzqfrq nvarchar(100) NULL,
	sg nvarchar(100) NULL,
	sgjxbj nvarchar(100) NULL,
	sjfxbj nvarchar(100) NULL,
	ssmzbj nvarchar(100) NULL,
	stzx1bj nvarchar(100) NULL,
	stzx1jxbj nvarchar(100) NULL,
	stzx2bj nvarchar(100) NULL,
	stzx2jxbj nvarchar(100) NULL,
	stzx3bj nvarchar(100) NULL,
	stzx3jxbj nvarchar(100) NULL,
	sxbj nvarchar(100) NULL,
	syxxbj nvarchar(100) NULL,
	tjbj nvarchar(100) NULL,
	tjdw nvarchar(100) NULL,
	tjhgbj nvarchar(100) NULL,
	txdz nvarchar(100) NULL,
	wgym nvarchar(100) NULL,
	wgymc nvarchar(100) NULL,
	xbm nvarchar(100) NULL,
	xf nvarchar(100) NULL,
	xgsj datetime NULL,
	xlm nvarchar(100) NULL,
	xlzsbh nvarchar(100) NULL,
	xm nvarchar(100) NULL,
	xmpy nvarchar(100) NULL,
	xwm nvarchar(100) NULL,
	xwzsbh nvarchar(100) NULL,
	xxgzdw nvarchar(100) NULL,
	xxgzjl nvarchar(2000) NULL,
	xxxs nvarchar(100) NULL,
	xyjrm nvarchar(100) NULL,
	yddh nvarchar(100) NULL,
	yhkh nvarchar(100) NULL,
	yjfxm nvarchar(100) NULL,
	ywk1m nvarchar(100) NULL,
	ywk1mc nvarchar(100) NULL,
	ywk2m nvarchar(100) NULL,
	ywk2mc nvarchar(100) NULL,
	yxsm nvarchar(100) NULL,
	yzbm nvarchar(100) NULL,
	zcxh nvarchar(100) NULL,
	zdbj1 nvarchar(100) NULL,
	zjhm nvarchar(100) NULL,
	zjlx nvarchar(100) NULL,
	zsbbj nvarchar(100) NULL,
	zsbj nvarchar(100) NULL,
	zsjg nvarchar(100) NULL,
	zxbz nvarchar(100) NULL,
	zxjh nvarchar(100) NULL,
	zzllm nvarchar(100) NULL,
	zzllmc nvarchar(100) NULL,
	zzmmm nvarchar(100) NULL,
	CONSTRAINT PK_zs_sbm PRIMARY KEY (nd, bmh)
);
GO

CREATE TABLE zs_ss_cscj (
	id int IDENTITY(1,1) NOT NULL,
	nd nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	cj float NULL,
	dydm nvarchar(100) NULL,
	kskmdm nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_cscjtmp (
	nd nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	ksfsm nvarchar(100) NULL,
	wgy decimal(10,2) NULL,
	wgym nvarchar(100) NULL,
	ywk1 decimal(10,2) NULL,
	ywk1m nvarchar(100) NULL,
	ywk2 decimal(10,2) NULL,
	ywk2m nvarchar(100) NULL,
	zf float NULL,
	zzll decimal(10,2) NULL,
	zzllm nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_cscjtmp1 (
	nd nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	cj float NULL,
	dydm nvarchar(100) NULL,
	kskmdm nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_cscjtmp2 (
	nd nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	cj float NULL,
	dydm nvarchar(100) NULL,
	kskmdm nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_dm_lqgz (
	lqgzdm nvarchar(100) NULL,
	lqgzmc nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_fscj (
	nd nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	bscj decimal(10,2) NULL,
	bz nvarchar(2000) NULL,
	cscj decimal(10,2) NULL,
	fscj decimal(10,2) NULL,
	kycj decimal(10,2) NULL,
	mscj decimal(10,2) NULL,
	pm nvarchar(100) NULL,
	tjbj nvarchar(100) NULL,
	tlcj decimal(10,2) NULL,
	zhcj decimal(10,2) NULL
);
GO

CREATE TABLE zs_ss_fscjxsb (
	nd nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	axs decimal(10,2) NULL,
	bxs decimal(10,2) NULL,
	cxs decimal(10,2) NULL,
	dxs decimal(10,2) NULL,
	azf float NULL,
	bzf float NULL,
	czf float NULL,
	dzf float NULL,
	zsfs float NULL,
	bz nvarchar(2000) NULL
);
GO

CREATE TABLE zs_ss_fsdkjfgzb (
	nd nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	fs1 decimal(10,2) NULL,
	fs2 decimal(10,2) NULL
);
GO

CREATE TABLE zs_ss_fskm (
	nd nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	fskmdm nvarchar(100) NULL,
	fskmmc nvarchar(100) NULL,
	kmlb nvarchar(100) NULL,
	mfz decimal(10,2) NULL,
	mtyx nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_fskmtmp (
	nd nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	fskmdm nvarchar(100) NULL,
	fskmmc nvarchar(100) NULL,
	kmlb nvarchar(100) NULL,
	mfz nvarchar(100) NULL,
	mtyx nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_fsqjwh (
	nd nvarchar(100) NULL,
	fs1 decimal(10,2) NULL,
	fs11 decimal(10,2) NULL,
	fs2 decimal(10,2) NULL,
	fs21 decimal(10,2) NULL,
	fs3 decimal(10,2) NULL,
	fs31 decimal(10,2) NULL,
	fs4 decimal(10,2) NULL,
	fs41 decimal(10,2) NULL,
	fs5 decimal(10,2) NULL,
	fs51 decimal(10,2) NULL,
	mfz decimal(10,2) NULL
);
GO

CREATE TABLE zs_ss_fstzsbz (
	fsdd nvarchar(100) NULL,
	fssj nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	zysx nvarchar(max) NULL
);
GO

CREATE TABLE zs_ss_ggkcj (
	nd nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	ksfsm nvarchar(100) NULL,
	wgy decimal(10,2) NULL,
	ywk1 decimal(10,2) NULL,
	ywk2 decimal(10,2) NULL,
	zf float NULL,
	zzll decimal(10,2) NULL
);
GO

CREATE TABLE zs_ss_jcfskm (
	nd nvarchar(100) NULL,
	fskmdm nvarchar(100) NULL,
	fskmmc nvarchar(100) NULL,
	mtyx nvarchar(100) NULL,
	mfz decimal(10,2) NULL,
	xzbj nvarchar(100) NULL,
	dkbj nvarchar(100) NULL,
	cksm nvarchar(100) NULL,
	bz nvarchar(2000) NULL
);
GO

CREATE TABLE zs_ss_jscj (
	nd nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	jskm1 nvarchar(100) NULL,
	jskm2 nvarchar(100) NULL,
	jscj1 decimal(10,2) NULL,
	jscj2 decimal(10,2) NULL,
	tjbj nvarchar(100) NULL,
	bz nvarchar(2000) NULL
);
GO

CREATE TABLE zs_ss_kfsz (
	kfzt nvarchar(100) NULL,
	lb nvarchar(100) NULL,
	xh nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_ksfskm (
	nd nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	fskmdm nvarchar(100) NULL,
	kmlb nvarchar(100) NULL,
	tjbj nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_kskm (
	nd nvarchar(100) NULL,
	kskmdm nvarchar(100) NULL,
	dydm nvarchar(100) NULL,
	kskmmc nvarchar(100) NULL,
	mtyx nvarchar(100) NULL,
	mfz decimal(10,2) NULL,
	xzbj nvarchar(100) NULL,
	dkbj nvarchar(100) NULL,
	cksm nvarchar(100) NULL,
	bz nvarchar(2000) NULL
);
GO

CREATE TABLE zs_ss_kskmk (
	cksm nvarchar(100) NULL,
	kskmdm nvarchar(100) NULL,
	kskmdmys nvarchar(100) NULL,
	kskmmc nvarchar(100) NULL,
	kskmzbh nvarchar(100) NULL,
	zyyjfxid nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_kssjsz (
	nd nvarchar(100) NULL,
	dym nvarchar(100) NULL,
	ksrq nvarchar(100) NULL,
	kssj nvarchar(100) NULL,
	bz nvarchar(2000) NULL
);
GO

CREATE TABLE zs_ss_lqb (
	nd nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	bmh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	bkdwm nvarchar(100) NULL,
	bklbm nvarchar(100) NULL,
	blbj nvarchar(100) NULL,
	blzgnx nvarchar(100) NULL,
	blzt nvarchar(100) NULL,
	bscj decimal(10,2) NULL,
	bydwm nvarchar(100) NULL,
	bydwmc nvarchar(100) NULL,
	byny nvarchar(100) NULL,
	byzydm nvarchar(100) NULL,
	byzymc nvarchar(100) NULL,
	csdm nvarchar(100) NULL,
	csdxxdz nvarchar(100) NULL,
	csrq datetime NULL,
	dasdbj nvarchar(100) NULL,
	daszdw nvarchar(100) NULL,
	daszdwdz nvarchar(100) NULL,
	daszdwssm nvarchar(100) NULL,
	daszdwyzbm nvarchar(100) NULL,
	dsbh nvarchar(100) NULL,
	dxwpdw nvarchar(100) NULL,
	dxwpdwssm nvarchar(100) NULL,
	dzxx nvarchar(100) NULL,
	fscj decimal(10,2) NULL,
	fscj1 decimal(10,2) NULL,
	fscj2 decimal(10,2) NULL,
	fscj3 decimal(10,2) NULL,
	fscj4 decimal(10,2) NULL,
	fszhcj decimal(10,2) NULL,
	hfm nvarchar(100) NULL,
	hkszdm nvarchar(100) NULL,
	hkszdxxdz nvarchar(100) NULL,
	jgszdm nvarchar(100) NULL,
	jl nvarchar(100) NULL,
	jscj1 decimal(10,2) NULL,
	jscj2 decimal(10,2) NULL,
	jskm1 nvarchar(100) NULL,
	jskm2 nvarchar(100) NULL,
	jtcy nvarchar(2000) NULL,
	jxjlb nvarchar(100) NULL,
	jxjyj nvarchar(100) NULL,
	jxjzt nvarchar(100) NULL,
	ksbh1 nvarchar(100) NULL,
	ksfsm nvarchar(100) NULL,
	kslym nvarchar(100) NULL,
	kycj decimal(10,2) NULL,
	lqbj nvarchar(100) NULL,
	lqlbm nvarchar(100) NULL,
	lqlbm1 nvarchar(100) NULL,
	lqzt nvarchar(100) NULL,
	lxdh nvarchar(100) NULL,
	mscj decimal(10,2) NULL,
	mzm nvarchar(100) NULL,
	sjsdbj nvarchar(100) NULL,
	tlcj decimal(10,2) NULL,
	txdz nvarchar(100) NULL,
	wgy decimal(10,2) NULL,
	wgym nvarchar(100) NULL,
	wgymc nvarchar(100) NULL,
	xbm nvarchar(100) NULL,
	xf nvarchar(100) NULL,
	xlm nvarchar(100) NULL,
	xlzsbh nvarchar(100) NULL,
	xm nvarchar(100) NULL,
	xmpy nvarchar(100) NULL,
	xwm nvarchar(100) NULL,
	xwzsbh nvarchar(100) NULL,
	xxgzdw nvarchar(100) NULL,
	xxgzjl nvarchar(2000) NULL,
	xyjrm nvarchar(100) NULL,
	xysbj nvarchar(100) NULL,
	yhkh nvarchar(100) NULL,
	yjfxm nvarchar(100) NULL,
	ywk1 decimal(10,2) NULL,
	ywk1m nvarchar(100) NULL,
	ywk1mc nvarchar(100) NULL,
	ywk2 decimal(10,2) NULL,
	ywk2m nvarchar(100) NULL,
	ywk2mc nvarchar(100) NULL,
	yxsm nvarchar(100) NULL,
	yzbm nvarchar(100) NULL,
	yzy nvarchar(100) NULL,
	zcj decimal(10,2) NULL,
	zf float NULL,
	zhcj decimal(10,2) NULL,
	zjhm nvarchar(100) NULL,
	zjlx nvarchar(100) NULL,
	zxjh nvarchar(100) NULL,
	zzllm nvarchar(100) NULL,
	zzllmc nvarchar(100) NULL,
	zzlr nvarchar(100) NULL,
	zzmmm nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_lqshb (
	ksbh nvarchar(100) NULL,
	bj nvarchar(100) NULL,
	hf nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_pgfsyy (
	ksbh nvarchar(100) NULL,
	pgyy nvarchar(2000) NULL,
	zbyj nvarchar(2000) NULL
);
GO

CREATE TABLE zs_ss_tjxxb (
	nd nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	bmh nvarchar(100) NULL,
	bkdwdm nvarchar(100) NULL,
	bklbm nvarchar(100) NULL,
	bkzydm nvarchar(100) NULL,
	bmddm nvarchar(100) NULL,
	bmsj datetime NULL,
	bydwm nvarchar(100) NULL,
	bydwmc nvarchar(100) NULL,
	byny nvarchar(100) NULL,
	byxx nvarchar(100) NULL,
	byxx1 nvarchar(100) NULL,
	byxx2 nvarchar(100) NULL,
	byxx3 nvarchar(100) NULL,
	byxx4 nvarchar(100) NULL,
	byzydm nvarchar(100) NULL,
	byzymc nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	csdm nvarchar(100) NULL,
	csdxxdz nvarchar(100) NULL,
	csrq datetime NULL,
	daszdw nvarchar(100) NULL,
	daszdwdz nvarchar(100) NULL,
	daszdwssm nvarchar(100) NULL,
	daszdwyzbm nvarchar(100) NULL,
	drbj nvarchar(100) NULL,
	dzxx nvarchar(100) NULL,
	hfm nvarchar(100) NULL,
	hkszdm nvarchar(100) NULL,
	hkszdxxdz nvarchar(100) NULL,
	jfbz nvarchar(100) NULL,
	jgszdm nvarchar(100) NULL,
	jlcf nvarchar(2000) NULL,
	jtcy nvarchar(2000) NULL,
	ksfsm nvarchar(100) NULL,
	kslym nvarchar(100) NULL,
	kzyxx nvarchar(100) NULL,
	lxdh nvarchar(100) NULL,
	mzm nvarchar(100) NULL,
	qrsj datetime NULL,
	shbj nvarchar(100) NULL,
	shyj nvarchar(2000) NULL,
	tjdwdm nvarchar(100) NULL,
	tjksbh nvarchar(100) NULL,
	tjyjfx nvarchar(100) NULL,
	tjyxsm nvarchar(100) NULL,
	tjyy nvarchar(2000) NULL,
	tjzydm nvarchar(100) NULL,
	txdz nvarchar(100) NULL,
	wgycj float NULL,
	wgym nvarchar(100) NULL,
	wgymc nvarchar(100) NULL,
	xbm nvarchar(100) NULL,
	xgsj datetime NULL,
	xlm nvarchar(100) NULL,
	xlzsbh nvarchar(100) NULL,
	xm nvarchar(100) NULL,
	xmpy nvarchar(100) NULL,
	xndcbj nvarchar(100) NULL,
	xwdcbj nvarchar(100) NULL,
	xwm nvarchar(100) NULL,
	xwzsbh nvarchar(100) NULL,
	xxgzdw nvarchar(100) NULL,
	xxgzjl nvarchar(2000) NULL,
	xyjrm nvarchar(100) NULL,
	yjfxm nvarchar(100) NULL,
	ywk1cj float NULL,
	ywk1m nvarchar(100) NULL,
	ywk1mc nvarchar(100) NULL,
	ywk2cj float NULL,
	ywk2m nvarchar(100) NULL,
	ywk2mc nvarchar(100) NULL,
	yxsm nvarchar(100) NULL,
	yxyj nvarchar(2000) NULL,
	yzbm nvarchar(100) NULL,
	zcj float NULL,
	zfbz nvarchar(100) NULL,
	zjhm nvarchar(100) NULL,
	zjlx nvarchar(100) NULL,
	zxbz nvarchar(100) NULL,
	zxjh nvarchar(100) NULL,
	zzllcj float NULL,
	zzllm nvarchar(100) NULL,
	zzllmc nvarchar(100) NULL,
	zzmmm nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_tjxxbxx (
	nd nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	yxsm nvarchar(100) NULL,
	bkzydm nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_tkkm (
	nd nvarchar(100) NULL,
	kskmdm nvarchar(100) NULL,
	kskmmc nvarchar(100) NULL,
	mfz decimal(10,2) NULL,
	xzbj nvarchar(100) NULL,
	dkbj nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_tmscj (
	bkzhcj decimal(10,2) NULL,
	fscj decimal(10,2) NULL,
	jccscj decimal(10,2) NULL,
	pm nvarchar(100) NULL,
	sqbh nvarchar(100) NULL,
	tjbj nvarchar(100) NULL,
	zcj decimal(10,2) NULL
);
GO

CREATE TABLE zs_ss_wstjsqcsb (
	tjsm nvarchar(max) NULL,
	tjxtmc nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_wxdcdybj (
	ksbh nvarchar(100) NULL,
	sjdybj nvarchar(100) NULL,
	tjbdybj nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_xjybk (
	nd nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	ksfsm nvarchar(100) NULL,
	xh nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_xxfsbzk (
	nd nvarchar(100) NULL,
	hxlb nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	zyms nvarchar(100) NULL,
	ksfsm nvarchar(100) NULL,
	zzcj float NULL,
	wgycj float NULL,
	ywk1cj float NULL,
	ywk2cj float NULL,
	zf float NULL
);
GO

CREATE TABLE zs_ss_xylqgzb (
	nd nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	lqgzdm nvarchar(100) NULL,
	lqsm nvarchar(2000) NULL
);
GO

CREATE TABLE zs_ss_yjfx (
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	bkzydm nvarchar(100) NULL,
	tjbj nvarchar(100) NULL,
	yjfxm nvarchar(100) NULL,
	yjfxmc nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_yxcskm (
	nd nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	kmdm nvarchar(100) NULL,
	kmmc nvarchar(100) NULL,
	mfz decimal(10,2) NULL,
	mtyx nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_yxfsbzk (
	nd nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	zzcj float NULL,
	wgycj float NULL,
	ywk1cj float NULL,
	ywk2cj float NULL,
	zf float NULL
);
GO

CREATE TABLE zs_ss_yxsh (
	nd nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	jzgbrs int NULL,
	lxfs nvarchar(100) NULL,
	nfsrs int NULL,
	nzjhnrs int NULL,
	nzsrs int NULL,
	yjdz nvarchar(100) NULL,
	yjsms nvarchar(100) NULL,
	yxmc nvarchar(100) NULL,
	yzbm nvarchar(100) NULL,
	zsfzr nvarchar(100) NULL,
	zsjhxds nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_yytlcj (
	nd nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	cj float NULL
);
GO

CREATE TABLE zs_ss_zb (
	nd nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	zbdm nvarchar(100) NULL,
	zbmc nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_zbgz (
	nd nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	gzdm nvarchar(100) NULL,
	nzrs int NULL,
	zbdm nvarchar(100) NULL,
	zbmc nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_zbzy (
	nd nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	zbdm nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_zhcjqz (
	nd nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	cscjmf decimal(10,2) NULL,
	cscjxs decimal(10,2) NULL,
	cscjzsxs decimal(10,2) NULL,
	ksfsm nvarchar(100) NULL,
	mscjmf decimal(10,2) NULL,
	mscjxs decimal(10,2) NULL,
	tjbj nvarchar(100) NULL,
	zsfs decimal(10,2) NULL,
	zykjscjmf decimal(10,2) NULL,
	zykjscjxs decimal(10,2) NULL
);
GO

CREATE TABLE zs_ss_zhcjxsb (
	nd nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	axs decimal(10,2) NULL,
	azf decimal(10,2) NULL,
	bxs decimal(10,2) NULL,
	bzf decimal(10,2) NULL,
	cxs decimal(10,2) NULL,
	czf decimal(10,2) NULL,
	dxs decimal(10,2) NULL,
	dzf decimal(10,2) NULL,
	fsbskm nvarchar(100) NULL,
	fszsfs decimal(10,2) NULL,
	sfqy nvarchar(100) NULL,
	zsfs decimal(10,2) NULL
);
GO

CREATE TABLE zs_ss_zhcjxsb_mba (
	nd nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	axs decimal(10,2) NULL,
	azf decimal(10,2) NULL,
	bxs decimal(10,2) NULL,
	bzf decimal(10,2) NULL,
	cxs decimal(10,2) NULL,
	czf decimal(10,2) NULL,
	dxs decimal(10,2) NULL,
	dzf decimal(10,2) NULL,
	fsbskm nvarchar(100) NULL,
	fszsfs decimal(10,2) NULL,
	sfqy nvarchar(100) NULL,
	zsfs decimal(10,2) NULL
);
GO

CREATE TABLE zs_ss_zydm (
	nd nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	jc nvarchar(100) NULL,
	jzgbrs int NULL,
	wpjf nvarchar(100) NULL,
	zcjf nvarchar(100) NULL,
	zymc nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_zydm_ftk (
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	nd nvarchar(100) NULL,
	ksfsm nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_zykfsz (
	yxsh nvarchar(100) NULL,
	czzt nvarchar(100) NULL,
	gndm nvarchar(100) NULL,
	lb nvarchar(100) NULL,
	syzt nvarchar(100) NULL,
	xh nvarchar(100) NULL
);
GO

CREATE TABLE zs_ss_zyyjfx (
	id nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	dwdm nvarchar(100) NULL,
	ksfsdm nvarchar(100) NULL,
	nzsrs int NULL,
	yjfxdm nvarchar(100) NULL,
	yjfxmc nvarchar(100) NULL,
	yxsdm nvarchar(100) NULL,
	yxsmc nvarchar(100) NULL,
	zdjs nvarchar(100) NULL,
	zybz nvarchar(100) NULL,
	zymc nvarchar(100) NULL
);
GO

CREATE TABLE zs_sstjk (
	nd nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	bmh nvarchar(100) NULL,
	bkdwdm nvarchar(100) NULL,
	bklbm nvarchar(100) NULL,
	bkzydm nvarchar(100) NULL,
	bmddm nvarchar(100) NULL,
	bmsj datetime NULL,
	bydwm nvarchar(100) NULL,
	bydwmc nvarchar(100) NULL,
	byny nvarchar(100) NULL,
	byxx nvarchar(100) NULL,
	byxx1 nvarchar(100) NULL,
	byxx2 nvarchar(100) NULL,
	byxx3 nvarchar(100) NULL,
	byzydm nvarchar(100) NULL,
	byzymc nvarchar(100) NULL,
	csdm nvarchar(100) NULL,
	csrq datetime NULL,
	daszdw nvarchar(100) NULL,
	daszdwdz nvarchar(100) NULL,
	daszdwssm nvarchar(100) NULL,
	daszdwyzbm nvarchar(100) NULL,
	dxwpdw nvarchar(100) NULL,
	dxwpdwszdm nvarchar(100) NULL,
	dzxx nvarchar(100) NULL,
	hfm nvarchar(100) NULL,
	hkszdm nvarchar(100) NULL,
	hkszdxxdz nvarchar(100) NULL,
	jfbz nvarchar(100) NULL,
	jgszdm nvarchar(100) NULL,
	jlcf nvarchar(2000) NULL,
	jtcy nvarchar(2000) NULL,
	ksfsm nvarchar(100) NULL,
	kslym nvarchar(100) NULL,
	kzyxx nvarchar(100) NULL,
	lxdh nvarchar(100) NULL,
	mzm nvarchar(100) NULL,
	tj_dwdm nvarchar(100) NULL,
	tj_dwmc nvarchar(100) NULL,
	tj_yxsm nvarchar(100) NULL,
	tj_yxsmc nvarchar(100) NULL,
	tj_zydm nvarchar(100) NULL,
	tj_zymc nvarchar(100) NULL,
	txdz nvarchar(100) NULL,
	wgy decimal(10,2) NULL,
	wgym nvarchar(100) NULL,
	wgymc nvarchar(100) NULL,
	xbm nvarchar(100) NULL,
	xlm nvarchar(100) NULL,
	xlzsbh nvarchar(100) NULL,
	xm nvarchar(100) NULL,
	xmpy nvarchar(100) NULL,
	xwm nvarchar(100) NULL,
	xwzsbh nvarchar(100) NULL,
	xxgzdw nvarchar(100) NULL,
	xxgzjl nvarchar(2000) NULL,
	xxxs nvarchar(100) NULL,
	xyjrm nvarchar(100) NULL,
	yddh nvarchar(100) NULL,
	yjfxm nvarchar(100) NULL,
	ywk1 decimal(10,2) NULL,
	ywk1m nvarchar(100) NULL,
	ywk1mc nvarchar(100) NULL,
	ywk2 decimal(10,2) NULL,
	ywk2m nvarchar(100) NULL,
	ywk2mc nvarchar(100) NULL,
	yxsm nvarchar(100) NULL,
	yzbm nvarchar(100) NULL,
	zcxh nvarchar(100) NULL,
	zf float NULL,
	zjhm nvarchar(100) NULL,
	zjlx nvarchar(100) NULL,
	zxbz nvarchar(100) NULL,
	zxjh nvarchar(100) NULL,
	zzll decimal(10,2) NULL,
	zzllm nvarchar(100) NULL,
	zzllmc nvarchar(100) NULL,
	zzmmm nvarchar(100) NULL
);
GO

CREATE TABLE zs_ssxs (
	nd nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	jxjdj nvarchar(100) NULL,
	lqlb nvarchar(100) NULL,
	xh nvarchar(100) NULL,
	xm nvarchar(100) NULL,
	yxsmc nvarchar(100) NULL,
	zjhm nvarchar(100) NULL,
	zsbj nvarchar(100) NULL,
	zymc nvarchar(100) NULL
);
GO

CREATE TABLE zs_tjssqszb (
	filename nvarchar(100) NULL,
	gourl nvarchar(100) NULL,
	sfyxckzt nvarchar(100) NULL,
	sqjzrq datetime NULL,
	sqksrq datetime NULL,
	sqsm nvarchar(max) NULL,
	tjxtmc nvarchar(100) NULL
);
GO

CREATE TABLE zs_tmsmstz (
	sqbh nvarchar(100) NULL,
	mssj nvarchar(100) NULL,
	msdz nvarchar(100) NULL,
	sm nvarchar(max) NULL,
	bz nvarchar(2000) NULL
);
GO

CREATE TABLE zs_tmstjdybj (
	sqbh nvarchar(100) NULL,
	jshdybj nvarchar(100) NULL,
	jssj datetime NULL
);
GO

CREATE TABLE zs_tmsxxb (
	id int IDENTITY(1,1) NOT NULL,
	sqbh nvarchar(100) NULL,
	xm nvarchar(100) NULL,
	sfzh nvarchar(100) NULL,
	ksbh nvarchar(100) NULL,
	xb nvarchar(100) NULL,
	csrq datetime NULL,
	byyx nvarchar(100) NULL,
	byzy nvarchar(100) NULL,
	bzyrs int NULL,
	bzypm nvarchar(100) NULL,
	sfqhb nvarchar(100) NULL,
	cet4cj nvarchar(100) NULL,
	cet6cj nvarchar(100) NULL,
	lxdh nvarchar(100) NULL,
	tmzgbm nvarchar(100) NULL,
	yzbm nvarchar(100) NULL,
	zgbmtxdz nvarchar(100) NULL,
	sqyxsh nvarchar(100) NULL,
	sqzydm nvarchar(100) NULL,
	sqrhjqk nvarchar(2000) NULL,
	sqshzt nvarchar(100) NULL,
	msbj nvarchar(100) NULL,
	lqyxsh nvarchar(100) NULL,
	lqzydm nvarchar(100) NULL,
	yxyj nvarchar(2000) NULL,
	zbyj nvarchar(2000) NULL,
	lqbj nvarchar(100) NULL,
	bz nvarchar(2000) NULL,
	tjyx nvarchar(100) NULL,
	tjzy nvarchar(100) NULL,
	tjbj nvarchar(100) NULL,
	dsbh nvarchar(100) NULL,
	mszy nvarchar(100) NULL,
	bkxh nvarchar(100) NULL,
	sbldbj nvarchar(100) NULL,
	txdz_ks nvarchar(100) NULL,
	yzbm_ks nvarchar(100) NULL
);
GO

CREATE TABLE zs_tmsxxb_sqclbj (
	id nvarchar(100) NULL,
	sqbh nvarchar(100) NULL,
	bz nvarchar(2000) NULL
);
GO

CREATE TABLE zs_tzgg (
	id int IDENTITY(1,1) NOT NULL,
	fbrq datetime NULL,
	fjlx nvarchar(100) NULL,
	fjmc nvarchar(100) NULL,
	fjnr image NULL,
	nr nvarchar(max) NULL,
	path nvarchar(100) NULL,
	tm nvarchar(100) NULL
);
GO

CREATE TABLE zs_tzgg_yx (
	id nvarchar(100) NULL,
	yxsh nvarchar(100) NULL,
	ydbj nvarchar(100) NULL
);
GO

CREATE TABLE zs_xj (
	id int IDENTITY(1,1) NOT NULL,
	xh nvarchar(100) NULL
);
GO

CREATE TABLE zs_xs_zydm (
	zydm nvarchar(100) NULL,
	zymc nvarchar(100) NULL
);
GO

CREATE TABLE zs_xzqh (
	djsdm nvarchar(100) NULL,
	djsmc nvarchar(100) NULL,
	qxdm nvarchar(100) NULL,
	qxmc nvarchar(100) NULL,
	ssdm nvarchar(100) NULL,
	ssmc nvarchar(100) NULL,
	xjsdm nvarchar(100) NULL,
	xjsmc nvarchar(100) NULL
);
GO

CREATE TABLE zs_yzdw (
	cclb nvarchar(100) NULL,
	cclbm nvarchar(100) NULL,
	dwdm nvarchar(100) NULL,
	dwmc nvarchar(100) NULL,
	szss nvarchar(100) NULL,
	szssm nvarchar(100) NULL,
	xzlb nvarchar(100) NULL,
	xzlbm nvarchar(100) NULL,
	zgbm nvarchar(100) NULL,
	zgbmm nvarchar(100) NULL
);
GO

CREATE TABLE zs_yzdw_bs (
	dwdm nvarchar(100) NULL,
	dwmc nvarchar(100) NULL
);
GO

CREATE TABLE zs_yzdw_txdz (
	dwdm nvarchar(100) NULL,
	dwmc nvarchar(100) NULL,
	dz nvarchar(100) NULL,
	email nvarchar(100) NULL,
	fax nvarchar(100) NULL,
	lxbm nvarchar(100) NULL,
	lxdh nvarchar(100) NULL,
	lxr nvarchar(100) NULL,
	yddh nvarchar(100) NULL,
	yzbm nvarchar(100) NULL
);
GO

CREATE TABLE zs_zyk (
	zydm nvarchar(100) NULL,
	mldm nvarchar(100) NULL,
	mlmc nvarchar(100) NULL,
	yjxkdm nvarchar(100) NULL,
	yjxkmc nvarchar(100) NULL,
	yzydm nvarchar(100) NULL,
	zymc nvarchar(100) NULL
);
GO

CREATE TABLE zsml_bs_bzxx (
	yxsh nvarchar(100) NULL,
	zydm nvarchar(100) NULL,
	yxbz nvarchar(100) NULL,
	zybz nvarchar(100) NULL,
	kmzbh nvarchar(100) NULL,
	dsjfxbz nvarchar(100) NULL
);
GO

CREATE TABLE zsml_ss_kmdzb (
	yxsh nvarchar(100) NULL,
	kmlb nvarchar(100) NULL,
	kskmdm nvarchar(100) NULL,
	kskmzbh nvarchar(100) NULL,
	tjbj nvarchar(100) NULL,
	zyyjfxid nvarchar(100) NULL
);
GO

CREATE TABLE zsml_ss_zsjzbzxx (
	yxsh nvarchar(100) NULL,
	yxbz nvarchar(100) NULL
);
GO
