-- Admissions5: the stored procedures the pages call by name (Comm.ExecuteStored, "exec ..."), each
-- doing what its callers and its name say. Every parameter has a default, as some callers pass
-- fewer than others; '%' (or an empty value) in a college or examinee parameter means every one.
-- SQL Server (T-SQL).

-- ---------- system set-up ----------

-- systeminit: initialises the year @nd: the per-year settings (colleges, majors, subjects, retest
-- subjects, group quotas) of the year before that the year lacks are copied into it.
CREATE PROCEDURE p_GzsInit_proc
	@nd varchar(10) = NULL
AS
	DECLARE @prev varchar(10);
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SET @prev = CONVERT(varchar(10), CONVERT(int, @nd) - 1);
	INSERT INTO zs_ss_yxsh (nd, yxsh, yxmc, bz, jzgbrs, lxfs, nfsrs, nzjhnrs, nzsrs, yjdz, yjsms, yzbm, zsfzr, zsjhxds)
	SELECT @nd, yxsh, yxmc, bz, jzgbrs, lxfs, nfsrs, nzjhnrs, nzsrs, yjdz, yjsms, yzbm, zsfzr, zsjhxds FROM zs_ss_yxsh p
	WHERE p.nd = @prev AND NOT EXISTS (SELECT 1 FROM zs_ss_yxsh t WHERE t.nd = @nd AND t.yxsh = p.yxsh);
	INSERT INTO zs_ss_zydm (nd, yxsh, zydm, zymc, jc, jzgbrs, wpjf, zcjf)
	SELECT @nd, yxsh, zydm, zymc, jc, jzgbrs, wpjf, zcjf FROM zs_ss_zydm p
	WHERE p.nd = @prev AND NOT EXISTS (SELECT 1 FROM zs_ss_zydm t WHERE t.nd = @nd AND t.yxsh = p.yxsh AND t.zydm = p.zydm);
	INSERT INTO zs_ss_kskm (nd, kskmdm, dydm, kskmmc, mtyx, mfz, xzbj, dkbj, cksm, bz)
	SELECT @nd, kskmdm, dydm, kskmmc, mtyx, mfz, xzbj, dkbj, cksm, bz FROM zs_ss_kskm p
	WHERE p.nd = @prev AND NOT EXISTS (SELECT 1 FROM zs_ss_kskm t WHERE t.nd = @nd AND t.kskmdm = p.kskmdm);
	INSERT INTO zs_ss_tkkm (nd, kskmdm, kskmmc, mfz, xzbj, dkbj)
	SELECT @nd, kskmdm, kskmmc, mfz, xzbj, dkbj FROM zs_ss_tkkm p
	WHERE p.nd = @prev AND NOT EXISTS (SELECT 1 FROM zs_ss_tkkm t WHERE t.nd = @nd AND t.kskmdm = p.kskmdm);
	INSERT INTO zs_ss_jcfskm (nd, fskmdm, fskmmc, mtyx, mfz, xzbj, dkbj, cksm, bz)
	SELECT @nd, fskmdm, fskmmc, mtyx, mfz, xzbj, dkbj, cksm, bz FROM zs_ss_jcfskm p
	WHERE p.nd = @prev AND NOT EXISTS (SELECT 1 FROM zs_ss_jcfskm t WHERE t.nd = @nd AND t.fskmdm = p.fskmdm);
	INSERT INTO zs_ss_zb (nd, yxsh, zbdm, zbmc)
	SELECT @nd, yxsh, zbdm, zbmc FROM zs_ss_zb p
	WHERE p.nd = @prev AND NOT EXISTS (SELECT 1 FROM zs_ss_zb t WHERE t.nd = @nd AND t.yxsh = p.yxsh AND t.zbdm = p.zbdm);
	INSERT INTO zs_ss_zbzy (nd, yxsh, zbdm, zydm)
	SELECT @nd, yxsh, zbdm, zydm FROM zs_ss_zbzy p
	WHERE p.nd = @prev AND NOT EXISTS (SELECT 1 FROM zs_ss_zbzy t WHERE t.nd = @nd AND t.yxsh = p.yxsh AND t.zbdm = p.zbdm AND t.zydm = p.zydm);
GO

-- The functions each college may use (zs_ss_zykfsz: category lb, function gndm, in order xh; syzt '1'
-- in use, czzt '1' open for changes), as the pages ask for them by lb+gndm. Masters' functions are
-- the categories S1, S5, S6, doctoral ones B1.
CREATE PROCEDURE p_zykfsz_init
	@yxsh nvarchar(10),
	@lb nvarchar(2)
AS
	INSERT INTO zs_ss_zykfsz (yxsh, lb, gndm, xh, syzt, czzt)
	SELECT @yxsh, f.lb, f.gndm, f.xh, '1', '1'
	FROM (
		SELECT 'S1' AS lb, 'cksmwh' AS gndm, '01' AS xh UNION ALL SELECT 'S1', 'fscjlr_tms', '02' UNION ALL
		SELECT 'S1', 'yxyjfxwh', '03' UNION ALL SELECT 'S1', 'zsbdash', '04' UNION ALL
		SELECT 'S5', 'ksfscjlr', '01' UNION ALL SELECT 'S5', 'ksjscjlr', '02' UNION ALL SELECT 'S5', 'qdksfskm', '03' UNION ALL
		SELECT 'S5', 'sglrwxdr', '04' UNION ALL SELECT 'S5', 'yxfsbzwh', '05' UNION ALL SELECT 'S5', 'yxlqpmgzsz', '06' UNION ALL
		SELECT 'S5', 'yxxzkssj', '07' UNION ALL SELECT 'S6', 'ssnlqgl', '01' UNION ALL
		SELECT 'B1', 'bsnlqgl', '01' UNION ALL SELECT 'B1', 'fbfstz', '02' UNION ALL SELECT 'B1', 'fsmdqd', '03' UNION ALL
		SELECT 'B1', 'ksfscjlr', '04' UNION ALL SELECT 'B1', 'yxmlcjwh', '05' UNION ALL SELECT 'B1', 'yxxzkssj', '06' UNION ALL
		SELECT 'B1', 'yxyjfxwh', '07' UNION ALL SELECT 'B1', 'zsbdash', '08'
	) f
	WHERE LEFT(f.lb, 1) = @lb
		AND NOT EXISTS (SELECT 1 FROM zs_ss_zykfsz z WHERE z.yxsh = @yxsh AND z.lb = f.lb AND z.gndm = f.gndm);
GO

-- After colleges are added (dmwh_yx, dmwh_yx_bs): each masters' college of the current year gets the
-- masters' functions it lacks, each doctoral college the doctoral ones.
CREATE PROCEDURE p_zsgl_zykfszproc
AS
	DECLARE @yxsh nvarchar(10);
	SELECT @yxsh = MIN(yxsh) FROM zs_ss_yxsh WHERE nd = (SELECT zsnd FROM zs_dwxx);
	WHILE @yxsh IS NOT NULL
	BEGIN
		EXEC p_zykfsz_init @yxsh, 'S';
		SELECT @yxsh = MIN(yxsh) FROM zs_ss_yxsh WHERE nd = (SELECT zsnd FROM zs_dwxx) AND yxsh > @yxsh;
	END
	SELECT @yxsh = MIN(yxsh) FROM zs_bs_yxsh;
	WHILE @yxsh IS NOT NULL
	BEGIN
		EXEC p_zykfsz_init @yxsh, 'B';
		SELECT @yxsh = MIN(yxsh) FROM zs_bs_yxsh WHERE yxsh > @yxsh;
	END
GO

-- zykfsz: after a college's masters' functions are saved, the college holds every masters' function.
CREATE PROCEDURE p_zykfsz_ss_proc
	@yxsh nvarchar(10) = NULL
AS
	EXEC p_zykfsz_init @yxsh, 'S';
GO

-- zykfsz_bs: the same for a doctoral college.
CREATE PROCEDURE p_zykfsz_bs_proc
	@yxsh nvarchar(10) = NULL
AS
	EXEC p_zykfsz_init @yxsh, 'B';
GO

-- MajorManagePage (lb 1, masters) and MajorManagePage2 (lb 2, doctoral): takes the majors of the
-- college(s) (@yxsh, '%' for every one) from the subject catalogue (py_xs_zy, py_zy) into the current
-- year's majors, those not there yet.
CREATE PROCEDURE p_zsml_cxhqzy_proc
	@lb varchar(2) = '1',
	@yxsh varchar(10) = '%'
AS
	IF @lb = '2'
		INSERT INTO zs_bs_zydm (yxsh, zydm, zymc)
		SELECT DISTINCT x.xsbh, x.zydm, z.mc FROM py_xs_zy x JOIN py_zy z ON z.zydm = x.zydm
		WHERE x.xsbh LIKE ISNULL(@yxsh, '%') AND x.xsbh IN (SELECT yxsh FROM zs_bs_yxsh)
			AND NOT EXISTS (SELECT 1 FROM zs_bs_zydm d WHERE d.yxsh = x.xsbh AND d.zydm = x.zydm);
	ELSE
		INSERT INTO zs_ss_zydm (nd, yxsh, zydm, zymc)
		SELECT DISTINCT (SELECT zsnd FROM zs_dwxx), x.xsbh, x.zydm, z.mc FROM py_xs_zy x JOIN py_zy z ON z.zydm = x.zydm
		WHERE x.xsbh LIKE ISNULL(@yxsh, '%') AND x.xsbh IN (SELECT yxsh FROM zs_ss_yxsh WHERE nd = (SELECT zsnd FROM zs_dwxx))
			AND NOT EXISTS (SELECT 1 FROM zs_ss_zydm d WHERE d.nd = (SELECT zsnd FROM zs_dwxx) AND d.yxsh = x.xsbh AND d.zydm = x.zydm);
GO

-- TutorInfoPage ("gather the supervisors"): the supervisors imported (zs_bs_dsxx, the page's import)
-- that the supervisors' list (zs_dsxx) lacks join it with their college and major, as doctoral
-- supervisors (dslb '1').
CREATE PROCEDURE p_zs_dshq_proc
AS
	INSERT INTO zs_dsxx (yxsh, zydm, dsbh, dslb, dsxm)
	SELECT yxsh, zydm, dsbh, '1', dsxm FROM zs_bs_dsxx b
	WHERE NOT EXISTS (SELECT 1 FROM zs_dsxx d WHERE d.dsbh = b.dsbh);
GO

-- dmwh_dsxx_bs: the doctoral supervisors (zs_bs_dsxx).
CREATE PROCEDURE p_zs_dshq_bs_proc
AS
	SELECT dsbh, dsxm, yxsh, zydm, dssx FROM zs_bs_dsxx ORDER BY yxsh, zydm, dsbh;
GO

-- zsml_ss, dsxxcx_ss: the masters' supervisors of the college(s) with their major's name.
CREATE PROCEDURE p_zsml_dsxxcx_proc
	@yxsh varchar(10) = '%'
AS
	SELECT d.yxsh, y.yxmc, d.zydm, z.zymc, d.dsbh, d.dsxm, d.dslb
	FROM zs_dsxx d
		LEFT JOIN zs_ss_yxsh y ON y.yxsh = d.yxsh AND y.nd = (SELECT zsnd FROM zs_dwxx)
		LEFT JOIN zs_ss_zydm z ON z.yxsh = d.yxsh AND z.zydm = d.zydm AND z.nd = (SELECT zsnd FROM zs_dwxx)
	WHERE d.yxsh LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	ORDER BY d.yxsh, d.zydm, d.dsbh;
GO

-- ---------- enrolment ----------

-- ReprintTicketPage: gives the year's registrations their examinee numbers (ksbh, printed on the
-- admission ticket), 15 characters: the school's code (zs_dwxx.dwdm), the last digit of the year,
-- the registration point (@bmgz '2', numbering within each point; else the school's code again, as
-- the page's own numbering does) and a running number; @pxfs orders by college, major and name (1),
-- by college, major, registration point and name (2) or by registration point first (3); @kslb '2'
-- numbers the recommended (ksfsm 22), '1' the others; @lb '1' numbers them all again, '2' only
-- those without a number.
CREATE PROCEDURE p_zs_sbm_tozkz
	@nd varchar(10) = NULL,
	@bmgz varchar(2) = '1',
	@pxfs varchar(2) = '1',
	@kslb varchar(2) = '1',
	@lb varchar(2) = '2'
AS
	DECLARE @bmh nvarchar(100), @bmddm nvarchar(100), @n int, @last nvarchar(100), @head nvarchar(20), @dwdm nvarchar(20);
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT @dwdm = ISNULL(dwdm, '') FROM zs_dwxx;
	IF @lb = '1'
		UPDATE zs_sbm SET ksbh = NULL WHERE nd = @nd AND ((@kslb = '2' AND ksfsm = '22') OR (@kslb <> '2' AND ISNULL(ksfsm, '') <> '22'));
	SELECT bmh, ISNULL(bmddm, '') AS bmddm,
		CASE @pxfs WHEN '3' THEN ISNULL(bmddm, '') + ISNULL(ksfsm, '') + ISNULL(yxsm, '') + ISNULL(bkzydm, '') + ISNULL(xm, '')
			WHEN '2' THEN ISNULL(ksfsm, '') + ISNULL(yxsm, '') + ISNULL(bkzydm, '') + ISNULL(bmddm, '') + ISNULL(xm, '')
			ELSE ISNULL(ksfsm, '') + ISNULL(yxsm, '') + ISNULL(bkzydm, '') + ISNULL(xm, '') END + bmh AS px
	INTO #t
	FROM zs_sbm
	WHERE nd = @nd AND ISNULL(ksbh, '') = '' AND ((@kslb = '2' AND ksfsm = '22') OR (@kslb <> '2' AND ISNULL(ksfsm, '') <> '22'));
	SET @n = 0;
	SET @last = NULL;
	SELECT TOP 1 @bmh = bmh, @bmddm = bmddm FROM #t ORDER BY CASE WHEN @bmgz = '2' THEN bmddm ELSE '' END, px;
	WHILE @@ROWCOUNT > 0
	BEGIN
		IF @bmgz = '2' AND (@last IS NULL OR @last <> @bmddm)
			SELECT @n = ISNULL(MAX(CONVERT(int, RIGHT(ksbh, 4))), 0) FROM zs_sbm WHERE nd = @nd AND ksbh LIKE @dwdm + RIGHT(@nd, 1) + @bmddm + '%' AND LEN(ksbh) = 15;
		ELSE IF @last IS NULL
			SELECT @n = ISNULL(MAX(CONVERT(int, RIGHT(ksbh, 4))), 0) FROM zs_sbm WHERE nd = @nd AND ksbh LIKE @dwdm + RIGHT(@nd, 1) + @dwdm + '%' AND LEN(ksbh) = 15;
		SET @last = @bmddm;
		SET @n = @n + 1;
		SET @head = @dwdm + RIGHT(@nd, 1) + CASE WHEN @bmgz = '2' THEN @bmddm ELSE @dwdm END;
		UPDATE zs_sbm SET ksbh = @head + RIGHT('000000000000000' + CONVERT(varchar(10), @n), 15 - LEN(@head))
			WHERE nd = @nd AND bmh = @bmh;
		DELETE FROM #t WHERE bmh = @bmh;
		SELECT TOP 1 @bmh = bmh, @bmddm = bmddm FROM #t ORDER BY CASE WHEN @bmgz = '2' THEN bmddm ELSE '' END, px;
	END
	DROP TABLE #t;
GO

-- ---------- doctoral online registration ----------

-- bmxxedit2: the subject groups an applicant of the college, major, research direction and
-- supervisor chooses from (zs_bs_kmcj, one group a kskmzbh), each as the page splits it: its foreign
-- language, first and second paper (by the unit dydm 1, 2, 3 of zs_bs_kskm), each the code followed
-- by the name, joined by '|'.
CREATE PROCEDURE p_bswb_kmxz_proc
	@yxsh nvarchar(10) = NULL,
	@zydm nvarchar(10) = NULL,
	@yjfxm nvarchar(10) = NULL,
	@dsbh nvarchar(20) = NULL,
	@userid nvarchar(20) = NULL
AS
	SELECT DISTINCT
		(SELECT TOP 1 k.kskmdm + ISNULL(s.kskmmc, '') FROM zs_bs_kmcj k JOIN zs_bs_kskm s ON s.kskmdm = k.kskmdm
			WHERE k.id = g.id AND k.kskmzbh = g.kskmzbh AND s.dydm = '1') + '|'
		+ (SELECT TOP 1 k.kskmdm + ISNULL(s.kskmmc, '') FROM zs_bs_kmcj k JOIN zs_bs_kskm s ON s.kskmdm = k.kskmdm
			WHERE k.id = g.id AND k.kskmzbh = g.kskmzbh AND s.dydm = '2') + '|'
		+ (SELECT TOP 1 k.kskmdm + ISNULL(s.kskmmc, '') FROM zs_bs_kmcj k JOIN zs_bs_kskm s ON s.kskmdm = k.kskmdm
			WHERE k.id = g.id AND k.kskmzbh = g.kskmzbh AND s.dydm = '3') AS km
	FROM zs_bs_kmcj g
	WHERE g.yxsh = RTRIM(@yxsh) AND g.zydm = RTRIM(@zydm)
		AND (ISNULL(RTRIM(@yjfxm), '') = '' OR g.yjfxdm = RTRIM(@yjfxm))
		AND (ISNULL(RTRIM(@dsbh), '') = '' OR g.dsbh = RTRIM(@dsbh))
	ORDER BY 1;
GO

-- ---------- scores ----------

-- ScoreImportPage: takes the imported public-subject scores of the year (zs_ss_ggkcj: politics,
-- foreign language, the two subject papers) into the subject scores (zs_ss_cscj), by the subject codes
-- of each applicant's registration (zs_sbm).
CREATE PROCEDURE p_ss_ggkcjdr_proc
	@nd varchar(10) = NULL
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	DELETE FROM zs_ss_cscj WHERE nd = @nd AND EXISTS (SELECT 1 FROM zs_ss_ggkcj g JOIN zs_sbm s ON s.nd = g.nd AND s.ksbh = g.ksbh
		WHERE g.nd = @nd AND g.ksbh = zs_ss_cscj.ksbh AND zs_ss_cscj.kskmdm IN (s.zzllm, s.wgym, s.ywk1m, s.ywk2m));
	INSERT INTO zs_ss_cscj (nd, ksbh, kskmdm, cj, dydm)
		SELECT g.nd, g.ksbh, s.zzllm, g.zzll, (SELECT TOP 1 dydm FROM v_ss_kskm WHERE nd = g.nd AND kskmdm = s.zzllm) FROM zs_ss_ggkcj g JOIN zs_sbm s ON s.nd = g.nd AND s.ksbh = g.ksbh WHERE g.nd = @nd AND ISNULL(s.zzllm, '') <> '' AND g.zzll IS NOT NULL
		UNION ALL
		SELECT g.nd, g.ksbh, s.wgym, g.wgy, (SELECT TOP 1 dydm FROM v_ss_kskm WHERE nd = g.nd AND kskmdm = s.wgym) FROM zs_ss_ggkcj g JOIN zs_sbm s ON s.nd = g.nd AND s.ksbh = g.ksbh WHERE g.nd = @nd AND ISNULL(s.wgym, '') <> '' AND g.wgy IS NOT NULL
		UNION ALL
		SELECT g.nd, g.ksbh, s.ywk1m, g.ywk1, (SELECT TOP 1 dydm FROM v_ss_kskm WHERE nd = g.nd AND kskmdm = s.ywk1m) FROM zs_ss_ggkcj g JOIN zs_sbm s ON s.nd = g.nd AND s.ksbh = g.ksbh WHERE g.nd = @nd AND ISNULL(s.ywk1m, '') <> '' AND g.ywk1 IS NOT NULL
		UNION ALL
		SELECT g.nd, g.ksbh, s.ywk2m, g.ywk2, (SELECT TOP 1 dydm FROM v_ss_kskm WHERE nd = g.nd AND kskmdm = s.ywk2m) FROM zs_ss_ggkcj g JOIN zs_sbm s ON s.nd = g.nd AND s.ksbh = g.ksbh WHERE g.nd = @nd AND ISNULL(s.ywk2m, '') <> '' AND g.ywk2 IS NOT NULL;
GO

-- cscjkdr_ss: takes the imported score lists of the year (zs_ss_cscjtmp: each applicant's four
-- subject codes and scores) into the subject scores (zs_ss_cscj).
CREATE PROCEDURE p_ss_cscjdr_proc
	@nd varchar(10) = NULL
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	DELETE FROM zs_ss_cscj WHERE nd = @nd AND EXISTS (SELECT 1 FROM zs_ss_cscjtmp t
		WHERE t.nd = @nd AND t.ksbh = zs_ss_cscj.ksbh AND zs_ss_cscj.kskmdm IN (t.zzllm, t.wgym, t.ywk1m, t.ywk2m));
	INSERT INTO zs_ss_cscj (nd, ksbh, kskmdm, cj, dydm)
		SELECT nd, ksbh, zzllm, zzll, (SELECT TOP 1 dydm FROM v_ss_kskm WHERE nd = t.nd AND kskmdm = t.zzllm) FROM zs_ss_cscjtmp t WHERE nd = @nd AND ISNULL(zzllm, '') <> '' AND zzll IS NOT NULL
		UNION ALL
		SELECT nd, ksbh, wgym, wgy, (SELECT TOP 1 dydm FROM v_ss_kskm WHERE nd = t.nd AND kskmdm = t.wgym) FROM zs_ss_cscjtmp t WHERE nd = @nd AND ISNULL(wgym, '') <> '' AND wgy IS NOT NULL
		UNION ALL
		SELECT nd, ksbh, ywk1m, ywk1, (SELECT TOP 1 dydm FROM v_ss_kskm WHERE nd = t.nd AND kskmdm = t.ywk1m) FROM zs_ss_cscjtmp t WHERE nd = @nd AND ISNULL(ywk1m, '') <> '' AND ywk1 IS NOT NULL
		UNION ALL
		SELECT nd, ksbh, ywk2m, ywk2, (SELECT TOP 1 dydm FROM v_ss_kskm WHERE nd = t.nd AND kskmdm = t.ywk2m) FROM zs_ss_cscjtmp t WHERE nd = @nd AND ISNULL(ywk2m, '') <> '' AND ywk2 IS NOT NULL;
GO

-- ScoreDistributionPage, dydkcjtjb_ss_print: per masters' subject of the year whose full score is
-- @mfz (empty: every one), the examinees, the average, those passing (60% of the full score), the
-- pass rate and the examinees in each band of scores the year keeps for that full score
-- (zs_ss_fsqjwh, fs1 to fs11 .. fs5 to fs51), else in each fifth of the full score (fs1drs lowest).
CREATE PROCEDURE p_ss_dydkcjtjb
	@nd varchar(10) = NULL,
	@mfz varchar(10) = NULL
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT k.kskmdm + ' ' + k.kskmmc AS kskm, k.mfz,
		COUNT(c.ksbh) AS ksrs,
		CONVERT(decimal(10, 2), AVG(CASE WHEN c.cj >= 0 THEN c.cj END)) AS pjf,
		SUM(CASE WHEN c.cj >= k.mfz * 0.6 THEN 1 ELSE 0 END) AS jgrs,
		CASE WHEN COUNT(c.ksbh) = 0 THEN 0 ELSE CONVERT(decimal(10, 2), 100.0 * SUM(CASE WHEN c.cj >= k.mfz * 0.6 THEN 1 ELSE 0 END) / COUNT(c.ksbh)) END AS jgl,
		SUM(CASE WHEN q.mfz IS NULL AND c.cj >= k.mfz * 0 AND c.cj < k.mfz * 0.2 THEN 1 WHEN c.cj >= q.fs1 AND c.cj <= q.fs11 THEN 1 ELSE 0 END) AS fs1drs,
		SUM(CASE WHEN q.mfz IS NULL AND c.cj >= k.mfz * 0.2 AND c.cj < k.mfz * 0.4 THEN 1 WHEN c.cj >= q.fs2 AND c.cj <= q.fs21 THEN 1 ELSE 0 END) AS fs2drs,
		SUM(CASE WHEN q.mfz IS NULL AND c.cj >= k.mfz * 0.4 AND c.cj < k.mfz * 0.6 THEN 1 WHEN c.cj >= q.fs3 AND c.cj <= q.fs31 THEN 1 ELSE 0 END) AS fs3drs,
		SUM(CASE WHEN q.mfz IS NULL AND c.cj >= k.mfz * 0.6 AND c.cj < k.mfz * 0.8 THEN 1 WHEN c.cj >= q.fs4 AND c.cj <= q.fs41 THEN 1 ELSE 0 END) AS fs4drs,
		SUM(CASE WHEN q.mfz IS NULL AND c.cj >= k.mfz * 0.8 THEN 1 WHEN c.cj >= q.fs5 AND c.cj <= q.fs51 THEN 1 ELSE 0 END) AS fs5drs
	FROM v_ss_kskm k LEFT JOIN zs_ss_cscj c ON c.nd = k.nd AND c.kskmdm = k.kskmdm
		LEFT JOIN zs_ss_fsqjwh q ON q.nd = k.nd AND q.mfz = k.mfz
	WHERE k.nd = @nd AND (ISNULL(@mfz, '') = '' OR k.mfz = CONVERT(decimal(10, 2), @mfz))
	GROUP BY k.kskmdm, k.kskmmc, k.mfz, q.mfz, q.fs1, q.fs11, q.fs2, q.fs21, q.fs3, q.fs31, q.fs4, q.fs41, q.fs5, q.fs51
	ORDER BY k.kskmdm;
GO

-- SubjectScoreSummaryPage, dydkcjtjb_bs_print: the same for the doctoral subjects (zs_bs_kskm, bands
-- zs_bs_fsqjwh of the current year).
CREATE PROCEDURE p_bs_dydkcjtjb
	@nd varchar(10) = NULL,
	@mfz varchar(10) = NULL
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT k.kskmdm + ' ' + k.kskmmc AS kskm, k.mfz,
		COUNT(c.ksbh) AS ksrs,
		CONVERT(decimal(10, 2), AVG(CASE WHEN c.cj >= 0 THEN c.cj END)) AS pjf,
		SUM(CASE WHEN c.cj >= k.mfz * 0.6 THEN 1 ELSE 0 END) AS jgrs,
		CASE WHEN COUNT(c.ksbh) = 0 THEN 0 ELSE CONVERT(decimal(10, 2), 100.0 * SUM(CASE WHEN c.cj >= k.mfz * 0.6 THEN 1 ELSE 0 END) / COUNT(c.ksbh)) END AS jgl,
		SUM(CASE WHEN q.mfz IS NULL AND c.cj >= k.mfz * 0 AND c.cj < k.mfz * 0.2 THEN 1 WHEN c.cj >= q.fs1 AND c.cj <= q.fs11 THEN 1 ELSE 0 END) AS fs1drs,
		SUM(CASE WHEN q.mfz IS NULL AND c.cj >= k.mfz * 0.2 AND c.cj < k.mfz * 0.4 THEN 1 WHEN c.cj >= q.fs2 AND c.cj <= q.fs21 THEN 1 ELSE 0 END) AS fs2drs,
		SUM(CASE WHEN q.mfz IS NULL AND c.cj >= k.mfz * 0.4 AND c.cj < k.mfz * 0.6 THEN 1 WHEN c.cj >= q.fs3 AND c.cj <= q.fs31 THEN 1 ELSE 0 END) AS fs3drs,
		SUM(CASE WHEN q.mfz IS NULL AND c.cj >= k.mfz * 0.6 AND c.cj < k.mfz * 0.8 THEN 1 WHEN c.cj >= q.fs4 AND c.cj <= q.fs41 THEN 1 ELSE 0 END) AS fs4drs,
		SUM(CASE WHEN q.mfz IS NULL AND c.cj >= k.mfz * 0.8 THEN 1 WHEN c.cj >= q.fs5 AND c.cj <= q.fs51 THEN 1 ELSE 0 END) AS fs5drs
	FROM zs_bs_kskm k LEFT JOIN zs_bs_cscj c ON c.kskmdm = k.kskmdm
		LEFT JOIN zs_bs_fsqjwh q ON q.nd = @nd AND q.mfz = k.mfz
	WHERE ISNULL(@mfz, '') = '' OR k.mfz = CONVERT(decimal(10, 2), @mfz)
	GROUP BY k.kskmdm, k.kskmmc, k.mfz, q.mfz, q.fs1, q.fs11, q.fs2, q.fs21, q.fs3, q.fs31, q.fs4, q.fs41, q.fs5, q.fs51
	ORDER BY k.kskmdm;
GO

-- MultiGridPagerPage: the checks of the year's masters' subject scores, one result set each: scores
-- without a registration; registrations without the score of their politics, foreign language, first
-- and second subject papers; scores above the subject's full score; absences and breaches of the rules
-- (-1, -2); a subject scored twice; a score of a subject the registration does not name; scores
-- entered twice that differ (the two entries, zs_ss_cscjtmp1 and zs_ss_cscjtmp2).
CREATE PROCEDURE p_kmcjjd_ss_proc
AS
	DECLARE @nd varchar(10);
	SELECT @nd = zsnd FROM zs_dwxx;
	SELECT c.ksbh, c.kskmdm, c.cj FROM zs_ss_cscj c WHERE c.nd = @nd AND NOT EXISTS (SELECT 1 FROM zs_sbm s WHERE s.nd = c.nd AND s.ksbh = c.ksbh) ORDER BY c.ksbh;
	SELECT r.ksbh, r.xm, r.zzllm AS kskmdm FROM zs_sbm r WHERE r.nd = @nd AND ISNULL(r.zzllm, '') <> '' AND NOT EXISTS (SELECT 1 FROM zs_ss_cscj c WHERE c.nd = r.nd AND c.ksbh = r.ksbh AND c.kskmdm = r.zzllm) ORDER BY r.ksbh;
	SELECT r.ksbh, r.xm, r.wgym AS kskmdm FROM zs_sbm r WHERE r.nd = @nd AND ISNULL(r.wgym, '') <> '' AND NOT EXISTS (SELECT 1 FROM zs_ss_cscj c WHERE c.nd = r.nd AND c.ksbh = r.ksbh AND c.kskmdm = r.wgym) ORDER BY r.ksbh;
	SELECT r.ksbh, r.xm, r.ywk1m AS kskmdm FROM zs_sbm r WHERE r.nd = @nd AND ISNULL(r.ywk1m, '') <> '' AND NOT EXISTS (SELECT 1 FROM zs_ss_cscj c WHERE c.nd = r.nd AND c.ksbh = r.ksbh AND c.kskmdm = r.ywk1m) ORDER BY r.ksbh;
	SELECT r.ksbh, r.xm, r.ywk2m AS kskmdm FROM zs_sbm r WHERE r.nd = @nd AND ISNULL(r.ywk2m, '') <> '' AND NOT EXISTS (SELECT 1 FROM zs_ss_cscj c WHERE c.nd = r.nd AND c.ksbh = r.ksbh AND c.kskmdm = r.ywk2m) ORDER BY r.ksbh;
	SELECT c.ksbh, c.kskmdm, c.cj, k.mfz FROM zs_ss_cscj c JOIN v_ss_kskm k ON k.nd = c.nd AND k.kskmdm = c.kskmdm WHERE c.nd = @nd AND c.cj > k.mfz ORDER BY c.ksbh;
	SELECT c.ksbh, c.kskmdm, c.cj FROM zs_ss_cscj c WHERE c.nd = @nd AND c.cj < 0 ORDER BY c.ksbh;
	SELECT c.ksbh, c.kskmdm, COUNT(*) AS cs FROM zs_ss_cscj c WHERE c.nd = @nd GROUP BY c.ksbh, c.kskmdm HAVING COUNT(*) > 1 ORDER BY c.ksbh;
	SELECT c.ksbh, c.kskmdm, c.cj FROM zs_ss_cscj c JOIN zs_sbm s ON s.nd = c.nd AND s.ksbh = c.ksbh
		WHERE c.nd = @nd AND c.kskmdm NOT IN (ISNULL(s.zzllm, ''), ISNULL(s.wgym, ''), ISNULL(s.ywk1m, ''), ISNULL(s.ywk2m, '')) ORDER BY c.ksbh;
	SELECT t1.ksbh, t1.kskmdm, t1.cj AS cj1, t2.cj AS cj2 FROM zs_ss_cscjtmp1 t1 JOIN zs_ss_cscjtmp2 t2 ON t2.nd = t1.nd AND t2.ksbh = t1.ksbh AND t2.kskmdm = t1.kskmdm
		WHERE t1.nd = @nd AND ISNULL(t1.cj, -9) <> ISNULL(t2.cj, -9) ORDER BY t1.ksbh;
GO

-- PagedDataPage: the same checks of the doctoral subject scores (no politics paper, so its list is empty;
-- the foreign language and two papers; the entries zs_bs_cscjtmp1 and zs_bs_cscjtmp2).
CREATE PROCEDURE p_kmcjjd_bs_proc
AS
	SELECT c.ksbh, c.kskmdm, c.cj FROM zs_bs_cscj c WHERE NOT EXISTS (SELECT 1 FROM zs_bbk b WHERE b.ksbh = c.ksbh) ORDER BY c.ksbh;
	SELECT r.ksbh, r.xm, CAST(NULL AS nvarchar(100)) AS kskmdm FROM zs_bbk r WHERE 1 = 0;
	SELECT r.ksbh, r.xm, r.wgym AS kskmdm FROM zs_bbk r WHERE ISNULL(r.wgym, '') <> '' AND NOT EXISTS (SELECT 1 FROM zs_bs_cscj c WHERE c.ksbh = r.ksbh AND c.kskmdm = r.wgym) ORDER BY r.ksbh;
	SELECT r.ksbh, r.xm, r.ywk1m AS kskmdm FROM zs_bbk r WHERE ISNULL(r.ywk1m, '') <> '' AND NOT EXISTS (SELECT 1 FROM zs_bs_cscj c WHERE c.ksbh = r.ksbh AND c.kskmdm = r.ywk1m) ORDER BY r.ksbh;
	SELECT r.ksbh, r.xm, r.ywk2m AS kskmdm FROM zs_bbk r WHERE ISNULL(r.ywk2m, '') <> '' AND NOT EXISTS (SELECT 1 FROM zs_bs_cscj c WHERE c.ksbh = r.ksbh AND c.kskmdm = r.ywk2m) ORDER BY r.ksbh;
	SELECT c.ksbh, c.kskmdm, c.cj, k.mfz FROM zs_bs_cscj c JOIN zs_bs_kskm k ON k.kskmdm = c.kskmdm WHERE c.cj > k.mfz ORDER BY c.ksbh;
	SELECT c.ksbh, c.kskmdm, c.cj FROM zs_bs_cscj c WHERE c.cj < 0 ORDER BY c.ksbh;
	SELECT c.ksbh, c.kskmdm, COUNT(*) AS cs FROM zs_bs_cscj c GROUP BY c.ksbh, c.kskmdm HAVING COUNT(*) > 1 ORDER BY c.ksbh;
	SELECT c.ksbh, c.kskmdm, c.cj FROM zs_bs_cscj c JOIN zs_bbk b ON b.ksbh = c.ksbh
		WHERE c.kskmdm NOT IN (ISNULL(b.wgym, ''), ISNULL(b.ywk1m, ''), ISNULL(b.ywk2m, '')) ORDER BY c.ksbh;
	SELECT t1.ksbh, t1.kskmdm, t1.cj AS cj1, t2.cj AS cj2 FROM zs_bs_cscjtmp1 t1 JOIN zs_bs_cscjtmp2 t2 ON t2.ksbh = t1.ksbh AND t2.kskmdm = t1.kskmdm
		WHERE ISNULL(t1.cj, -9) <> ISNULL(t2.cj, -9) ORDER BY t1.ksbh;
GO

-- ---------- retest lines ----------

-- Marks the year's masters' applicants above the line (zs_sbm.sxbj '1', else '0'; the retest lists
-- Fsmdqd_ss then confirm them for the retest, fsbj) by the school's lines of the category @hxlb
-- (zs_ss_xxfsbzk; a line's zydm is the major or its leading digits, its ksfsm the exam type, empty for
-- every one): each subject and the total at least the line's (a score or line not there counts 0). With
-- @jfbj '1' the school's deduction rule (zs_ss_fsdkjfgzb, yxsh '999': fs1 above the total line lets
-- one subject fall short by at most fs2) applies too.
CREATE PROCEDURE p_ss_fshx_apply
	@hxlb varchar(10),
	@jfbj varchar(2) = '0'
AS
	DECLARE @nd varchar(10), @fs1 decimal(10, 2), @fs2 decimal(10, 2);
	SELECT @nd = zsnd FROM zs_dwxx;
	SELECT @fs1 = fs1, @fs2 = fs2 FROM zs_ss_fsdkjfgzb WHERE nd = @nd AND yxsh = '999';
	IF ISNULL(@jfbj, '0') <> '1' SELECT @fs1 = NULL, @fs2 = NULL;
	UPDATE zs_sbm SET sxbj = CASE WHEN
			(c.zzllcj >= x.zzcj AND c.wgycj >= x.wgycj AND c.ywk1cj >= x.ywk1cj AND c.ywk2cj >= x.ywk2cj AND c.zf >= x.zf)
			OR (@fs1 IS NOT NULL AND c.zf >= x.zf + @fs1
				AND (CASE WHEN c.zzllcj < x.zzcj THEN 1 ELSE 0 END + CASE WHEN c.wgycj < x.wgycj THEN 1 ELSE 0 END
					+ CASE WHEN c.ywk1cj < x.ywk1cj THEN 1 ELSE 0 END + CASE WHEN c.ywk2cj < x.ywk2cj THEN 1 ELSE 0 END) = 1
				AND c.zzllcj >= x.zzcj - @fs2 AND c.wgycj >= x.wgycj - @fs2 AND c.ywk1cj >= x.ywk1cj - @fs2 AND c.ywk2cj >= x.ywk2cj - @fs2)
			THEN '1' ELSE '0' END
	FROM zs_sbm
		JOIN (SELECT ksbh, ISNULL(zzllcj, 0) AS zzllcj, ISNULL(wgycj, 0) AS wgycj, ISNULL(ywk1cj, 0) AS ywk1cj, ISNULL(ywk2cj, 0) AS ywk2cj, ISNULL(zf, 0) AS zf
			FROM v_zs_ss_cjk) c ON c.ksbh = zs_sbm.ksbh
		JOIN (SELECT nd, hxlb, zydm, ksfsm, ISNULL(zzcj, 0) AS zzcj, ISNULL(wgycj, 0) AS wgycj, ISNULL(ywk1cj, 0) AS ywk1cj, ISNULL(ywk2cj, 0) AS ywk2cj, ISNULL(zf, 0) AS zf
			FROM zs_ss_xxfsbzk) x ON x.nd = zs_sbm.nd AND x.hxlb = @hxlb AND zs_sbm.bkzydm LIKE x.zydm + '%'
			AND (ISNULL(x.ksfsm, '') = '' OR x.ksfsm = zs_sbm.ksfsm)
	WHERE zs_sbm.nd = @nd AND ISNULL(zs_sbm.ksfsm, '') <> '22';
GO

-- RetestStandardPage, category 02: the national lines.
CREATE PROCEDURE zs_ss_proc_fshx_gj
AS
	EXEC p_ss_fshx_apply '02', '0';
GO

-- RetestStandardPage, the school's own lines (category 01), with the deduction rule when @jfbj is '1'.
CREATE PROCEDURE zs_ss_proc_fshx_xxgj
	@jfbj varchar(2) = '0'
AS
	EXEC p_ss_fshx_apply '01', @jfbj;
GO

-- RetestStandardPage2: a trial line: keeps the school's deduction rule (@fs_zf above the total, one
-- subject short by at most @jf_dkjffs) and shows, per line of the category @tzxlx, how many
-- applicants would be marked, without marking them.
CREATE PROCEDURE zs_ss_proc_fsmnhx
	@tzxlx nvarchar(10) = '01',
	@jfbj nvarchar(2) = '0',
	@fs_zf nvarchar(20) = NULL,
	@jf_dkjffs nvarchar(20) = NULL
AS
	DECLARE @nd varchar(10);
	SELECT @nd = zsnd FROM zs_dwxx;
	IF ISNULL(@fs_zf, '') <> '' AND ISNULL(@jf_dkjffs, '') <> ''
	BEGIN
		DELETE FROM zs_ss_fsdkjfgzb WHERE nd = @nd AND yxsh = '999';
		INSERT INTO zs_ss_fsdkjfgzb (nd, yxsh, zydm, fs1, fs2) VALUES (@nd, '999', '999999', CONVERT(decimal(10, 2), @fs_zf), CONVERT(decimal(10, 2), @jf_dkjffs));
	END
	SELECT x.zydm, x.zyms, x.ksfsm, x.zf,
		SUM(CASE WHEN c.zzllcj >= x.zzcj AND c.wgycj >= x.wgycj AND c.ywk1cj >= x.ywk1cj AND c.ywk2cj >= x.ywk2cj AND c.zf >= x.zf THEN 1 ELSE 0 END) AS sxrs
	FROM zs_ss_xxfsbzk x
		LEFT JOIN zs_sbm s ON s.nd = x.nd AND s.bkzydm LIKE x.zydm + '%' AND (ISNULL(x.ksfsm, '') = '' OR x.ksfsm = s.ksfsm)
		LEFT JOIN v_zs_ss_cjk c ON c.ksbh = s.ksbh
	WHERE x.nd = @nd AND x.hxlb = @tzxlx
	GROUP BY x.zydm, x.zyms, x.ksfsm, x.zf
	ORDER BY x.zydm;
GO

-- RetestLinePage: marks the year's applicants of the college(s) @yxsh for the retest by the
-- colleges' lines of their majors (zs_ss_yxfsbzk), with the college's deduction rule of the major
-- (zs_ss_fsdkjfgzb) where there is one.
CREATE PROCEDURE zs_ss_proc_yxfshx
	@yxsh varchar(10) = '%'
AS
	DECLARE @nd varchar(10);
	SELECT @nd = zsnd FROM zs_dwxx;
	UPDATE zs_sbm SET fsbj = CASE WHEN
			(c.zzllcj >= y.zzcj AND c.wgycj >= y.wgycj AND c.ywk1cj >= y.ywk1cj AND c.ywk2cj >= y.ywk2cj AND c.zf >= y.zf)
			OR (j.fs1 IS NOT NULL AND c.zf >= y.zf + j.fs1
				AND (CASE WHEN c.zzllcj < y.zzcj THEN 1 ELSE 0 END + CASE WHEN c.wgycj < y.wgycj THEN 1 ELSE 0 END
					+ CASE WHEN c.ywk1cj < y.ywk1cj THEN 1 ELSE 0 END + CASE WHEN c.ywk2cj < y.ywk2cj THEN 1 ELSE 0 END) = 1
				AND c.zzllcj >= y.zzcj - j.fs2 AND c.wgycj >= y.wgycj - j.fs2 AND c.ywk1cj >= y.ywk1cj - j.fs2 AND c.ywk2cj >= y.ywk2cj - j.fs2)
			THEN '1' ELSE '0' END
	FROM zs_sbm
		JOIN v_zs_ss_cjk c ON c.ksbh = zs_sbm.ksbh
		JOIN zs_ss_yxfsbzk y ON y.nd = zs_sbm.nd AND y.yxsh = zs_sbm.yxsm AND y.zydm = zs_sbm.bkzydm
		LEFT JOIN zs_ss_fsdkjfgzb j ON j.nd = y.nd AND j.yxsh = y.yxsh AND j.zydm = y.zydm
	WHERE zs_sbm.nd = @nd AND zs_sbm.yxsm LIKE ISNULL(NULLIF(@yxsh, ''), '%') AND ISNULL(zs_sbm.ksfsm, '') <> '22';
GO

-- CandidateReviewPage: one row, '1' when the applicant's scores reach the college's line of the
-- major (zs_ss_yxfsbzk), else '0'.
CREATE PROCEDURE p_yzfsbz_ss_proc
	@ksbh varchar(20) = NULL,
	@yxsh varchar(10) = NULL,
	@zydm varchar(10) = NULL
AS
	SELECT CASE WHEN EXISTS (
		SELECT 1 FROM v_zs_ss_cjk c JOIN zs_ss_yxfsbzk y ON y.nd = (SELECT zsnd FROM zs_dwxx) AND y.yxsh = @yxsh AND y.zydm = @zydm
		WHERE c.ksbh = @ksbh AND c.zzllcj >= y.zzcj AND c.wgycj >= y.wgycj AND c.ywk1cj >= y.ywk1cj AND c.ywk2cj >= y.ywk2cj AND c.zf >= y.zf)
		THEN '1' ELSE '0' END AS jg;
GO

-- XxfsbzkSettingsPage: marks the doctoral applicants above the line (zs_bbk.sxbj; fsmdqd_bs confirms them
-- for the retest, fsbj) by the year's doctoral line of the category @tzxlx (zs_bs_xxfsbzk): the line of
-- his major in his college (zydm, hxyxsm) where the page saved one, else that of the major's subject
-- category (zydm its first two digits, no college).
CREATE PROCEDURE zs_bs_proc_fsmnhx
	@tzxlx varchar(10) = NULL
AS
	DECLARE @nd varchar(10);
	SELECT @nd = zsnd FROM zs_dwxx;
	UPDATE zs_bbk SET sxbj = CASE WHEN c.wgycj >= x.wgycj AND c.ywk1cj >= x.ywk1cj AND c.ywk2cj >= x.ywk2cj AND c.zf >= x.zf THEN '1' ELSE '0' END
	FROM zs_bbk
		JOIN v_zs_bs_cjk c ON c.ksbh = zs_bbk.ksbh
		JOIN zs_bs_xxfsbzk x ON x.nd = @nd AND x.hxlb = @tzxlx
			AND ((x.zydm = zs_bbk.bkzydm AND x.hxyxsm = zs_bbk.bkyxsm)
				OR (x.hxyxsm IS NULL AND x.zydm = LEFT(zs_bbk.bkzydm, 2) AND NOT EXISTS (SELECT 1 FROM zs_bs_xxfsbzk m
					WHERE m.nd = @nd AND m.hxlb = @tzxlx AND m.zydm = zs_bbk.bkzydm AND m.hxyxsm = zs_bbk.bkyxsm)))
	WHERE zs_bbk.rxjj = (SELECT rxjj FROM zs_bszsbmsz WHERE currentxq = '1');
GO

-- XxfsbzkSettingsPage export: the year's doctoral lines of the category with the applicants reaching each.
CREATE PROCEDURE p_bsfsxdc_proc
	@hxlb varchar(10) = NULL
AS
	SELECT x.nd, x.hxlb, x.zydm, x.wgycj, x.ywk1cj, x.ywk2cj, x.zf,
		(SELECT COUNT(*) FROM zs_bbk b JOIN v_zs_bs_cjk c ON c.ksbh = b.ksbh
			WHERE b.bkzydm LIKE x.zydm + '%' AND c.wgycj >= x.wgycj AND c.ywk1cj >= x.ywk1cj AND c.ywk2cj >= x.ywk2cj AND c.zf >= x.zf) AS sxrs
	FROM zs_bs_xxfsbzk x
	WHERE x.nd = (SELECT zsnd FROM zs_dwxx) AND (ISNULL(@hxlb, '') = '' OR x.hxlb = @hxlb)
	ORDER BY x.zydm;
GO

-- ---------- admission (masters) ----------

-- AdmissionManagementPage: the year's applicants marked for the retest (zs_sbm.fsbj '1') of the
-- college, major, exam type and examinee number or name given (empty: every one), with their
-- scores and their admission (zs_ss_lqb): @cxfs 'wlq' those not proposed or admitted, 'nlq' those
-- proposed or admitted, else all. lqfs is the admission ('2' proposed, '1' admitted, '0' refused).
CREATE PROCEDURE zs_ss_nlqgl
	@yxsh nvarchar(10) = '',
	@zydm nvarchar(10) = '',
	@ksfsm nvarchar(10) = '',
	@cxfs nvarchar(10) = '',
	@ksbh nvarchar(50) = ''
AS
	DECLARE @nd varchar(10);
	SELECT @nd = zsnd FROM zs_dwxx;
	SELECT s.ksbh, s.xm, s.yxsm, y.yxmc, s.bkzydm, z.zymc, s.bklbm, s.ksfsm, (SELECT ksfs FROM dm_ksfs WHERE ksfsm = s.ksfsm) AS ksfs,
		c.zzllcj, c.wgycj, c.ywk1cj, c.ywk2cj, c.zf, f.fscj, f.zhcj,
		ISNULL(l.lqbj, '0') AS lqfs, l.lqlbm, (SELECT lqlbmc FROM dm_lqlb WHERE lqlbm = l.lqlbm) AS lqlb,
		l.zydm AS lqzydm, (SELECT zymc FROM zs_ss_zydm WHERE nd = @nd AND yxsh = l.yxsm AND zydm = l.zydm) AS lqzy,
		l.dsbh, (SELECT TOP 1 dsxm FROM zs_dsxx WHERE dsbh = l.dsbh) AS ds, l.jxjlb, (SELECT lbmc FROM zs_dm_jxjlb WHERE lbdm = l.jxjlb) AS jxj
	FROM zs_sbm s
		LEFT JOIN zs_ss_yxsh y ON y.nd = s.nd AND y.yxsh = s.yxsm
		LEFT JOIN zs_ss_zydm z ON z.nd = s.nd AND z.yxsh = s.yxsm AND z.zydm = s.bkzydm
		LEFT JOIN v_zs_ss_cjk c ON c.ksbh = s.ksbh
		LEFT JOIN zs_ss_fscj f ON f.nd = s.nd AND f.ksbh = s.ksbh
		LEFT JOIN zs_ss_lqb l ON l.nd = s.nd AND l.ksbh = s.ksbh
	WHERE s.nd = @nd AND s.fsbj = '1'
		AND (ISNULL(@yxsh, '') = '' OR s.yxsm = @yxsh)
		AND (ISNULL(@zydm, '') = '' OR s.bkzydm = @zydm)
		AND (ISNULL(@ksfsm, '') = '' OR s.ksfsm = @ksfsm)
		AND (ISNULL(@ksbh, '') = '' OR s.ksbh LIKE '%' + @ksbh + '%' OR s.xm LIKE '%' + @ksbh + '%')
		AND (ISNULL(@cxfs, '') NOT IN ('wlq', 'ylq')
			OR (@cxfs = 'wlq' AND ISNULL(l.lqbj, '0') NOT IN ('1', '2'))
			OR (@cxfs = 'nlq' AND l.lqbj IN ('1', '2')))
	ORDER BY s.yxsm, s.bkzydm, c.zf DESC;
GO

-- AdmissionManagementPage: records the proposed admission of an applicant of the current year:
-- @lqfs '1' proposes him (lqbj '2', which AdmissionReviewPage2 approves: lqbj '1') for the major
-- @zydm (his registered major when empty) with the admission category, supervisor and scholarship
-- given, whether a college (@lx '0', '1') or the graduate school (@lx '2', '3') saves it; any other
-- @lqfs refuses him (lqbj '0'). The one row's Rvalue is the message the page shows.
CREATE PROCEDURE proc_zs_ss_nlqqd
	@ksbh nvarchar(20) = NULL,
	@lqlbm nvarchar(10) = NULL,
	@lqfs nvarchar(10) = NULL,
	@dsdm nvarchar(20) = NULL,
	@jxjdm nvarchar(10) = NULL,
	@lx nvarchar(10) = NULL,
	@zydm nvarchar(10) = NULL
AS
	DECLARE @nd varchar(10), @lqbj nvarchar(2);
	SELECT @nd = zsnd FROM zs_dwxx;
	IF NOT EXISTS (SELECT 1 FROM zs_sbm WHERE nd = @nd AND ksbh = @ksbh)
	BEGIN
		SELECT N'考生不存在!' AS Rvalue;
		RETURN;
	END
	IF NOT EXISTS (SELECT 1 FROM zs_ss_lqb WHERE nd = @nd AND ksbh = @ksbh)
		INSERT INTO zs_ss_lqb (nd, ksbh, bmh, xm, xmpy, xbm, zjlx, zjhm, csrq, mzm, zzmmm, hfm, jgszdm, csdm, hkszdm, hkszdxxdz,
			xlm, xwm, bydwm, bydwmc, byzydm, byzymc, byny, xlzsbh, xwzsbh, kslym, xxgzdw, xxgzjl, jtcy, txdz, yzbm, lxdh, dzxx,
			daszdw, daszdwdz, daszdwssm, daszdwyzbm, xyjrm, ksfsm, bklbm, bkdwm, yxsm, zydm, yjfxm, zxjh,
			zzllm, zzllmc, wgym, wgymc, ywk1m, ywk1mc, ywk2m, ywk2mc, lqbj, lqzt)
		SELECT nd, ksbh, bmh, xm, xmpy, xbm, zjlx, zjhm, csrq, mzm, zzmmm, hfm, jgszdm, csdm, hkszdm, hkszdxxdz,
			xlm, xwm, bydwm, bydwmc, byzydm, byzymc, byny, xlzsbh, xwzsbh, kslym, xxgzdw, xxgzjl, jtcy, txdz, yzbm, lxdh, dzxx,
			daszdw, daszdwdz, daszdwssm, daszdwyzbm, xyjrm, ksfsm, bklbm, bkdwdm, yxsm, bkzydm, yjfxm, zxjh,
			zzllm, zzllmc, wgym, wgymc, ywk1m, ywk1mc, ywk2m, ywk2mc, '0', '0'
		FROM zs_sbm WHERE nd = @nd AND ksbh = @ksbh;
	IF ISNULL(@lqfs, '') <> '1'
	BEGIN
		UPDATE zs_ss_lqb SET lqbj = '0', lqzt = '0' WHERE nd = @nd AND ksbh = @ksbh;
		UPDATE zs_sbm SET lqbj = '0' WHERE nd = @nd AND ksbh = @ksbh;
		SELECT N'已设为不录取!' AS Rvalue;
		RETURN;
	END
	SET @lqbj = '2';
	UPDATE zs_ss_lqb SET zydm = ISNULL(NULLIF(@zydm, ''), zydm), lqlbm = NULLIF(@lqlbm, ''), dsbh = NULLIF(@dsdm, ''),
		jxjlb = NULLIF(@jxjdm, ''), lqbj = @lqbj, lqzt = '1'
		WHERE nd = @nd AND ksbh = @ksbh;
	UPDATE zs_sbm SET lqbj = @lqbj WHERE nd = @nd AND ksbh = @ksbh;
	SELECT N'录取成功!' AS Rvalue;
GO

-- AdmissionSubmitPage: the college's proposed and approved admissions of the current year by
-- major (first result set) and whether there is any to submit (second: Rvalue '1', else '0'); the
-- page itself closes the college's admission function when it submits (@tjlx '1').
CREATE PROCEDURE proc_zs_ss_lqtj
	@yxsh nvarchar(10) = NULL,
	@tjlx nvarchar(2) = '0'
AS
	DECLARE @nd varchar(10);
	SELECT @nd = zsnd FROM zs_dwxx;
	SELECT l.zydm, (SELECT zymc FROM zs_ss_zydm WHERE nd = @nd AND yxsh = @yxsh AND zydm = l.zydm) AS zymc,
		COUNT(*) AS lqrs, SUM(CASE WHEN l.lqbj = '1' THEN 1 ELSE 0 END) AS qdrs
	FROM zs_ss_lqb l
	WHERE l.nd = @nd AND l.yxsm = @yxsh AND l.lqbj IN ('1', '2')
	GROUP BY l.zydm
	ORDER BY l.zydm;
	SELECT CASE WHEN EXISTS (SELECT 1 FROM zs_ss_lqb WHERE nd = @nd AND yxsm = @yxsh AND lqbj IN ('1', '2')) THEN '1' ELSE '0' END AS Rvalue;
GO

-- AdmissionReplyPage: the graduate school's answer to the college's proposals of the current year:
-- @cxlx '1' those it approved (lqbj '1'), '0' those still proposed (lqbj '2').
CREATE PROCEDURE proc_zs_ss_nlqshcx
	@yxsh varchar(10) = NULL,
	@cxlx varchar(3) = '1'
AS
	DECLARE @nd varchar(10);
	SELECT @nd = zsnd FROM zs_dwxx;
	SELECT l.ksbh, l.xm, l.yxsm, (SELECT yxmc FROM zs_ss_yxsh WHERE nd = @nd AND yxsh = l.yxsm) AS yxmc,
		l.zydm, (SELECT zymc FROM zs_ss_zydm WHERE nd = @nd AND yxsh = l.yxsm AND zydm = l.zydm) AS zymc,
		(SELECT lqlbmc FROM dm_lqlb WHERE lqlbm = l.lqlbm) AS lqlb, (SELECT TOP 1 dsxm FROM zs_dsxx WHERE dsbh = l.dsbh) AS dsxm,
		CASE WHEN l.lqbj = '1' THEN N'同意' ELSE N'待审核' END AS shjg
	FROM zs_ss_lqb l
	WHERE l.nd = @nd AND (ISNULL(@yxsh, '') = '' OR l.yxsm = @yxsh) AND l.lqbj = CASE WHEN @cxlx = '1' THEN '1' ELSE '2' END
	ORDER BY l.yxsm, l.zydm, l.ksbh;
GO

-- AdmissionRuleSettingsPage: sets the college's admission rule of the current year (zs_ss_xylqgzb).
CREATE PROCEDURE proc_zs_ss_lqgzsz
	@yxsh varchar(10) = NULL,
	@lqgzdm varchar(10) = NULL
AS
	DECLARE @nd varchar(10);
	SELECT @nd = zsnd FROM zs_dwxx;
	IF EXISTS (SELECT 1 FROM zs_ss_xylqgzb WHERE nd = @nd AND yxsh = @yxsh)
		UPDATE zs_ss_xylqgzb SET lqgzdm = @lqgzdm WHERE nd = @nd AND yxsh = @yxsh;
	ELSE
		INSERT INTO zs_ss_xylqgzb (nd, yxsh, lqgzdm) VALUES (@nd, @yxsh, @lqgzdm);
GO

-- AdmissionStatsPage: the admissions of the current year of the college(s) (@yxsm, '%' every one)
-- by major: admitted, proposed, by category.
CREATE PROCEDURE zs_ss_lqjgtj
	@yxsm varchar(10) = '%'
AS
	DECLARE @nd varchar(10);
	SELECT @nd = zsnd FROM zs_dwxx;
	SELECT l.yxsm, (SELECT yxmc FROM zs_ss_yxsh WHERE nd = @nd AND yxsh = l.yxsm) AS yxmc,
		l.zydm, (SELECT zymc FROM zs_ss_zydm WHERE nd = @nd AND yxsh = l.yxsm AND zydm = l.zydm) AS zymc,
		COUNT(*) AS lqrs,
		SUM(CASE WHEN l.lqbj = '1' THEN 1 ELSE 0 END) AS qdrs,
		SUM(CASE WHEN l.lqbj = '2' THEN 1 ELSE 0 END) AS nlqrs,
		SUM(CASE WHEN l.ksfsm = '22' THEN 1 ELSE 0 END) AS tmrs
	FROM zs_ss_lqb l
	WHERE l.nd = @nd AND l.yxsm LIKE ISNULL(NULLIF(@yxsm, ''), '%') AND l.lqbj IN ('1', '2')
	GROUP BY l.yxsm, l.zydm
	ORDER BY l.yxsm, l.zydm;
GO

-- ---------- admission lists, student numbers and exports ----------

-- MasterAdmissionListQuery (with @sslx: '1' the academic majors, '0' the professional ones, whose
-- code has a 5 as third digit, else both) and dynlqmd_print_ss: the year's proposed and admitted
-- masters' applicants of the college, major, exam type and examinee number or name given.
CREATE PROCEDURE p_nlqmdcxdy_ss1
	@nd varchar(10) = NULL,
	@yxsh varchar(10) = '',
	@ksbhxm varchar(50) = '',
	@zydm varchar(10) = '',
	@ksfs varchar(10) = '',
	@sslx varchar(10) = ''
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT l.ksbh, l.xm, (SELECT ksfs FROM dm_ksfs WHERE ksfsm = l.ksfsm) AS ksfs,
		(SELECT yxmc FROM zs_ss_yxsh WHERE nd = l.nd AND yxsh = l.yxsm) AS lqyx,
		(SELECT zymc FROM zs_ss_zydm WHERE nd = l.nd AND yxsh = l.yxsm AND zydm = l.zydm) AS lqzy,
		(SELECT lqlbmc FROM dm_lqlb WHERE lqlbm = l.lqlbm) AS lqlb,
		(SELECT TOP 1 dsxm FROM zs_dsxx WHERE dsbh = l.dsbh) AS dsxm,
		(SELECT lbmc FROM zs_dm_jxjlb WHERE lbdm = l.jxjlb) AS jxjdj,
		f.zhcj, CASE WHEN l.lqbj = '1' THEN N'录取' ELSE N'拟录取' END AS lqqk,
		l.yxsm, l.zydm, l.ksfsm
	FROM zs_ss_lqb l LEFT JOIN zs_ss_fscj f ON f.nd = l.nd AND f.ksbh = l.ksbh
	WHERE l.nd = @nd AND l.lqbj IN ('1', '2')
		AND (ISNULL(@yxsh, '') IN ('', '%') OR l.yxsm = @yxsh)
		AND (ISNULL(@zydm, '') IN ('', '%') OR l.zydm = @zydm)
		AND (ISNULL(@ksfs, '') IN ('', '%') OR l.ksfsm = @ksfs)
		AND (ISNULL(@ksbhxm, '') IN ('', '%') OR l.ksbh LIKE '%' + @ksbhxm + '%' OR l.xm LIKE '%' + @ksbhxm + '%')
		AND (ISNULL(@sslx, '') NOT IN ('0', '1') OR (@sslx = '1' AND SUBSTRING(l.zydm, 3, 1) <> '5') OR (@sslx = '0' AND SUBSTRING(l.zydm, 3, 1) = '5'))
	ORDER BY l.yxsm, l.zydm, l.ksbh;
GO

-- dynlqmd_print_ss (from AdmissionManagementPage): the same list, then one row lqqk, the count of the
-- proposed and of the admitted for the print's heading.
CREATE PROCEDURE p_nlqmdcxdy_ss
	@nd varchar(10) = NULL,
	@yxsh varchar(10) = '',
	@ksbhxm varchar(50) = '',
	@zydm varchar(10) = '',
	@ksfs varchar(10) = ''
AS
	EXEC p_nlqmdcxdy_ss1 @nd, @yxsh, @ksbhxm, @zydm, @ksfs, '';
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT N'拟录取 ' + CONVERT(nvarchar(10), SUM(CASE WHEN lqbj = '2' THEN 1 ELSE 0 END)) + N' 人，录取 '
		+ CONVERT(nvarchar(10), SUM(CASE WHEN lqbj = '1' THEN 1 ELSE 0 END)) + N' 人' AS lqqk
	FROM zs_ss_lqb
	WHERE nd = @nd AND lqbj IN ('1', '2') AND (ISNULL(@yxsh, '') IN ('', '%') OR yxsm = @yxsh)
		AND (ISNULL(@zydm, '') IN ('', '%') OR zydm = @zydm) AND (ISNULL(@ksfs, '') IN ('', '%') OR ksfsm = @ksfs);
GO

-- scnlqk_ss: the year's proposed and admitted masters' applicants of the college(s) with their
-- registration data, for export.
CREATE PROCEDURE p_ss_nlqksb_proc
	@nd varchar(10) = NULL,
	@yxsh varchar(10) = '%'
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT l.nd, l.ksbh, l.xm, l.xbm, l.zjhm, l.csrq, l.mzm, l.zzmmm, l.yxsm, l.zydm, l.lqlbm, l.dsbh, l.jxjlb, l.lqbj,
		l.bydwmc, l.byzymc, l.byny, l.xlm, l.xwm, l.kslym, l.txdz, l.yzbm, l.lxdh
	FROM zs_ss_lqb l
	WHERE l.nd = @nd AND l.lqbj IN ('1', '2') AND l.yxsm LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	ORDER BY l.yxsm, l.zydm, l.ksbh;
GO

-- scnlqk_bs: the same for the doctoral admissions (zs_bs_lqb, registrations zs_bbk).
CREATE PROCEDURE p_bs_nlqksb_proc
	@yxsh varchar(10) = '%'
AS
	SELECT l.ksbh, b.xm, b.xbm, b.zjhm, b.csrq, b.mzm, b.zzmmm, l.yxsm, l.zydm, l.lqlbm, l.dsbh, l.jxjlb, l.lqbj,
		b.ssbydw, b.ssbyzymc, b.ssbyny, b.xlm, b.xwm, b.kslym, b.txdz, b.yzbm, b.lxdh
	FROM zs_bs_lqb l JOIN zs_bbk b ON b.ksbh = l.ksbh
	WHERE l.lqbj IN ('1', '2') AND l.yxsm LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	ORDER BY l.yxsm, l.zydm, l.ksbh;
GO

-- dylqscb_ss (print dylqscb_print_ss): the year's admitted masters' applicants of the college(s) for the
-- admission review form: contact, education, graduation, source, exam type, admission category, college,
-- major, and the documents the form has a box for (tjb the statistics sheet, xy the agreement, xsqkb the
-- student's record, da the file): no screen records which an applicant needs, so each row gets all four.
CREATE PROCEDURE p_ss_dylqscb_proc
	@nd varchar(10) = NULL,
	@yxsh varchar(10) = '%'
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT l.ksbh, l.xm, ISNULL(l.txdz, '') + ' ' + ISNULL(l.lxdh, '') AS kslxfs, (SELECT xl FROM dm_zhxl WHERE xlm = l.xlm) AS xl, l.byny,
		(SELECT ksly FROM dm_ksly WHERE kslym = l.kslym) AS ksly, (SELECT ksfs FROM dm_ksfs WHERE ksfsm = l.ksfsm) AS ksfs,
		(SELECT lqlbmc FROM dm_lqlb WHERE lqlbm = l.lqlbm) AS lqlb, (SELECT yxmc FROM zs_ss_yxsh WHERE nd = l.nd AND yxsh = l.yxsm) AS yxmc,
		(SELECT zymc FROM zs_ss_zydm WHERE nd = l.nd AND yxsh = l.yxsm AND zydm = l.zydm) AS zymc,
		'1' AS tjb, '1' AS xy, '1' AS xsqkb, '1' AS da, l.yxsm, l.zydm
	FROM zs_ss_lqb l
	WHERE l.nd = @nd AND l.lqbj IN ('1', '2') AND l.yxsm LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	ORDER BY l.yxsm, l.zydm, l.ksbh;
GO

-- dylqscb_bs (print dylqscb_print_bs): the same for the doctoral admissions, with their number (zs), the
-- master's unit and graduation, the highest degree, the commissioning unit, the supervisor.
CREATE PROCEDURE p_bs_dylqscb_proc
	@yxsh varchar(10) = '%'
AS
	SELECT (SELECT COUNT(*) FROM zs_bs_lqb WHERE lqbj IN ('1', '2') AND yxsm LIKE ISNULL(NULLIF(@yxsh, ''), '%')) AS zs,
		l.ksbh, b.xm, ISNULL(b.txdz, '') + ' ' + ISNULL(b.lxdh, '') AS kslxfs, b.ssbydw, b.ssbyny AS byny,
		(SELECT xw FROM dm_zhxw WHERE xwm = b.xwm) AS xw, (SELECT ksly FROM dm_ksly_bs WHERE kslym = b.kslym) AS ksly,
		(SELECT dmmc FROM dm_ksfs_bs WHERE dm = b.ksfsm) AS ksfs, (SELECT bklb FROM dm_bklbm_bs WHERE bklbm = l.lqlbm) AS lqlb,
		b.dxwpdw AS wpdw, (SELECT zymc FROM zs_bs_zydm WHERE yxsh = l.yxsm AND zydm = l.zydm) AS zymc,
		(SELECT TOP 1 dsxm FROM zs_bs_dsxx WHERE dsbh = l.dsbh) AS dsxm,
		'1' AS tjb, '1' AS xy, '1' AS xsqkb, '1' AS da, l.yxsm, l.zydm
	FROM zs_bs_lqb l JOIN zs_bbk b ON b.ksbh = l.ksbh
	WHERE l.lqbj IN ('1', '2') AND l.yxsm LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	ORDER BY l.yxsm, l.zydm, l.ksbh;
GO

-- xls_xhbh: numbers the admitted students of the year @nd (student numbers in the roll zs_ss_xjybk):
-- those not in the roll are added, and each without a number gets the year, the student kind @xslb,
-- the college and a running number within the college.
CREATE PROCEDURE p_xj_xhbp
	@nd varchar(10) = NULL,
	@xslb varchar(2) = '2'
AS
	DECLARE @ksbh nvarchar(100), @yxsh nvarchar(100), @n int;
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	INSERT INTO zs_ss_xjybk (nd, ksbh, yxsh, zydm, ksfsm)
		SELECT nd, ksbh, yxsm, zydm, ksfsm FROM zs_ss_lqb l
		WHERE nd = @nd AND lqbj IN ('1', '2') AND ISNULL(blbj, '0') <> '1'
			AND NOT EXISTS (SELECT 1 FROM zs_ss_xjybk x WHERE x.nd = l.nd AND x.ksbh = l.ksbh);
	SELECT TOP 1 @ksbh = ksbh, @yxsh = ISNULL(yxsh, '') FROM zs_ss_xjybk WHERE nd = @nd AND ISNULL(xh, '') = '' ORDER BY yxsh, zydm, ksbh;
	WHILE @@ROWCOUNT > 0
	BEGIN
		SELECT @n = ISNULL(MAX(CONVERT(int, RIGHT(xh, 3))), 0) + 1 FROM zs_ss_xjybk WHERE nd = @nd AND xh LIKE @nd + @xslb + @yxsh + '___';
		UPDATE zs_ss_xjybk SET xh = @nd + @xslb + @yxsh + RIGHT('000' + CONVERT(varchar(10), @n), 3) WHERE nd = @nd AND ksbh = @ksbh;
		SELECT TOP 1 @ksbh = ksbh, @yxsh = ISNULL(yxsh, '') FROM zs_ss_xjybk WHERE nd = @nd AND ISNULL(xh, '') = '' ORDER BY yxsh, zydm, ksbh;
	END
GO

-- ExamineeRecordPage: the same for the current year's masters.
CREATE PROCEDURE p_xjybkxhbp_ss_proc
AS
	DECLARE @nd varchar(10);
	SELECT @nd = zsnd FROM zs_dwxx;
	EXEC p_xj_xhbp @nd, '2';
GO

-- ExamPhotoExportPage, xls_xhbh, ExamineeRecordPage: the roll of the year's admitted masters of the
-- college(s) and examinee number(s) given ('%' every one): student number, ID number, the photo's
-- file name.
CREATE PROCEDURE p_scxjybk_ss_proc
	@nd nvarchar(10) = NULL,
	@yxsh nvarchar(10) = '%',
	@ksbh nvarchar(50) = '%',
	@zplx nvarchar(10) = '%'
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT x.ksbh, x.xh, l.xm, l.zjhm, x.yxsh, x.zydm, x.ksbh + '.jpg' AS zpmc
	FROM zs_ss_xjybk x LEFT JOIN zs_ss_lqb l ON l.nd = x.nd AND l.ksbh = x.ksbh
	WHERE x.nd = @nd AND ISNULL(x.yxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%') AND x.ksbh LIKE ISNULL(NULLIF(@ksbh, ''), '%')
	ORDER BY x.xh;
GO

-- StudentTransferPage: the roll (as p_scxjybk_ss_proc) of those already taken into the student
-- records (gmis_mellelia.dbo.xj, where the page writes them) when @zrbj is '1', else of those not yet.
CREATE PROCEDURE p_scxjybk_ss_proc2
	@nd varchar(10) = NULL,
	@yxsh varchar(10) = '%',
	@ksbh varchar(50) = '%',
	@zrbj varchar(2) = '0'
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT x.ksbh, x.xh, l.xm, l.zjhm, x.yxsh, x.zydm, x.ksbh + '.jpg' AS zpmc
	FROM zs_ss_xjybk x LEFT JOIN zs_ss_lqb l ON l.nd = x.nd AND l.ksbh = x.ksbh
	WHERE x.nd = @nd AND ISNULL(x.yxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%') AND x.ksbh LIKE ISNULL(NULLIF(@ksbh, ''), '%')
		AND CASE WHEN EXISTS (SELECT 1 FROM gmis_mellelia.dbo.xj g WHERE g.xh = x.xh) THEN '1' ELSE '0' END = @zrbj
	ORDER BY x.xh;
GO

-- StudentIdAssignPage: the doctoral roll (zs_bs_xjybk) of the college(s): those admitted and not
-- yet in it are added first and numbered as the masters' are (student kind 3).
CREATE PROCEDURE p_scxjybk_bs_proc
	@yxsh varchar(10) = '%'
AS
	DECLARE @nd varchar(10), @ksbh nvarchar(100), @yx nvarchar(100), @n int;
	SELECT @nd = zsnd FROM zs_dwxx;
	INSERT INTO zs_bs_xjybk (ksbh, yxsh, ksfsm)
		SELECT l.ksbh, l.yxsm, b.ksfsm FROM zs_bs_lqb l JOIN zs_bbk b ON b.ksbh = l.ksbh
		WHERE l.lqbj IN ('1', '2') AND l.yxsm LIKE ISNULL(NULLIF(@yxsh, ''), '%')
			AND NOT EXISTS (SELECT 1 FROM zs_bs_xjybk x WHERE x.ksbh = l.ksbh);
	SELECT TOP 1 @ksbh = ksbh, @yx = ISNULL(yxsh, '') FROM zs_bs_xjybk WHERE ISNULL(xh, '') = '' ORDER BY yxsh, ksbh;
	WHILE @@ROWCOUNT > 0
	BEGIN
		SELECT @n = ISNULL(MAX(CONVERT(int, RIGHT(xh, 3))), 0) + 1 FROM zs_bs_xjybk WHERE xh LIKE @nd + '3' + @yx + '___';
		UPDATE zs_bs_xjybk SET xh = @nd + '3' + @yx + RIGHT('000' + CONVERT(varchar(10), @n), 3) WHERE ksbh = @ksbh;
		SELECT TOP 1 @ksbh = ksbh, @yx = ISNULL(yxsh, '') FROM zs_bs_xjybk WHERE ISNULL(xh, '') = '' ORDER BY yxsh, ksbh;
	END
	SELECT x.ksbh, x.xh, b.xm, b.zjhm, x.yxsh, x.ksbh + '.jpg' AS zpmc
	FROM zs_bs_xjybk x LEFT JOIN zs_bbk b ON b.ksbh = x.ksbh
	WHERE ISNULL(x.yxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	ORDER BY x.xh;
GO

-- ExamineeRecordPage export (dcsjdcw): the current year's masters' roll with the students' records.
CREATE PROCEDURE p_dcsjdcw_ss_proc
	@yxsh nvarchar(10) = '%'
AS
	SELECT x.xh, x.ksbh, l.xm, l.xbm, l.csrq, l.zjhm, l.mzm, l.zzmmm, l.jgszdm, x.yxsh, x.zydm, l.dsbh, l.lqlbm, l.ksfsm, l.kslym,
		l.bydwmc, l.byzymc, l.byny, l.xlm, l.xwm, l.txdz, l.yzbm, l.lxdh, l.yhkh
	FROM zs_ss_xjybk x JOIN zs_ss_lqb l ON l.nd = x.nd AND l.ksbh = x.ksbh
	WHERE x.nd = (SELECT zsnd FROM zs_dwxx) AND ISNULL(x.yxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	ORDER BY x.xh;
GO

-- StudentIdAssignPage export: the doctoral roll with the students' records.
CREATE PROCEDURE p_dcsjdcw_bs_proc
	@yxsh varchar(10) = '%'
AS
	SELECT x.xh, x.ksbh, b.xm, b.xbm, b.csrq, b.zjhm, b.mzm, b.zzmmm, b.jgdm, x.yxsh, l.zydm, l.dsbh, l.lqlbm, b.ksfsm, b.kslym,
		b.ssbydw, b.ssbyzymc, b.ssbyny, b.xlm, b.xwm, b.txdz, b.yzbm, b.lxdh
	FROM zs_bs_xjybk x JOIN zs_bs_lqb l ON l.ksbh = x.ksbh JOIN zs_bbk b ON b.ksbh = x.ksbh
	WHERE ISNULL(x.yxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	ORDER BY x.xh;
GO

-- GraduateReportListPage: the year's admitted masters of the college(s) with the data the report to
-- the education authorities (and the archive) asks for.
CREATE PROCEDURE p_scsbdagsj_ss_proc
	@nd nvarchar(10) = NULL,
	@yxsh nvarchar(10) = '%'
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT l.ksbh, l.xm, l.xbm, l.csrq, l.zjhm, l.mzm, l.zzmmm, l.hkszdm, l.yxsm, l.zydm, l.lqlbm, l.ksfsm, l.kslym, l.xlm, l.xwm,
		l.bydwm, l.bydwmc, l.byzymc, l.byny, l.daszdw, l.daszdwdz, l.daszdwyzbm, l.dasdbj,
		(SELECT xh FROM zs_ss_xjybk x WHERE x.nd = l.nd AND x.ksbh = l.ksbh) AS xh
	FROM zs_ss_lqb l
	WHERE l.nd = @nd AND l.lqbj IN ('1', '2') AND l.yxsm LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	ORDER BY l.yxsm, l.zydm, l.ksbh;
GO

-- UndergradReportListPage: the same for the doctoral admissions.
CREATE PROCEDURE p_scsbdagsj_bs_proc
	@yxsh nvarchar(10) = '%'
AS
	SELECT l.ksbh, b.xm, b.xbm, b.csrq, b.zjhm, b.mzm, b.zzmmm, b.hkszdm, l.yxsm, l.zydm, l.lqlbm, b.ksfsm, b.kslym, b.xlm, b.xwm,
		b.ssbydw, b.ssbyzymc, b.ssbyny, b.daszdw, b.daszdwdz, b.daszdwyzbm, l.dabj,
		(SELECT xh FROM zs_bs_xjybk x WHERE x.ksbh = l.ksbh) AS xh
	FROM zs_bs_lqb l JOIN zs_bbk b ON b.ksbh = l.ksbh
	WHERE l.lqbj IN ('1', '2') AND l.yxsm LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	ORDER BY l.yxsm, l.zydm, l.ksbh;
GO

-- UndergradDataExportPage: the doctoral data to report: @lb '1' the registrations (zs_bbk), '2'
-- the admissions.
CREATE PROCEDURE p_bs_scsbsj_proc
	@lb nvarchar(2) = '1',
	@yxsh nvarchar(10) = '%'
AS
	IF @lb = '2'
		EXEC p_scsbdagsj_bs_proc @yxsh;
	ELSE
		SELECT b.ksbh, b.xm, b.xbm, b.csrq, b.zjlx, b.zjhm, b.mzm, b.zzmmm, b.bkyxsm, b.bkzydm, b.bklbm, b.ksfsm, b.kslym,
			b.xlm, b.xwm, b.ssbydw, b.ssbyzymc, b.ssbyny, b.txdz, b.yzbm, b.lxdh
		FROM zs_bbk b
		WHERE b.rxjj = (SELECT rxjj FROM zs_bszsbmsz WHERE currentxq = '1') AND ISNULL(b.bkyxsm, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
		ORDER BY b.bkyxsm, b.bkzydm, b.ksbh;
GO

-- ---------- transfers and recommended students ----------

-- ExamStatsImportPage: the national transfer pool imported for the year (zs_sstjk): @lb '1' takes
-- each applicant into the year's transfer records (zs_ss_tjxxb), with his scores and the college and
-- major he is transferred to, updating those already there; '2' lists the pool's applicants not in
-- the records; '3' those in them.
CREATE PROCEDURE p_ss_gjtjkgxcl_proc
	@nd nvarchar(10) = NULL,
	@lb nvarchar(2) = '1'
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	IF @lb = '1'
	BEGIN
		UPDATE zs_ss_tjxxb SET tjyxsm = t.tj_yxsm, tjzydm = t.tj_zydm, tjdwdm = t.tj_dwdm,
			zzllcj = t.zzll, wgycj = t.wgy, ywk1cj = t.ywk1, ywk2cj = t.ywk2, zcj = t.zf, xgsj = GETDATE()
		FROM zs_ss_tjxxb JOIN zs_sstjk t ON t.nd = zs_ss_tjxxb.nd AND t.ksbh = zs_ss_tjxxb.ksbh
		WHERE zs_ss_tjxxb.nd = @nd;
		INSERT INTO zs_ss_tjxxb (nd, ksbh, bmh, bmddm, xm, xmpy, zjlx, zjhm, csrq, mzm, xbm, hfm, zzmmm, jgszdm, csdm, hkszdm, hkszdxxdz,
			xlm, xwm, bydwm, bydwmc, byzydm, byzymc, byny, xlzsbh, xwzsbh, kslym, xxgzdw, xxgzjl, jtcy, jlcf, txdz, yzbm, lxdh, dzxx,
			daszdw, daszdwdz, daszdwssm, daszdwyzbm, xyjrm, ksfsm, bklbm, bkdwdm, bkzydm, yjfxm, zxjh, kzyxx, jfbz, bmsj,
			zzllm, zzllmc, wgym, wgymc, ywk1m, ywk1mc, ywk2m, ywk2mc, zzllcj, wgycj, ywk1cj, ywk2cj, zcj,
			tjyxsm, tjzydm, tjdwdm, shbj, drbj, qrsj)
		SELECT nd, ksbh, bmh, bmddm, xm, xmpy, zjlx, zjhm, csrq, mzm, xbm, hfm, zzmmm, jgszdm, csdm, hkszdm, hkszdxxdz,
			xlm, xwm, bydwm, bydwmc, NULL, byzymc, byny, xlzsbh, xwzsbh, kslym, xxgzdw, xxgzjl, jtcy, jlcf, txdz, yzbm, lxdh, dzxx,
			daszdw, daszdwdz, daszdwssm, daszdwyzbm, xyjrm, ksfsm, bklbm, bkdwdm, bkzydm, yjfxm, zxjh, kzyxx, jfbz, bmsj,
			zzllm, zzllmc, wgym, wgymc, ywk1m, ywk1mc, ywk2m, ywk2mc, zzll, wgy, ywk1, ywk2, zf,
			tj_yxsm, tj_zydm, tj_dwdm, '0', '1', GETDATE()
		FROM zs_sstjk t
		WHERE t.nd = @nd AND NOT EXISTS (SELECT 1 FROM zs_ss_tjxxb x WHERE x.nd = t.nd AND x.ksbh = t.ksbh);
	END
	ELSE
		SELECT t.nd, t.ksbh, t.xm, t.zjhm, t.ksfsm, t.bkdwdm, t.bkzydm, t.tj_dwdm, t.tj_dwmc, t.tj_yxsm, t.tj_yxsmc, t.tj_zydm, t.tj_zymc, t.zf
		FROM zs_sstjk t
		WHERE t.nd = @nd AND CASE WHEN EXISTS (SELECT 1 FROM zs_ss_tjxxb x WHERE x.nd = t.nd AND x.ksbh = t.ksbh AND x.xm = t.xm) THEN '3' ELSE '2' END = @lb
		ORDER BY t.ksbh;
GO

-- The mailings of the transfer-out materials of the year (the applicants of the transfer pool
-- zs_sstjk transferred to another unit, the unit's address zs_yzdw_txdz): @bb '1' the mailing
-- register (then the applicants' own: a second result) and '2' the hand-over list (one row per unit: its
-- name, the post office, the postcode, the contact's number and name), '3' the units' address labels (address, recipient, postcode), '4' those
-- and then the applicants' own (a second result), '5' the applicants with the unit and their subjects, then
-- each subject's applicants (kmdm, kmmc, ksbh, xm: the list to find their papers by).
CREATE PROCEDURE p_xwdc_yjdy_proc
	@nd varchar(10) = NULL,
	@bb varchar(2) = '1'
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	IF @bb = '5'
	BEGIN
		SELECT t.ksbh, t.xm, t.tj_dwdm AS tjdwdm, t.tj_dwmc AS tjdwmc, t.yzbm, t.zzllm, t.zzllmc, t.wgym, t.wgymc, t.ywk1m, t.ywk1mc, t.ywk2m, t.ywk2mc
		FROM zs_sstjk t
		WHERE t.nd = @nd AND ISNULL(t.tj_dwdm, '') <> '' AND t.tj_dwdm NOT IN (SELECT ISNULL(dwdm, '') FROM zs_dwxx)
		ORDER BY t.tj_dwdm, t.ksbh;
		SELECT k.kmdm, k.kmmc, k.ksbh, k.xm
		FROM (
			SELECT zzllm AS kmdm, zzllmc AS kmmc, ksbh, xm, tj_dwdm FROM zs_sstjk WHERE nd = @nd AND ISNULL(zzllm, '') <> ''
			UNION ALL SELECT wgym, wgymc, ksbh, xm, tj_dwdm FROM zs_sstjk WHERE nd = @nd AND ISNULL(wgym, '') <> ''
			UNION ALL SELECT ywk1m, ywk1mc, ksbh, xm, tj_dwdm FROM zs_sstjk WHERE nd = @nd AND ISNULL(ywk1m, '') <> ''
			UNION ALL SELECT ywk2m, ywk2mc, ksbh, xm, tj_dwdm FROM zs_sstjk WHERE nd = @nd AND ISNULL(ywk2m, '') <> ''
		) k
		WHERE ISNULL(k.tj_dwdm, '') <> '' AND k.tj_dwdm NOT IN (SELECT ISNULL(dwdm, '') FROM zs_dwxx)
		ORDER BY k.kmdm, k.ksbh;
	END
	ELSE IF @bb IN ('3', '4')
	BEGIN
		SELECT d.dz, ISNULL(d.lxr, '') + ' ' + ISNULL(d.dwmc, '') AS sjr, d.yzbm
		FROM zs_yzdw_txdz d
		WHERE d.dwdm IN (SELECT tj_dwdm FROM zs_sstjk WHERE nd = @nd)
		ORDER BY d.dwdm;
		IF @bb = '4'
			SELECT t.txdz AS dz, t.xm AS sjr, t.yzbm
			FROM zs_sstjk t
			WHERE t.nd = @nd AND ISNULL(t.tj_dwdm, '') <> '' AND t.tj_dwdm NOT IN (SELECT ISNULL(dwdm, '') FROM zs_dwxx)
			ORDER BY t.tj_dwdm, t.ksbh;
	END
	ELSE
	BEGIN
		SELECT d.dwmc, d.dz AS jdjm, d.yzbm AS lxbm, d.lxdh AS sjhm, d.lxr AS sjjm,
			CONVERT(nvarchar(20), (SELECT COUNT(*) FROM zs_sstjk WHERE nd = @nd AND tj_dwdm = d.dwdm)) + N'人' AS bz
		FROM zs_yzdw_txdz d
		WHERE d.dwdm IN (SELECT tj_dwdm FROM zs_sstjk WHERE nd = @nd)
		ORDER BY d.dwdm;
		IF @bb = '1'
			SELECT t.xm AS dwmc, t.txdz AS jdjm, t.yzbm AS lxbm, t.lxdh AS sjhm, t.xm AS sjjm, t.ksbh AS bz
			FROM zs_sstjk t
			WHERE t.nd = @nd AND ISNULL(t.tj_dwdm, '') <> '' AND t.tj_dwdm NOT IN (SELECT ISNULL(dwdm, '') FROM zs_dwxx)
			ORDER BY t.tj_dwdm, t.ksbh;
	END
GO

-- The mailings to the recommended students' departments of the year (zs_tmsxxb, application
-- numbers beginning with the year): @bb '1' the register (the departments', then the students' own: a
-- second result) and '2' the hand-over list, '3' the labels (dydzbq3_print_tms, three a sheet), '4' those
-- and then the students' own (dydzbq8_print_tms, eight a sheet; a second result).
CREATE PROCEDURE p_tmsdy_proc
	@nd nvarchar(10) = NULL,
	@bb nvarchar(2) = '1'
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	IF RTRIM(@bb) IN ('3', '4')
	BEGIN
		SELECT t.zgbmtxdz AS dz, ISNULL(t.tmzgbm, '') + ' ' + ISNULL(t.xm, '') AS sjr, t.yzbm
		FROM zs_tmsxxb t
		WHERE t.sqbh LIKE RTRIM(@nd) + '%' AND t.sqshzt >= '2'
		ORDER BY t.sqbh;
		IF RTRIM(@bb) = '4'
			SELECT t.txdz_ks AS dz, t.xm AS sjr, t.yzbm_ks AS yzbm
			FROM zs_tmsxxb t
			WHERE t.sqbh LIKE RTRIM(@nd) + '%' AND t.sqshzt >= '2'
			ORDER BY t.sqbh;
	END
	ELSE
	BEGIN
		SELECT t.tmzgbm AS dwmc, t.zgbmtxdz AS jdjm, t.yzbm AS lxbm, t.lxdh AS sjhm, t.xm AS sjjm, t.sqbh AS bz
		FROM zs_tmsxxb t
		WHERE t.sqbh LIKE RTRIM(@nd) + '%' AND t.sqshzt >= '2'
		ORDER BY t.sqbh;
		IF RTRIM(@bb) = '1'
			SELECT t.xm AS dwmc, t.txdz_ks AS jdjm, t.yzbm_ks AS lxbm, t.lxdh AS sjhm, t.xm AS sjjm, t.sqbh AS bz
			FROM zs_tmsxxb t
			WHERE t.sqbh LIKE RTRIM(@nd) + '%' AND t.sqshzt >= '2'
			ORDER BY t.sqbh;
	END
GO

-- RecommendationStatistics: the year's recommended students' applications per college: applied,
-- passed the review, invited to the interview, admitted.
CREATE PROCEDURE p_tmstj
	@nd varchar(10) = NULL,
	@yxsh varchar(10) = '%'
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT t.sqyxsh AS yxsh, (SELECT TOP 1 yxmc FROM zs_ss_yxsh WHERE yxsh = t.sqyxsh AND nd = @nd) AS yxmc,
		COUNT(*) AS sqrs,
		SUM(CASE WHEN t.sqshzt >= '2' THEN 1 ELSE 0 END) AS shtgrs,
		SUM(CASE WHEN t.sqbh IN (SELECT sqbh FROM zs_tmsmstz) THEN 1 ELSE 0 END) AS msrs,
		SUM(CASE WHEN t.lqbj = '1' THEN 1 ELSE 0 END) AS lqrs
	FROM zs_tmsxxb t
	WHERE t.sqbh LIKE @nd + '%' AND ISNULL(t.sqyxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	GROUP BY t.sqyxsh
	ORDER BY t.sqyxsh;
GO

-- ---------- statistics ----------
-- The registrations' codes as the national registration data gives them: kslym (source: 1 this
-- year's graduate, 2 research staff, 3 university teacher, 4 school teacher, 5 other employed, 6
-- other; the last digit), zzmmm (01 party member, 03 league member), xlm (2 bachelor, 3 college),
-- xyjrm (not 0: serving soldier), ksfsm (21 the national exam, 22 exempt, 23 the school's own exam).

-- RegistrationStatsPage, dybmdtjb_ss_print: the year's masters' registrations per registration
-- point: in all, by education, political status, source, age, exam type (21 national, 22 exempt, 23
-- the school's own; the joint exams of business administration 1251 and law 0351 by major) and
-- special programme (4; the other programmes the form names have no code in dm_zxjh, so 0).
CREATE PROCEDURE abmdtjqkb_ss_proc
	@nd varchar(10) = NULL
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT s.bmddm, (SELECT bmdmc FROM zs_dm_bmd WHERE bmddm = s.bmddm) AS bmdmc, @nd AS zsnd,
		(SELECT dwmc FROM zs_dwxx) AS dwmc, (SELECT fzr FROM zs_dwxx) AS fzr,
		COUNT(*) AS bmrs,
		SUM(CASE WHEN s.xlm = '2' THEN 1 ELSE 0 END) AS brs,
		SUM(CASE WHEN s.xlm = '3' THEN 1 ELSE 0 END) AS grs,
		SUM(CASE WHEN s.zzmmm IN ('01', '02') THEN 1 ELSE 0 END) AS zgdyrs,
		SUM(CASE WHEN s.zzmmm = '03' THEN 1 ELSE 0 END) AS gqtyrs,
		SUM(CASE WHEN ISNULL(s.zzmmm, '') NOT IN ('01', '02', '03') THEN 1 ELSE 0 END) AS qtmmrs,
		SUM(CASE WHEN RIGHT(s.kslym, 1) = '1' THEN 1 ELSE 0 END) AS yjbkrs,
		SUM(CASE WHEN RIGHT(s.kslym, 1) = '2' THEN 1 ELSE 0 END) AS kjryrs,
		SUM(CASE WHEN RIGHT(s.kslym, 1) = '3' THEN 1 ELSE 0 END) AS gxjsrs,
		SUM(CASE WHEN RIGHT(s.kslym, 1) = '4' THEN 1 ELSE 0 END) AS zjjsrs,
		SUM(CASE WHEN RIGHT(s.kslym, 1) = '5' THEN 1 ELSE 0 END) AS qtzzrs,
		SUM(CASE WHEN ISNULL(s.xyjrm, '0') NOT IN ('', '0') THEN 1 ELSE 0 END) AS xjrs,
		SUM(CASE WHEN DATEDIFF(year, s.csrq, GETDATE()) <= 25 THEN 1 ELSE 0 END) AS nl25yxrs,
		SUM(CASE WHEN DATEDIFF(year, s.csrq, GETDATE()) BETWEEN 26 AND 35 THEN 1 ELSE 0 END) AS nl26to35rs,
		SUM(CASE WHEN DATEDIFF(year, s.csrq, GETDATE()) > 35 THEN 1 ELSE 0 END) AS nl35ysrs,
		SUM(CASE WHEN RIGHT(s.kslym, 1) = '1' AND ISNULL(s.xxxs, '') NOT IN ('', '1') THEN 1 ELSE 0 END) AS cryjbkrs,
		SUM(CASE WHEN RIGHT(s.kslym, 1) = '6' THEN 1 ELSE 0 END) AS qtryrs,
		SUM(CASE WHEN s.ksfsm = '21' THEN 1 ELSE 0 END) AS qgtkrs,
		SUM(CASE WHEN s.ksfsm = '22' THEN 1 ELSE 0 END) AS tjmsrs,
		SUM(CASE WHEN s.ksfsm = '23' THEN 1 ELSE 0 END) AS ddksrs,
		SUM(CASE WHEN s.bkzydm LIKE '1251%' THEN 1 ELSE 0 END) AS gsglsslkrs,
		SUM(CASE WHEN s.bkzydm LIKE '0351%' THEN 1 ELSE 0 END) AS flsslkrs,
		SUM(CASE WHEN s.zxjh = '4' THEN 1 ELSE 0 END) AS ssmzjhrs,
		0 AS qjjhrs, 0 AS yzjhrs, 0 AS ncjyssrs,
		SUM(CASE WHEN s.xlm = '1' THEN 1 ELSE 0 END) AS yjsrs,
		SUM(CASE WHEN s.xlm = '2' THEN 1 ELSE 0 END) AS bkrs,
		SUM(CASE WHEN ISNULL(s.xlm, '') NOT IN ('1', '2') THEN 1 ELSE 0 END) AS tdxlrs
	FROM zs_sbm s
	WHERE s.nd = @nd
	GROUP BY s.bmddm
	ORDER BY s.bmddm;
GO

-- dyzytjb_ss: the same per registered major, with the major's national plan.
CREATE PROCEDURE azytjqkb_ss_proc
	@nd varchar(10) = NULL
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT s.bkzydm, (SELECT TOP 1 zymc FROM zs_ss_zydm WHERE nd = @nd AND zydm = s.bkzydm) AS zymc, @nd AS zsnd,
		(SELECT dwmc FROM zs_dwxx) AS dwmc, (SELECT fzr FROM zs_dwxx) AS fzr,
		(SELECT SUM(nzsrs) FROM zs_ss_zyyjfx WHERE zydm = s.bkzydm) AS gjzsjhrs,
		COUNT(*) AS bmrs,
		SUM(CASE WHEN s.xlm = '2' THEN 1 ELSE 0 END) AS brs,
		SUM(CASE WHEN s.xlm = '3' THEN 1 ELSE 0 END) AS grs,
		SUM(CASE WHEN s.zzmmm IN ('01', '02') THEN 1 ELSE 0 END) AS zgdyrs,
		SUM(CASE WHEN s.zzmmm = '03' THEN 1 ELSE 0 END) AS gqtyrs,
		SUM(CASE WHEN ISNULL(s.zzmmm, '') NOT IN ('01', '02', '03') THEN 1 ELSE 0 END) AS qtmmrs,
		SUM(CASE WHEN RIGHT(s.kslym, 1) = '1' THEN 1 ELSE 0 END) AS yjbkrs,
		SUM(CASE WHEN RIGHT(s.kslym, 1) = '2' THEN 1 ELSE 0 END) AS kjryrs,
		SUM(CASE WHEN RIGHT(s.kslym, 1) = '3' THEN 1 ELSE 0 END) AS gxjsrs,
		SUM(CASE WHEN RIGHT(s.kslym, 1) = '4' THEN 1 ELSE 0 END) AS zjjsrs,
		SUM(CASE WHEN RIGHT(s.kslym, 1) = '5' THEN 1 ELSE 0 END) AS qtzzrs,
		SUM(CASE WHEN ISNULL(s.xyjrm, '0') NOT IN ('', '0') THEN 1 ELSE 0 END) AS xjrs,
		SUM(CASE WHEN DATEDIFF(year, s.csrq, GETDATE()) <= 25 THEN 1 ELSE 0 END) AS nl25yxrs,
		SUM(CASE WHEN DATEDIFF(year, s.csrq, GETDATE()) BETWEEN 26 AND 35 THEN 1 ELSE 0 END) AS nl26to35rs,
		SUM(CASE WHEN DATEDIFF(year, s.csrq, GETDATE()) > 35 THEN 1 ELSE 0 END) AS nl35ysrs,
		SUM(CASE WHEN RIGHT(s.kslym, 1) = '1' AND ISNULL(s.xxxs, '') NOT IN ('', '1') THEN 1 ELSE 0 END) AS cryjbkrs,
		SUM(CASE WHEN RIGHT(s.kslym, 1) = '6' THEN 1 ELSE 0 END) AS qtryrs,
		SUM(CASE WHEN s.ksfsm = '21' THEN 1 ELSE 0 END) AS qgtkrs,
		SUM(CASE WHEN s.ksfsm = '22' THEN 1 ELSE 0 END) AS tjmsrs,
		SUM(CASE WHEN s.ksfsm = '23' THEN 1 ELSE 0 END) AS ddksrs,
		SUM(CASE WHEN s.bkzydm LIKE '1251%' THEN 1 ELSE 0 END) AS gsglsslkrs,
		SUM(CASE WHEN s.bkzydm LIKE '0351%' THEN 1 ELSE 0 END) AS flsslkrs,
		SUM(CASE WHEN s.zxjh = '4' THEN 1 ELSE 0 END) AS ssmzjhrs,
		0 AS qjjhrs, 0 AS yzjhrs, 0 AS ncjyssrs,
		SUM(CASE WHEN s.xlm = '1' THEN 1 ELSE 0 END) AS yjsrs,
		SUM(CASE WHEN s.xlm = '2' THEN 1 ELSE 0 END) AS bkrs,
		SUM(CASE WHEN ISNULL(s.xlm, '') NOT IN ('1', '2') THEN 1 ELSE 0 END) AS tdxlrs
	FROM zs_sbm s
	WHERE s.nd = @nd
	GROUP BY s.bkzydm
	ORDER BY s.bkzydm;
GO

-- abmddyhzb_ss: the year's registrations of the registration point (@bmddm, empty every one) per
-- college and major.
CREATE PROCEDURE abmdhztjdy_ss
	@nd varchar(10) = NULL,
	@bmddm varchar(20) = ''
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT s.bmddm, (SELECT bmdmc FROM zs_dm_bmd WHERE bmddm = s.bmddm) AS bmdmc,
		s.yxsm, (SELECT yxmc FROM zs_ss_yxsh WHERE nd = @nd AND yxsh = s.yxsm) AS yxmc,
		s.bkzydm, (SELECT TOP 1 zymc FROM zs_ss_zydm WHERE nd = @nd AND zydm = s.bkzydm) AS zymc,
		COUNT(*) AS bmrs
	FROM zs_sbm s
	WHERE s.nd = @nd AND (ISNULL(@bmddm, '') IN ('', '%') OR s.bmddm = @bmddm)
	GROUP BY s.bmddm, s.yxsm, s.bkzydm
	ORDER BY s.bmddm, s.yxsm, s.bkzydm;
GO

-- MasterApplicationStatsPage, dyyxbktjb_ss_print: the year's registrations of the college (@yxsh,
-- '%' every one) per college: registered, by exam (own exam dk, national exam tk, exempt ms), each
-- from this school (bd: graduated here), from elsewhere (wd) and in all (zt), and by source (zmts1..4:
-- this year's graduates, teachers and researchers, other employed, others).
CREATE PROCEDURE ayxtjbkqkb_ss_proc
	@nd varchar(10) = NULL,
	@yxsh varchar(10) = '%'
AS
	DECLARE @dw nvarchar(20);
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT @dw = ISNULL(dwdm, '') FROM zs_dwxx;
	SELECT s.yxsm, ISNULL(s.yxsm, '') + ' ' + ISNULL((SELECT yxmc FROM zs_ss_yxsh WHERE nd = @nd AND yxsh = s.yxsm), '') AS yxsmmc,
		COUNT(*) AS bmrs,
		SUM(CASE WHEN ISNULL(s.ksfsm, '') <> '22' THEN 1 ELSE 0 END) AS ksrs,
		SUM(CASE WHEN s.ksfsm = '22' THEN 1 ELSE 0 END) AS msrs,
		SUM(CASE WHEN s.bydwm = @dw AND s.ksfsm = '23' THEN 1 ELSE 0 END) AS bddkrs,
		SUM(CASE WHEN s.bydwm = @dw AND ISNULL(s.ksfsm, '') NOT IN ('22', '23') THEN 1 ELSE 0 END) AS bdtkrs,
		SUM(CASE WHEN ISNULL(s.bydwm, '') <> @dw AND s.ksfsm = '23' THEN 1 ELSE 0 END) AS wddkrs,
		SUM(CASE WHEN ISNULL(s.bydwm, '') <> @dw AND ISNULL(s.ksfsm, '') NOT IN ('22', '23') THEN 1 ELSE 0 END) AS wdtkrs,
		SUM(CASE WHEN s.ksfsm = '23' THEN 1 ELSE 0 END) AS ztdkrs,
		SUM(CASE WHEN ISNULL(s.ksfsm, '') NOT IN ('22', '23') THEN 1 ELSE 0 END) AS zttkrs,
		SUM(CASE WHEN s.bydwm = @dw AND RIGHT(s.kslym, 1) = '1' THEN 1 ELSE 0 END) AS bdzmts1,
		SUM(CASE WHEN s.bydwm = @dw AND RIGHT(s.kslym, 1) IN ('2', '3', '4') THEN 1 ELSE 0 END) AS bdzmts2,
		SUM(CASE WHEN s.bydwm = @dw AND RIGHT(s.kslym, 1) = '5' THEN 1 ELSE 0 END) AS bdzmts3,
		SUM(CASE WHEN s.bydwm = @dw AND ISNULL(RIGHT(s.kslym, 1), '') NOT IN ('1', '2', '3', '4', '5') THEN 1 ELSE 0 END) AS bdzmts4,
		SUM(CASE WHEN ISNULL(s.bydwm, '') <> @dw AND RIGHT(s.kslym, 1) = '1' THEN 1 ELSE 0 END) AS wdzmts1,
		SUM(CASE WHEN ISNULL(s.bydwm, '') <> @dw AND RIGHT(s.kslym, 1) IN ('2', '3', '4') THEN 1 ELSE 0 END) AS wdzmts2,
		SUM(CASE WHEN ISNULL(s.bydwm, '') <> @dw AND RIGHT(s.kslym, 1) = '5' THEN 1 ELSE 0 END) AS wdzmts3,
		SUM(CASE WHEN ISNULL(s.bydwm, '') <> @dw AND ISNULL(RIGHT(s.kslym, 1), '') NOT IN ('1', '2', '3', '4', '5') THEN 1 ELSE 0 END) AS wdzmts4,
		SUM(CASE WHEN RIGHT(s.kslym, 1) = '1' THEN 1 ELSE 0 END) AS ztzmts1,
		SUM(CASE WHEN RIGHT(s.kslym, 1) IN ('2', '3', '4') THEN 1 ELSE 0 END) AS ztzmts2,
		SUM(CASE WHEN RIGHT(s.kslym, 1) = '5' THEN 1 ELSE 0 END) AS ztzmts3,
		SUM(CASE WHEN ISNULL(RIGHT(s.kslym, 1), '') NOT IN ('1', '2', '3', '4', '5') THEN 1 ELSE 0 END) AS ztzmts4
	FROM zs_sbm s
	WHERE s.nd = @nd AND ISNULL(s.yxsm, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	GROUP BY s.yxsm
	ORDER BY s.yxsm;
GO

-- RegistrationListPage, dyabmdtjsjrs_ss_print: the year's examinees of the registration point
-- (empty: every one) per exam subject.
CREATE PROCEDURE p_abmdtjsjrs_ss_proc
	@nd varchar(10) = NULL,
	@bmddm varchar(20) = ''
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT x.bmddm, (SELECT bmdmc FROM zs_dm_bmd WHERE bmddm = x.bmddm) AS bmdmc, x.kskmdm,
		(SELECT TOP 1 kskmmc FROM v_ss_kskm WHERE nd = @nd AND kskmdm = x.kskmdm) AS kskmmc, COUNT(*) AS ksrs
	FROM (
		SELECT bmddm, zzllm AS kskmdm FROM zs_sbm WHERE nd = @nd AND ISNULL(zzllm, '') <> ''
		UNION ALL SELECT bmddm, wgym FROM zs_sbm WHERE nd = @nd AND ISNULL(wgym, '') <> ''
		UNION ALL SELECT bmddm, ywk1m FROM zs_sbm WHERE nd = @nd AND ISNULL(ywk1m, '') <> ''
		UNION ALL SELECT bmddm, ywk2m FROM zs_sbm WHERE nd = @nd AND ISNULL(ywk2m, '') <> ''
	) x
	WHERE ISNULL(@bmddm, '') IN ('', '%') OR x.bmddm = @bmddm
	GROUP BY x.bmddm, x.kskmdm
	ORDER BY x.bmddm, x.kskmdm;
GO

-- SubjectListPage, dyakskmtjsjrs_ss_print: the year's examinees of the subject (empty: every one):
-- in all, at this school's registration point (bd) and at others (wb).
CREATE PROCEDURE p_akskmtjsjrs_ss_proc
	@nd nvarchar(10) = NULL,
	@kskmdm nvarchar(20) = ''
AS
	DECLARE @bmd nvarchar(20);
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT @bmd = ISNULL(bmddm, '') FROM zs_dwxx;
	SELECT x.kskmdm, (SELECT TOP 1 kskmmc FROM v_ss_kskm WHERE nd = @nd AND kskmdm = x.kskmdm) AS kskmmc,
		COUNT(*) AS zrs, SUM(CASE WHEN x.bmddm = @bmd THEN 1 ELSE 0 END) AS bdbmdrs, SUM(CASE WHEN ISNULL(x.bmddm, '') <> @bmd THEN 1 ELSE 0 END) AS wbmdrs
	FROM (
		SELECT bmddm, zzllm AS kskmdm FROM zs_sbm WHERE nd = @nd AND ISNULL(zzllm, '') <> ''
		UNION ALL SELECT bmddm, wgym FROM zs_sbm WHERE nd = @nd AND ISNULL(wgym, '') <> ''
		UNION ALL SELECT bmddm, ywk1m FROM zs_sbm WHERE nd = @nd AND ISNULL(ywk1m, '') <> ''
		UNION ALL SELECT bmddm, ywk2m FROM zs_sbm WHERE nd = @nd AND ISNULL(ywk2m, '') <> ''
	) x
	WHERE ISNULL(@kskmdm, '') IN ('', '%') OR x.kskmdm = @kskmdm
	GROUP BY x.kskmdm
	ORDER BY x.kskmdm;
GO

-- bmdlxfs_print, bmdyjbq_print: the registration points with their contacts and the year's
-- registrations (bkrs in all, zkrs taking the exam, bzkrs exempt).
CREATE PROCEDURE p_ss_bmdlxfs_proc
	@nd varchar(10) = NULL
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT b.bmddm AS id, b.bmddm, b.bmdmc, b.lxr, b.dh, b.cz, b.dz, b.yb, b.lxbm, b.dzxx AS qq, b.dh AS sj, b.lxr AS jsr,
		N'邮寄' AS stfs,
		(SELECT COUNT(*) FROM zs_sbm WHERE nd = @nd AND bmddm = b.bmddm) AS bkrs,
		(SELECT COUNT(*) FROM zs_sbm WHERE nd = @nd AND bmddm = b.bmddm AND ISNULL(ksfsm, '') NOT IN ('22', '23')) AS zkrs,
		(SELECT COUNT(*) FROM zs_sbm WHERE nd = @nd AND bmddm = b.bmddm AND ksfsm IN ('22', '23')) AS bzkrs
	FROM zs_dm_bmd b
	ORDER BY b.bmddm;
GO

-- dycscjmcfzy_ss: the year's initial scores of the college, major and exam type given (empty:
-- every one), in order of the total, with the rank in the major; the first set also holds what its
-- print (dycscjmcfzy_ss1, the initial candidates' roster, 31 a sheet, each major on sheets of its own)
-- writes: the names of the codes, the line in the major (hh, from 0) and the sheet (yh, from 0); the
-- second set the number of sheets (zys).
CREATE PROCEDURE dycscjmcfzy_ss_proc
	@nd nvarchar(10) = NULL,
	@yxsm nvarchar(10) = '',
	@bkzydm nvarchar(10) = '',
	@ksfsm nvarchar(10) = ''
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT s.nd, s.yxsm, s.bkzydm, s.ksbh, s.xm, s.ksfsm, s.xbm, s.mzm, s.hkszdm, s.zzmmm, s.kslym, s.yjfxm,
		s.bydwmc, s.byzymc, s.xlm, s.xwm, s.xxgzdw, c.zzllcj, c.wgycj, c.ywk1cj, c.ywk2cj, ISNULL(c.zf, 0) AS zf
	INTO #f
	FROM zs_sbm s JOIN v_zs_ss_cjk c ON c.ksbh = s.ksbh
	WHERE s.nd = @nd AND (ISNULL(@yxsm, '') IN ('', '%') OR s.yxsm = @yxsm) AND (ISNULL(@bkzydm, '') IN ('', '%') OR s.bkzydm = @bkzydm)
		AND (ISNULL(@ksfsm, '') IN ('', '%') OR s.ksfsm = @ksfsm);
	SELECT yxsm, bkzydm, COUNT(*) AS n INTO #m FROM #f GROUP BY yxsm, bkzydm;
	SELECT f.yxsm, f.bkzydm, f.ksbh, f.xm, f.ksfsm, f.zzllcj, f.wgycj, f.ywk1cj, f.ywk2cj, f.zf,
		(SELECT COUNT(*) + 1 FROM zs_sbm s2 JOIN v_zs_ss_cjk c2 ON c2.ksbh = s2.ksbh
			WHERE s2.nd = f.nd AND s2.bkzydm = f.bkzydm AND c2.zf > f.zf) AS mc,
		f.xm AS xm1, CASE f.xbm WHEN '1' THEN N'男' WHEN '2' THEN N'女' ELSE '' END AS xb,
		(SELECT TOP 1 mz FROM dm_mz WHERE mzm = f.mzm) AS mz,
		(SELECT TOP 1 dqmc FROM dm_xzqh WHERE xzqh = f.hkszdm) AS hkszd,
		(SELECT TOP 1 zzmm FROM dm_zzmm WHERE zzmmm = f.zzmmm) AS zzmm,
		(SELECT TOP 1 ksly FROM dm_ksly WHERE kslym = f.kslym) AS ksly,
		(SELECT TOP 1 yxmc FROM zs_ss_yxsh WHERE nd = f.nd AND yxsh = f.yxsm) AS xsmc,
		(SELECT TOP 1 zymc FROM zs_ss_zydm WHERE nd = f.nd AND zydm = f.bkzydm) AS bkzy,
		(SELECT TOP 1 yjfxmc FROM zs_ss_yjfx WHERE yxsh = f.yxsm AND zydm = f.bkzydm AND yjfxm = f.yjfxm) AS yjfx,
		(SELECT TOP 1 ksfs FROM dm_ksfs WHERE ksfsm = f.ksfsm) AS ksfs,
		f.bydwmc AS byyx, f.byzymc,
		(SELECT TOP 1 xl FROM dm_zhxl WHERE xlm = f.xlm) AS xl,
		(SELECT TOP 1 xw FROM dm_zhxw WHERE xwm = f.xwm) AS xw,
		f.zzllcj AS zzll, f.wgycj AS wgy, f.ywk1cj AS ywk1, f.ywk2cj AS ywk2, f.xxgzdw,
		h.hh, (SELECT ISNULL(SUM((m.n + 30) / 31), 0) FROM #m m
			WHERE m.yxsm < f.yxsm OR (m.yxsm = f.yxsm AND m.bkzydm < f.bkzydm)) + h.hh / 31 AS yh
	FROM #f f CROSS APPLY (SELECT COUNT(*) AS hh FROM #f f2 WHERE f2.yxsm = f.yxsm AND f2.bkzydm = f.bkzydm
		AND (f2.zf > f.zf OR (f2.zf = f.zf AND f2.ksbh < f.ksbh))) h
	ORDER BY f.yxsm, f.bkzydm, f.zf DESC, f.ksbh;
	SELECT ISNULL(SUM((n + 30) / 31), 0) AS zys FROM #m;
	DROP TABLE #f;
	DROP TABLE #m;
GO

-- SubjectReportPage (print kmtjsjqd_bs_print): the papers of each doctoral exam subject that the current
-- term's applicants of the college(s) sit: the subject (kmdm, kmmc), the department setting it (mtyxsmc:
-- zs_bs_kskm.mtyx, a department of py_xs, as SubjectCodePage keeps it), the number of papers (sjfs).
CREATE PROCEDURE p_kmtjsjfs_bs_proc
	@yxsh varchar(10) = '%'
AS
	SELECT x.kskmdm AS kmdm, k.kskmmc AS kmmc, (SELECT TOP 1 xsmc FROM py_xs WHERE xsbh = k.mtyx) AS mtyxsmc, COUNT(*) AS sjfs
	FROM (
		SELECT wgym AS kskmdm FROM zs_bbk WHERE ISNULL(wgym, '') <> '' AND ISNULL(bkyxsm, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
			AND rxjj = (SELECT rxjj FROM zs_bszsbmsz WHERE currentxq = '1')
		UNION ALL SELECT ywk1m FROM zs_bbk WHERE ISNULL(ywk1m, '') <> '' AND ISNULL(bkyxsm, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
			AND rxjj = (SELECT rxjj FROM zs_bszsbmsz WHERE currentxq = '1')
		UNION ALL SELECT ywk2m FROM zs_bbk WHERE ISNULL(ywk2m, '') <> '' AND ISNULL(bkyxsm, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
			AND rxjj = (SELECT rxjj FROM zs_bszsbmsz WHERE currentxq = '1')
	) x LEFT JOIN zs_bs_kskm k ON k.kskmdm = x.kskmdm
	GROUP BY x.kskmdm, k.kskmmc, k.mtyx
	ORDER BY x.kskmdm;
GO

-- FacultyReportPage (print yxtjsjqd_bs_print): the same papers per college of the applicants (bkyxsm,
-- bkyxsmc) and subject.
CREATE PROCEDURE p_yxtjsjfs_bs_proc
	@yxsh varchar(10) = '%'
AS
	SELECT x.bkyxsm, (SELECT yxmc FROM zs_bs_yxsh WHERE yxsh = x.bkyxsm) AS bkyxsmc, x.kskmdm AS kmdm, k.kskmmc AS kmmc,
		(SELECT TOP 1 xsmc FROM py_xs WHERE xsbh = k.mtyx) AS mtyxsmc, COUNT(*) AS sjfs
	FROM (
		SELECT bkyxsm, wgym AS kskmdm FROM zs_bbk WHERE ISNULL(wgym, '') <> '' AND ISNULL(bkyxsm, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
			AND rxjj = (SELECT rxjj FROM zs_bszsbmsz WHERE currentxq = '1')
		UNION ALL SELECT bkyxsm, ywk1m FROM zs_bbk WHERE ISNULL(ywk1m, '') <> '' AND ISNULL(bkyxsm, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
			AND rxjj = (SELECT rxjj FROM zs_bszsbmsz WHERE currentxq = '1')
		UNION ALL SELECT bkyxsm, ywk2m FROM zs_bbk WHERE ISNULL(ywk2m, '') <> '' AND ISNULL(bkyxsm, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
			AND rxjj = (SELECT rxjj FROM zs_bszsbmsz WHERE currentxq = '1')
	) x LEFT JOIN zs_bs_kskm k ON k.kskmdm = x.kskmdm
	GROUP BY x.bkyxsm, x.kskmdm, k.kskmmc, k.mtyx
	ORDER BY x.bkyxsm, x.kskmdm;
GO

-- mlfyxsxfx_print, ExportReportPage: the year's masters' registrations of the discipline (@xkdm, the
-- leading two digits of the major) per discipline and college: by the national exam (tk) and the
-- school's own (dk), reaching the school's lowest line (mnx), absent from a paper (qj), 20 above the
-- line (c20f); 1 registered, 2 marked for the retest.
CREATE PROCEDURE p_ss_amlfyxsxfx_proc
	@nd varchar(10) = NULL,
	@xkdm varchar(10) = ''
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT s.ksbh, s.yxsm AS yxsh, LEFT(s.bkzydm, 2) AS xkdm, s.bkzydm AS zydm, ISNULL(s.ksfsm, '') AS ksfsm,
		CASE WHEN s.fsbj = '1' THEN 1 ELSE 0 END AS sx,
		CASE WHEN s.lqbj IN ('1', '2') THEN 1 ELSE 0 END AS lq,
		CASE WHEN s.ksfsm = '22' THEN 1 ELSE 0 END AS ms,
		CASE WHEN s.ksfsm = '23' THEN 1 ELSE 0 END AS dk,
		CASE WHEN ISNULL(s.ksfsm, '') NOT IN ('22', '23') THEN 1 ELSE 0 END AS tk,
		CASE WHEN EXISTS (SELECT 1 FROM zs_ss_cscj q WHERE q.nd = s.nd AND q.ksbh = s.ksbh AND q.cj < 0) THEN 1 ELSE 0 END AS qj,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') THEN 1 ELSE 0 END AS mnx,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') + 20 THEN 1 ELSE 0 END AS c20f,
		CASE WHEN ISNULL(s.xyjrm, '0') NOT IN ('', '0') THEN 1 ELSE 0 END AS jr,
		CASE WHEN RIGHT(s.kslym, 1) = '1' THEN 1 ELSE 0 END AS yj
	INTO #f
	FROM zs_sbm s LEFT JOIN v_zs_ss_cjk c ON c.ksbh = s.ksbh
	WHERE s.nd = @nd;
	SELECT f.xkdm, (SELECT TOP 1 mlmc FROM xk_ml WHERE mldm = f.xkdm) AS xkmc, f.yxsh, (SELECT yxmc FROM zs_ss_yxsh WHERE nd = @nd AND yxsh = f.yxsh) AS yxmc, SUM(tk) AS tk1rs, SUM(CASE WHEN sx = 1 THEN tk ELSE 0 END) AS tk2rs, SUM(CASE WHEN lq = 1 THEN tk ELSE 0 END) AS tk3rs, SUM(dk) AS dk1rs, SUM(CASE WHEN sx = 1 THEN dk ELSE 0 END) AS dk2rs, SUM(CASE WHEN lq = 1 THEN dk ELSE 0 END) AS dk3rs, SUM(mnx) AS mnx1rs, SUM(CASE WHEN sx = 1 THEN mnx ELSE 0 END) AS mnx2rs, SUM(CASE WHEN lq = 1 THEN mnx ELSE 0 END) AS mnx3rs, SUM(qj) AS qj1rs, SUM(CASE WHEN sx = 1 THEN qj ELSE 0 END) AS qj2rs, SUM(CASE WHEN lq = 1 THEN qj ELSE 0 END) AS qj3rs, SUM(c20f) AS c20f1rs, SUM(CASE WHEN sx = 1 THEN c20f ELSE 0 END) AS c20f2rs, SUM(CASE WHEN lq = 1 THEN c20f ELSE 0 END) AS c20f3rs, SUM(ms) AS msrs
	FROM #f f
	WHERE (ISNULL(@xkdm, '') IN ('', '%') OR f.xkdm = @xkdm)
	GROUP BY f.xkdm, f.yxsh
	ORDER BY f.xkdm, f.yxsh;
	DROP TABLE #f;
GO

-- yxfmlsxfx_print, SubjectStatisticsPrint, ExportReportPage: the same per college (@yxsh, '%' every
-- one) and discipline, 3 admitted; with the totals: registered (ntrs), marked (qnsxxxrs), admitted
-- (qnlqs), exempt (msrs), own exam (dkrs), absent (qjrs), 20 above (c20frs), serving soldiers (gbrs),
-- this year's graduates (zbrs), and the marked by exam (stjx1..3rs: national, own, exempt).
CREATE PROCEDURE p_ss_ayxfmlsxfx_proc
	@nd varchar(10) = NULL,
	@yxsh varchar(10) = '%'
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT s.ksbh, s.yxsm AS yxsh, LEFT(s.bkzydm, 2) AS xkdm, s.bkzydm AS zydm, ISNULL(s.ksfsm, '') AS ksfsm,
		CASE WHEN s.fsbj = '1' THEN 1 ELSE 0 END AS sx,
		CASE WHEN s.lqbj IN ('1', '2') THEN 1 ELSE 0 END AS lq,
		CASE WHEN s.ksfsm = '22' THEN 1 ELSE 0 END AS ms,
		CASE WHEN s.ksfsm = '23' THEN 1 ELSE 0 END AS dk,
		CASE WHEN ISNULL(s.ksfsm, '') NOT IN ('22', '23') THEN 1 ELSE 0 END AS tk,
		CASE WHEN EXISTS (SELECT 1 FROM zs_ss_cscj q WHERE q.nd = s.nd AND q.ksbh = s.ksbh AND q.cj < 0) THEN 1 ELSE 0 END AS qj,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') THEN 1 ELSE 0 END AS mnx,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') + 20 THEN 1 ELSE 0 END AS c20f,
		CASE WHEN ISNULL(s.xyjrm, '0') NOT IN ('', '0') THEN 1 ELSE 0 END AS jr,
		CASE WHEN RIGHT(s.kslym, 1) = '1' THEN 1 ELSE 0 END AS yj
	INTO #f
	FROM zs_sbm s LEFT JOIN v_zs_ss_cjk c ON c.ksbh = s.ksbh
	WHERE s.nd = @nd;
	SELECT f.yxsh, (SELECT yxmc FROM zs_ss_yxsh WHERE nd = @nd AND yxsh = f.yxsh) AS yxmc, f.xkdm, (SELECT TOP 1 mlmc FROM xk_ml WHERE mldm = f.xkdm) AS xkmc, SUM(tk) AS tk1rs, SUM(CASE WHEN sx = 1 THEN tk ELSE 0 END) AS tk2rs, SUM(CASE WHEN lq = 1 THEN tk ELSE 0 END) AS tk3rs, SUM(dk) AS dk1rs, SUM(CASE WHEN sx = 1 THEN dk ELSE 0 END) AS dk2rs, SUM(CASE WHEN lq = 1 THEN dk ELSE 0 END) AS dk3rs, SUM(mnx) AS mnx1rs, SUM(CASE WHEN sx = 1 THEN mnx ELSE 0 END) AS mnx2rs, SUM(CASE WHEN lq = 1 THEN mnx ELSE 0 END) AS mnx3rs, SUM(qj) AS qj1rs, SUM(CASE WHEN sx = 1 THEN qj ELSE 0 END) AS qj2rs, SUM(CASE WHEN lq = 1 THEN qj ELSE 0 END) AS qj3rs, SUM(c20f) AS c20f1rs, SUM(CASE WHEN sx = 1 THEN c20f ELSE 0 END) AS c20f2rs, SUM(CASE WHEN lq = 1 THEN c20f ELSE 0 END) AS c20f3rs, SUM(1) AS ntrs, SUM(sx) AS qnsxxxrs, SUM(lq) AS qnlqs, SUM(ms) AS msrs, SUM(dk) AS dkrs, SUM(qj) AS qjrs, SUM(c20f) AS c20frs, SUM(jr) AS gbrs, SUM(yj) AS zbrs, SUM(CASE WHEN sx = 1 AND tk = 1 THEN 1 ELSE 0 END) AS stjx1rs, SUM(CASE WHEN sx = 1 AND dk = 1 THEN 1 ELSE 0 END) AS stjx2rs, SUM(CASE WHEN sx = 1 AND ms = 1 THEN 1 ELSE 0 END) AS stjx3rs
	FROM #f f
	WHERE ISNULL(f.yxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	GROUP BY f.yxsh, f.xkdm
	ORDER BY f.yxsh, f.xkdm;
	DROP TABLE #f;
GO

-- yxhzsxfx_print, ExportReportPage: the year's masters' registrations of the majors under the lines of
-- the category @hxlb per college: in all, marked, own exam, exempt, absent, 20 above, the college's
-- planned places and its places within the plan.
CREATE PROCEDURE p_ss_ayxhzsxfx_proc
	@nd varchar(10) = NULL,
	@hxlb varchar(10) = ''
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT s.ksbh, s.yxsm AS yxsh, LEFT(s.bkzydm, 2) AS xkdm, s.bkzydm AS zydm, ISNULL(s.ksfsm, '') AS ksfsm,
		CASE WHEN s.fsbj = '1' THEN 1 ELSE 0 END AS sx,
		CASE WHEN s.lqbj IN ('1', '2') THEN 1 ELSE 0 END AS lq,
		CASE WHEN s.ksfsm = '22' THEN 1 ELSE 0 END AS ms,
		CASE WHEN s.ksfsm = '23' THEN 1 ELSE 0 END AS dk,
		CASE WHEN ISNULL(s.ksfsm, '') NOT IN ('22', '23') THEN 1 ELSE 0 END AS tk,
		CASE WHEN EXISTS (SELECT 1 FROM zs_ss_cscj q WHERE q.nd = s.nd AND q.ksbh = s.ksbh AND q.cj < 0) THEN 1 ELSE 0 END AS qj,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') THEN 1 ELSE 0 END AS mnx,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') + 20 THEN 1 ELSE 0 END AS c20f,
		CASE WHEN ISNULL(s.xyjrm, '0') NOT IN ('', '0') THEN 1 ELSE 0 END AS jr,
		CASE WHEN RIGHT(s.kslym, 1) = '1' THEN 1 ELSE 0 END AS yj
	INTO #f
	FROM zs_sbm s LEFT JOIN v_zs_ss_cjk c ON c.ksbh = s.ksbh
	WHERE s.nd = @nd;
	SELECT f.yxsh, (SELECT yxmc FROM zs_ss_yxsh WHERE nd = @nd AND yxsh = f.yxsh) AS yxmc, SUM(1) AS hj, SUM(sx) AS fhtjrs, SUM(dk) AS dkrs, SUM(ms) AS msrs, SUM(qj) AS qjrs, SUM(c20f) AS zfc20frs, (SELECT SUM(nzsrs) FROM zs_ss_yxsh WHERE nd = @nd AND yxsh = f.yxsh) AS yxzbjhs, (SELECT SUM(nzjhnrs) FROM zs_ss_yxsh WHERE nd = @nd AND yxsh = f.yxsh) AS xdjhs
	FROM #f f
	WHERE (ISNULL(@hxlb, '') IN ('', '%') OR f.zydm IN (SELECT s2.bkzydm FROM zs_sbm s2 JOIN zs_ss_xxfsbzk x ON x.nd = s2.nd AND s2.bkzydm LIKE x.zydm + '%' WHERE x.hxlb = @hxlb AND s2.nd = @nd))
	GROUP BY f.yxsh
	ORDER BY f.yxsh;
	DROP TABLE #f;
GO

-- ExportReportPage: the same per discipline.
CREATE PROCEDURE p_ss_axkmlsxfx_proc
	@nd varchar(10) = NULL,
	@hxlb varchar(10) = ''
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT s.ksbh, s.yxsm AS yxsh, LEFT(s.bkzydm, 2) AS xkdm, s.bkzydm AS zydm, ISNULL(s.ksfsm, '') AS ksfsm,
		CASE WHEN s.fsbj = '1' THEN 1 ELSE 0 END AS sx,
		CASE WHEN s.lqbj IN ('1', '2') THEN 1 ELSE 0 END AS lq,
		CASE WHEN s.ksfsm = '22' THEN 1 ELSE 0 END AS ms,
		CASE WHEN s.ksfsm = '23' THEN 1 ELSE 0 END AS dk,
		CASE WHEN ISNULL(s.ksfsm, '') NOT IN ('22', '23') THEN 1 ELSE 0 END AS tk,
		CASE WHEN EXISTS (SELECT 1 FROM zs_ss_cscj q WHERE q.nd = s.nd AND q.ksbh = s.ksbh AND q.cj < 0) THEN 1 ELSE 0 END AS qj,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') THEN 1 ELSE 0 END AS mnx,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') + 20 THEN 1 ELSE 0 END AS c20f,
		CASE WHEN ISNULL(s.xyjrm, '0') NOT IN ('', '0') THEN 1 ELSE 0 END AS jr,
		CASE WHEN RIGHT(s.kslym, 1) = '1' THEN 1 ELSE 0 END AS yj
	INTO #f
	FROM zs_sbm s LEFT JOIN v_zs_ss_cjk c ON c.ksbh = s.ksbh
	WHERE s.nd = @nd;
	SELECT f.xkdm, (SELECT TOP 1 mlmc FROM xk_ml WHERE mldm = f.xkdm) AS xkmc, SUM(1) AS hj, SUM(sx) AS fhtjrs, SUM(dk) AS dkrs, SUM(ms) AS msrs, SUM(qj) AS qjrs, SUM(c20f) AS zfc20frs
	FROM #f f
	WHERE (ISNULL(@hxlb, '') IN ('', '%') OR f.zydm IN (SELECT s2.bkzydm FROM zs_sbm s2 JOIN zs_ss_xxfsbzk x ON x.nd = s2.nd AND s2.bkzydm LIKE x.zydm + '%' WHERE x.hxlb = @hxlb AND s2.nd = @nd))
	GROUP BY f.xkdm
	ORDER BY f.xkdm;
	DROP TABLE #f;
GO

-- fsqktj_ss: the year's masters' retest per college and major: registered, marked for the retest,
-- admitted.
CREATE PROCEDURE p_ss_fsqktjb_proc
	@nd varchar(10) = NULL,
	@yxsh varchar(10) = '%'
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT s.ksbh, s.yxsm AS yxsh, LEFT(s.bkzydm, 2) AS xkdm, s.bkzydm AS zydm, ISNULL(s.ksfsm, '') AS ksfsm,
		CASE WHEN s.fsbj = '1' THEN 1 ELSE 0 END AS sx,
		CASE WHEN s.lqbj IN ('1', '2') THEN 1 ELSE 0 END AS lq,
		CASE WHEN s.ksfsm = '22' THEN 1 ELSE 0 END AS ms,
		CASE WHEN s.ksfsm = '23' THEN 1 ELSE 0 END AS dk,
		CASE WHEN ISNULL(s.ksfsm, '') NOT IN ('22', '23') THEN 1 ELSE 0 END AS tk,
		CASE WHEN EXISTS (SELECT 1 FROM zs_ss_cscj q WHERE q.nd = s.nd AND q.ksbh = s.ksbh AND q.cj < 0) THEN 1 ELSE 0 END AS qj,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') THEN 1 ELSE 0 END AS mnx,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') + 20 THEN 1 ELSE 0 END AS c20f,
		CASE WHEN ISNULL(s.xyjrm, '0') NOT IN ('', '0') THEN 1 ELSE 0 END AS jr,
		CASE WHEN RIGHT(s.kslym, 1) = '1' THEN 1 ELSE 0 END AS yj
	INTO #f
	FROM zs_sbm s LEFT JOIN v_zs_ss_cjk c ON c.ksbh = s.ksbh
	WHERE s.nd = @nd;
	SELECT f.yxsh, (SELECT yxmc FROM zs_ss_yxsh WHERE nd = @nd AND yxsh = f.yxsh) AS yxmc, f.zydm, (SELECT TOP 1 zymc FROM zs_ss_zydm WHERE nd = @nd AND zydm = f.zydm) AS zymc, SUM(1) AS bmrs, SUM(sx) AS fsrs, SUM(lq) AS lqrs
	FROM #f f
	WHERE ISNULL(f.yxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	GROUP BY f.yxsh, f.zydm
	ORDER BY f.yxsh, f.zydm;
	DROP TABLE #f;
GO

-- MajorStatisticsPage: the same with the exam kinds.
CREATE PROCEDURE p_ss_fzysxqktj_proc
	@nd varchar(10) = NULL,
	@yxsh varchar(10) = '%'
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT s.ksbh, s.yxsm AS yxsh, LEFT(s.bkzydm, 2) AS xkdm, s.bkzydm AS zydm, ISNULL(s.ksfsm, '') AS ksfsm,
		CASE WHEN s.fsbj = '1' THEN 1 ELSE 0 END AS sx,
		CASE WHEN s.lqbj IN ('1', '2') THEN 1 ELSE 0 END AS lq,
		CASE WHEN s.ksfsm = '22' THEN 1 ELSE 0 END AS ms,
		CASE WHEN s.ksfsm = '23' THEN 1 ELSE 0 END AS dk,
		CASE WHEN ISNULL(s.ksfsm, '') NOT IN ('22', '23') THEN 1 ELSE 0 END AS tk,
		CASE WHEN EXISTS (SELECT 1 FROM zs_ss_cscj q WHERE q.nd = s.nd AND q.ksbh = s.ksbh AND q.cj < 0) THEN 1 ELSE 0 END AS qj,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') THEN 1 ELSE 0 END AS mnx,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') + 20 THEN 1 ELSE 0 END AS c20f,
		CASE WHEN ISNULL(s.xyjrm, '0') NOT IN ('', '0') THEN 1 ELSE 0 END AS jr,
		CASE WHEN RIGHT(s.kslym, 1) = '1' THEN 1 ELSE 0 END AS yj
	INTO #f
	FROM zs_sbm s LEFT JOIN v_zs_ss_cjk c ON c.ksbh = s.ksbh
	WHERE s.nd = @nd;
	SELECT f.yxsh, (SELECT yxmc FROM zs_ss_yxsh WHERE nd = @nd AND yxsh = f.yxsh) AS yxmc, f.zydm, (SELECT TOP 1 zymc FROM zs_ss_zydm WHERE nd = @nd AND zydm = f.zydm) AS zymc, SUM(1) AS bmrs, SUM(tk) AS tkrs, SUM(dk) AS dkrs, SUM(ms) AS msrs, SUM(sx) AS sxrs, SUM(lq) AS lqrs
	FROM #f f
	WHERE ISNULL(f.yxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	GROUP BY f.yxsh, f.zydm
	ORDER BY f.yxsh, f.zydm;
	DROP TABLE #f;
GO

-- sycstjb_ss: the year's masters' registrations per college: registered, sitting the exam, absent
-- from a paper, marked.
CREATE PROCEDURE p_ss_fyxsycstjb_proc
	@nd varchar(10) = NULL,
	@yxsh varchar(10) = '%'
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT s.ksbh, s.yxsm AS yxsh, LEFT(s.bkzydm, 2) AS xkdm, s.bkzydm AS zydm, ISNULL(s.ksfsm, '') AS ksfsm,
		CASE WHEN s.fsbj = '1' THEN 1 ELSE 0 END AS sx,
		CASE WHEN s.lqbj IN ('1', '2') THEN 1 ELSE 0 END AS lq,
		CASE WHEN s.ksfsm = '22' THEN 1 ELSE 0 END AS ms,
		CASE WHEN s.ksfsm = '23' THEN 1 ELSE 0 END AS dk,
		CASE WHEN ISNULL(s.ksfsm, '') NOT IN ('22', '23') THEN 1 ELSE 0 END AS tk,
		CASE WHEN EXISTS (SELECT 1 FROM zs_ss_cscj q WHERE q.nd = s.nd AND q.ksbh = s.ksbh AND q.cj < 0) THEN 1 ELSE 0 END AS qj,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') THEN 1 ELSE 0 END AS mnx,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') + 20 THEN 1 ELSE 0 END AS c20f,
		CASE WHEN ISNULL(s.xyjrm, '0') NOT IN ('', '0') THEN 1 ELSE 0 END AS jr,
		CASE WHEN RIGHT(s.kslym, 1) = '1' THEN 1 ELSE 0 END AS yj
	INTO #f
	FROM zs_sbm s LEFT JOIN v_zs_ss_cjk c ON c.ksbh = s.ksbh
	WHERE s.nd = @nd;
	SELECT f.yxsh, (SELECT yxmc FROM zs_ss_yxsh WHERE nd = @nd AND yxsh = f.yxsh) AS yxmc, SUM(1) AS bmrs, SUM(1 - ms) AS ksrs, SUM(qj) AS qjrs, SUM(sx) AS sxrs
	FROM #f f
	WHERE ISNULL(f.yxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	GROUP BY f.yxsh
	ORDER BY f.yxsh;
	DROP TABLE #f;
GO

-- AdmissionStatisticsPage: the year's masters' admissions per college and major (@lb '2' per college
-- only): registered, marked, admitted, admitted exempt.
CREATE PROCEDURE p_ss_fzynlqqktj_proc
	@nd varchar(10) = NULL,
	@yxsh varchar(10) = '%',
	@lb varchar(10) = ''
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT s.ksbh, s.yxsm AS yxsh, LEFT(s.bkzydm, 2) AS xkdm, s.bkzydm AS zydm, ISNULL(s.ksfsm, '') AS ksfsm,
		CASE WHEN s.fsbj = '1' THEN 1 ELSE 0 END AS sx,
		CASE WHEN s.lqbj IN ('1', '2') THEN 1 ELSE 0 END AS lq,
		CASE WHEN s.ksfsm = '22' THEN 1 ELSE 0 END AS ms,
		CASE WHEN s.ksfsm = '23' THEN 1 ELSE 0 END AS dk,
		CASE WHEN ISNULL(s.ksfsm, '') NOT IN ('22', '23') THEN 1 ELSE 0 END AS tk,
		CASE WHEN EXISTS (SELECT 1 FROM zs_ss_cscj q WHERE q.nd = s.nd AND q.ksbh = s.ksbh AND q.cj < 0) THEN 1 ELSE 0 END AS qj,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') THEN 1 ELSE 0 END AS mnx,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') + 20 THEN 1 ELSE 0 END AS c20f,
		CASE WHEN ISNULL(s.xyjrm, '0') NOT IN ('', '0') THEN 1 ELSE 0 END AS jr,
		CASE WHEN RIGHT(s.kslym, 1) = '1' THEN 1 ELSE 0 END AS yj
	INTO #f
	FROM zs_sbm s LEFT JOIN v_zs_ss_cjk c ON c.ksbh = s.ksbh
	WHERE s.nd = @nd;
	SELECT f.yxsh, (SELECT yxmc FROM zs_ss_yxsh WHERE nd = @nd AND yxsh = f.yxsh) AS yxmc, CASE WHEN @lb = '2' THEN '' ELSE f.zydm END AS zydm, SUM(1) AS bmrs, SUM(sx) AS sxrs, SUM(lq) AS lqrs, SUM(CASE WHEN lq = 1 THEN ms ELSE 0 END) AS mslqrs
	FROM #f f
	WHERE ISNULL(f.yxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	GROUP BY f.yxsh, CASE WHEN @lb = '2' THEN '' ELSE f.zydm END
	ORDER BY f.yxsh, CASE WHEN @lb = '2' THEN '' ELSE f.zydm END;
	DROP TABLE #f;
GO

-- AdmissionStatsPage (Admissions4): the year's masters' admissions per college.
CREATE PROCEDURE p_ss_nlqqktj_proc
	@nd varchar(10) = NULL,
	@yxsh varchar(10) = '%'
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT s.ksbh, s.yxsm AS yxsh, LEFT(s.bkzydm, 2) AS xkdm, s.bkzydm AS zydm, ISNULL(s.ksfsm, '') AS ksfsm,
		CASE WHEN s.fsbj = '1' THEN 1 ELSE 0 END AS sx,
		CASE WHEN s.lqbj IN ('1', '2') THEN 1 ELSE 0 END AS lq,
		CASE WHEN s.ksfsm = '22' THEN 1 ELSE 0 END AS ms,
		CASE WHEN s.ksfsm = '23' THEN 1 ELSE 0 END AS dk,
		CASE WHEN ISNULL(s.ksfsm, '') NOT IN ('22', '23') THEN 1 ELSE 0 END AS tk,
		CASE WHEN EXISTS (SELECT 1 FROM zs_ss_cscj q WHERE q.nd = s.nd AND q.ksbh = s.ksbh AND q.cj < 0) THEN 1 ELSE 0 END AS qj,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') THEN 1 ELSE 0 END AS mnx,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') + 20 THEN 1 ELSE 0 END AS c20f,
		CASE WHEN ISNULL(s.xyjrm, '0') NOT IN ('', '0') THEN 1 ELSE 0 END AS jr,
		CASE WHEN RIGHT(s.kslym, 1) = '1' THEN 1 ELSE 0 END AS yj
	INTO #f
	FROM zs_sbm s LEFT JOIN v_zs_ss_cjk c ON c.ksbh = s.ksbh
	WHERE s.nd = @nd;
	SELECT f.yxsh, (SELECT yxmc FROM zs_ss_yxsh WHERE nd = @nd AND yxsh = f.yxsh) AS yxmc, SUM(1) AS bmrs, SUM(sx) AS sxrs, SUM(lq) AS lqrs, SUM(CASE WHEN lq = 1 THEN ms ELSE 0 END) AS mslqrs, SUM(CASE WHEN lq = 1 THEN tk ELSE 0 END) AS tklqrs
	FROM #f f
	WHERE ISNULL(f.yxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	GROUP BY f.yxsh
	ORDER BY f.yxsh;
	DROP TABLE #f;
GO

-- ksfsksb: the year's masters' applicants marked for the retest per college and exam type.
CREATE PROCEDURE p_ss_fsksb_proc
	@nd varchar(10) = NULL,
	@yxsh varchar(10) = '%'
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT s.ksbh, s.yxsm AS yxsh, LEFT(s.bkzydm, 2) AS xkdm, s.bkzydm AS zydm, ISNULL(s.ksfsm, '') AS ksfsm,
		CASE WHEN s.fsbj = '1' THEN 1 ELSE 0 END AS sx,
		CASE WHEN s.lqbj IN ('1', '2') THEN 1 ELSE 0 END AS lq,
		CASE WHEN s.ksfsm = '22' THEN 1 ELSE 0 END AS ms,
		CASE WHEN s.ksfsm = '23' THEN 1 ELSE 0 END AS dk,
		CASE WHEN ISNULL(s.ksfsm, '') NOT IN ('22', '23') THEN 1 ELSE 0 END AS tk,
		CASE WHEN EXISTS (SELECT 1 FROM zs_ss_cscj q WHERE q.nd = s.nd AND q.ksbh = s.ksbh AND q.cj < 0) THEN 1 ELSE 0 END AS qj,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') THEN 1 ELSE 0 END AS mnx,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') + 20 THEN 1 ELSE 0 END AS c20f,
		CASE WHEN ISNULL(s.xyjrm, '0') NOT IN ('', '0') THEN 1 ELSE 0 END AS jr,
		CASE WHEN RIGHT(s.kslym, 1) = '1' THEN 1 ELSE 0 END AS yj
	INTO #f
	FROM zs_sbm s LEFT JOIN v_zs_ss_cjk c ON c.ksbh = s.ksbh
	WHERE s.nd = @nd;
	SELECT f.yxsh, (SELECT yxmc FROM zs_ss_yxsh WHERE nd = @nd AND yxsh = f.yxsh) AS yxmc, f.ksfsm, (SELECT ksfs FROM dm_ksfs WHERE ksfsm = f.ksfsm) AS ksfs, SUM(1) AS fsrs
	FROM #f f
	WHERE ISNULL(f.yxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
		AND f.sx = 1
	GROUP BY f.yxsh, f.ksfsm
	ORDER BY f.yxsh, f.ksfsm;
	DROP TABLE #f;
GO

-- Scfskmtj_ss: the year's retest subjects chosen per college and subject.
CREATE PROCEDURE p_scyxfskmtj_ss_proc
	@nd varchar(10) = NULL,
	@yxsh varchar(10) = '%'
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT s.ksbh, s.yxsm AS yxsh, LEFT(s.bkzydm, 2) AS xkdm, s.bkzydm AS zydm, ISNULL(s.ksfsm, '') AS ksfsm,
		CASE WHEN s.fsbj = '1' THEN 1 ELSE 0 END AS sx,
		CASE WHEN s.lqbj IN ('1', '2') THEN 1 ELSE 0 END AS lq,
		CASE WHEN s.ksfsm = '22' THEN 1 ELSE 0 END AS ms,
		CASE WHEN s.ksfsm = '23' THEN 1 ELSE 0 END AS dk,
		CASE WHEN ISNULL(s.ksfsm, '') NOT IN ('22', '23') THEN 1 ELSE 0 END AS tk,
		CASE WHEN EXISTS (SELECT 1 FROM zs_ss_cscj q WHERE q.nd = s.nd AND q.ksbh = s.ksbh AND q.cj < 0) THEN 1 ELSE 0 END AS qj,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') THEN 1 ELSE 0 END AS mnx,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_ss_xxfsbzk x WHERE x.nd = s.nd AND s.bkzydm LIKE x.zydm + '%') + 20 THEN 1 ELSE 0 END AS c20f,
		CASE WHEN ISNULL(s.xyjrm, '0') NOT IN ('', '0') THEN 1 ELSE 0 END AS jr,
		CASE WHEN RIGHT(s.kslym, 1) = '1' THEN 1 ELSE 0 END AS yj
	INTO #f
	FROM zs_sbm s LEFT JOIN v_zs_ss_cjk c ON c.ksbh = s.ksbh
	WHERE s.nd = @nd;
	SELECT f.yxsh, (SELECT yxmc FROM zs_ss_yxsh WHERE nd = @nd AND yxsh = f.yxsh) AS yxmc, k.fskmdm, (SELECT TOP 1 fskmmc FROM zs_ss_fskm WHERE nd = @nd AND fskmdm = k.fskmdm) AS fskmmc, SUM(1) AS ksrs
	FROM #f f
	JOIN zs_ss_ksfskm k ON k.nd = @nd AND k.ksbh = f.ksbh
	WHERE ISNULL(f.yxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	GROUP BY f.yxsh, k.fskmdm
	ORDER BY f.yxsh, k.fskmdm;
	DROP TABLE #f;
GO

-- mlfyxsxfx_bs_print, PrintReportPage: the current term's doctoral registrations of the discipline
-- per discipline and college: by exam (tk), ordinary (pt), master-doctor (sbld), early doctoral
-- (tqgb), commissioned (wp); 1 registered, 2 marked; reaching the lowest line (mnx1), 20 above (mnx2).
CREATE PROCEDURE p_bs_amlfyxsxfx_proc
	@xkdm varchar(10) = ''
AS
	SELECT b.ksbh, b.bkyxsm AS yxsh, LEFT(b.bkzydm, 2) AS xkdm, b.bkzydm AS zydm, ISNULL(b.ksfsm, '') AS ksfsm,
		(SELECT TOP 1 dsbh FROM zs_bs_lqb l WHERE l.ksbh = b.ksbh) AS dsbh,
		CASE WHEN b.fsbj = '1' THEN 1 ELSE 0 END AS sx,
		CASE WHEN b.lqbj IN ('1', '2') THEN 1 ELSE 0 END AS lq,
		CASE WHEN ISNULL(b.ksfsm, '') IN ('', '11') THEN 1 ELSE 0 END AS pt,
		CASE WHEN b.ksfsm = '12' THEN 1 ELSE 0 END AS sbld,
		CASE WHEN b.ksfsm = '13' THEN 1 ELSE 0 END AS tqgb,
		CASE WHEN b.bklbm IN ('2', '12', '22') THEN 1 ELSE 0 END AS wp,
		CASE WHEN EXISTS (SELECT 1 FROM zs_bs_cscj q WHERE q.ksbh = b.ksbh) THEN 1 ELSE 0 END AS tk,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_bs_xxfsbzk x WHERE b.bkzydm LIKE x.zydm + '%') THEN 1 ELSE 0 END AS mnx,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_bs_xxfsbzk x WHERE b.bkzydm LIKE x.zydm + '%') + 20 THEN 1 ELSE 0 END AS mnx2
	INTO #f
	FROM zs_bbk b LEFT JOIN v_zs_bs_cjk c ON c.ksbh = b.ksbh
	WHERE b.rxjj = (SELECT rxjj FROM zs_bszsbmsz WHERE currentxq = '1');
	SELECT f.xkdm, (SELECT TOP 1 mlmc FROM xk_ml WHERE mldm = f.xkdm) AS xkmc, f.yxsh, (SELECT yxmc FROM zs_bs_yxsh WHERE yxsh = f.yxsh) AS yxmc, SUM(tk) AS tk1rs, SUM(CASE WHEN sx = 1 THEN tk ELSE 0 END) AS tk2rs, SUM(CASE WHEN lq = 1 THEN tk ELSE 0 END) AS tk3rs, SUM(pt) AS pt1rs, SUM(CASE WHEN sx = 1 THEN pt ELSE 0 END) AS pt2rs, SUM(CASE WHEN lq = 1 THEN pt ELSE 0 END) AS pt3rs, SUM(sbld) AS sbld1rs, SUM(CASE WHEN sx = 1 THEN sbld ELSE 0 END) AS sbld2rs, SUM(CASE WHEN lq = 1 THEN sbld ELSE 0 END) AS sbld3rs, SUM(tqgb) AS tqgb1rs, SUM(CASE WHEN sx = 1 THEN tqgb ELSE 0 END) AS tqgb2rs, SUM(CASE WHEN lq = 1 THEN tqgb ELSE 0 END) AS tqgb3rs, SUM(wp) AS wp1rs, SUM(CASE WHEN sx = 1 THEN wp ELSE 0 END) AS wp2rs, SUM(CASE WHEN lq = 1 THEN wp ELSE 0 END) AS wp3rs, SUM(mnx) AS mnx1rs, SUM(mnx2) AS mnx2rs, SUM(CASE WHEN sx = 1 THEN mnx ELSE 0 END) AS mnx3rs
	FROM #f f
	WHERE (ISNULL(@xkdm, '') IN ('', '%') OR f.xkdm = @xkdm)
	GROUP BY f.xkdm, f.yxsh
	ORDER BY f.xkdm, f.yxsh;
	DROP TABLE #f;
GO

-- yxfmlsxfx_bs_print, PrintReportPage: the same per college and discipline.
CREATE PROCEDURE p_bs_ayxfmlsxfx_proc
	@yxsh varchar(10) = '%'
AS
	SELECT b.ksbh, b.bkyxsm AS yxsh, LEFT(b.bkzydm, 2) AS xkdm, b.bkzydm AS zydm, ISNULL(b.ksfsm, '') AS ksfsm,
		(SELECT TOP 1 dsbh FROM zs_bs_lqb l WHERE l.ksbh = b.ksbh) AS dsbh,
		CASE WHEN b.fsbj = '1' THEN 1 ELSE 0 END AS sx,
		CASE WHEN b.lqbj IN ('1', '2') THEN 1 ELSE 0 END AS lq,
		CASE WHEN ISNULL(b.ksfsm, '') IN ('', '11') THEN 1 ELSE 0 END AS pt,
		CASE WHEN b.ksfsm = '12' THEN 1 ELSE 0 END AS sbld,
		CASE WHEN b.ksfsm = '13' THEN 1 ELSE 0 END AS tqgb,
		CASE WHEN b.bklbm IN ('2', '12', '22') THEN 1 ELSE 0 END AS wp,
		CASE WHEN EXISTS (SELECT 1 FROM zs_bs_cscj q WHERE q.ksbh = b.ksbh) THEN 1 ELSE 0 END AS tk,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_bs_xxfsbzk x WHERE b.bkzydm LIKE x.zydm + '%') THEN 1 ELSE 0 END AS mnx,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_bs_xxfsbzk x WHERE b.bkzydm LIKE x.zydm + '%') + 20 THEN 1 ELSE 0 END AS mnx2
	INTO #f
	FROM zs_bbk b LEFT JOIN v_zs_bs_cjk c ON c.ksbh = b.ksbh
	WHERE b.rxjj = (SELECT rxjj FROM zs_bszsbmsz WHERE currentxq = '1');
	SELECT f.yxsh, (SELECT yxmc FROM zs_bs_yxsh WHERE yxsh = f.yxsh) AS yxmc, f.xkdm, (SELECT TOP 1 mlmc FROM xk_ml WHERE mldm = f.xkdm) AS xkmc, SUM(tk) AS tk1rs, SUM(CASE WHEN sx = 1 THEN tk ELSE 0 END) AS tk2rs, SUM(CASE WHEN lq = 1 THEN tk ELSE 0 END) AS tk3rs, SUM(pt) AS pt1rs, SUM(CASE WHEN sx = 1 THEN pt ELSE 0 END) AS pt2rs, SUM(CASE WHEN lq = 1 THEN pt ELSE 0 END) AS pt3rs, SUM(sbld) AS sbld1rs, SUM(CASE WHEN sx = 1 THEN sbld ELSE 0 END) AS sbld2rs, SUM(CASE WHEN lq = 1 THEN sbld ELSE 0 END) AS sbld3rs, SUM(tqgb) AS tqgb1rs, SUM(CASE WHEN sx = 1 THEN tqgb ELSE 0 END) AS tqgb2rs, SUM(CASE WHEN lq = 1 THEN tqgb ELSE 0 END) AS tqgb3rs, SUM(wp) AS wp1rs, SUM(CASE WHEN sx = 1 THEN wp ELSE 0 END) AS wp2rs, SUM(CASE WHEN lq = 1 THEN wp ELSE 0 END) AS wp3rs, SUM(mnx) AS mnx1rs, SUM(mnx2) AS mnx2rs, SUM(CASE WHEN sx = 1 THEN mnx ELSE 0 END) AS mnx3rs
	FROM #f f
	WHERE ISNULL(f.yxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	GROUP BY f.yxsh, f.xkdm
	ORDER BY f.yxsh, f.xkdm;
	DROP TABLE #f;
GO

-- yxhzsxfx_bs_print, PrintReportPage: the doctoral registrations under the lines of the category per
-- college: in all and by kind.
CREATE PROCEDURE p_bs_ayxhzsxfx_proc
	@hxlb varchar(10) = ''
AS
	SELECT b.ksbh, b.bkyxsm AS yxsh, LEFT(b.bkzydm, 2) AS xkdm, b.bkzydm AS zydm, ISNULL(b.ksfsm, '') AS ksfsm,
		(SELECT TOP 1 dsbh FROM zs_bs_lqb l WHERE l.ksbh = b.ksbh) AS dsbh,
		CASE WHEN b.fsbj = '1' THEN 1 ELSE 0 END AS sx,
		CASE WHEN b.lqbj IN ('1', '2') THEN 1 ELSE 0 END AS lq,
		CASE WHEN ISNULL(b.ksfsm, '') IN ('', '11') THEN 1 ELSE 0 END AS pt,
		CASE WHEN b.ksfsm = '12' THEN 1 ELSE 0 END AS sbld,
		CASE WHEN b.ksfsm = '13' THEN 1 ELSE 0 END AS tqgb,
		CASE WHEN b.bklbm IN ('2', '12', '22') THEN 1 ELSE 0 END AS wp,
		CASE WHEN EXISTS (SELECT 1 FROM zs_bs_cscj q WHERE q.ksbh = b.ksbh) THEN 1 ELSE 0 END AS tk,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_bs_xxfsbzk x WHERE b.bkzydm LIKE x.zydm + '%') THEN 1 ELSE 0 END AS mnx,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_bs_xxfsbzk x WHERE b.bkzydm LIKE x.zydm + '%') + 20 THEN 1 ELSE 0 END AS mnx2
	INTO #f
	FROM zs_bbk b LEFT JOIN v_zs_bs_cjk c ON c.ksbh = b.ksbh
	WHERE b.rxjj = (SELECT rxjj FROM zs_bszsbmsz WHERE currentxq = '1');
	SELECT f.yxsh, (SELECT yxmc FROM zs_bs_yxsh WHERE yxsh = f.yxsh) AS yxmc, SUM(1) AS hj, SUM(pt) AS ptrs, SUM(sbld) AS sbldrs, SUM(tk) AS tkrs, SUM(tqgb) AS tqgbrs, SUM(wp) AS wprs
	FROM #f f
	WHERE (ISNULL(@hxlb, '') IN ('', '%') OR EXISTS (SELECT 1 FROM zs_bs_xxfsbzk x WHERE x.hxlb = @hxlb AND f.zydm LIKE x.zydm + '%'))
	GROUP BY f.yxsh
	ORDER BY f.yxsh;
	DROP TABLE #f;
GO

-- ayxfdssxfx_bs_print, PrintReportPage: the same per college and supervisor.
CREATE PROCEDURE p_bs_ayxfdssxfx_proc
	@hxlb varchar(10) = ''
AS
	SELECT b.ksbh, b.bkyxsm AS yxsh, LEFT(b.bkzydm, 2) AS xkdm, b.bkzydm AS zydm, ISNULL(b.ksfsm, '') AS ksfsm,
		(SELECT TOP 1 dsbh FROM zs_bs_lqb l WHERE l.ksbh = b.ksbh) AS dsbh,
		CASE WHEN b.fsbj = '1' THEN 1 ELSE 0 END AS sx,
		CASE WHEN b.lqbj IN ('1', '2') THEN 1 ELSE 0 END AS lq,
		CASE WHEN ISNULL(b.ksfsm, '') IN ('', '11') THEN 1 ELSE 0 END AS pt,
		CASE WHEN b.ksfsm = '12' THEN 1 ELSE 0 END AS sbld,
		CASE WHEN b.ksfsm = '13' THEN 1 ELSE 0 END AS tqgb,
		CASE WHEN b.bklbm IN ('2', '12', '22') THEN 1 ELSE 0 END AS wp,
		CASE WHEN EXISTS (SELECT 1 FROM zs_bs_cscj q WHERE q.ksbh = b.ksbh) THEN 1 ELSE 0 END AS tk,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_bs_xxfsbzk x WHERE b.bkzydm LIKE x.zydm + '%') THEN 1 ELSE 0 END AS mnx,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_bs_xxfsbzk x WHERE b.bkzydm LIKE x.zydm + '%') + 20 THEN 1 ELSE 0 END AS mnx2
	INTO #f
	FROM zs_bbk b LEFT JOIN v_zs_bs_cjk c ON c.ksbh = b.ksbh
	WHERE b.rxjj = (SELECT rxjj FROM zs_bszsbmsz WHERE currentxq = '1');
	SELECT f.yxsh, (SELECT yxmc FROM zs_bs_yxsh WHERE yxsh = f.yxsh) AS yxmc, f.dsbh, (SELECT TOP 1 dsxm FROM zs_bs_dsxx WHERE dsbh = f.dsbh) AS dsxm, SUM(1) AS bmrs, SUM(pt) AS ptrs, SUM(sbld) AS sbldrs, SUM(tk) AS tkrs, SUM(tqgb) AS tqgbrs, SUM(wp) AS wprs
	FROM #f f
	WHERE (ISNULL(@hxlb, '') IN ('', '%') OR EXISTS (SELECT 1 FROM zs_bs_xxfsbzk x WHERE x.hxlb = @hxlb AND f.zydm LIKE x.zydm + '%'))
	GROUP BY f.yxsh, f.dsbh
	ORDER BY f.yxsh, f.dsbh;
	DROP TABLE #f;
GO

-- fsqktj_bs: the doctoral retest per college and major: registered, marked, admitted.
CREATE PROCEDURE p_bs_fsqktjb_proc
	@yxsh varchar(10) = '%'
AS
	SELECT b.ksbh, b.bkyxsm AS yxsh, LEFT(b.bkzydm, 2) AS xkdm, b.bkzydm AS zydm, ISNULL(b.ksfsm, '') AS ksfsm,
		(SELECT TOP 1 dsbh FROM zs_bs_lqb l WHERE l.ksbh = b.ksbh) AS dsbh,
		CASE WHEN b.fsbj = '1' THEN 1 ELSE 0 END AS sx,
		CASE WHEN b.lqbj IN ('1', '2') THEN 1 ELSE 0 END AS lq,
		CASE WHEN ISNULL(b.ksfsm, '') IN ('', '11') THEN 1 ELSE 0 END AS pt,
		CASE WHEN b.ksfsm = '12' THEN 1 ELSE 0 END AS sbld,
		CASE WHEN b.ksfsm = '13' THEN 1 ELSE 0 END AS tqgb,
		CASE WHEN b.bklbm IN ('2', '12', '22') THEN 1 ELSE 0 END AS wp,
		CASE WHEN EXISTS (SELECT 1 FROM zs_bs_cscj q WHERE q.ksbh = b.ksbh) THEN 1 ELSE 0 END AS tk,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_bs_xxfsbzk x WHERE b.bkzydm LIKE x.zydm + '%') THEN 1 ELSE 0 END AS mnx,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_bs_xxfsbzk x WHERE b.bkzydm LIKE x.zydm + '%') + 20 THEN 1 ELSE 0 END AS mnx2
	INTO #f
	FROM zs_bbk b LEFT JOIN v_zs_bs_cjk c ON c.ksbh = b.ksbh
	WHERE b.rxjj = (SELECT rxjj FROM zs_bszsbmsz WHERE currentxq = '1');
	SELECT f.yxsh, (SELECT yxmc FROM zs_bs_yxsh WHERE yxsh = f.yxsh) AS yxmc, f.zydm, (SELECT zymc FROM zs_bs_zydm WHERE yxsh = f.yxsh AND zydm = f.zydm) AS zymc, SUM(1) AS bmrs, SUM(sx) AS fsrs, SUM(lq) AS lqrs
	FROM #f f
	WHERE ISNULL(f.yxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	GROUP BY f.yxsh, f.zydm
	ORDER BY f.yxsh, f.zydm;
	DROP TABLE #f;
GO

-- Fzysxtjb_bs: the same with the kinds.
CREATE PROCEDURE p_bs_fzysxqktj_proc
	@yxsh varchar(10) = '%'
AS
	SELECT b.ksbh, b.bkyxsm AS yxsh, LEFT(b.bkzydm, 2) AS xkdm, b.bkzydm AS zydm, ISNULL(b.ksfsm, '') AS ksfsm,
		(SELECT TOP 1 dsbh FROM zs_bs_lqb l WHERE l.ksbh = b.ksbh) AS dsbh,
		CASE WHEN b.fsbj = '1' THEN 1 ELSE 0 END AS sx,
		CASE WHEN b.lqbj IN ('1', '2') THEN 1 ELSE 0 END AS lq,
		CASE WHEN ISNULL(b.ksfsm, '') IN ('', '11') THEN 1 ELSE 0 END AS pt,
		CASE WHEN b.ksfsm = '12' THEN 1 ELSE 0 END AS sbld,
		CASE WHEN b.ksfsm = '13' THEN 1 ELSE 0 END AS tqgb,
		CASE WHEN b.bklbm IN ('2', '12', '22') THEN 1 ELSE 0 END AS wp,
		CASE WHEN EXISTS (SELECT 1 FROM zs_bs_cscj q WHERE q.ksbh = b.ksbh) THEN 1 ELSE 0 END AS tk,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_bs_xxfsbzk x WHERE b.bkzydm LIKE x.zydm + '%') THEN 1 ELSE 0 END AS mnx,
		CASE WHEN c.zf >= (SELECT MIN(x.zf) FROM zs_bs_xxfsbzk x WHERE b.bkzydm LIKE x.zydm + '%') + 20 THEN 1 ELSE 0 END AS mnx2
	INTO #f
	FROM zs_bbk b LEFT JOIN v_zs_bs_cjk c ON c.ksbh = b.ksbh
	WHERE b.rxjj = (SELECT rxjj FROM zs_bszsbmsz WHERE currentxq = '1');
	SELECT f.yxsh, (SELECT yxmc FROM zs_bs_yxsh WHERE yxsh = f.yxsh) AS yxmc, f.zydm, (SELECT zymc FROM zs_bs_zydm WHERE yxsh = f.yxsh AND zydm = f.zydm) AS zymc, SUM(1) AS bmrs, SUM(pt) AS ptrs, SUM(sbld) AS sbldrs, SUM(tqgb) AS tqgbrs, SUM(sx) AS sxrs, SUM(lq) AS lqrs
	FROM #f f
	WHERE ISNULL(f.yxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	GROUP BY f.yxsh, f.zydm
	ORDER BY f.yxsh, f.zydm;
	DROP TABLE #f;
GO

-- DoctoralAdmissionStatistics: the current term's doctoral applicants per college (the page blanks the
-- zeros of the columns 1 to 15): registered, scored, above the line, confirmed for the retest,
-- proposed (zs_bs_lqb lqbj 2), admitted (lqbj 1); the proposed and admitted by exam type (ordinary,
-- master-doctor, early doctoral), by admission category (non-directed 11, directed 12, commissioned
-- 21, self-financed 24) and those with a scholarship.
CREATE PROCEDURE p_bs_nlqqktj_proc
	@yxsh varchar(10) = '%'
AS
	SELECT b.bkyxsm AS yxsh, (SELECT yxmc FROM zs_bs_yxsh WHERE yxsh = b.bkyxsm) AS yxmc,
		COUNT(*) AS bmrs,
		SUM(CASE WHEN EXISTS (SELECT 1 FROM zs_bs_cscj q WHERE q.ksbh = b.ksbh) THEN 1 ELSE 0 END) AS tkrs,
		SUM(CASE WHEN b.sxbj = '1' THEN 1 ELSE 0 END) AS sxrs,
		SUM(CASE WHEN b.fsbj = '1' THEN 1 ELSE 0 END) AS fsrs,
		SUM(CASE WHEN l.lqbj = '2' THEN 1 ELSE 0 END) AS nlqrs,
		SUM(CASE WHEN l.lqbj = '1' THEN 1 ELSE 0 END) AS lqrs,
		SUM(CASE WHEN l.lqbj IN ('1', '2') AND ISNULL(b.ksfsm, '') IN ('', '11') THEN 1 ELSE 0 END) AS ptrs,
		SUM(CASE WHEN l.lqbj IN ('1', '2') AND b.ksfsm = '12' THEN 1 ELSE 0 END) AS sbldrs,
		SUM(CASE WHEN l.lqbj IN ('1', '2') AND b.ksfsm = '13' THEN 1 ELSE 0 END) AS tqgbrs,
		SUM(CASE WHEN l.lqbj IN ('1', '2') AND l.lqlbm = '11' THEN 1 ELSE 0 END) AS fdxrs,
		SUM(CASE WHEN l.lqbj IN ('1', '2') AND l.lqlbm = '12' THEN 1 ELSE 0 END) AS dxrs,
		SUM(CASE WHEN l.lqbj IN ('1', '2') AND l.lqlbm = '21' THEN 1 ELSE 0 END) AS wprs,
		SUM(CASE WHEN l.lqbj IN ('1', '2') AND l.lqlbm = '24' THEN 1 ELSE 0 END) AS zcrs,
		SUM(CASE WHEN l.lqbj IN ('1', '2') AND ISNULL(l.jxjlb, '') NOT IN ('', '00') THEN 1 ELSE 0 END) AS jxjrs
	FROM zs_bbk b LEFT JOIN zs_bs_lqb l ON l.ksbh = b.ksbh
	WHERE b.rxjj = (SELECT rxjj FROM zs_bszsbmsz WHERE currentxq = '1') AND ISNULL(b.bkyxsm, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	GROUP BY b.bkyxsm
	ORDER BY b.bkyxsm;
GO

-- fslqxzwh_ss_print: the year's retest lines of the college(s) per major (the college's line, the
-- deduction rule fs1/fs2), the applicants marked (sxrs), the places planned (q1), the ratio of
-- marked to planned (fsbl) and the marked in steps of ten points above the line's total (z1 .. z11).
CREATE PROCEDURE p_scyxfslqgy_ss_proc
	@nd nvarchar(10) = NULL,
	@yxsh nvarchar(10) = '%'
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT y.yxsh, (SELECT yxmc FROM zs_ss_yxsh WHERE nd = @nd AND yxsh = y.yxsh) AS xsmc, y.zydm,
		(SELECT TOP 1 zymc FROM zs_ss_zydm WHERE nd = @nd AND yxsh = y.yxsh AND zydm = y.zydm) AS zymc,
		y.zzcj, y.wgycj, y.ywk1cj, y.ywk2cj, y.zf,
		(SELECT fs1 FROM zs_ss_fsdkjfgzb WHERE nd = @nd AND yxsh = y.yxsh AND zydm = y.zydm) AS fs1,
		(SELECT fs2 FROM zs_ss_fsdkjfgzb WHERE nd = @nd AND yxsh = y.yxsh AND zydm = y.zydm) AS fs2,
		SUM(CASE WHEN s.fsbj = '1' THEN 1 ELSE 0 END) AS sxrs,
		(SELECT SUM(nzsrs) FROM zs_ss_zyyjfx WHERE zydm = y.zydm) AS q1,
		CASE WHEN ISNULL((SELECT SUM(nzsrs) FROM zs_ss_zyyjfx WHERE zydm = y.zydm), 0) = 0 THEN NULL
			ELSE CONVERT(decimal(10, 2), 1.0 * SUM(CASE WHEN s.fsbj = '1' THEN 1 ELSE 0 END) / (SELECT SUM(nzsrs) FROM zs_ss_zyyjfx WHERE zydm = y.zydm)) END AS fsbl,
		SUM(CASE WHEN s.fsbj = '1' AND c.zf - y.zf >= 0 AND c.zf - y.zf < 10 THEN 1 ELSE 0 END) AS z1,
		SUM(CASE WHEN s.fsbj = '1' AND c.zf - y.zf >= 10 AND c.zf - y.zf < 20 THEN 1 ELSE 0 END) AS z2,
		SUM(CASE WHEN s.fsbj = '1' AND c.zf - y.zf >= 20 AND c.zf - y.zf < 30 THEN 1 ELSE 0 END) AS z3,
		SUM(CASE WHEN s.fsbj = '1' AND c.zf - y.zf >= 30 AND c.zf - y.zf < 40 THEN 1 ELSE 0 END) AS z4,
		SUM(CASE WHEN s.fsbj = '1' AND c.zf - y.zf >= 40 AND c.zf - y.zf < 50 THEN 1 ELSE 0 END) AS z5,
		SUM(CASE WHEN s.fsbj = '1' AND c.zf - y.zf >= 50 AND c.zf - y.zf < 60 THEN 1 ELSE 0 END) AS z6,
		SUM(CASE WHEN s.fsbj = '1' AND c.zf - y.zf >= 60 AND c.zf - y.zf < 70 THEN 1 ELSE 0 END) AS z7,
		SUM(CASE WHEN s.fsbj = '1' AND c.zf - y.zf >= 70 AND c.zf - y.zf < 80 THEN 1 ELSE 0 END) AS z8,
		SUM(CASE WHEN s.fsbj = '1' AND c.zf - y.zf >= 80 AND c.zf - y.zf < 90 THEN 1 ELSE 0 END) AS z9,
		SUM(CASE WHEN s.fsbj = '1' AND c.zf - y.zf >= 90 AND c.zf - y.zf < 100 THEN 1 ELSE 0 END) AS z10,
		SUM(CASE WHEN s.fsbj = '1' AND c.zf - y.zf >= 100  THEN 1 ELSE 0 END) AS z11
	FROM zs_ss_yxfsbzk y
		LEFT JOIN zs_sbm s ON s.nd = y.nd AND s.yxsm = y.yxsh AND s.bkzydm = y.zydm
		LEFT JOIN v_zs_ss_cjk c ON c.ksbh = s.ksbh
	WHERE y.nd = @nd AND y.yxsh LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	GROUP BY y.yxsh, y.zydm, y.zzcj, y.wgycj, y.ywk1cj, y.ywk2cj, y.zf
	ORDER BY y.yxsh, y.zydm;
GO

-- dyzkkstjb: the year's masters' registrations taking the exam (not exempt) per college and major:
-- in all, from this province and elsewhere (the household's province against the school's
-- registration point's), with a postgraduate or a bachelor's education, from a university, this
-- year's graduates, Han and other ethnic groups, men and women.
CREATE PROCEDURE p_ss_zkkstj_proc
	@nd varchar(10) = NULL
AS
	DECLARE @sf nvarchar(10);
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT @sf = LEFT(ISNULL(bmddm, ''), 2) FROM zs_dwxx;
	SELECT (SELECT yxmc FROM zs_ss_yxsh WHERE nd = @nd AND yxsh = s.yxsm) AS yx, s.bkzydm AS zydm,
		(SELECT TOP 1 zymc FROM zs_ss_zydm WHERE nd = @nd AND zydm = s.bkzydm) AS zy,
		COUNT(*) AS hjrs,
		SUM(CASE WHEN LEFT(ISNULL(s.hkszdm, ''), 2) = @sf THEN 1 ELSE 0 END) AS snrs,
		SUM(CASE WHEN LEFT(ISNULL(s.hkszdm, ''), 2) <> @sf THEN 1 ELSE 0 END) AS swrs,
		SUM(CASE WHEN s.xlm = '1' THEN 1 ELSE 0 END) AS yjsrs,
		SUM(CASE WHEN s.xlm = '2' THEN 1 ELSE 0 END) AS bkrs,
		SUM(CASE WHEN s.bydwm IN (SELECT yxdm FROM dm_gdyxdw) THEN 1 ELSE 0 END) AS bkyxrs,
		SUM(CASE WHEN RIGHT(s.kslym, 1) = '1' THEN 1 ELSE 0 END) AS yjbkrs,
		SUM(CASE WHEN s.mzm = '01' THEN 1 ELSE 0 END) AS hzrs,
		SUM(CASE WHEN ISNULL(s.mzm, '01') <> '01' THEN 1 ELSE 0 END) AS ssmzrs,
		SUM(CASE WHEN s.xbm = '1' THEN 1 ELSE 0 END) AS nanrs,
		SUM(CASE WHEN s.xbm = '2' THEN 1 ELSE 0 END) AS nvrs
	FROM zs_sbm s
	WHERE s.nd = @nd AND ISNULL(s.ksfsm, '') NOT IN ('22', '23')
	GROUP BY s.yxsm, s.bkzydm
	ORDER BY s.yxsm, s.bkzydm;
GO

-- Tmsgl index: the recommended students of the year (@nd, '%' every one) of the college and major
-- applied for ('%' every one), by review score: the admitted (first result set), then the others.
CREATE PROCEDURE p_nlqpmkhcx_tms
	@nd varchar(10) = '%',
	@yxsh varchar(10) = '%',
	@zydm varchar(10) = '%'
AS
	SELECT t.id, t.sqbh, t.xm, t.byyx, t.byzy, t.bzypm, t.bzyrs, t.sqyxsh, t.sqzydm, c.zcj, c.pm
	FROM zs_tmsxxb t LEFT JOIN zs_ss_tmscj c ON c.sqbh = t.sqbh
	WHERE t.sqbh LIKE ISNULL(NULLIF(@nd, '%'), '') + '%' AND ISNULL(t.sqyxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
		AND ISNULL(t.sqzydm, '') LIKE ISNULL(NULLIF(@zydm, ''), '%') AND t.lqbj = '1'
	ORDER BY c.zcj DESC;
	SELECT t.id, t.sqbh, t.xm, t.byyx, t.byzy, t.bzypm, t.bzyrs, t.sqyxsh, t.sqzydm, c.zcj, c.pm
	FROM zs_tmsxxb t LEFT JOIN zs_ss_tmscj c ON c.sqbh = t.sqbh
	WHERE t.sqbh LIKE ISNULL(NULLIF(@nd, '%'), '') + '%' AND ISNULL(t.sqyxsh, '') LIKE ISNULL(NULLIF(@yxsh, ''), '%')
		AND ISNULL(t.sqzydm, '') LIKE ISNULL(NULLIF(@zydm, ''), '%') AND ISNULL(t.lqbj, '0') <> '1'
	ORDER BY c.zcj DESC;
GO
